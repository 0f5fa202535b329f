/*
 * Destroys its GameObject once more than vDestTime seconds (one by default) have passed, and mutes
 * the optional audio source when sound is off.
 */
using UnityEngine;

public class DestReaction : MonoBehaviour {
    public AudioSource source;
    public float vDestTime=1;

    private float vTime;

    void Start() {
        if (source != null) {
            if (!SceneMsg.instance.vSound) {
                source.mute = true;
            } else {
                source.mute = false;
            }
        }
    }

    void Update() {
        vTime += Time.deltaTime;
        if (vTime > vDestTime) {
            Destroy(gameObject);
        }
    }
}
