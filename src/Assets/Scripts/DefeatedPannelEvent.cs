/*
 * Handles the retry, back and next buttons on the end-of-level panel. Retry and a successful next
 * both restart play through BonusControl.fReplayTrial, hide this panel, the win background and
 * OverPannelMH_bg, show BulbControl again and reset the diamond effect. Back records the level in
 * vBarConfig and hands control to BonusControl.fExcGame. Next advances vLevelIndex within the
 * chapter's limit, or falls back to back.
 */
using UnityEngine;

public class DefeatedPannelEvent : MonoBehaviour {
	public UIButton uiResetBtn;
	public UIButton uiBackLevelBtn;
	public UIButton uiNextLevelBtn;
    public GameObject vWinBG;
	// Use this for initialization
	void Start () {
		EventDelegate.Add(uiResetBtn.onClick, fResetGame);
		EventDelegate.Add(uiBackLevelBtn.onClick, fBackLevel);
		// The next button is optional; the other two are registered without a check.
		if(uiNextLevelBtn!=null){
			EventDelegate.Add(uiNextLevelBtn.onClick, fNextLevel);
		}
	}
	
	public void fResetGame()
   {
		if(SceneMsg.instance.vMusic){
			SoundControl.instance.fStopBgAudio(true);
		}
		SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/", false);
		// The current level index is stored as this chapter's vBarConfig entry before the replay.
		SceneMsg.instance.vBarConfig[SceneMsg.instance.vChapterInt] = SceneMsg.instance.vLevelIndex;
		vWinBG.SetActive(false);
		BonusControl.instance.fReplayTrial();
		gameObject.SetActive(false);
		OverPannelMH_bg.Instance.gameObject.SetActive(false);
		BulbControl.Instance.gameObject.SetActive(true);
		// The diamond effect gets fOpenDiaEff and is then deactivated, only if it exists.
		if(BonusControl.instance.vDiamond_Effect != null){
			BonusControl.instance.vDiamond_Effect.GetComponent<DiaEffControl>().fOpenDiaEff();
			BonusControl.instance.vDiamond_Effect.gameObject.SetActive(false);
		}
	}
	
  public void fBackLevel()
  {
		if(SceneMsg.instance.vMusic){
			SoundControl.instance.fStopBgAudio(true);
		}
		SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/", false);
		SceneMsg.instance.vBarConfig[SceneMsg.instance.vChapterInt] = SceneMsg.instance.vLevelIndex;
	    BonusControl.instance.fExcGame();
	}

    public void fNextLevel()
    {
		if(SceneMsg.instance.vMusic){
			SoundControl.instance.fStopBgAudio(true);
		}
		// Chapters 1 through vLevelCountXu stop at vLevelCount, and chapter 0 stops at
		// vLevelCountXu. For example, in chapter 0 with vLevelCountXu at 3, level 2 moves to 3,
		// while level 3 goes back. Any other chapter always goes back.
		if (SceneMsg.instance.vChapterInt > 0 && SceneMsg.instance.vChapterInt
			<= BonusLevelControl.vLevelCountXu)
		{
			if (SceneMsg.instance.vLevelIndex < BonusLevelControl.vLevelCount)
			{
				SceneMsg.instance.vLevelIndex++;
			}
			else
			{
				// fBackLevel plays its own click sound, so the return skips the second sound
				// below.
				fBackLevel();
				return;
			}
		}
		else if (SceneMsg.instance.vChapterInt == 0)
		{
			if (SceneMsg.instance.vLevelIndex 
			< BonusLevelControl.vLevelCountXu)
			{
				SceneMsg.instance.vLevelIndex++;
			}
			else
			{
				fBackLevel();
				return;
			}
		}
		else
		{
			fBackLevel();
			return;
		}
		// Reached only after the level index has been increased.
		SoundControl.instance.fPlaySound("dianJi","Audio/bonusaudio/",false);
		BonusControl.instance.fReplayTrial();
    	vWinBG.SetActive(false);
    	gameObject.SetActive(false);
		OverPannelMH_bg.Instance.gameObject.SetActive(false);
		BulbControl.Instance.gameObject.SetActive(true);
		if(BonusControl.instance.vDiamond_Effect != null){
			BonusControl.instance.vDiamond_Effect.GetComponent<DiaEffControl>().fOpenDiaEff();
			BonusControl.instance.vDiamond_Effect.gameObject.SetActive(false);
		}
    }
}
