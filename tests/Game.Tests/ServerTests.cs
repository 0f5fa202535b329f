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
		Assert.Empty(Engine.Errors);

		string uid = http.uId;
		World.Boot(dir);
		Assert.True(World.Until(() => Http.userName == "ann"));
		Assert.Equal(uid, Http.uId);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void A_level_score_is_sent_the_best_rank_read_back_and_the_settlement_uploads_the_record()
	{
		string annDir = World.NewDir();
		HttpCommand ann = LogIn(annDir, "ann");
		SceneMsg sm = SceneMsg.instance;
		sm.vScene = Scene.China;
		sm.vLevelID = 1;
		sm.fUpdateLevelInfo(3, 900);
		Assert.True(World.Until(() => server.BestScore("all", ann.uId) == 900));
		Assert.Equal(900, server.BestScore("1_1", ann.uId));
		ann.fSendAllScored();
		Assert.True(World.Until(() => ann.rankList.ContainsKey(1)));
		Assert.Equal((900, 1, 1), (ann.dict["all"].score, ann.dict["all"].rank, ann.dict["all"].total));

		HttpCommand bob = LogIn(World.NewDir(), "bob");				// a second player, better
		SceneMsg.instance.vLevelID = 1;
		SceneMsg.instance.fUpdateLevelInfo(3, 1500);
		bob.fSendAllScored();
		Assert.True(World.Until(() => bob.rankList.ContainsKey(1) && bob.dict["all"].score == 1500));
		Assert.Equal((1, 2), (bob.dict["all"].rank, bob.dict["all"].total));

		World.Boot(annDir);											// ann again, with her kept uid
		Assert.True(World.Until(() => Http.userName == "ann"));
		Http.fSendAllScored();
		Assert.True(World.Until(() => Http.rankList.ContainsKey(1) && Http.rankList[1].Count == 2 && Http.rankList[1].All(r => r.userName != null)));
		Assert.Equal((2, 2), (Http.dict["all"].rank, Http.dict["all"].total));
		Assert.Equal(new[] { "bob", "ann" }, Http.rankList[1].Select(r => r.userName));

		sm = SceneMsg.instance;										// ann finishes China level 1: the record goes up
		sm.vScene = Scene.China;
		sm.vLevelID = 1;
		Engine.LoadScene("MainScene");
		Assert.True(World.Until(() => SettlementUI_N.instance != null && JalrinoGameController.instance.norm != null));
		JalrinoGameController.instance.vTrialIndex = 3;
		JalrinoGameController.instance.fNextTrail();
		Assert.True(World.Tap("BackLevelBtn"));
		Assert.True(World.Until(() => server.OpRecords(Http.uId).Count == 2));
		Assert.Contains("\"Type\":1", server.OpRecords(Http.uId)[1]);
		Assert.Contains("\"LevelRound\":\"1_1_3\"", server.OpRecords(Http.uId)[1]);
		Assert.Empty(Engine.Errors);
	}
}
