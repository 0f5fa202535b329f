/*
 * Plays music and sound effects through two AudioSources, muted from the settings in
 * SceneMsg.instance. Every clip comes from Resources through fLoadEffectClip, which caches by full
 * path. fSetBgMusic picks the track for a Music value and restarts playback only when the track
 * name changes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 声音控制: 背景音乐和音效
/// </summary>
public class SoundControl : MonoBehaviour 
{
	public static SoundControl instance;

	public AudioSource vAudioSource;			//背景音乐

	public AudioSource vSoundSource;			//音效

	private string vBgName;						//正在播放的背景音乐

	private Dictionary<string, AudioClip> vClipDic = new Dictionary<string, AudioClip>();	//已加载的声音

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(this);
		}
	}

	/// <summary>
	/// 按照设置打开或关闭音乐和音效
	/// </summary>
	public void fInit()
	{
		vAudioSource.mute = !SceneMsg.instance.vMusic;
		vSoundSource.mute = !SceneMsg.instance.vSound;
	}

	/// <summary>
	/// 设置背景音乐,关卡音乐在场景的两首里随机
	/// </summary>
	public void fSetBgMusic(Music music)
	{
		string name;
		switch(music)
		{
		case Music.ChinaBg:
			// Random.Range(0,2) on ints returns 0 or 1, so each level track is an even choice
			// between two names.
			name = Random.Range(0,2) == 0 ? SoundMsg.vChinaLevelBfAudio : SoundMsg.vChinaLevelBgAudio;
			break;
		case Music.ThailandBg:
			name = Random.Range(0,2) == 0 ? SoundMsg.vThinLevelBfAudio : SoundMsg.vThinLevelBgAudio;
			break;
		case Music.MexicoBg:
			name = Random.Range(0,2) == 0 ? SoundMsg.vMexicoLevelBfAudio : SoundMsg.vMexicoLevelBgAudio;
			break;
		case Music.IndiaBg:
			name = Random.Range(0,2) == 0 ? SoundMsg.vIndLevelBfAudio : SoundMsg.vIndLevelBgAudio;
			break;
		default:
			name = SoundMsg.vSelectSceneBgAudio;
			break;
		}

		// Mute settings are reapplied before the same-track check, so they update even when the
		// music keeps playing.
		fInit();

		if(vBgName == name)					//同一首继续播放
		{
			return;
		}
		vBgName = name;
		vAudioSource.clip = fLoadEffectClip(name, "Audio/");
		vAudioSource.loop = true;
		vAudioSource.Play();
	}

	/// <summary>
	/// 停止或继续背景音乐
	/// </summary>
	public void fStopBgAudio(bool isPlay)
	{
		if(isPlay)
		{
			vAudioSource.Play();
		}
		else
		{
			vAudioSource.Stop();
		}
	}

	/// <summary>
	/// 播放音效,默认在 Audio/AudioEffect/ 下
	/// </summary>
	public void fPlaySound(string name, string folder = SoundMsg.m_commonAudioAddress, bool isLoop = false)
	{
		// Effects share one source, so a new effect replaces one still playing.
		vSoundSource.clip = fLoadEffectClip(name, folder);
		vSoundSource.loop = isLoop;
		vSoundSource.Play();
	}

	/// <summary>
	/// 加载声音(加载过的直接取)
	/// </summary>
	public AudioClip fLoadEffectClip(string name, string folder)
	{
		AudioClip clip;
		// The key is folder plus name. A path that loads nothing is cached as null, and later
		// calls return null without loading again.
		if(!vClipDic.TryGetValue(folder + name, out clip))
		{
			clip = Resources.Load(folder + name, typeof(AudioClip)) as AudioClip;
			vClipDic[folder + name] = clip;
		}
		return clip;
	}
}
