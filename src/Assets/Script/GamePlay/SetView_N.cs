/*
 * Drives a settings panel: it fades the panel in and out, switches sound-effect and music muting
 * on the shared SoundControl sources, saves each choice through SceneMsg, and shows or hides the
 * about and recommendation panels. Start sets the button sprites from the saved flags, and the
 * toggle handlers later read those sprite names as the current on/off state, so Start must run
 * before any toggle.
 */
using UnityEngine;

/// <summary>
///     设置UI控制.
/// </summary>
public class SetView_N : MonoBehaviour
{
    /// <summary>
    ///     打开关闭按钮
    /// </summary>
    public TweenAlpha vTweenAlpha;

    /// <summary>
    ///     声音按钮
    /// </summary>
    public UIButton vSoundBtn;

    /// <summary>
    ///     音乐按钮
    /// </summary>
    public UIButton vMusicBtn;

    /// <summary>
    ///     精彩推荐界面
    /// </summary>
    public GameObject vAdPanel;

    /// <summary>
    ///     关于界面
    /// </summary>
    public GameObject vAboutPanel;

    private void Start()
    {
        // Any click on the about panel closes it by collapsing its scale to zero.
        UIEventListener.Get(vAboutPanel).onClick += fCloseAbout;
        // These sprite names are also the state that fClickSound and fClickMusic compare against,
        // so the strings here and there must match.
        if (SceneMsg.instance.vSound)
        {
            vSoundBtn.normalSprite = "voice";
        }
        else
        {
            vSoundBtn.normalSprite = "voice_close";
        }

        if (SceneMsg.instance.vMusic)
        {
            vMusicBtn.normalSprite = "music";
        }
        else
        {
            vMusicBtn.normalSprite = "music_close";
        }
    }

    /// <summary>
    ///     打开设置界面
    /// </summary>
    public void fClickSet()
    {
        SoundControl.instance.fPlaySound("key");
        // An alpha of exactly 0 (fully hidden) fades the panel in; any other value, including a
        // fade still in progress, plays the fade back toward hidden.
        if (vTweenAlpha.GetComponent<UIPanel>().alpha == 0)
        {
            vTweenAlpha.PlayForward();
        }
        else
        {
            vTweenAlpha.PlayReverse();
        }
    }

    /// <summary>
    ///     设置声音开关
    /// </summary>
    public void fClickSound()
    {
        SoundControl.instance.fPlaySound("key");
        // The state comes from the sprite name, not SceneMsg; the mute flag, sprite and saved
        // value are changed together so they stay in step.
        if (vSoundBtn.normalSprite == "voice")
        {
            SoundControl.instance.vSoundSource.mute = true;
            vSoundBtn.normalSprite = "voice_close";
            SceneMsg.instance.fSaveSound(false);
        }
        else
        {
            SoundControl.instance.vSoundSource.mute = false;
            vSoundBtn.normalSprite = "voice";
            SceneMsg.instance.fSaveSound(true);
        }
    }

    /// <summary>
    ///     设置音乐开关
    /// </summary>
    public void fClickMusic()
    {
        SoundControl.instance.fPlaySound("key");
        if (vMusicBtn.normalSprite == "music")
        {
            SoundControl.instance.vAudioSource.mute = true;
            vMusicBtn.normalSprite = "music_close";
            SceneMsg.instance.fSaveMusic(false);
        }
        else
        {
            SoundControl.instance.vAudioSource.mute = false;
            vMusicBtn.normalSprite = "music";
            SceneMsg.instance.fSaveMusic(true);
        }
    }

    /// <summary>
    ///     打开关于游戏页面
    /// </summary>
    public void fClickAbout()
    {
        // Grows the panel to full size over one second with a bounce; because fCloseAbout sets the
        // scale back to zero, each opening replays the animation.
        iTween.ScaleTo(vAboutPanel,
            iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "looptype",
                iTween.LoopType.none));
    }

    private void fCloseAbout(GameObject go)
    {
        vAboutPanel.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    ///     打开精彩推荐接口
    /// </summary>
    public void fClickMoreWonderful()
    {
        vAdPanel.SetActive(true);
    }

    public void fClickURL()
    {
        // Opens a fixed external address through the platform's URL handler.
        Application.OpenURL("https://itunes.apple.com/us/app/san-guo-pao-ku/id1022708974?l=zh&ls=1&mt=8");
    }

    /// <summary>
    ///     关闭精彩推荐界面
    /// </summary>
    public void fCloseAD()
    {
        vAdPanel.SetActive(false);
    }

    /// <summary>
    ///     退出游戏
    /// </summary>
    public void fQuit()
    {
        // On any other platform this method does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidBilling.instence.fExit();
        }
    }
}
