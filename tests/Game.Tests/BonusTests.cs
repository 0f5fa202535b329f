// The bonus (challenge) mode, run through host/'s scene table: the chapter and level choice, playing a level (placing
// peppers, Go, the fold, the bombs, win and lose), the bulb's hint and one-key pass, chapter 0's guidance and the pause.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests
{
	// Boots on a new data folder with the bonus progress SAVE (if any) and enters the chapter screen (the statement,
	// then the select screen's challenge button).
	static string ToChapters(string save = null, int diamonds = 0)
	{
		string dir = World.NewDir();
		// Each row holds a chapter, a level and a flag. The win test shows the flag turning from 0
		// to 1 when that level is won.
		if (save != null) File.WriteAllText(Path.Combine(dir, "BonusLevel.log"), save);
		World.Boot(dir);
		// The count is written to the prefs file, then the game is booted again so it runs with
		// that count from the start.
		if (diamonds > 0)
		{
			PlayerPrefs.SetInt("DiamondNum", diamonds);
			PlayerPrefs.Save();
			World.Boot(dir);
		}
		World.Tap("CheckTog");
		World.Tap("SubmitBtn");
		Assert.True(World.Tap("ChallengeBtn"));
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusChapter"));
		return dir;
	}

	static LevelItem Item(int level)
	{
		// Only active items are taken, so hidden level items with the same index are skipped.
		return Engine.Objects.Select(o => o.GetComponent<LevelItem>()).First(i => i != null && i.index == level && i.gameObject.activeSelf);
	}

	// From the chapter screen into LEVEL of CHAPTER, until the map is out.
	static void Play(int chapter, int level)
	{
		Assert.True(World.Tap("ChapterBtn" + chapter));
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusLevel"));
		Assert.True(World.Tap("LevelBtn" + level));
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusScene"));
		Engine.Run(2);
	}

	// Drags a pepper from its item onto TILE: the finger goes down on the item, over the tile, and is lifted.
	static void Place(int item, int tile)
	{
		// The pointer is put over the tile before the item is pressed. The drag then starts with
		// the finger already on the tile, and the release lands there.
		Engine.MouseDown(Camera.main.WorldToScreenPoint(BonusMADTool.Instance.AllBasicModule[tile].transform.position));
		Assert.True(UICamera.Press(World.Find("PeperItem" + item)));
		Engine.Frame();
		Engine.MouseUp();
		Engine.Frame();
		Assert.Contains(BonusMADTool.Instance.AllBasicModule[tile], BonusPlayerControl.instance.m_basicModule);
	}

	// Runs until the win or the defeat panel is up, and a moment more.
	static bool Ends()
	{
		bool ended = World.Until(() => BonusControl.instance.vWinPannel.activeSelf || BonusControl.instance.vDefeatedPannel.activeSelf, 1500);
		Engine.Run(0.5f);
		return ended;
	}

	[Fact]
	public void Chapters_and_levels_open_by_progress_and_a_chapter_only_once_bought()
	{
		string dir = ToChapters();
		Assert.False(World.Get<UISprite>("Lock0").gameObject.activeSelf);
		Assert.NotNull(World.Find("Lock1"));

		// a locked chapter opens the store; the payment is not made, so it stays locked
		Assert.True(World.Tap("ChapterBtn1"));
		Assert.Equal("BonusChapter", Application.loadedLevelName);
		Assert.True(SotreUI_N.instance.gameObject.activeSelf);
		Assert.True(World.Tap("com.teldelia.malaxing0"));
		Engine.Run(0.2f);
		// Neither the refresh panel nor a pending payment may be left over once the unpaid answer
		// arrives.
		Assert.False(SotreUI_N.instance.vRefreshPanel.activeSelf || InAppBilling.isPaying);
		Assert.False(SceneMsg.instance.vBonusSceneList.ContainsKey(1));
		Assert.True(World.Find("Lock1").activeSelf);
		Assert.False(File.Exists(Path.Combine(dir, "BonusLevel.log")));

		// chapter 0: level 1 is the current one, the others locked; chapter 1 has all locked
		Assert.True(World.Tap("ChapterBtn0"));
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusLevel"));
		Assert.True(Item(1).btn.isEnabled && Item(1).sp_x.gameObject.activeSelf);
		Assert.False(Item(2).btn.isEnabled);
		Assert.Equal(4, Engine.Objects.Count(o => o.GetComponent<LevelItem>() != null && o.activeSelf));
		World.Tap("NextChapterBtn");
		Assert.Equal("梦  想", World.Get<UILabel>("ChapterLabel").text);
		Assert.False(Item(1).btn.isEnabled);
		World.Tap("UpChapterBtn");
		Assert.Equal(0, SceneMsg.instance.vChapterInt);
		Assert.True(Item(1).btn.isEnabled);
		World.Tap("BackChapterBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusChapter"));
		Assert.True(World.Tap("BackBtn"));							// back on the select screen, and in again
		Assert.True(World.Until(() => Application.loadedLevelName == "Login"));
		Assert.True(World.Tap("ChallengeBtn"));
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusChapter"));

		// the SDK's answer to a payment made unlocks and saves the chapter
		InAppBilling.fPurchased(InAppBilling.MaLaXing0, "receipt", "order1");
		Assert.Null(World.Find("Lock1"));
		Assert.False(SotreUI_N.instance.vBuyBtnChapter1_1.isEnabled);
		// Chapter 1's first level is now saved as open and not yet won.
		Assert.Contains("1\t1\t0", File.ReadAllText(Path.Combine(dir, "BonusLevel.log")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void A_won_level_pays_its_reward_and_the_leftover_peppers_and_opens_the_next()
	{
		// Chapter 1 is already open, with its first level not won.
		string dir = ToChapters("0\t1\t0\r\n1\t1\t0\r\n");
		Play(1, 1);
		Assert.Equal("b_2", World.Get<UISprite>("PeperNum0").spriteName);
		Place(0, 1);
		Assert.True(World.Tap("GoBtn"));
		Assert.True(Ends());
		Assert.True(BonusControl.instance.vWinPannel.activeSelf);
		Assert.Equal(0, BonusPlayerControl.instance.vEnemyNumber);
		Assert.True(World.Until(() => SceneMsg.instance.vDiamondNum == 6));		// 5 for the level, 1 for the pepper left
		// Row "1\t1\t0" became "1\t1\t1", and "1\t2\t0" was added, which opens level 2.
		Assert.Equal("0\t1\t0\r\n1\t1\t1\r\n1\t2\t0\r\n", File.ReadAllText(Path.Combine(dir, "BonusLevel.log")));

		Assert.True(World.Tap("WinNextBtn"));
		Engine.Run(2);
		Assert.Equal(2, SceneMsg.instance.vLevelIndex);
		Assert.False(BonusControl.instance.vWinPannel.activeSelf);
		Assert.Equal("Chapter1Level2", BonusMADTool.Instance.READ_FILE_NAME);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void A_lost_level_shows_the_defeat_panel_to_retry_or_go_back()
	{
		ToChapters("0\t1\t0\r\n1\t1\t1\r\n1\t2\t0\r\n");
		Play(1, 2);
		Place(3, 4);							// the Cross alone: 2 of the monster's 3 blood
		World.Tap("GoBtn");
		Assert.True(Ends());
		Assert.True(BonusControl.instance.vDefeatedPannel.activeSelf);
		Assert.Equal(1, BonusPlayerControl.instance.vEnemyNumber);
		Assert.Equal(0, SceneMsg.instance.vBonusSceneList[1][1].vDiamandType);
		Assert.False(BonusMADTool.Instance.AllBasicModule[2].vfront_back);	// the folded wall hides it from the camera: not faded

		Assert.True(World.Tap("LoseResetBtn"));					// retry: the map and its peppers again
		Engine.Run(2);
		Assert.False(BonusControl.instance.vDefeatedPannel.activeSelf);
		Assert.Equal("b_1", World.Get<UISprite>("PeperNum3").spriteName);
		Assert.Equal(1, BonusPlayerControl.instance.vEnemyNumber);
		Place(3, 4);
		World.Tap("GoBtn");
		Assert.True(Ends());
		Assert.True(World.Tap("LoseBackBtn"));
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusLevel"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Go_with_the_only_pepper_still_held_takes_it_back_and_folds_the_map()
	{
		ToChapters("0\t1\t0\r\n1\t1\t0\r\n");
		Play(1, 1);
		Place(0, 1);
		// The placed pepper is pressed, and the finger stays down while Go is tapped.
		Engine.MouseDown(Camera.main.WorldToScreenPoint(BonusPlayerControl.instance.m_chilipeperList[0].transform.position));
		Engine.Frame();
		Assert.True(World.Tap("GoBtn"));
		Engine.MouseUp();
		Assert.True(World.Until(() => BonusControl.instance.noOpenPause));		// the fold has ended
		Assert.Empty(BonusPlayerControl.instance.m_chilipeperList);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void The_bulb_shows_the_solution_and_passes_the_level_for_diamonds_or_opens_the_store()
	{
		ToChapters("0\t1\t0\r\n1\t1\t0\r\n");
		Play(1, 1);
		World.Tap("BulbBtn");
		World.Tap("HintBtn");						// 12 diamonds, none owned
		Assert.True(SotreUI_N.instance.gameObject.activeSelf);
		Assert.Null(BonusMADTool.Instance.AllBasicModule[1].Module.GetComponent<TweenColor>());
		Assert.Equal(0, SceneMsg.instance.vDiamondNum);

		// A fresh data folder, this time with 40 diamonds.
		ToChapters("0\t1\t0\r\n1\t1\t0\r\n", 40);
		Play(1, 1);
		World.Tap("BulbBtn");
		World.Tap("HintBtn");
		// 40 - 12 for the hint = 28.
		Assert.Equal(28, SceneMsg.instance.vDiamondNum);
		Assert.NotNull(BonusMADTool.Instance.AllBasicModule[1].Module.GetComponent<TweenColor>());
		Assert.NotNull(BonusMADTool.Instance.AllBasicModule[2].Module.GetComponent<TweenColor>());

		World.Tap("PassBtn");						// 20 diamonds: the solution's peppers are placed and go
		// The 28 left after the hint, minus the pass's 20.
		Assert.Equal(8, SceneMsg.instance.vDiamondNum);
		Assert.True(Ends());
		Assert.True(BonusControl.instance.vWinPannel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Chapter_zero_guides_the_player_and_its_bulb_is_free_and_the_game_pauses()
	{
		ToChapters("0\t1\t1\r\n0\t2\t0\r\n");
		Play(0, 2);
		Assert.Equal("化身烈焰，攻击十字区域，伤害值翻倍。", World.Get<UILabel>("GuideLbl").text);

		Assert.True(World.Tap("PauseBtn"));
		Assert.NotNull(World.Find("BonusPauseGmaeUI"));
		Assert.False(BonusLoadControl.instance.ShowMap.activeSelf);
		Assert.True(World.Tap("GoBackBtn"));
		Assert.True(BonusLoadControl.instance.ShowMap.activeSelf);

		Assert.True(World.Tap("GuideNextBtn"));
		Engine.Run(1);
		Assert.Equal("点击一键过关试试吧", World.Get<UILabel>("GuideLbl").text);
		// No diamonds are owned, so the pass can only go through if chapter 0 charges nothing for
		// it.
		Assert.True(World.Tap("BulbBtn"));
		Assert.True(World.Tap("PassBtn"));
		Assert.Null(World.Find("GuideTip_bonus_2"));
		Assert.True(Ends());
		Assert.True(BonusControl.instance.vWinPannel.activeSelf);
		Assert.True(World.Until(() => SceneMsg.instance.vDiamondNum == 5));		// the pass was free
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// peppers lists item:tile pairs in the order they are placed. won says whether the win panel
	/// must show.
	/// </summary>
	[Theory]
	[InlineData(0, 1, "0:1", true)]				// Common: 1 blood
	[InlineData(0, 2, "3:1", true)]				// Cross: 2 blood
	[InlineData(0, 3, "1:1", true)]				// shove: pushed off the wall
	[InlineData(0, 4, "2:3", true)]				// Lightning: both monsters on its line
	[InlineData(1, 1, "0:2", true)]
	[InlineData(1, 2, "2:3,3:4", true)]
	[InlineData(1, 2, "2:4,3:3", false)]			// the Lightning's beam stops before the monster, the Cross misses
	public void Each_map_is_won_by_its_solution_and_lost_without_it(int chapter, int level, string peppers, bool won)
	{
		// Opens levels 1 to 4 of chapter 0 and levels 1 and 2 of chapter 1, so every case below
		// can be entered.
		ToChapters("0\t1\t1\r\n0\t2\t1\r\n0\t3\t1\r\n0\t4\t0\r\n1\t1\t1\r\n1\t2\t0\r\n");
		Play(chapter, level);
		Vector3 last = Vector3.zero;
		foreach (string p in peppers.Split(','))
		{
			Place(int.Parse(p.Split(':')[0]), int.Parse(p.Split(':')[1]));
			// Keeps the last tile's screen point so the guidance branch can pick that pepper up
			// again.
			last = Input.mousePosition;
		}
		if (!World.Find("GoBtn"))				// level 4's guidance: the placed pepper is picked up and let go
		{
			Engine.MouseDown(last);
			Engine.Frame();
			Engine.MouseUp();
			Engine.Frame();
		}
		Assert.True(World.Tap("GoBtn"));
		Assert.True(Ends());
		Assert.Equal(won, BonusControl.instance.vWinPannel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// Presses the placed pepper, drags it to the screen's left edge for a moment and lets it go (off the tiles).
	static void DragToEdge()
	{
		Engine.MouseDown(Camera.main.WorldToScreenPoint(BonusPlayerControl.instance.m_chilipeperList[0].transform.position));
		Engine.Frame();
		Engine.MouseMove(new Vector2(10, 360));
		// The pepper is held at the edge for 0.2 s, so there are frames in which the camera could
		// pan.
		Engine.Run(0.2f);
		Engine.MouseUp();
		Engine.Frame();
	}

	[Fact]
	public void The_camera_starts_at_the_map_point_and_pans_at_the_edges_only_when_zoomed_in()
	{
		ToChapters("0\t1\t0\r\n1\t1\t0\r\n");
		Play(1, 1);
		Camera cam = Camera.main;
		Vector3 start = cam.transform.position;
		Assert.Equal(3f, cam.orthographicSize, 3);				// mapCameraSize 2000 / 1000 * 1.5
		Assert.Equal(Quaternion.Euler(30, -45, 0) * new Vector3(0, 0, -10), start);	// looking at the map point (0, 0)

		Place(0, 1);
		DragToEdge();
		// At the map's full size, the edge does not move the camera.
		Assert.Equal(start, cam.transform.position);
		Assert.Empty(BonusPlayerControl.instance.m_chilipeperList);		// dropped off the tiles: back to its item
		Place(0, 1);
		Engine.Scroll(2);
		Engine.Frame();
		Assert.Equal(1.5f, cam.orthographicSize, 3);			// down to half the map's size
		DragToEdge();
		// Zoomed in, the left edge pans the camera toward smaller x and z.
		Assert.True(cam.transform.position.x < start.x && cam.transform.position.z < start.z);

		Place(0, 1);
		World.Tap("GoBtn");
		Assert.True(World.Until(() => cam.orthographicSize == 3f));	// back to the map's size for the attack
		Assert.True(Ends());
		// The attack also returns the camera to where it started.
		Assert.Equal(start, cam.transform.position);
		Assert.Empty(Engine.Errors);
	}
}
