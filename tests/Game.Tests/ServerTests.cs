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

	// Boots on DIR (World.Device) and logs in with WeChat as USER: the select screen, China's level choice, its report
	// (MycjBtn) and the report's login button, until the ranked players' names are in.
	static HttpCommand LogIn(string dir, string user)
	{
		World.Boot(dir);
		WXApi.User = user;
		World.Tap("StartBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "ModeSelection"));
		World.Tap("中国");
		Assert.True(World.Until(() => ReportUI_N.instance != null && World.Find("ReportUI") == null));
		World.Tap("MycjBtn");
		Assert.True(World.Tap("LoginWXBtn"));
		Assert.True(World.Until(() => Http.rankList != null && Http.rankList.ContainsKey(1) && Http.rankList[1].All(r => r.userName != null)));
		return Http;
	}

	[Fact]
	public void WeChat_login_keeps_uid_and_pass_sends_all_scores_and_the_next_start_logs_in_again()
	{
		string dir = World.Device("0\t1\t3\t1200\t0\t1\t0\r\n", 0);
		HttpCommand http = LogIn(dir, "ann");
		Assert.Equal(http.uId, PlayerPrefs.GetString("uId"));
		Assert.Equal(http.pass, PlayerPrefs.GetString("pass"));
		Assert.Equal("ann", http.userName);
		Assert.Equal(server.Address + "/head/" + http.uId + ".png", http.playImg);
		Assert.Equal(1200, server.BestScore("all", http.uId));
		Assert.Equal(1, http.dict["all"].rank);
		Assert.Equal("ann", http.rankList[1].Single().userName);
		string missing = server.Address + "/head/0.png";				// a head that fails to download is not kept
		http.SetAsyncImage(missing, new GameObject("head").AddComponent<UITexture>());
		Engine.Run(0.5f);
		Assert.False(File.Exists(Path.Combine(dir, "ImageCache", missing.GetHashCode().ToString())));
		SceneMsg.instance.vLevelID = 3;								// a level not yet recorded, played twice: one record, uploaded
		SceneMsg.instance.fUpdateLevelInfo(2, 600);
		SceneMsg.instance.fUpdateLevelInfo(3, 700);
		Engine.Run(0.5f);
		Assert.Equal(new[] { 1, 2, 3 }, SceneMsg.instance.vSceneList[0].Select(l => l.ID));
		Assert.Equal(700, server.BestScore("1_3", http.uId));
		NoErrors();

		string uid = http.uId;
		World.Boot(dir);
		Assert.True(World.Until(() => Http.userName == "ann"));
		Assert.Equal(uid, Http.uId);
		NoErrors();
	}

	// A device with China level 1 at SCORE (and level 2 open) logs in as USER from the level choice's report: the rank
	// rows (name, rank, score) as the server sent them; the wait panel goes, and no failure panel comes.
	static string[] RanksAfterLogin(string user, int score)
	{
		LogIn(World.Device("0\t1\t3\t" + score + "\t0\t1\t0\r\n0\t2\t0\t0\t0\t0\t0\r\n", 0), user);
		Assert.True(World.Until(() => World.Find("RankItem0") != null));
		Engine.Run(11);
		Assert.False(CheckLevelUI_N.instance.vRefreshPanel.activeSelf || CheckLevelUI_N.instance.vFailPanel.activeSelf);
		Assert.NotNull(World.Get<ReportItem_N>("RankItem0").vPlayerHead.mainTexture);
		NoErrors();
		return ReportUI_N.instance.vRankItemList.Where(i => i.gameObject.activeSelf)
			.Select(i => i.vNameLbl.text + " " + i.vRankLbl.text + " " + i.vScroeLbl.text).ToArray();
	}

	[Fact]
	public void The_reports_WeChat_login_shows_the_ranks_of_both_players_and_a_level_played_uploads_its_record()
	{
		Assert.Equal(new[] { "bob 1 1500" }, RanksAfterLogin("bob", 1500));
		Assert.Equal(new[] { "bob 1 1500", "ann 2 900" }, RanksAfterLogin("ann", 900));

		string ann = Http.uId;										// ann plays China level 2
		World.Tap("ReportBackBtn");
		Assert.True(World.Tap("China2"));
		Assert.True(World.Until(() => Application.loadedLevelName == "MainScene"));
		for (int r = 0; r < 3; r++) ClassicTests.Round(JalrinoGameController.instance, 0);
		Assert.True(World.Tap("BackLevelBtn"));
		Assert.True(World.Until(() => server.OpRecords(ann).Count == 4));
		string settled = server.OpRecords(ann).Single(r => r.Contains("\"Type\":1"));	// beside the rounds' (Type 0)
		Assert.Contains("\"LevelRound\":\"1_2_3\"", settled);
		NoErrors();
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

		InAppBilling.fPurchased(InAppBilling.ZuanShi620, "receipt", "order-1");	// what the SDK would call on a payment
		Assert.True(World.Until(() => World.Find("Purchase") != null));
		Assert.Equal(138, PlayerPrefs.GetInt("DiamondNum"));
		Assert.Equal("138", JalrinoGameController.instance.vZuanShiLbl.text);
		NoErrors();
	}

	[Fact]
	public void The_billing_test_screen_opens_alone_and_its_buy_buttons_are_refused()
	{
		World.Start(World.NewDir(), "InAppBillingExample");
		Assert.True(World.Until(() => SotreUI_N.instance != null && SceneMsg.instance.normList != null));
		foreach (string product in new[] { "MaLaXing0", "ZuanShi200", "ZuanShi1250 1", "ZuanShi1250 2" })
		{
			string[] button = product.Split(' ');						// the second "ZuanShi1250" buys QuanBuGuanQia
			Engine.PressGUIButton(button[0], button.Length > 1 ? int.Parse(button[1]) : 1);
			Engine.Run(0.1f);
			Assert.Equal(product == "ZuanShi1250 2" ? InAppBilling.QuanBuGuanQia : "com.teldelia." + button[0].ToLower(), AndroidBilling._productId);	// paid for, and refused
			Assert.False(InAppBilling.isPaying);
		}
		Assert.Equal(0, SceneMsg.instance.vDiamondNum);
		Assert.Single(SceneMsg.instance.vBonusSceneList.Keys);
		NoErrors();
	}
}
