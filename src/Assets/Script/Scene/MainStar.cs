/*
 * Single-instance scene component that adds a scene-specific object on Awake. For the Thailand
 * scene it passes the stone prefab path to SceneMsg.instance.fInstan, and for Mexico the water
 * prefab path, each with a callback. The callback stores the GameObject it receives and resets its
 * local transform.
 */
using UnityEngine;

public class MainStar : MonoBehaviour
{

    public static MainStar instance;
    public GameObject vStoneGo;
    public GameObject vMexicoWaterGo;//死海效果
	void Awake () 
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Only this component is removed, not its GameObject, and the scene check below still
            // runs for the duplicate.
            Destroy(this);
        }
        if (SceneMsg.instance.vScene == Scene.Thailand)
        {
            SceneMsg.instance.fInstan("Prefabs/UI/3DStone", fInit3DStone);
        }
        else if (SceneMsg.instance.vScene == Scene.Mexico)
        {
            SceneMsg.instance.fInstan("Prefabs/Water", fInitWater);
        }
	}

    void fInit3DStone(GameObject go)
    {
        vStoneGo = go;
        vStoneGo.transform.localPosition = new Vector3(0,0,0);
        vStoneGo.transform.localScale = new Vector3(1,1,1);
    }

    void fInitWater(GameObject go)
    {
        vMexicoWaterGo = go;
        // The water is pushed to z -0.2, while the stone stays at the origin.
        vMexicoWaterGo.transform.localPosition = new Vector3(0, 0, -0.2f);
        vMexicoWaterGo.transform.localScale = new Vector3(1,1,1);
    }
}
