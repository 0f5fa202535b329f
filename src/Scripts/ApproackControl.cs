/*
 * Plays a scene-specific sprite animation at a given position and hides it when it finishes.
 * fSetApproack picks one of four objects from SceneMsg.instance.vScene and starts it; LateUpdate
 * polls each frame until playback ends; fStop pauses it.
 */
using UnityEngine;

public class ApproackControl : MonoBehaviour
{

    public GameObject vChina;
    public GameObject vThai;
    public GameObject vMex;
    public GameObject vInd;
    public static ApproackControl instance;    //单例模式

    private bool isPlay;
    private Transform target;
    void Awake()
    {
        // The first instance becomes the singleton; later copies remove only this component,
        // leaving their GameObject in place.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    void Start()
    {
        vChina.SetActive(false);
        vThai.SetActive(false);
        vMex.SetActive(false);
        vInd.SetActive(false);

    }

    public void fSetApproack(Vector3 pos)
    {
        // A scene matching no case leaves target at its previous value, which is null before the
        // first call.
        switch (SceneMsg.instance.vScene)
        {
            case Scene.China:
                target = vChina.transform;
                break;
            case Scene.Thailand:
                target = vThai.transform;
                break;
            case Scene.Mexico:
                target = vMex.transform;
                break;
            case Scene.India:
                target = vInd.transform;
                break;
        }
        target.position = pos;
        // The world position is set first, then local z is zeroed, flattening the object onto its
        // parent's plane.
        target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, 0);
        target.GetComponent<SprAniEntity_N>().vSprAni.ResetToBeginning();
        target.GetComponent<SprAniEntity_N>().vSprAni.Play();
        target.gameObject.SetActive(true);
        isPlay = true;
    }

    void LateUpdate()
    {
        // This guard also keeps target from being read before any fSetApproack call.
        if (!isPlay)
        {
            return;
        }
        if (!target.GetComponent<SprAniEntity_N>().vSprAni.isPlaying)
        {
            isPlay = false;
            target.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 暂停
    /// </summary>
    public void fStop()
    {
        if (target != null && target.GetComponent<SprAniEntity_N>().vSprAni.isPlaying)
        {
            target.GetComponent<SprAniEntity_N>().vSprAni.Pause();
        }
    }
}
