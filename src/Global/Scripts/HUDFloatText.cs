/*
 * Singleton floating score label that starts hidden. Each call shows it at a world position with
 * new text, plays its "Float" animation and plays a score sound.
 */
using UnityEngine;

public class HUDFloatText : MonoBehaviour {
    public static HUDFloatText instance;

    public Animator vTextMator;
    public UILabel vText;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(this);
        }
    }

    void Start() {
        gameObject.SetActive(false);
    }

    public void fShowText(string text,Vector3 pos) {
        gameObject.SetActive(true);
        transform.position = pos;
        vText.text=text;
        vTextMator.Play("Float");
        SoundControl.instance.fPlaySound("score increase");
    }
}
