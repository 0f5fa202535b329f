// Boot and the menus, run through host/'s scene table: boot and progress, the game-scene choice, the level choice,
// the newcomer gift and badges, the statement and the settings.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Levels builds one LevelInfo per star count, numbered from 1, with the other constructor
	/// values fixed. For example, Levels(2) is level 1 with 2 stars.
	/// </summary>
	static List<LevelInfo> Levels(params int[] stars)
	{
		List<LevelInfo> list = new List<LevelInfo>();
		for (int i = 0; i < stars.Length; i++) list.Add(new LevelInfo(i + 1, stars[i], 100, 1, 0, 0));
		return list;
	}

	// Accepts the statement on the select screen and enters "ModeSelection".
	static void EnterModeSelection()
	{
		// These taps are not asserted; only the arrival in ModeSelection is.
		World.Tap("CheckTog");
		World.Tap("SubmitBtn");
		World.Tap("StartBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "ModeSelection"));
	}

	[Fact]
	public void Boot_saves_the_default_progress_and_a_second_run_restores_it()
	{
		// Both boots share this directory, so the second one reads what the first one saved.
		string dir = World.NewDir();
		World.Boot(dir);
		SceneMsg sm = SceneMsg.instance;
		Assert.Equal(1f, sm.vSliLoad.value);
		// The save holds one tab-separated row per level, ending in CRLF. A fresh device has only
		// scene 0, level 1, with no stars and no score.
		Assert.Equal("0\t1\t0\t0\t0\t0\t0\r\n", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.log")));
		Assert.True(sm.vMusic && sm.vSound);
		// There are twelve badges, none earned.
		Assert.Equal(new int[12], PlayerPrefsX.GetIntArray("Bade"));
		Assert.Equal(sm.vSelectControl.vOpenParent, sm.vOpenGo.transform.parent);
		Assert.NotNull(World.Find("Statement"));					// first run: the statement comes first
		Assert.Empty(Engine.Errors);

		// The stars are changed in memory and written by fSaveFile. The diamonds are set both in
		// SceneMsg and in PlayerPrefs before the reboot.
		sm.vSceneList[0][0].vStarNum = 3;
		sm.vSceneList.Add(1, Levels(2));
		sm.fSaveFile();
		sm.vDiamondNum = 7;
		PlayerPrefs.SetInt("DiamondNum", 7);
		World.Boot(dir);
		sm = SceneMsg.instance;
		Assert.Equal(new[] { 0, 1 }, sm.vSceneList.Keys);
		Assert.Equal(3, sm.vSceneList[0][0].vStarNum);
		Assert.Equal(2, sm.vSceneList[1][0].vStarNum);
		Assert.Equal(7, sm.vDiamondNum);
		Assert.True(sm.vMusic && sm.vSound);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Only_scenes_with_progress_can_be_chosen_and_a_choice_opens_its_levels()
	{
		World.Boot(World.NewDir());
		EnterModeSelection();
		// A fresh boot has progress only in scene 0, so only China is enabled, and tapping a
		// disabled scene reports false.
		Assert.True(World.Get<UIButton>("中国").isEnabled);
		Assert.False(World.Get<UIButton>("泰国").isEnabled);
		Assert.Null(World.Find("UV印度"));
		Assert.False(World.Tap("泰国"));

		Assert.True(World.Tap("中国"));
		Assert.True(World.Until(() => Application.loadedLevelName == "CheckLevel"));
		Assert.Equal(Scene.China, SceneMsg.instance.vScene);
		Assert.False(SoundControl.instance.vAudioSource.mute);		// muted for the change, back on in the level choice
		Assert.Empty(Engine.Errors);
	}

	// Plays level LEVEL of game scene SCENE on a device with PROGRESS, each round's chili onto player tile TILE.
	static SettlementUI_N Play(int scene, int level, string progress, int tile)
	{
		// PROGRESS separates scenes with ";" and levels with ",". For example, "3,3,3,3,0" is
		// China levels 1 to 4 at 3 stars with level 5 open.
		JalrinoGameController jgc = ClassicTests.EnterLevel(scene, level, 5, progress);
		for (int r = 0; r < 3; r++) ClassicTests.Round(jgc, tile);
		ClassicTests.CloseBadges();
		return SettlementUI_N.instance;
	}

	[Fact]
	public void The_select_screen_shows_stars_and_diamonds_and_its_store_button_opens_the_store()
	{
		// The rows give 3 + 2 stars in China and 1 in Thailand, 6 in all. The 7 is the diamond
		// count vCoinLbl shows.
		World.Boot(World.Device("0\t1\t3\t900\t0\t1\t0\r\n0\t2\t2\t500\t0\t1\t0\r\n1\t1\t1\t300\t0\t1\t0\r\n", 7));
		World.Tap("StartBtn");
		// The store exists but starts hidden.
		Assert.True(World.Until(() => SotreUI_N.instance != null && !World.Get<SotreUI_N>("StoreUI").gameObject.activeSelf));
		Assert.Equal("6", World.Get<UILabel>("vStarTotalLbl").text);
		Assert.Equal("7", World.Get<UILabel>("vCoinLbl").text);
		// Each scene counts its stars out of 27, which is nine levels of three stars.
		Assert.Equal(new[] { "中国 5/27", "泰国 1/27", "墨西哥 0/27", "印度 0/27" },
			World.Get<ModeSelection_N>("UIRoot").vItemLists.Select(i => i.vNameLbl.text + " " + i.vPercentagLbl.text));
		Assert.True(World.Tap("StoreBtn"));
		Assert.NotNull(World.Find("StoreUI"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Game_scenes_open_at_15_32_and_50_stars()
	{
		// 4 levels × 3 = 12, and three more stars on level 5 reach 15, so Thailand (key 1) opens.
		SettlementUI_N s = Play(0, 5, "3,3,3,3,0", 2);								// China level 5 to 15 stars
		Assert.True(s.vUnLockPanel.activeSelf);
		Assert.Equal("15", s.vUnlockTipLbl.text);
		Assert.Equal(new[] { 0, 1 }, SceneMsg.instance.vSceneList.Keys);

		// China's 27 stars plus Thailand's 7 × 3 = 21 make 48. Three more on Thailand level 8 pass
		// 50, which opens India (key 3).
		s = Play(1, 8, "3,3,3,3,3,3,3,3,3;3,3,3,3,3,3,3,0;0", 0);					// 48 stars and Mexico open: to 51
		Assert.Equal("50", s.vUnlockTipLbl.text);
		Assert.Equal(new[] { 0, 1, 2, 3 }, SceneMsg.instance.vSceneList.Keys);
		World.Tap("BackLevelBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "CheckLevel"));
		World.Tap("BackBtn");
		World.Tap("StartBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "ModeSelection"));
		// The frame lets the select screen enable its buttons before they are checked.
		Engine.Frame();
		foreach (string country in Tables.Countries) Assert.True(World.Get<UIButton>(country).isEnabled);
	}

	[Fact]
	public void Level_choice_shows_locks_and_stars_and_a_tap_plays_the_level()
	{
		// "3,1" gives level 1 three stars and level 2 one star. Level 3 is not listed, so it is
		// disabled, Thailand has no levels, and the total shows 4.
		World.ToLevelChoice("3,1");
		CheckLevelUI_N check = CheckLevelUI_N.instance;
		Assert.Equal("china_level_normal", check.vChinaItemList[1].vBackground.spriteName);
		// One star of three fills the level's bar to a third.
		Assert.Equal(1 / 3f, check.vChinaItemList[1].vSprFill.fillAmount, 3);
		Assert.Equal("china_level_disabled", check.vChinaItemList[2].vBackground.spriteName);
		Assert.Equal("thai_level_disabled", check.vThinItemList[0].vBackground.spriteName);
		Assert.Equal("[b]4[-]", check.vCrossing.vStarNumLbl.text);
		Assert.False(World.Tap("China3"));

		World.Tap("HelpBtn");										// the help panel holds the levels until closed
		World.Tap("China1");
		Assert.Equal("CheckLevel", Application.loadedLevelName);
		World.Tap("TipClick");
		Assert.Empty(Engine.Errors);

		World.Tap("China2");
		Assert.True(World.Until(() => Application.loadedLevelName == "MainScene"));
		Assert.Equal(Scene.China, SceneMsg.instance.vScene);
		Assert.Equal(2, SceneMsg.instance.vLevelID);
	}

	[Fact]
	public void Back_from_the_level_choice_sets_the_select_screen_going_again()
	{
		// The device here has only China level 1 open.
		World.ToLevelChoice("0");
		SceneMsg sm = SceneMsg.instance;
		World.Tap("BackBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "Login"));
		Engine.Frame();
		Assert.Same(sm, SceneMsg.instance);						// the first SceneMsg stays, the scene's new one goes
		Assert.Null(World.Find("vTipPanel"));						// no second loading
		Assert.NotNull(World.Find("StartBtn"));
		// The surviving SceneMsg is rewired to the select control of the reloaded Login scene.
		Assert.Same(SceneMsg.instance.vSelectControl, World.Get<SelectSceneControl>("UIRoot"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void A_last_level_with_two_stars_opens_the_next_and_a_finish_plays_the_unlock()
	{
		World.ToLevelChoice("3,2;1;3,3,3,3,3,3,3,3,3");
		SceneMsg sm = SceneMsg.instance;
		Assert.Equal(3, sm.vSceneList[0].Count);					// 2 stars on the last: level 3 opens
		Assert.Single(sm.vSceneList[1]);							// 1 star: no
		Assert.Equal(9, sm.vSceneList[2].Count);					// there is no level 10

		// "3;0" is China level 1 at three stars and Thailand level 1 open. Finishing Thailand
		// level 1 for the first time sets vUnLock.
		Play(1, 1, "3;0", 0);										// a first finish of Thailand level 1
		sm = SceneMsg.instance;
		Assert.True(sm.vUnLock);
		World.Tap("BackLevelBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "CheckLevel" && CheckLevelUI_N.instance != null));
		Engine.Frame();
		// Back in the level choice, the unlock adds Thailand level 2, activates its collider and
		// clears vUnLock.
		Assert.Equal(2, sm.vSceneList[1].Count);
		Assert.True(CheckLevelUI_N.instance.vThinItemList[1].vBoxCollider.activeSelf);
		Assert.False(sm.vUnLock);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void The_newcomer_gift_gives_diamonds_rockets_and_badge_0_once()
	{
		// This is a fresh save, so the gift has not yet been taken.
		World.Boot(World.NewDir());
		SceneMsg sm = SceneMsg.instance;
		Engine.LoadScene("CheckLevel");
		Assert.True(World.Until(() => World.Find("WelfareBtn") != null));
		Assert.False(CheckLevelUI_N.instance.isClick);				// levels wait for the gift
		// Even two taps leave only 3 diamonds and 3 rockets.
		World.Tap("WelfareBtn");
		World.Tap("WelfareBtn");
		Assert.Equal(3, sm.vDiamondNum);
		Assert.Equal(3, PlayerPrefs.GetInt("RocketNum"));

		Assert.True(World.Until(() => World.Find("BadgeUI") != null));
		World.Tap("BadgeCloseBtn");									// not while the badge is rising
		Assert.NotNull(World.Find("BadgeUI"));
		// Badge 0 is recorded once its rise has finished.
		Assert.True(World.Until(() => PlayerPrefsX.GetIntArray("Bade")[0] == 1));
		Assert.True(World.Get<BadgeUI_N>("BadgeUI").vTogBadgList[0].value);

		World.Tap("BadgeCloseBtn");									// then the first level tip, once
		Assert.NotNull(World.Find("TipClick"));
		// LevelTipIndex 1 marks the tip as shown.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelTipIndex"));
		World.Tap("TipClick");
		Assert.True(CheckLevelUI_N.instance.isClick);
		Assert.False(CheckLevelUI_N.instance.isHelp);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Statement_and_sound_settings_survive_a_restart()
	{
		string dir = World.NewDir();
		World.Boot(dir);
		Assert.Null(World.Find("vEffectGO"));
		Assert.False(World.Tap("SubmitBtn"));						// not before the box is ticked
		World.Tap("CheckTog");
		World.Tap("SubmitBtn");
		Assert.Null(World.Find("Statement"));
		UIPanel set = World.Get<UIPanel>("SetPanel");
		foreach (float alpha in new[] { 0f, 1f, 0f })								// hidden until SetBtn, which toggles it
		{
			// A second of play lets each fade settle before the alpha is checked.
			Engine.Run(1);
			Assert.Equal(alpha, set.alpha);
			World.Tap("SetBtn");
		}
		// The sound button shows "voice" while sound is on. After the restart, both buttons show
		// their "_close" sprites.
		Assert.Equal("voice", World.Get<UISprite>("SoundBtn").spriteName);
		World.Tap("SoundBtn");
		World.Tap("MusicBtn");
		Assert.True(SoundControl.instance.vSoundSource.mute);
		Assert.True(SoundControl.instance.vAudioSource.mute);
		World.Tap("AboutBtn");
		Engine.Run(1.5f);
		// After 1.5 s the about panel has grown to full size, and a tap on it shrinks it to zero
		// at once.
		Assert.Equal(Vector3.one, World.Find("AboutPanel").transform.localScale);
		World.Tap("AboutPanel");
		Assert.Equal(Vector3.zero, World.Find("AboutPanel").transform.localScale);
		World.Tap("MoreBtn");
		Assert.NotNull(World.Find("AdPanel"));
		World.Tap("CloseADBtn");
		Assert.Null(World.Find("AdPanel"));

		World.Boot(dir);
		Assert.Null(World.Find("Statement"));						// agreed once: straight to the select screen
		Assert.True(SoundControl.instance.vSoundSource.mute);
		Assert.True(SoundControl.instance.vAudioSource.mute);
		// The frame lets the buttons pick up the restored settings before their sprites are read.
		Engine.Frame();
		Assert.Equal("voice_close", World.Get<UISprite>("SoundBtn").spriteName);
		Assert.Equal("music_close", World.Get<UISprite>("MusicBtn").spriteName);
		Assert.Empty(Engine.Errors);
	}
}
