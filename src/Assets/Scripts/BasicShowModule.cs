/*
 * Init applies one tile's look: m_ModelLabel picks the mesh from meshfielList, m_rotation sets
 * this object's world rotation, and m_scale scales only Module.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicShowModule : MonoBehaviour
{

	public GameObject Module;
	//碰撞盒, 是Module的子物体, 随Module缩放
	public GameObject box;

	public List<Mesh> meshfielList;

	[HideInInspector]
	public int m_ModelLabel;
	public Vector3 m_rotation;
	public Vector3 m_scale;

	public void Init()
	{
		SetMyModel();
		SetRotation();
		SetScale();
	}

	public void ChangeModuleTexture(Texture texture)
	{
		Module.GetComponent<Renderer>().material.mainTexture = texture;
	}

	//Set the mesh of the model.
	private void SetMyModel()
	{
		// m_ModelLabel must be a valid index into meshfielList.
		Module.GetComponent<MeshFilter>().mesh = meshfielList[m_ModelLabel];
	}

	//Setting Rotation
	private void SetRotation()
	{
		transform.eulerAngles = m_rotation;
	}

	//Set Scale
	private void SetScale()
	{
		Module.transform.localScale = m_scale;
	}
}
