// The game's server and the store, run through host/'s tables with the game-server stand-in in-process on a free
// 127.0.0.1 port: WeChat login and the kept uid, scores and ranks, the operation record, and the store, whose payment
// the billing stand-in always refuses (only a test's own InAppBilling.fPurchased call grants).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServerTests : IDisposable
{
	readonly GameServer server = GameServer.Start(0);

	public ServerTests() { Tables.ServerAddress = server.Address; }

	public void Dispose() { server.Stop(); }

	static HttpCommand Http { get { return SceneMsg.instance.vHttpCommandHander; } }

	static void NoErrors() { Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors)); }

	// Boots on DIR (the level choice open) and logs in with WeChat as USER from its login button.
	static HttpCommand LogIn(string dir, string user)
	{
		World.Boot(dir);
		SceneMsg.instance.vBadeList[0] = 1;
		Engine.LoadScene("CheckLevel");
		Engine.Frame();
		WXApi.User = user;
		SceneMsg.instance.fLoginWX();
		Assert.True(World.Until(() => Http.rankList != null && Http.rankList.ContainsKey(1) && Http.rankList[1].All(r => r.userName != null)));
		return Http;
	}

	[Fact]
	public void WeChat_login_keeps_uid_and_pass_sends_all_scores_and_the_next_start_logs_in_again()
	{
		string dir = World.NewDir();
		World.Boot(dir);
		SceneMsg.instance.vSceneList[0][0].vScore = 1200;
		SceneMsg.instance.fSaveFile();
		HttpCommand http = LogIn(dir, "ann");
		Assert.Equal(http.uId, PlayerPrefs.GetString("uId"));
		Assert.Equal(http.pass, PlayerPrefs.GetString("pass"));
		Assert.Equal("ann", http.userName);
		Assert.Equal(server.Address + "/head/" + http.uId + ".png", http.playImg);
		Assert.Equal(1200, server.BestScore("all", http.uId));
		Assert.Equal(1, http.dict["all"].rank);
		Assert.Equal("ann", http.rankList[1].Single().userName);
		NoErrors();

		string uid = http.uId;
		World.Boot(dir);
		Assert.True(World.Until(() => Http.userName == "ann"));
		Assert.Equal(uid, Http.uId);
		NoErrors();
	}

	[Fact]
	public void A_level_score_is_sent_the_best_rank_read_back_and_the_settlement_uploads_the_record()
	{
		string annDir = World.NewDir();
		HttpCommand ann = LogIn(annDir, "ann");
		SceneMsg.instance.vLevelID = 1;								// China level 1 finished with 900
		SceneMsg.instance.fUpdateLevelInfo(3, 900);
		ann.fSendAllScored();
		Assert.True(World.Until(() => ann.rankList.ContainsKey(1) && ann.rankList[1][0].userName != null));
		Assert.Equal(900, server.BestScore("1_1", ann.uId));
		Assert.Equal((900, 1, 1), (ann.dict["all"].score, ann.dict["all"].rank, ann.dict["all"].total));

		HttpCommand bob = LogIn(World.NewDir(), "bob");				// a second player, better
		SceneMsg.instance.vLevelID = 1;
		SceneMsg.instance.fUpdateLevelInfo(3, 1500);
		bob.fSendAllScored();
		Assert.True(World.Until(() => bob.rankList.ContainsKey(1) && bob.rankList[1].All(r => r.userName != null)));
		Assert.Equal((1500, 1, 2), (bob.dict["all"].score, bob.dict["all"].rank, bob.dict["all"].total));

		ann = LogIn(annDir, "ann");									// ann again: second of two
		Assert.Equal((2, 2), (ann.dict["all"].rank, ann.dict["all"].total));
		Assert.Equal(new[] { "bob", "ann" }, ann.rankList[1].Select(r => r.userName));

		SceneMsg.instance.vLevelID = 1;								// ann finishes China level 1's last round
		Engine.LoadScene("MainScene");
		Assert.True(World.Until(() => SettlementUI_N.instance != null && JalrinoGameController.instance.norm != null));
		JalrinoGameController.instance.vTrialIndex = 3;
		JalrinoGameController.instance.fNextTrail();
		Assert.True(World.Tap("BackLevelBtn"));
		Assert.True(World.Until(() => server.OpRecords(ann.uId).Count == 2));
		string settled = server.OpRecords(ann.uId).Single(r => r.Contains("\"Type\":1"));	// beside the round's (Type 0)
		Assert.Contains("\"LevelRound\":\"1_1_3\"", settled);
		NoErrors();
	}

	// A device with China level 1 at SCORE logs in as USER from the level choice's report: the login button, then the
	// rank rows (name, rank, score) as the server sent them; the wait panel goes, and no failure panel comes.
	static string[] RanksAfterLogin(string user, int score)
	{
		World.Boot(World.Device("0\t1\t3\t" + score + "\t0\t1\t0\r\n", 0));
		WXApi.User = user;
		World.Tap("StartBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "ModeSelection"));
		World.Tap("中国");
		Assert.True(World.Until(() => ReportUI_N.instance != null && World.Find("ReportUI") == null));
		World.Tap("MycjBtn");
		Assert.True(World.Tap("LoginWXBtn"));
		Assert.True(World.Until(() => World.Find("RankItem0") != null));
		Engine.Run(11);
		Assert.False(CheckLevelUI_N.instance.vRefreshPanel.activeSelf || CheckLevelUI_N.instance.vFailPanel.activeSelf);
		Assert.NotNull(World.Get<ReportItem_N>("RankItem0").vPlayerHead.mainTexture);
		NoErrors();
		return ReportUI_N.instance.vRankItemList.Where(i => i.gameObject.activeSelf)
			.Select(i => i.vNameLbl.text + " " + i.vRankLbl.text + " " + i.vScroeLbl.text).ToArray();
	}

	[Fact]
	public void The_reports_WeChat_login_shows_the_ranks_of_both_players()
	{
		Assert.Equal(new[] { "bob 1 1500" }, RanksAfterLogin("bob", 1500));
		Assert.Equal(new[] { "bob 1 1500", "ann 2 900" }, RanksAfterLogin("ann", 900));
	}

	// A player in China level 2 without diamonds: the time-machine trade sends them to the store.
	static SotreUI_N OpenStore()
	{
		World.Boot(World.NewDir());
		SceneMsg.instance.vLevelID = 2;
		SceneMsg.instance.vLastState = State.MainScene;		// as the level choice's fGoLevel sets them
		Engine.LoadScene("MainScene");
		Assert.True(World.Until(() => SotreUI_N.instance != null && !World.Get<SotreUI_N>("StoreUI").gameObject.activeSelf));
		Engine.Frame();
		World.Tap("DiamondBtn");
		World.Tap("TradeSubmitBtn");
		Assert.True(World.Find("StoreUI").activeSelf);
		return SotreUI_N.instance;
	}

	[Fact]
	public void A_store_purchase_is_refused_nothing_is_granted_and_only_the_sdk_callback_grants()
	{
		SotreUI_N store = OpenStore();
		Assert.True(World.Tap("com.teldelia.zuanshi620"));
		Engine.Frame();
		Assert.False(store.vRefreshPanel.activeSelf);				// refused: the store is idle again
		Assert.False(InAppBilling.isPaying);
		Assert.Equal(0, SceneMsg.instance.vDiamondNum);
		Assert.Equal(0, PlayerPrefs.GetInt("DiamondNum"));
		Assert.Null(World.Find("Purchase"));
		Assert.True(World.Tap("com.teldelia.zuanshi620"));			// and a second try is not blocked
		Engine.Frame();
		Assert.False(InAppBilling.isPaying);
		Assert.Equal(0, SceneMsg.instance.vDiamondNum);

		store.vRefreshPanel.SetActive(true);						// a payment in flight ends with the SDK's answer
		InAppBilling.isPaying = true;
		SDKUnityCore.pay("{}");
		Engine.Frame();
		Assert.False(store.vRefreshPanel.activeSelf || InAppBilling.isPaying);

		InAppBilling.fPurchased(InAppBilling.ZuanShi620, "receipt", "order-1");	// what the SDK would call on a payment
		Assert.True(World.Until(() => World.Find("Purchase") != null));
		Assert.Equal(138, PlayerPrefs.GetInt("DiamondNum"));
		Assert.Equal("138", JalrinoGameController.instance.vZuanShiLbl.text);
		NoErrors();
	}

	[Fact]
	public void The_billing_test_screen_is_reached_from_the_game_and_its_buy_buttons_are_refused()
	{
		World.Boot(World.NewDir());
		SceneMsg.instance.fLoadScene("InAppBillingExample");
		Assert.True(World.Until(() => Application.loadedLevelName == "InAppBillingExample" && SotreUI_N.instance != null));
		foreach (string button in new[] { "MaLaXing0", "ZuanShi200", "ZuanShi1250" })
		{
			Engine.PressGUIButton(button);
			Engine.Run(0.1f);
			Assert.Equal("com.teldelia." + button.ToLower(), AndroidBilling._productId);	// paid for, and refused
			Assert.False(InAppBilling.isPaying);
		}
		Assert.Equal(0, SceneMsg.instance.vDiamondNum);
		Assert.Single(SceneMsg.instance.vBonusSceneList.Keys);
		NoErrors();
	}

	[Fact]
	public void A_locked_chapter_opens_the_store_its_purchase_is_refused_and_only_the_sdk_callback_unlocks_it()
	{
		string dir = World.NewDir();
		World.Boot(dir);
		World.Tap("CheckTog");
		World.Tap("SubmitBtn");
		Assert.True(World.Tap("ChallengeBtn"));						// the select screen's challenge mode
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusChapter" && SotreUI_N.instance != null));
		Engine.Frame();
		Assert.True(World.Tap("ChapterBtn1"));						// locked: the store
		Assert.True(World.Tap("com.teldelia.malaxing0"));
		Engine.Frame();
		Assert.True(World.Find("Lock1").activeSelf);
		Assert.Equal(new[] { 0 }, SceneMsg.instance.vBonusSceneList.Keys);
		Assert.False(SotreUI_N.instance.vRefreshPanel.activeSelf || InAppBilling.isPaying);
		Assert.False(File.Exists(Path.Combine(dir, "BonusLevel.log")));

		InAppBilling.fPurchased(InAppBilling.MaLaXing0, "receipt", "order-2");	// what the SDK would call on a payment
		Assert.Null(World.Find("Lock1"));
		Assert.False(SotreUI_N.instance.vBuyBtnChapter1_1.isEnabled);
		Assert.Equal("0\t1\t0\r\n1\t1\t0\r\n", File.ReadAllText(Path.Combine(dir, "BonusLevel.log")));
		NoErrors();
	}
}
