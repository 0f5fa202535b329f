/*
 * Agreement screen: submit is enabled only while vCheckTog is ticked, and submitting saves
 * Agreement = 1 in PlayerPrefs, hides this screen and turns on the selection effect.
 */
using UnityEngine;

public class Statement_N : MonoBehaviour
{

    public UIToggle vCheckTog;
    public UIButton vSubmitBtn;


    public void fValueChang()
    {
        if (vCheckTog.value)
        {
            vSubmitBtn.isEnabled = true;
        }
        else
        {
            vSubmitBtn.isEnabled = false;
        }
    }

    public void fClickSubmit()
    {
        PlayerPrefs.SetInt("Agreement", 1);
        this.gameObject.SetActive(false);
        SceneMsg.instance.vSelectControl.vEffectGO.SetActive(true);
    }
}
