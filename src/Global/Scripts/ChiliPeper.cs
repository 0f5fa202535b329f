/*
 * Lets the player drag a chili piece across the board and drop it on a player-area cell.
 * OnMouseDown starts the drag through the shared JalrinoGameController flags. While the mouse
 * moves, OnMouseDrag makes the pointed cell the grey-tinted current target and moves the piece
 * under the cursor. OnMouseUp snaps the piece onto that cell and places the OK button beside it. A
 * guided variant accepts only the cell whose child holds tweenColor. Every method reads and writes
 * controller fields (isDrag, isClick, D, vLastDragGo, VibrateOnce, Once), so the three mouse
 * callbacks rely on that shared state.
 */
using UnityEngine;

public class ChiliPeper : MonoBehaviour {
    public Animator mator;
    public GameObject vEffectMator;
    public GameObject vFlash;
    public Transform vButtonEvent;
    public GameObject vBody;
    public GameObject vShadowGO;

    /// <summary>
    /// Plays the Animator state named "Drag" while the piece is held; fIdelAni restores "Idel" on
    /// release.
    /// </summary>
    public void fDragAni() {
        mator.Play("Drag");
    }

    public void fIdelAni() {
        mator.Play("Idel");
    }

    /// <summary>
    /// Each frame of the drag, this stops early when the pointer is over UI or once isClick has
    /// been set, which fClickOK does.
    /// </summary>
    void OnMouseDrag() {
        if (Unit.instance.fClickUI(Input.mousePosition)) {
            return;
        }
        if (JalrinoGameController.instance.isClick) {
            return;
        }

        // Activates the box object on every member of all three area lists, so the cell frames are
        // shown while dragging.
        for (int i = 0; i < MADTool.Instance.PLAYER_AREA_MEMBER.Count; i++)
        {
            if (!MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf) {
                MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(true);
            }
        }
        for (int i = 0; i < MADTool.Instance.ENEMY_AREA_MEMBER.Count; i++)
        {
            if (!MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf)
            {
                MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(true);
            }
        }
        for (int i = 0; i < MADTool.Instance.NORMAL_AREA_MEMBER.Count; i++)
        {
            if (!MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf)
            {
                MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(true);
            }
        }

        Vector3 pos = Input.mousePosition;
        Ray ray = Camera.main.ScreenPointToRay(pos);
        RaycastHit hit;
        // The ray starts at the piece's body, not at the camera, and follows the camera ray's
        // direction, so it finds what lies under the piece; hits on the piece itself or on objects
        // named "Crush" are ignored.
        if (Physics.Raycast(vBody.transform.position, ray.direction, out hit)) {
            if (hit.transform != transform) {
                if (hit.transform.name != "Crush") {
                    // A hit counts as a player cell when its great-grandparent's name starts with
                    // "player"; the cell object is the hit's grandparent.
                    if (hit.transform.parent.parent.parent.name.Substring(0, 6) == "player") {
                        // Work is done only on entering a new cell, so hovering over the same cell
                        // does not replay the sound or re-tint.
                        if (JalrinoGameController.instance.vLastDragGo != hit.transform.parent.parent.gameObject) {
                            // Clearing VibrateOnce re-arms the one-shot error sound for the next
                            // time the pointer leaves the player area.
                            JalrinoGameController.instance.VibrateOnce = false;
                            // Once makes the first valid hover in a trial store vTrialTime in
                            // vOnceClick and send one close/open pair of event names built from
                            // scene (vScene + 1), level ID and trial index.
                            if (!JalrinoGameController.instance.Once) {
                                JalrinoGameController.instance.vOnceClick = JalrinoGameController.instance.vTrialTime;
                                TalkingData.instance.fOnCompleted("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + JalrinoGameController.instance.vTrialIndex + "反应时");
                                TalkingData.instance.fOnBegin("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + JalrinoGameController.instance.vTrialIndex + "第一次点击确认");
                                JalrinoGameController.instance.Once = true;
                            }
                            // The previous target is tinted back to white before the new cell gets
                            // the 0.8 grey, so only one cell stays highlighted.
                            if (JalrinoGameController.instance.vLastDragGo != null) {

                                JalrinoGameController.instance.vLastDragGo.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);
                            }
                            JalrinoGameController.instance.D = hit.transform.parent.parent.gameObject;
                            JalrinoGameController.instance.D.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(0.8f, 0.8f, 0.8f);
                            JalrinoGameController.instance.vLastDragGo = hit.transform.parent.parent.gameObject;
                            SoundControl.instance.fPlaySound("update chili site");
                        }
                    } else {
                        // Over a non-player object the highlight is cleared and the error sound
                        // plays once; VibrateOnce stops it repeating until a player cell is
                        // entered again.
                        if (!JalrinoGameController.instance.VibrateOnce) {
                            if (JalrinoGameController.instance.vLastDragGo != null) {
                                JalrinoGameController.instance.vLastDragGo.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);
                                JalrinoGameController.instance.vLastDragGo = null;
                            }
                            SoundControl.instance.fPlaySound("click errorarea");
                            JalrinoGameController.instance.VibrateOnce = true;
                        }
                    }
                }
            }
        } else {
            // With no hit at all, both the highlight and the stored target are cleared, so a
            // release here snaps nowhere.
            if (JalrinoGameController.instance.vLastDragGo != null) {
                JalrinoGameController.instance.vLastDragGo.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);
                JalrinoGameController.instance.D = null;
                JalrinoGameController.instance.vLastDragGo = null;
            }
        }
        // The piece follows the cursor at screen depth 0 converted to world space.
        pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        pos = Camera.main.ScreenToWorldPoint(pos);
        transform.position = pos;
    }
   
    void OnMouseDown() {
        if (Unit.instance.fClickUI(Input.mousePosition)) {
            return;
        }
        if (JalrinoGameController.instance.isClick) {
            return;
        }

        // Scheduled invokes are stopped unless vGuideIndex is 1, which keeps those invokes running
        // during that guide step.
        if (SceneMsg.instance.vGuideIndex != 1) {
            JalrinoGameController.instance.fStopInvoke();
        }
        if (JalrinoGameController.instance.vHandSlideGo != null) {
            Destroy(JalrinoGameController.instance.vHandSlideGo);
            JalrinoGameController.instance.vHandSlideGo = null;
        }

        // isDrag is what lets OnMouseUp run, so a press rejected above leads to no drop handling.
        JalrinoGameController.instance.isDrag = true;
        GetComponent<ChiliPeper>().fDragAni();
        SoundControl.instance.fPlaySound("down chili");
        // The OK button and vButtonEvent stay hidden during the drag; only a valid drop below
        // repositions the OK button.
        JalrinoGameController.instance.vOKBtn.gameObject.SetActive(false);
        vButtonEvent.gameObject.SetActive(false);
    }

    void OnMouseUp() {
        if (!JalrinoGameController.instance.isDrag) {
            return;
        }
        // If the body ends outside the camera view, the piece is moved to the world point at
        // screen centre so it stays reachable.
        if (!CameraImprove.instance.SeeGameObject(vBody)) {
            //物体在相机范围外
            Vector3 vct=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,0));
            transform.position = vct;
        }

        GetComponent<ChiliPeper>().fIdelAni();
        JalrinoGameController.instance.isDrag = false;
        SoundControl.instance.fPlaySound("up chili");

        // With no target cell, the piece stays where it was released and vUpdateChiliNum is not
        // counted.
        if (JalrinoGameController.instance.vLastDragGo == null) {
            return;
        }

        // In the guided mode, only the cell whose child holds tweenColor is accepted: its blink
        // stops, it turns grey, the piece snaps there and the OK button appears.
        if (JalrinoGameController.instance.vInitHandSlide) {
            if (JalrinoGameController.instance.D == JalrinoGameController.instance.tweenColor.transform.parent.gameObject) {
                JalrinoGameController.instance.tweenColor.enabled = false;
                JalrinoGameController.instance.tweenColor.gameObject.GetComponent<MeshRenderer>().material.color = new Color(0.8f, 0.8f, 0.8f);
                Vector3 vct3 = Unit.instance.fGetObjectPoint(JalrinoGameController.instance.D);
                transform.position = new Vector3(vct3.x, JalrinoGameController.instance.vRoleY, vct3.z);

                Vector3 vLocVct = Camera.main.WorldToScreenPoint(vButtonEvent.transform.position);
                // The button position is taken from the main camera's screen projection and
                // re-projected through the UI camera, turning a world point into UI-space
                // coordinates.
                vLocVct = UICamera.currentCamera.ScreenToWorldPoint(vLocVct);

                JalrinoGameController.instance.fSetOKSite(vLocVct);
            } else {
                JalrinoGameController.instance.tweenColor.enabled = true;
                Vector3 vct3 = Unit.instance.fGetObjectPoint(JalrinoGameController.instance.D);
                transform.position = new Vector3(vct3.x, JalrinoGameController.instance.vRoleY, vct3.z);

            }
        } else {
            Vector3 vLocVct = Camera.main.WorldToScreenPoint(vButtonEvent.transform.position);
            vLocVct = UICamera.currentCamera.ScreenToWorldPoint(vLocVct);
            JalrinoGameController.instance.fSetOKSite(vLocVct);

            Vector3 vct3 = Unit.instance.fGetObjectPoint(JalrinoGameController.instance.D);
            transform.position = new Vector3(vct3.x, JalrinoGameController.instance.vRoleY, vct3.z);
        }

        // Counts every drop that lands on a cell, including repeated drops.
        JalrinoGameController.instance.vUpdateChiliNum++;  
    }

    /// <summary>
    /// Setting isClick makes OnMouseDown and OnMouseDrag return early afterwards, locking the piece
    /// before the camera is scaled.
    /// </summary>
    void fClickOK() {
        JalrinoGameController.instance.isClick = true;
        JalrinoGameController.instance.fScaleCamera();
    }
}
