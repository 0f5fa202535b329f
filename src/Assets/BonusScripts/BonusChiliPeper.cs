/*
 * Drives one pepper piece in bonus mode. A touch drag moves it over the board, and a ray cast from
 * its mesh picks a BonusBasicShowModule tile for it to claim. On release it either snaps onto that
 * tile or, if no tile is claimed, is removed and returned to the UI list. fDown, fcurrentChiliMove
 * and fUp run as a press, drag, release sequence, and each returns at once while
 * BonusPlayerControl.instance.m_peperDragBoo is false. oldBasic is the tile this pepper holds, and
 * the tile's dragBoo flag marks whether it is free. fattack plays effects, then a coroutine fades
 * the pepper out and destroys it.
 */
using UnityEngine;
using System.Collections;

public class BonusChiliPeper : MonoBehaviour
{
    public Animator m_animator;
    /// <summary>
    /// Screen size in pixels, cached once in Start and used as the right and top edges for camera
    /// edge-scrolling.
    /// </summary>
    private float _cameraWidth, _cameraHeight;
    public int m_peperIndex;
    public BonusBasicShowModule oldBasic;
    public BonusPlayerControl.Peper m_PeperType;
    public int m_oldIndex;
    public GameObject v_myMesh;
    /// <summary>
    /// Cleared in fUp once a guided placement hint is met; after that, OnMouseDrag no longer moves
    /// this pepper.
    /// </summary>
    private bool vDragBoo = true;
    /// <summary>
    /// False from fDown until fUp.
    /// </summary>
    public bool vDrag = true;

    void Start()
    {
        _cameraWidth = Camera.main.pixelWidth;
        _cameraHeight = Camera.main.pixelHeight;
    }

    /// <summary>
    /// Clears the claimed tile and records three values: the pepper's slot in the
    /// BonusPlayerControl lists, its type, and the UI index that fUp hands back to fAddPeperUiList
    /// if the pepper is dropped off the board.
    /// </summary>
    public void fInit(int myIndex, BonusPlayerControl.Peper type, int oldIndex)
    {
        oldBasic = null;
        m_peperIndex = myIndex;
        m_PeperType = type;
        m_oldIndex = oldIndex;
    }

    public void fattack()
    {
        // Chooses the attack sound by pepper type; an unlisted type plays no sound but still runs
        // the effects below.
        switch (m_PeperType)
        {
            case BonusPlayerControl.Peper.Common:
                SoundControl.instance.fPlaySound("putong", "Audio/bonusaudio/", false);
                break;
            case BonusPlayerControl.Peper.shove:
                SoundControl.instance.fPlaySound("tuishou", "Audio/bonusaudio/", false);
                break;
            case BonusPlayerControl.Peper.Cross:
                SoundControl.instance.fPlaySound("zhadan", "Audio/bonusaudio/", false);
                break;
            case BonusPlayerControl.Peper.Lightning:
                SoundControl.instance.fPlaySound("shandian", "Audio/bonusaudio/", false);
                break;
        }
        m_animator.Play("Attack");
        GetComponent<Chili>().vEffectMator.SetActive(true);
        if (GetComponent<Chili>().vEffectMator.GetComponent<Animator>())
        {
            GetComponent<Chili>().vEffectMator.GetComponent<Animator>().Play("Effect");
        }
        if (GetComponent<Chili>().vShaddd != null)
        {
            GetComponent<Chili>().vShaddd.SetActive(true);
        }
        if (GetComponent<Chili>().vFlash != null)
        {
            GetComponent<Chili>().vFlash.SetActive(true);
        }
        // The coroutine ends by removing this pepper's index and destroying the object.
        StartCoroutine(IE_MaterialColor());
    }

