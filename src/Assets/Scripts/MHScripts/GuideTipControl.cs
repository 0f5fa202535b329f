/*
 * Runs the tutorial hints for levels 1 to 4, choosing dialog lines from SceneMsg's level index and
 * showing them one click at a time. fSetLabelDialog shows the next line, places the dialog box and
 * moves the player's 3D marker. vIndex separately counts the steps handed to BulbControl to set
 * button depths. Each step hooks the next handler onto a button's onClick through EventDelegate
 * and often removes its own, so in levels 2 and 4 the order runs from the dialog button to the
 * bulb-open button, then the pass or hint button. Levels 1 to 3 end in OnLevelOneNextClick, which
 * shows the placement hint and destroys this object. Level 4's first click only deactivates it,
 * and the later steps resume from a call to flevelFourHint_two.
 */
using UnityEngine;
using System.Collections;

public class GuideTipControl : MonoBehaviour {
    /// <summary>
    /// Hint lines for the current level; stays null for any level outside 1 to 4, and then no hint
    /// flow starts.
    /// </summary>
    string[] vHintContent;
    /// <summary>
    /// Marker position per line, indexed like vHintContent, so it needs at least as many entries as
    /// the level has lines.
    /// </summary>
    public int [] vHintPoint;
    /// <summary>
    /// Step counter for BulbControl's depth setters; levels 2 and 4 each pass 0, 1 and 2 in turn.
    /// </summary>
    public int vIndex;
    public GameObject vPeperDialog;
    public UIButton vNextButton;
	public UILabel vLabel;
	/// <summary>
	/// Index of the next line; fSetLabelDialog reads then increments it, and later handlers compare
	/// it with the array length so no step reads past the last line.
	/// </summary>
	public int vLabelIndex;
    public GameObject vHandHint;

    void Start()
    {
        if(SceneMsg.instance.vLevelIndex == 1)
        {
            vHintContent = new string[] { "把我拖到影子位置吧！" };
        }
        else if(SceneMsg.instance.vLevelIndex == 2)
        {
            vHintContent = new string[] { "化身烈焰，攻击十字区域，伤害值翻倍。", "点击一键过关试试吧" };
        }
        else if(SceneMsg.instance.vLevelIndex == 3)
        {
            vHintContent = new string[] { "化身推手，助你退走敌人" };
        }
        else if(SceneMsg.instance.vLevelIndex == 4)
        {
            vHintContent = new string[] { "化作闪电，消灭直线上的敌人", "试试位置提示吧", "按照提示继续吧" };
        }

        vIndex = 0;
        // Level 3 reuses level 1's one-click flow, since both have a single line.
        if(SceneMsg.instance.vLevelIndex == 1 || SceneMsg.instance.vLevelIndex == 3)
        {
            fLevelOneHint();
        }
        else if(SceneMsg.instance.vLevelIndex == 2)
        {
            fLevelTwoHint();
        }
        else if(SceneMsg.instance.vLevelIndex == 4)
        {
            flevelFourHint();
        }
    }
    //插入对白
    void fSetLabelDialog()
    {
        vLabel.text = vHintContent[vLabelIndex];
        // Resetting the typewriter makes the new text type out again from its start.
        vLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
		// The dialog's x follows the line's point: point 0 gives x = 150, point 2 gives x = 450.
		vPeperDialog.transform.localPosition = new Vector3(150 * (vHintPoint[vLabelIndex] + 1), 170f, -800f);
        BonusPlayerControl.instance.fSetPeper3DUiPoint(vHintPoint[vLabelIndex]);
		vLabelIndex++;
    }
    //第一关hint
    public void fLevelOneHint()
    {
		fSetLabelDialog();
        EventDelegate.Add(vNextButton.onClick, OnLevelOneNextClick);
    }
    void fsetDialog()
    {
		vPeperDialog.transform.localPosition = default(Vector3);
    }
    //第一关hint 对话框层
    public void OnLevelOneNextClick()
    {
        BonusPlayerControl.instance.fSetPeper3DUiPoint(-1);
        // The placement hint and its world animator are each null-checked before being shown.
        if(BonusControl.instance.vPeperPlaceHint!=null){
			BonusControl.instance.vPeperPlaceHint.SetActive(true);
			if(BonusControl.instance.vPeperPlaceHint.GetComponent<GuigeControl>().vWoldAnimator!=null){
				BonusControl.instance.vPeperPlaceHint.GetComponent<GuigeControl>().vWoldAnimator.gameObject.SetActive(true);
			}
		}

        if (vHandHint != null)
        {
            Destroy(vHandHint);
        }
        // Destroying this object ends the guide for every level.
        Destroy(gameObject);
	}
    //第二关hint
    void fLevelTwoHint()
    {
		fSetLabelDialog();
		EventDelegate.Add(vNextButton.onClick, fLevelTwoHintClick);
    }

