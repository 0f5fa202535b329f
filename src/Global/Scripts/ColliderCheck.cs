/*
 * Handles this object's trigger entries for the jalrino controller. In India and Mexico scenes,
 * the first "Crush" hit slows movement and opens an opportunity, and other hits end a running
 * move. In every scene the last collider's name is recorded.
 */
using UnityEngine;

public class ColliderCheck : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        if (SceneMsg.instance.vScene == Scene.India || SceneMsg.instance.vScene==Scene.Mexico) {
            if (!JalrinoGameController.instance.isOpportunity) {
                if (other.name == "Crush") {
                    JalrinoGameController.instance.vSpeed = 0.5f;
                    other.GetComponent<UIFrameAni>().fDefenseAni();
                    JalrinoGameController.instance.isOpportunity = true;
                } else {
                    if (JalrinoGameController.instance.isMove) {
                        JalrinoGameController.instance.fMoveFinish(other.transform);
                    }
                }
            } else {
                if (JalrinoGameController.instance.isMove) {
                    JalrinoGameController.instance.fMoveFinish(other.transform);
                }
            }
        }

        // Once "TPrefab" is recorded, this check keeps it from ever being overwritten here.
        if (JalrinoGameController.instance.vLastColliderName == "TPrefab") {
            return;
        } else {
            JalrinoGameController.instance.vLastColliderName = other.name;
        }   
    }
}