    IEnumerator IE_MaterialColor()
    {
        // Five steps 0.12 s apart each add 0.2 to the RGB of every material, raising each channel
        // by 1.0 in total over 0.6 s.
        for (int i = 0; i < 5; i++)
        {
            foreach (Material _m in v_myMesh.GetComponent<SkinnedMeshRenderer>().materials)
            {
                _m.color += new Color(.2f, .2f, .2f);
            }
            yield return new WaitForSeconds(.12f);
        }
        for (int i = 0; i < 6; i++)
        {
            // Each axis shrinks by 1/9, 1/8, 1/7, 1/6, 1/5, then 1/4, about 0.995 in total, so a
            // model at scale 1 ends near 0.005 before it is hidden.
            m_animator.transform.localScale -= Vector3.one / (9 - i);
            yield return new WaitForSeconds(.02f);
        }
        m_animator.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        // One second after hiding, the slot is removed from BonusPlayerControl, then this object
        // is destroyed.
        BonusPlayerControl.instance.fRemoveAtPeper(m_peperIndex);
        Destroy(gameObject);
    }

    /// <summary>
    /// Unity calls this every frame while the pointer holds this collider; vDragBoo can switch
    /// dragging off for good.
    /// </summary>
    private void OnMouseDrag()
    {
        if (vDragBoo)
        {
            fcurrentChiliMove();
        }
    }

    public void fcurrentChiliMove()
    {
        if (!BonusPlayerControl.instance.m_peperDragBoo)
        {
            return;
        }
        // Hides the button for as long as a pepper is being dragged.
        BonusPlayerControl.instance.m_peperBurmButton.gameObject.SetActive(false);
        m_animator.Play("Drag");
        // The position comes from the first touch rather than the mouse, so a touch must be
        // active.
        Vector3 tMousePos = Input.GetTouch(0).position;
        Ray ray = Camera.main.ScreenPointToRay(tMousePos);
        RaycastHit hit;
        // The ray starts at the mesh and points along the camera ray toward the touch point,
        // reaching up to 500 units.
        if (Physics.Raycast(v_myMesh.transform.position, ray.direction, out hit, 500f))
        {
            if (hit.transform.tag == "BasicItem")
            {
                BonusBasicShowModule basic = hit.transform.parent.GetComponent<BonusBasicShowModule>();
                bool boo = true;
                if (BonusControl.instance.vPlaceBoo)
                {
                    // In guided placement mode, the hint controller decides whether this type may
                    // go on tile m_index.
                    boo = BonusControl.instance.vPeperPlaceHint.GetComponent<GuigeControl>().fDetectionPeperPlace(basic.m_index, m_PeperType);
                }
                if (basic.dragBoo && boo)
                {
                    // Hitting the tile already held returns from the whole method, so on that
                    // frame the pepper neither follows the finger nor scrolls the camera.
                    if (oldBasic != basic)
                    {
                        if (oldBasic != null)
                        {
                            oldBasic.fSetModuleColor(false);
                        }
                    }
                    else
                    {
                        return;
                    }
                    // The old tile is freed and uncoloured before the new one is claimed, so a
                    // pepper holds at most one tile at a time.
                    if (oldBasic != null)
                    {
                        oldBasic.dragBoo = true;
                    }
                    SoundControl.instance.fPlaySound("update chili site", "Audio/AudioEffect/", false);
                    basic.dragBoo = false;
                    basic.fSetModuleColor(true);
                    oldBasic = basic;
                    basic.m_basicType = m_PeperType;
                    // m_basicModule is indexed by pepper slot; an out-of-range slot is appended,
                    // so it lands at m_peperIndex only when the slot equals Count.
                    if (m_peperIndex >= BonusPlayerControl.instance.m_basicModule.Count)
                    {
                        BonusPlayerControl.instance.m_basicModule.Add(basic);
                    }
                    else
                    {
                        BonusPlayerControl.instance.m_basicModule[m_peperIndex] = basic;
                    }
                }
            }
            else if (hit.transform.tag == "delete" && oldBasic != null)
            {
                oldBasic.dragBoo = true;
                oldBasic.fSetModuleColor(false);
                oldBasic = null;
            }
        }
        // Moves the pepper to the touch's world point every frame the method gets this far.
        transform.localPosition = Camera.main.ScreenToWorldPoint(tMousePos);
        bool canMoveCamera = false;
        // Edge scrolling is allowed only while zoomed in below m_cameraSize and while vHandleBoo
        // is set.
        if (Camera.main.orthographicSize < BonusCameraControll.instence.m_cameraSize)
        {
            canMoveCamera = true;
        }
        // Within 30 px of an edge, the camera moves twice by a diagonal x/z step scaled by
        // orthographicSize/50; for example, size 25 moves it by (-0.5,0,-0.5) twice at the left
        // edge.
        if (tMousePos.x < 30 && canMoveCamera && BonusCameraControll.instence.vHandleBoo)
        {
            BonusCameraControll.instence.fSetCamePosition(new Vector3(-1f, 0, -1f) * (Camera.main.orthographicSize / 50));
            BonusCameraControll.instence.fSetCamePosition(new Vector3(-1f, 0, -1f) * (Camera.main.orthographicSize / 50));
        }
        if (tMousePos.x > _cameraWidth - 30 && canMoveCamera && BonusCameraControll.instence.vHandleBoo)
        {
            BonusCameraControll.instence.fSetCamePosition(new Vector3(1f, 0, 1f) * (Camera.main.orthographicSize / 50));
            BonusCameraControll.instence.fSetCamePosition(new Vector3(1f, 0, 1f) * (Camera.main.orthographicSize / 50));
        }
        if (tMousePos.y < 30 && canMoveCamera && BonusCameraControll.instence.vHandleBoo)
        {
            BonusCameraControll.instence.fSetCamePosition(new Vector3(1f, 0, -1f) * (Camera.main.orthographicSize / 50));
            BonusCameraControll.instence.fSetCamePosition(new Vector3(1f, 0, -1f) * (Camera.main.orthographicSize / 50));
        }
        if (tMousePos.y > _cameraHeight - 30 && canMoveCamera && BonusCameraControll.instence.vHandleBoo)
        {
            BonusCameraControll.instence.fSetCamePosition(new Vector3(-1f, 0, 1f) * (Camera.main.orthographicSize / 50));
            BonusCameraControll.instence.fSetCamePosition(new Vector3(-1f, 0, 1f) * (Camera.main.orthographicSize / 50));
        }
    }

