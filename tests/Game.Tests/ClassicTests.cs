using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ClassicTests
{
	readonly ITestOutputHelper o;
	public ClassicTests(ITestOutputHelper o) { this.o = o; }

	static void EnterLevel(int scene, int level, int guide = 5)
	{
		World.Boot(World.NewDir());
		SceneMsg sm = SceneMsg.instance;
		PlayerPrefs.SetInt("GameTip", 1);
		PlayerPrefs.SetInt("GuideIndex", guide);
		sm.vGuideIndex = guide;
		sm.vBadeList[0] = 1;
		for (int s = 1; s <= scene; s++) if (!sm.vSceneList.ContainsKey(s)) sm.vSceneList.Add(s, new List<LevelInfo> { new LevelInfo(1, 0, 0, 0, 0, 0) });
		if (level > 1) sm.vSceneList[scene].Add(new LevelInfo(level, 0, 0, 0, 0, 0));
		World.Tap("CheckTog"); World.Tap("SubmitBtn"); World.Tap("StartBtn");
		Assert.True(World.Until(() => Application.loadedLevelName == "ModeSelection"));
		Assert.True(World.Until(() => World.Tap(Tables.Countries[scene]), 30));
		Assert.True(World.Until(() => Application.loadedLevelName == "ChooseLevel"));
		string[] pages = { "China", "Thai", "Mexico", "India" };
		bool ok = World.Until(() => World.Tap(pages[scene] + level), 30);
		if (!ok) { var g = Program.Find(pages[scene] + level, false); throw new Exception("tap " + g.activeInHierarchy + " " + CheckLevelUI_N.instance.isClick + " " + CheckLevelUI_N.instance.isHelp + " " + sm.vSceneList[scene].Count + " " + string.Join(";", Engine.Errors)); }
		Assert.True(World.Until(() => Application.loadedLevelName == "MainScene"));
	}

	[Fact]
	public void Explore()
	{
		EnterLevel(0, 2);
		Assert.True(World.Until(() => JalrinoGameController.instance != null && JalrinoGameController.instance.vChiliGo != null && JalrinoGameController.instance.vChiliGo.activeSelf));
		var jgc = JalrinoGameController.instance;
		Camera cam = Camera.main;
		o.WriteLine("cam " + cam.name + " ortho " + cam.orthographicSize + " map scale " + MapControl.instance.ShowMap.transform.localScale);
		foreach (var t in MADTool.Instance.PLAYER_AREA_MEMBER.Concat(MADTool.Instance.ENEMY_AREA_MEMBER))
			o.WriteLine(t.transform.parent.name + "/" + t.name + " " + t.transform.position + " screen " + cam.WorldToScreenPoint(Unit.instance.fGetObjectPoint(t)));
		o.WriteLine("chili " + jgc.vChiliGo.transform.position + " screen " + cam.WorldToScreenPoint(jgc.vChiliGo.transform.position));
		o.WriteLine("monster " + jgc.vMonsterGo.transform.position);
		foreach (var e in Engine.Errors) o.WriteLine("ERR " + e);
	}
}
