/*
 * Ignores all trigger entries while isJoinSacel is set. In Fold mode, a "Chili" hit plays the
 * attack animation, whose callback destroys the fire and moves to the next trail; outside Fold
 * mode it makes the monster jump. Other hits act only while the animation count is at most one.
 */
using UnityEngine;

public class CrushCheck : MonoBehaviour {
    void OnTriggerEnter(Collider other) {
        if (JalrinoGameController.instance.isJoinSacel) {
            return;
        }

        if (other.name == "Chili") {
            if (JalrinoGameController.instance.vMode == Mode.Fold) {
                JalrinoGameController.instance.isPlayFinished = true;
                transform.GetComponent<UIFrameAni>().fPlayToAttackAni(fToAttackFinish);
            } else {
                JalrinoGameController.instance.fMonsterJump();
            }
        } else {
            if(MADTool.Instance.ANIMATION_PLAY_NUMBER <= 1)   //只能有一个
            {
                if (JalrinoGameController.instance.vMode==Mode.Fold ) {
                    // Expects the hit collider to have a grandparent. Only hits whose grandparent
                    // carries BasicShowModule fail the attack, spawn the explosion and hide the
                    // hit object.
                    if (other.transform.parent.parent.GetComponent<BasicShowModule>())
                    {
                        MADTool.Instance.ENEMY_APPEAR_POS.transform.localScale =new Vector3(1.005f,0.85f,1.005f);
                        SceneMsg.instance.fInstan(JalrinoGameController.instance.vExlpoderPrafab, fInstanExlpoder);
                        JalrinoGameController.instance.fAttackFailed();
                        other.gameObject.SetActive(false);
                        SoundControl.instance.fPlaySound("fracture");
                    }
                } else {
                    JalrinoGameController.instance.fMonsterJump();
                }
            }
            
        }
    }

    void fInstanExlpoder(GameObject go) {
        // Parents the explosion under the enemy position and resets its offset and scale, so it
        // appears exactly there.
        go.transform.parent =MADTool.Instance.ENEMY_APPEAR_POS.transform;
        go.transform.localPosition =new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
    }

    void fToAttackFinish() {
        JalrinoGameController.instance.fDestoryFire();
        JalrinoGameController.instance.fNextTrail();
    }
}
