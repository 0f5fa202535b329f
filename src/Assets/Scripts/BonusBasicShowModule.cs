/*
 * Sets up a placed model by applying the mesh chosen by m_ModelLabel, rotating this object,
 * scaling Module and matching Box's scale to it; fSetModuleColor greys or restores Module's color.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusBasicShowModule : MonoBehaviour
{

    public GameObject Module;
    public GameObject Box;
     
    public List<Mesh> meshfielList;
    public MeshFilter m_meshFiel;

    [HideInInspector]
    public int m_ModelLabel;
    public int m_index;
    public Vector3 m_rotation;
    public Vector3 m_scale;
    public float probability;
    public Color vDefaultColor = Color.white;
    public bool dragBoo;
    public MapShape shape;
    public Transform vPointObj;
    public bool vfront_back;

    public GameObject vfire;
    public BonusPlayerControl.Peper m_basicType;
    public GameObject v_bomb;
    public void Init()
    {
        SetMyModel();
        SetRotation();
        SetScale();
        // Runs after SetScale because it copies Module's scale, which must already be set.
        OnSetBoxEulerAngles();
    }

    public void ChangeModuleTexture(Texture texture)
    {
        Module.GetComponent<Renderer>().material.mainTexture = texture;
    }

    //Set the mesh of the model.
    public void SetMyModel()
    {
        // m_ModelLabel must be a valid index into meshfielList.
        m_meshFiel.mesh = meshfielList[m_ModelLabel];
    }

    //Setting Rotation
    public void SetRotation()
    {
        // Rotates this object in world space, so child Module and Box turn with it.
        transform.eulerAngles = m_rotation;
    }

    //Set Scale
    public void SetScale()
    {
        Module.transform.localScale = m_scale;
    }

    //Setting the Collider Scale of Box
    private void OnSetBoxEulerAngles()
    {
         
        Box.transform.localScale = Module.transform.localScale;

    }

    public void fSetModuleColor(bool boo)
    {
        // True sets a fixed 0.6 grey; false restores vDefaultColor.
        if (boo)
        {
            Module.GetComponent<MeshRenderer>().material.color = new Color(0.6f, 0.6f, 0.6f);
        }
        else {
            Module.GetComponent<MeshRenderer>().material.color = vDefaultColor;
        }
    }
}