    //第二关hint点击
    public void fLevelTwoHintClick()
    {
		// Level 2 has two lines, so this shows the second; the dialog button is then hidden and
		// the bulb buttons take over.
		if(vLabelIndex<vHintContent.Length){
			fSetLabelDialog();
		}
        
        vNextButton.gameObject.SetActive(false);

        // The pointing hand is parented to the bulb-open button at (150, -130), unit scale, while
        // the bulb panel's scale tween plays backward.
        vHandHint = Instantiate(Resources.Load("Prefabs/Guide/GuidingAnimationDirectHand") as GameObject);
        vHandHint.transform.parent = BulbControl.Instance.vBtnBulbOpen.transform;
        vHandHint.transform.localScale = Vector3.one;
        vHandHint.transform.localPosition = new Vector3(150f, -130f, 0f);
        BulbControl.Instance.vBulbPannel.GetComponent<TweenScale>().PlayReverse();
        EventDelegate.Add(BulbControl.Instance.vBtnBulbOpen.onClick, fLevelTwoNextClick);
        BulbControl.Instance.fsetButDepth_LevelTwoHint(vIndex);
        vIndex++;
    }
    /// <summary>
    /// 点击位置提示：
    /// </summary>
    public void fLevelTwoNextClick()
    {
        // After the two earlier calls vLabelIndex already equals level 2's two lines, so no text
        // changes here.
        if (vLabelIndex < vHintContent.Length)
        {
            fSetLabelDialog();
        }

        // Moves this step off the bulb-open button and waits on the pass button instead.
        EventDelegate.Remove(BulbControl.Instance.vBtnBulbOpen.onClick, fLevelTwoNextClick);
        EventDelegate.Add(BulbControl.Instance.vBtnToPass.onClick, fLevelTwoNextClick_Two);
        BulbControl.Instance.fsetButDepth_LevelTwoHint(vIndex);
        StartCoroutine(IE_deferMoveHand(new Vector3(150f, -550, 0f)));
        vIndex++;

    }
    /// <summary>
    /// 点击一键过关
    /// </summary>
    public void fLevelTwoNextClick_Two()
    {
        EventDelegate.Remove(BulbControl.Instance.vBtnToPass.onClick, fLevelTwoNextClick_Two);
        BulbControl.Instance.fsetButDepth_LevelTwoHint(vIndex);
        // Ends through level 1's closing, which also removes the hand.
        OnLevelOneNextClick();
    }
    //第四关hint
    void flevelFourHint()
    {
		fSetLabelDialog();
        vNextButton.gameObject.SetActive(true);
		EventDelegate.Add(vNextButton.onClick, fLevelFourHintOnClick);
    }

