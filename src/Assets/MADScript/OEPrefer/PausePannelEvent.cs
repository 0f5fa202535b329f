/*
 * Drives the pause panel: on Start it scales itself to the screen aspect and wires each button's
 * click to a handler. Quit and restart log an analytics failure cause before calling into
 * BonusControl. The music and sound buttons flip and save the SceneMsg setting, reapply it and
 * swap their icon sprite. fInit resyncs both icons with the saved settings.
 */
using UnityEngine;

public class PausePannelEvent : MonoBehaviour
{
    public UIButton m_GoBack;
    public UIButton m_GoAgain;
    public UIButton m_GoLevel;
    public UIButton m_BgMusic;
    public UIButton m_MusicEffect;
    public UILabel vLevelLbl;

    public UISprite m_levelIndexSp;
    public UISprite m_bgMusicSp;
    public UISprite m_MusicEffectSp;

    void Start()
    {
        // Scale is the aspect ratio divided by 16:9, so 1920x1080 gives 1 and 1024x768 gives 0.75,
        // while z stays 1.
        float wScale = (float)Screen.width / (float)Screen.height / 1.7777778f;
        this.transform.localScale = new Vector3(wScale, wScale, 1);
        EventDelegate.Add(m_GoBack.onClick, fGoBack);
        EventDelegate.Add(m_GoAgain.onClick, fGoAgain);
        EventDelegate.Add(m_GoLevel.onClick, fGoLevel);
        EventDelegate.Add(m_BgMusic.onClick, fSetBgMusic);
        EventDelegate.Add(m_MusicEffect.onClick, fSetMusicEffect);
    }

    public void fInit()
    {
        if (SceneMsg.instance.vMusic)
            m_bgMusicSp.spriteName = "music";
        else
            m_bgMusicSp.spriteName = "music_close";

        if (SceneMsg.instance.vSound)
            m_MusicEffectSp.spriteName = "voice";
        else
            m_MusicEffectSp.spriteName = "voice_close";
    }

    //退出游戏
    public void fGoBack()
    {
        // The event label joins vChapterInt plus 5 with vLevelIndex, and the cause marks an exit.
        TalkingData.instance.fOnFaildWithCause("场景" + (SceneMsg.instance.vChapterInt + 5) + "关卡" + SceneMsg.instance.vLevelIndex + "所用时间", "退出!");
        BonusControl.instance.fClickPauseGmae();
    }
    //重新开始
    public void fGoAgain()
    {
        TalkingData.instance.fOnFaildWithCause("场景" + (SceneMsg.instance.vChapterInt + 5) + "关卡" + SceneMsg.instance.vLevelIndex + "所用时间", "重新开始!");
        // Player state is reset before the game is unpaused and the trial replayed.
        BonusPlayerControl.instance.fInit();
        BonusControl.instance.fClickPauseGmae();
        BonusControl.instance.fReplayTrial();
    }
    //进入关卡退出游戏
    public void fGoLevel()
    { 
        BonusControl.instance.fExcGame();
    }

    public void fSetBgMusic()
    {
        // The inverted setting is saved first, so both SoundControl.fInit and the icon choice see
        // the new value.
        SceneMsg.instance.fSaveMusic(!SceneMsg.instance.vMusic);
        SoundControl.instance.fInit();
        if (SceneMsg.instance.vMusic)
            m_bgMusicSp.spriteName = "music";
        else
            m_bgMusicSp.spriteName = "music_close";
    }
    public void fSetMusicEffect()
    {
        SceneMsg.instance.fSaveSound(!SceneMsg.instance.vSound);
        SoundControl.instance.fInit();
        if (SceneMsg.instance.vSound)
            m_MusicEffectSp.spriteName = "voice";
        else
            m_MusicEffectSp.spriteName = "voice_close";
    }
}
