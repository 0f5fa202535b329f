// Classic play, run through host/'s scene table: a level's three rounds and the settlement, a miss and the settlement's
// retry/back, the countdown and the pause menu, the time machine and the diamond trade, and the tutorials.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ClassicTests
{
	/// <summary>
	/// Indexed by game scene; EnterLevel appends the level number to form the button name, e.g.
	/// scene 0, level 2 taps "China2".
	/// </summary>
	static readonly string[] Pages = { "China", "Thai", "Mexico", "India" };

	// Opens level LEVEL of game scene SCENE from the level choice of a device with PROGRESS (World.ToLevelChoice;
	// default: that level open, and level 1 of the scenes before) and tutorial step GUIDE.
	internal static JalrinoGameController EnterLevel(int scene, int level, int guide = 5, string progress = null)
	{
		// The default progress gives each earlier scene one "0" level and this scene LEVEL of
		// them: scene 2, level 1 builds "0;0;0", and scene 0, level 2 builds "0,0".
		World.ToLevelChoice(progress ?? string.Join(";", Enumerable.Repeat("0", scene)) + (scene > 0 ? ";" : "") + string.Join(",", Enumerable.Repeat("0", level)), scene, guide);
		Assert.True(World.Tap(Pages[scene] + level));
		Assert.True(World.Until(() => Application.loadedLevelName == "MainScene"));
		return JalrinoGameController.instance;
	}

	// Waits until the chili can be dragged.
	internal static void Ready(JalrinoGameController jgc)
	{
		Assert.True(World.Until(() => jgc.vChiliGo != null && jgc.vChiliGo.activeSelf && jgc.isPlaying && !jgc.isClick));
	}

	// Drags the chili onto player tile N, as a player does with the mouse.
	static void Drag(int n)
	{
		JalrinoGameController jgc = JalrinoGameController.instance;
		Camera cam = Camera.main;
		Vector3 from = cam.WorldToScreenPoint(jgc.vChiliGo.transform.position + Vector3.up * 0.15f);
		Vector3 to = cam.WorldToScreenPoint(Unit.instance.fGetObjectPoint(MADTool.Instance.PLAYER_AREA_MEMBER[n]));
		Engine.MouseDown(from);
		Engine.Frame();
		// Four moves with a frame each; at i = 4 the pointer is exactly on the tile, and it stays
		// there for one more frame before the release.
		for (int i = 1; i <= 4; i++)
		{
			Engine.MouseMove(Vector3.Lerp(from, to, i / 4f));
			Engine.Frame();
		}
		Engine.Frame();
		Engine.MouseUp();
		Engine.Frame();
	}

	// Plays one round: the chili onto player tile N, OK, and waits for the round's result (next round, replay or end).
	internal static void Round(JalrinoGameController jgc, int n)
	{
		Ready(jgc);
		Drag(n);
		Assert.True(World.Tap("OKBtn"));
		// Both waits are needed: the chili still exists until the map unloads, so waiting only for
		// a chili would return before the round changes.
		Assert.True(World.Until(() => jgc.vChiliGo == null || SettlementUI_N.instance.gameObject.activeSelf));	// the map unloads
		Assert.True(World.Until(() => jgc.vChiliGo != null || SettlementUI_N.instance.gameObject.activeSelf));
	}

	// Closes the badges the settlement shows, once their animation lets it.
	internal static void CloseBadges()
	{
		Assert.True(World.Until(() => World.Find("BadgeCloseBtn") != null));
		// The close button ignores taps while the badge animates, so it is tapped on each poll
		// until the badge panel is gone.
		Assert.True(World.Until(() => { World.Tap("BadgeCloseBtn"); return World.Find("BadgeUI") == null; }));
	}

	static string Save() { return File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.log")); }

	[Fact]
	public void A_level_is_three_rounds_then_the_settlement_shows_saves_and_opens_the_next_level()
	{
		JalrinoGameController jgc = EnterLevel(0, 1);
		Assert.True(World.Until(() => jgc.vReadyGo.activeSelf));								// "ready, go"
		Ready(jgc);
		Assert.Equal("Scene1Level1Round1", MADTool.Instance.READ_FILE_NAME);
		Assert.Equal(3, MADTool.Instance.PLAYER_AREA_MEMBER.Count);
		Assert.Equal(MADTool.Instance.ENEMY_APPEAR_POS.transform.position, jgc.vMonsterGo.transform.position);
		Assert.Equal("TPrefab", MADTool.Instance.ENEMY_APPEAR_POS.GetComponent<BasicShowModule>().box.name);
		for (int r = 1; r <= 3; r++)
		{
			Round(jgc, 2);
			// The trial bar fills a third per hit round: 1/3, 2/3, then 1.
			Assert.Equal(r / 3f, jgc.vTrialFillSpr.fillAmount);
			if (r < 3) Assert.Equal("Scene1Level1Round" + (r + 1), MADTool.Instance.READ_FILE_NAME);
		}
		int score = int.Parse(jgc.vScoreLbl.text);
		Assert.True(score > 0);

		SettlementUI_N s = SettlementUI_N.instance;
		Assert.True(s.gameObject.activeSelf);
		Assert.Equal("[b]3[-]", s.vLblChiliNum.text);
		Assert.True(s.vT1.value && s.vT2.value && s.vT3.value);								// 3 chilis, within the time
		Assert.Equal(1f, s.vSprStarFill.fillAmount);
		Assert.Equal("[b]" + score + "[-]", s.vLblScore.text);
		Assert.Equal("[b]99%[-]", s.vLblRanks.text);
		Assert.Equal("Level  1", s.vLevelTxt.text);
		Assert.Matches(@"^\[b\]00:\d\d\[-\]$", s.vTimeLbl.text);
		Assert.Equal(new List<int> { 1, 2, 3 }, SceneMsg.instance.vBadgDataList);			// rank 80%, 95%, within 30 s
		CloseBadges();
		// Boot writes "0\t1\t0\t0\t0\t0\t0\r\n"; this level's line differs only in the 3 stars and
		// the score shown.
		Assert.Equal("0\t1\t3\t" + score + "\t0\t1\t0\r\n", Save());						// best stars/score, first 3 stars
		// Badge 0 comes from the newcomer gift and 1 to 3 from this settlement's list; there are
		// twelve slots in all.
		Assert.Equal(new[] { 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0 }, PlayerPrefsX.GetIntArray("Bade"));
		// The gift gives 3 diamonds once, whatever the number of taps on it.
		Assert.Equal(3 + 1, PlayerPrefs.GetInt("DiamondNum"));								// the newcomer gift's and the first 3 stars'
		Assert.True(World.Tap("ShareBtn"));													// shared to a WeChat friend
		Assert.True(World.Tap("0"));
		CloseBadges();
		Assert.Equal(1, PlayerPrefsX.GetIntArray("Bade")[11]);
		// The share adds badge 11 and 3 diamonds: 4 + 3 = 7.
		Assert.Equal(4 + 3, PlayerPrefs.GetInt("DiamondNum"));

		Assert.True(World.Tap("NextLevelBtn"));
		Assert.True(World.Until(() => MADTool.Instance.READ_FILE_NAME == "Scene1Level2Round1" && jgc.vChiliGo != null));
		Assert.Equal(2, SceneMsg.instance.vLevelID);
		Assert.False(s.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void A_miss_replays_the_round_and_the_settlement_shows_the_report_retries_and_goes_back()
	{
		JalrinoGameController jgc = EnterLevel(0, 2);
		// A miss leaves the trial index where it was but still counts the chili.
		Round(jgc, 1);																		// folds a bare tile onto the monster
		Assert.Equal(1, jgc.vTrialIndex);
		Assert.Equal("1", jgc.vChiliNumLbl);
		Round(jgc, 0);
		Round(jgc, 1);																		// round 2 turns (Rotate): misses
		Assert.Equal(2, jgc.vTrialIndex);
		Round(jgc, 0);
		Round(jgc, 0);
		SettlementUI_N s = SettlementUI_N.instance;
		// Five chilis for three rounds: two misses and three hits.
		Assert.Equal("[b]5[-]", s.vLblChiliNum.text);
		Assert.False(s.vT2.value);
		CloseBadges();

		Assert.True(World.Tap("GrowthBtn"));												// the growth report
		Assert.True(ReportUI_N.instance.gameObject.activeSelf);
		ReportUI_N report = ReportUI_N.instance;
		Assert.True(World.Tap("AbilityTog"));												// its tabs, one at a time
		Assert.Equal((false, true, false), (report.vResultsPanel.activeSelf, report.vAbilityPanel.activeSelf, report.vT1.value));
		Assert.True(World.Tap("AbilityTog") && World.Tap("RecommendTog"));
		Assert.Equal((false, true, false), (report.vAbilityPanel.activeSelf, report.vRecommendPanel.activeSelf, report.vT2.value));
		Assert.False(s.vOffsetTran.activeSelf);
		Assert.True(World.Tap("ReportBackBtn"));
		Assert.True(s.vOffsetTran.activeSelf);

		Assert.True(World.Tap("ReplayLevelBtn"));
		Assert.True(World.Until(() => MADTool.Instance.READ_FILE_NAME == "Scene1Level2Round1" && jgc.vChiliGo != null));
		Assert.Equal(1, jgc.vTrialIndex);
		// A replay resets both the trial index and the chili count.
		Assert.Equal("0", jgc.vChiliNumLbl);
		for (int r = 1; r <= 3; r++) Round(jgc, 0);
		Assert.True(World.Tap("BackLevelBtn"));
		Assert.True(World.Until(() => Application.loadedLevelName == "CheckLevel"));
		Assert.Empty(Engine.Errors);
	}

	// Mexico and India fold into a box and the chili's tile then moves on: onto the monster's tile it hits, onto
	// another tile it misses.
	[Fact]
	public void In_the_box_scenes_the_chili_tile_moves_on_and_only_the_monsters_tile_counts()
	{
		JalrinoGameController jgc = EnterLevel(2, 1);
		Round(jgc, 1);
		Assert.Equal(1, jgc.vTrialIndex);
		Assert.Equal("0", jgc.vScoreLbl.text);
		Round(jgc, 0);
		Assert.Equal(2, jgc.vTrialIndex);
		Assert.NotEqual("0", jgc.vScoreLbl.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void The_countdown_runs_and_the_pause_menu_stops_it_continues_sets_sound_replays_and_goes_home()
	{
		JalrinoGameController jgc = EnterLevel(0, 2);
		Ready(jgc);
		int limit = jgc.norm.limiTime;
		Assert.Equal(limit + "", jgc.vTimeLbl.text);
		// The extra tenth of a second makes sure the second boundary has passed, so 2.1 s shows
		// limit - 2.
		Engine.Run(2.1f);
		Assert.Equal(limit - 2 + "", jgc.vTimeLbl.text);
		Assert.True(World.Tap("PauseBtn"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("2", PauseGameUI_N.instance.vSprNum.spriteName);
		// With timeScale 0, two seconds of frames leave the label unchanged.
		Engine.Run(2);
		Assert.Equal(limit - 2 + "", jgc.vTimeLbl.text);
		Assert.True(World.Tap("SoundBtn"));
		Assert.True(World.Tap("MusicBtn"));
		Assert.True(SoundControl.instance.vSoundSource.mute && SoundControl.instance.vAudioSource.mute);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound") + PlayerPrefs.GetInt("Music"));
		Assert.True(World.Tap("ContinueBtn"));
		Assert.Equal(1, Time.timeScale);
		Engine.Run(1.1f);
		// 2.1 s + 1.1 s of running time shows limit - 3.
		Assert.Equal(limit - 3 + "", jgc.vTimeLbl.text);

		Round(jgc, 0);
		Assert.Equal(2, jgc.vTrialIndex);
		World.Tap("PauseBtn");
		Assert.True(World.Tap("ReplayBtn"));												// the level again from round 1
		Assert.Equal(1, jgc.vTrialIndex);
		Ready(jgc);
		World.Tap("PauseBtn");
		Assert.True(World.Tap("HomeBtn"));
		Assert.True(World.Until(() => Application.loadedLevelName == "CheckLevel"));
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void The_time_machine_previews_the_fold_and_rockets_are_bought_five_diamonds_each()
	{
		JalrinoGameController jgc = EnterLevel(0, 2);
		SceneMsg sm = SceneMsg.instance;
		// Set on SceneMsg directly. The first tap spends this one rocket, so the second tap finds
		// none.
		sm.vRocketNum = 1;
		Ready(jgc);
		Transform tile = MADTool.Instance.PLAYER_AREA_MEMBER[0].transform;
		Vector3 place = tile.position;
		Assert.True(World.Tap("RocketBtn"));
		Assert.Equal(0, PlayerPrefs.GetInt("RocketNum"));
		Assert.False(jgc.vRocketPanel.activeSelf);
		Assert.NotEqual(Color.white, SceneMapControl.instance.vSenceBg.color);
		Assert.True(World.Until(() => tile.position.y > 0.4f));								// folds ...
		Assert.True(World.Until(() => SceneMapControl.instance.vSenceBg.color == Color.white));	// ... and back
		Assert.True(Vector3.Distance(place, tile.position) < 0.01f);
		Assert.Equal(1, jgc.vTrialIndex);
		Round(jgc, 0);																		// then the round plays as before
		Assert.Equal(2, jgc.vTrialIndex);

		Ready(jgc);
		sm.vDiamondNum = 12;
		Assert.True(World.Tap("RocketBtn"));												// none left: the trade
		Assert.True(jgc.vTradPanel.activeSelf);
		// The open trade panel holds the countdown, and a completed purchase starts it again.
		Assert.False(jgc.isTimer);
		// Each add is one more rocket at five diamonds: from 1 (5) to 3 (15).
		World.Tap("TradeAddBtn");
		World.Tap("TradeAddBtn");
		Assert.Equal("15", jgc.vInputDiamondNum.text);
		// 15 is more than the 12 held, so the store opens and no rocket is added.
		World.Tap("TradeSubmitBtn");														// 3 for 15: too few diamonds
		Assert.True(SotreUI_N.instance.gameObject.activeSelf);
		Assert.Equal(0, sm.vRocketNum);
		// Down to 2 rockets for 10 diamonds, which leaves 12 - 10 = 2.
		World.Tap("TradeReduseBtn");
		World.Tap("TradeSubmitBtn");
		Assert.Equal(2, sm.vRocketNum);
		Assert.Equal(2, PlayerPrefs.GetInt("DiamondNum"));
		Assert.Equal("2", jgc.vRocketLbl.text);
		Assert.False(jgc.vTradPanel.activeSelf);
		Assert.True(jgc.isTimer);
		Assert.Empty(Engine.Errors);
	}

	// Two fingers, 720 pixels apart, each move STEP pixels outwards (inwards if negative) in each of N frames.
	static void Pinch(float step, int n)
	{
		// The fingers start 600 pixels apart in x and 400 in y, about 721 on the diagonal. With
		// STEP 40, each finger's last framed position is 200 pixels further out on each axis.
		Engine.MouseDown(new Vector2(340, 160));
		Engine.SecondFingerDown(new Vector2(940, 560));
		// The first frame registers the presses before any move. The move for i = N + 1 gets no
		// frame before the fingers lift.
		for (int i = 1; i <= n + 1; i++)
		{
			Engine.Frame();
			Engine.MouseMove(new Vector2(340 - step * i, 160 - step * i));
			Engine.SecondFingerMove(new Vector2(940 + step * i, 560 + step * i));
		}
		Engine.MouseUp();
		Engine.SecondFingerUp();
		Engine.Run(0.1f);
	}

	// One finger swipes 200 pixels to the right, off the chili.
	static void Swipe()
	{
		Engine.MouseDown(new Vector2(600, 300));
		// The finger moves to 650, 700, 750 and 800, ending 200 pixels from the press at 600.
		for (int x = 650; x <= 800; x += 50) { Engine.Frame(); Engine.MouseMove(new Vector2(x, 300)); }
		Engine.Frame();
		Engine.MouseUp();
		Engine.Frame();
	}

	[Fact]
	public void Two_fingers_zoom_the_map_within_its_bounds_and_one_finger_pans_it_when_zoomed_in()
	{
		JalrinoGameController jgc = EnterLevel(0, 2);
		Ready(jgc);
		Camera cam = Camera.main;
		float full = cam.orthographicSize;
		Vector3 start = cam.transform.position;
		Swipe();																			// no pan at full size
		Assert.Equal(start, cam.transform.position);

		Pinch(40, 5);																		// spread far: the closest
		// 0.5 is the zoom-in limit. A spread larger than needed still lands exactly on it.
		Assert.Equal(0.5f, cam.orthographicSize);
		Pinch(-20, 5);
		Assert.InRange(cam.orthographicSize, 1.5f, full - 0.1f);
		Swipe();
		// A swipe to the right moves the camera to the left.
		Assert.True(cam.transform.position.x < start.x);									// the map follows the finger
		Pinch(-40, 5);																		// pinched close: the whole map
		// Pinching in past the whole map clamps at the starting size, to three decimals.
		Assert.Equal(full, cam.orthographicSize, 3);
		Assert.Empty(Engine.Errors);
	}

	// China's first level teaches the drag (tips, then the flashing tile) and then the time machine; India's flashes
	// its eighth player tile.
	[Fact]
	public void The_first_levels_tutorials_lead_to_their_tile_and_to_the_time_machine()
	{
		// Guide step 0 starts the first tutorial. Step 4, used below, starts the one on scene 3.
		JalrinoGameController jgc = EnterLevel(0, 1, 0);
		Assert.True(World.Until(() => World.Find("GuideTip") != null && jgc.vChiliGo != null && jgc.vChiliGo.activeSelf));
		Assert.True(jgc.isGuide);
		// During the tutorial, the rocket button does not open the trade.
		World.Tap("RocketBtn");
		Assert.False(jgc.vTradPanel.activeSelf);
		// Two taps move through the tips to the drag tip.
		Assert.True(World.Tap("GuideClick") && World.Tap("GuideClick"));
		Assert.Equal("点中辣椒，拖动到指定位置", GuideUI_N.instance.vTipLbl.text);
		Assert.Equal(MADTool.Instance.PLAYER_AREA_MEMBER[2], jgc.tweenColor.transform.parent.gameObject);
		// A drop on any tile other than the flashing one leaves OK hidden.
		Drag(0);
		Assert.False(jgc.vOKBtn.gameObject.activeSelf);										// only the flashing tile
		Drag(2);
		Assert.True(World.Tap("OKBtn"));
		Assert.True(World.Until(() => SceneMsg.instance.vGuideIndex == 1));
		Assert.Equal("折叠后火焰正好对准了外星人！攻击成功！", GuideUI_N.instance.vTipLbl.text);
		Assert.True(World.Until(() => jgc.vTrialIndex == 2));
		Ready(jgc);
		Assert.Equal("提前看看这个回合怎么折叠吧", GuideUI_N.instance.vTipLbl.text);
		SceneMsg.instance.vRocketNum = 1;
		Assert.True(World.Tap("RocketBtn"));
		// Using the rocket at this step stores guide step 2 and removes the tip.
		Assert.Equal(2, PlayerPrefs.GetInt("GuideIndex"));
		Assert.Null(World.Find("GuideTip"));
		Assert.Empty(Engine.Errors);

		jgc = EnterLevel(3, 1, 4);
		Assert.True(World.Until(() => jgc.vInitHandSlide && World.Find("GuideTip") != null));
		Assert.Equal(MADTool.Instance.PLAYER_AREA_MEMBER[7], jgc.tweenColor.transform.parent.gameObject);
		Assert.True(World.Tap("GuideClick"));
		// One tap advances to step 5, the step ClassicTests.EnterLevel passes by default.
		Assert.Equal(5, PlayerPrefs.GetInt("GuideIndex"));
		Drag(7);
		Assert.True(World.Tap("OKBtn"));
		Assert.True(World.Until(() => jgc.vTrialIndex == 2));
		Assert.Empty(Engine.Errors);
	}

	// The map's solvers: a line from a tile's centre that is vertical but for rounding, and the triangle's axis at 240
	// degrees (where its slope is undefined), give the point on the vertical line; at 300 degrees the slope holds.
	[Fact]
	public void Hollow_centres_on_near_vertical_lines_and_undefined_slopes_are_solved_as_vertical()
	{
		Vector3 centre = new Vector3(3, 0, 5), mid = new Vector3(3.0001f, 0, 6), below = new Vector3(3, 0, 4);
		// mid is 0.0001 off in x over 1 in z, so the line from centre is vertical but for
		// rounding. Results are compared to three decimals.
		Assert.Equal(7f, OctVertex.CalculateOctSymCenter(centre, mid, 1).z, 3);
		Assert.Equal(7f, OctVertex.CalculateOctSymAreaCenter(centre, mid, 1).z, 3);
		// 5 + √2/2 ≈ 5.707 on z; at 300 degrees x is 3 + √6/4 ≈ 3.612.
		Assert.Equal(5 + Mathf.Sqrt(2) / 2, EquVertex.CalculateEquSymAreaRotateCenter(centre, below, new Vector3(0, 240, 0)).z, 3);
		Assert.Equal(3 + Mathf.Sqrt(6) / 4, EquVertex.CalculateEquSymAreaRotateCenter(centre, below, new Vector3(0, 300, 0)).x, 3);
	}
}