    //第四关hint点击
    public void fLevelFourHintOnClick()
    {
        // Removes itself first so flevelFourHint_two can bind the dialog button again later.
        EventDelegate.Remove(vNextButton.onClick, fLevelFourHintOnClick);
        if (BonusControl.instance.vPeperPlaceHint != null)
        {
            BonusControl.instance.vPeperPlaceHint.SetActive(true);
            BonusControl.instance.vPeperPlaceHint.GetComponent<GuigeControl>().vWoldAnimator.gameObject.SetActive(true);
        }
        BonusPlayerControl.instance.fSetPeper3DUiPoint(-1);
        // Only deactivated, not destroyed, so the later level 4 steps resume with this object's
        // counters intact.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// part two tip
    /// </summary>
	public void flevelFourHint_two()
    {
		// Shows the second of level 4's three lines.
		if(vLabelIndex<vHintContent.Length){
			fSetLabelDialog();
		}
        EventDelegate.Add(vNextButton.onClick, flevelFourHint_Three);
	}
    private void flevelFourHint_Three()
    {
        EventDelegate.Remove(vNextButton.onClick, flevelFourHint_Three);
        vNextButton.gameObject.SetActive(false);

        vHandHint = Instantiate(Resources.Load("Prefabs/Guide/GuidingAnimationDirectHand") as GameObject);
        vHandHint.transform.parent = BulbControl.Instance.vBtnBulbOpen.transform;
        vHandHint.transform.localScale = Vector3.one;
        vHandHint.transform.localPosition = new Vector3(150f, -130f, 0f);
        BulbControl.Instance.vBulbPannel.GetComponent<TweenScale>().PlayReverse();
        EventDelegate.Add(BulbControl.Instance.vBtnBulbOpen.onClick, fLevelFourNextClick);
        BulbControl.Instance.fsetButDepth_LevelFourHint(vIndex);
        vIndex++;
    }

    /// <summary>
    /// 点击位置提示：
    /// </summary>
    public void fLevelFourNextClick()
    {
        EventDelegate.Remove(BulbControl.Instance.vBtnBulbOpen.onClick, fLevelFourNextClick);
        BulbControl.Instance.fsetButDepth_LevelFourHint(vIndex);
        EventDelegate.Add(BulbControl.Instance.vBtnBulbHint.onClick, fLevelFourNextClick_Two);
        // The hand moves toward (150, -450) while the bulb hint button now waits for the click.
        StartCoroutine(IE_deferMoveHand(new Vector3(150f, -450, 0f)));
        vIndex++;
    }
    /// <summary>
    /// 点击一键过关
    /// </summary>
    public void fLevelFourNextClick_Two()
    {
        EventDelegate.Remove(BulbControl.Instance.vBtnBulbHint.onClick, fLevelFourNextClick_Two);
        // Shows the third line; the hand is hidden but kept until the final dialog click destroys
        // it.
        if (vLabelIndex < vHintContent.Length)
        {
            fSetLabelDialog();
        }
        BulbControl.Instance.fsetButDepth_LevelFourHint(vIndex);
        vNextButton.gameObject.SetActive(true);
        vHandHint.SetActive(false);
        EventDelegate.Add(vNextButton.onClick, flevelFourNextClick_three);
    }
    public void flevelFourNextClick_three()
    {

        if (vHandHint != null)
        {
            Destroy(vHandHint);
        }

        OnLevelOneNextClick();
    }


    /// <summary>
    /// Waits 0.3 s, then moves the hand 10% of the remaining gap per step of about 0.01 s. It stops
    /// within 10 units, or once _time, a sum of nominal waits, reaches 0.5, about 50 steps. From
    /// (150, -130) to (150, -550) the gap is 420, and 420 × 0.9^36 ≈ 9.5, so it stops after 36
    /// steps.
    /// </summary>
    IEnumerator IE_deferMoveHand(Vector3 point) {
        yield return new WaitForSeconds(0.3f);
        float _time = 0;
		while(true){
			vHandHint.transform.localPosition = Vector3.Lerp(vHandHint.transform.localPosition, point, 0.1f);
			yield return new WaitForSeconds(0.01f);
			_time +=0.01f;
            if(Vector3.Distance(vHandHint.transform.localPosition, point) <= 10f || _time>=0.5f){
				break;
			}
        }
    }

}