    private void OnMouseDown()
    {
        fDown();
    }

    public void fDown()
    {
        if (!BonusPlayerControl.instance.m_peperDragBoo)
        {
            return;
        }
        SoundControl.instance.fPlaySound("up chili", "Audio/AudioEffect/", false);
        m_animator.Play("Idel");
        // Turns off the camera roller while the pepper is held.
        BonusCameraControll.instence.fGetvRollerBoo = false;
        BonusPlayerControl.instance.fensconcePeperAll(this);
        // The pepper's own collider is off while it is held, and fUp switches it back on.
        GetComponent<BoxCollider>().enabled = false;
        vDrag = false;
    }

    private void OnMouseUp()
    {
        fUp();
    }

    public void fUp()
    {
        if (!BonusPlayerControl.instance.m_peperDragBoo)
        {
            return;
        }
        SoundControl.instance.fPlaySound("up chili", "Audio/AudioEffect/", false);
        // Outside guided placement, the go button is restored on release.
        if (!BonusControl.instance.vPlaceBoo)
        {
            BonusPlayerControl.instance.fresetShowGoBtn();
        }
        BonusPlayerControl.instance.fshowPeperAll();
        GetComponent<BoxCollider>().enabled = true;
        BonusCameraControll.instence.fGetvRollerBoo = true;
        vDrag = true;
        // With a claimed tile, the pepper snaps to the tile's x/z at height 0. In guided mode, a
        // valid spot moves the hint on and locks further dragging.
        if (oldBasic != null)
        {
            transform.position = new Vector3(oldBasic.transform.position.x, 0f, oldBasic.transform.position.z);
            m_animator.Play("Idel");
            if (BonusControl.instance.vPlaceBoo && BonusControl.instance.vPeperPlaceHint.GetComponent<GuigeControl>().fDetectionPeperPlace(oldBasic.m_index, m_PeperType))
            {
                BonusControl.instance.vPeperPlaceHint.GetComponent<GuigeControl>().fGoPlayNextHint();
                vDragBoo = false;
            }
        }
        else if (oldBasic == null)
        {
            BonusPlayerControl.instance.fRemoveAtPeperAndBasic(m_peperIndex);
            BonusPlayerControl.instance.fAddPeperUiList(m_oldIndex);
            Destroy(gameObject);
        }
    }
}
