// The scene table and the prefab table: what Unity's scene and prefab files would hold, worked out from the code that
// loads them. Each builder creates the objects with the game classes they carry and sets the references the code needs
// as the inspector would; every other serialized reference is filled by the engine as it builds the scene or prefab.
// This file: the boot scene "Login" (SceneMsg and the DontDestroyOnLoad services) and the menus ("ModeSelection",
// "CheckLevel") with their prefabs, plus the builder helpers. Tables.Classic.cs: "MainScene";
// Tables.Bonus.cs: "BonusChapter", "BonusLevel", "BonusScene".
using System.Collections.Generic;
using UnityEngine;

public static partial class Tables
{
	public static string ServerAddress = "http://127.0.0.1:8090";

	// The first scene: it holds SceneMsg (every other scene reads SceneMsg.instance), and CheckLevelUI_N.fBackScene and
	// ModeSelection_N.fClickMenu go back to it.
	public const string FirstScene = "Login";

	public static readonly string[] Countries = { "中国", "泰国", "墨西哥", "印度" };	// ModeSelection_N.fClickScene

	public static void Register()
	{
		Engine.Scenes["Login"] = Login;
		Engine.Scenes["ModeSelection"] = ModeSelection;
		Engine.Scenes["CheckLevel"] = CheckLevel;
		Engine.NoFill.Add("SceneMsg.vOpenGo");			// set when Prefabs/OpenAni is made; the loading waits for it
		Engine.NoFill.Add("CheckLevelUI_N.vTipGo");		// made from Prefabs/Guide/TipPanelN on first use

		Engine.Prefabs["Prefabs/OpenAni"] = () => Go("OpenAni").AddComponent<OpenAni>().gameObject;
		Engine.Prefabs["Prefabs/AchivmentBoom"] = () => Go("AchivmentBoom").AddComponent<DestReaction>().gameObject;
		Engine.Prefabs["Prefabs/UI/ReportUI"] = ReportUI;
		Engine.Prefabs["Prefabs/UI/BadgeUI"] = BadgeUI;
		Engine.Prefabs["Prefabs/Guide/WelfareUI"] = () =>
		{
			WelfareUI_N w = Go("WelfareUI").AddComponent<WelfareUI_N>();
			Wire(Button("WelfareBtn", w.transform), w, "fClick");
			return w.gameObject;
		};
		for (int i = 0; i < 4; i++)
		{
			string name = "TipPanel" + i;
			Engine.Prefabs["Prefabs/Guide/" + name] = () =>
			{
				LevelTip_N tip = Go(name).AddComponent<LevelTip_N>();
				tip.vClickObj = Go("TipClick", tip.transform);
				return tip.gameObject;
			};
		}
		Classic();
		Bonus();
		Example();
	}

	static partial void Classic();
	static partial void Bonus();
	static partial void Example();

	// ---- builder helpers (shared by the Tables files) ----

	// A GameObject named NAME under PARENT (null: a scene root), switched off if !ACTIVE.
	public static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (!active) go.SetActive(false);
		return go;
	}

	// A child GameObject named NAME carrying a T; returns the T.
	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	// A button named NAME; ONCLICK (if any) is its inspector-wired click.
	public static UIButton Button(string name, Transform parent, EventDelegate.Callback onClick = null)
	{
		UIButton btn = Add<UIButton>(name, parent);
		btn.gameObject.AddComponent<BoxCollider>();
		if (onClick != null) EventDelegate.Add(btn.onClick, onClick);
		return btn;
	}

	// Inspector wiring that survives Instantiate (prefabs): a click on BTN calls METHOD on TARGET (with BTN's GameObject
	// as its parameter if PASSBUTTON, as SotreUI_N.fBuyItem(go) takes it).
	public static void Wire(Component btn, MonoBehaviour target, string method, bool passButton = false)
	{
		OnClickCall call = btn.gameObject.AddComponent<OnClickCall>();
		call.target = target;
		call.method = method;
		call.passButton = passButton;
	}

	// N children named PREFIX0..PREFIX(N-1), each carrying a T.
	public static List<T> Many<T>(Transform parent, string prefix, int n) where T : Component
	{
		List<T> list = new List<T>();
		for (int i = 0; i < n; i++) list.Add(Add<T>(prefix + i, parent));
		return list;
	}

	// SceneMsg keeps its object over scene loads (DontDestroyOnLoad), so the services it and every scene use sit on it
	// too; the WeChat SDK answers to the object named "SceneMsg".
	static SceneMsg Services()
	{
		GameObject boot = Go("SceneMsg");
		SceneMsg msg = boot.AddComponent<SceneMsg>();
		boot.AddComponent<HttpCommand>().address = ServerAddress;
		boot.AddComponent<SoundControl>();
		boot.AddComponent<SoundMsg>();
		boot.AddComponent<GameMsg>();
		boot.AddComponent<MainThread>();
		msg.normTxt = Resources.Load("Norm") as TextAsset;
		return msg;
	}

	// ---- "Login": boot, loading bar and the select screen ----
	static void Login()
	{
		SceneMsg msg = Services();
		Transform ui = Go("UIRoot").transform;
		SelectSceneControl select = ui.gameObject.AddComponent<SelectSceneControl>();
		ui.gameObject.AddComponent<Fbs>();
		select.vTipPanel = Go("vTipPanel", ui);
		msg.vSliLoad = Add<UISlider>("vSliLoad", select.vTipPanel.transform);
		msg.vTipLbl = Add<UILabel>("vTipLbl", select.vTipPanel.transform);
		msg.vLoadAni = Add<Animator>("vLoadAni", select.vTipPanel.transform);

		Statement_N statement = Add<Statement_N>("Statement", ui);
		statement.vCheckTog = Add<UIToggle>("CheckTog", statement.transform);
		statement.vCheckTog.gameObject.AddComponent<BoxCollider>();
		EventDelegate.Add(statement.vCheckTog.onChange, statement.fValueChang);
		statement.vSubmitBtn = Button("SubmitBtn", statement.transform, statement.fClickSubmit);
		statement.vSubmitBtn.isEnabled = false;

		// the select screen, shown once loading ends (and the statement is agreed)
		select.vEffectGO = Go("vEffectGO", ui, false);
		Transform screen = select.vEffectGO.transform;
		UIButton start = Button("StartBtn", screen);
		EventDelegate.Add(start.onClick, start.gameObject.AddComponent<LoginUI_N>().fJoinChooseScene);
		// the challenge mode: SceneMsg's scene loader, wired with the scene's name as its argument (the SceneMsg that
		// lives on: a copy of this scene's own is a duplicate once the game has been back here)
		Button("ChallengeBtn", screen, () => SceneMsg.instance.fLoadScene("BonusChapter"));
		screen.gameObject.AddComponent<HeadLineAni>();
		SelectSceneUI_N selectUI = screen.gameObject.AddComponent<SelectSceneUI_N>();
		Button("ReportBtn", screen, selectUI.fClickReporBtn);

		SetView_N set = Add<SetView_N>("SetView", screen);
		Transform setPanel = set.transform;
		set.vTweenAlpha = Add<TweenAlpha>("SetPanel", setPanel);
		set.vTweenAlpha.gameObject.AddComponent<UIPanel>().alpha = 0;
		set.vTweenAlpha.from = 0;
		set.vTweenAlpha.enabled = false;				// played by SetBtn only
		Button("SetBtn", setPanel, set.fClickSet);
		set.vSoundBtn = Button("SoundBtn", setPanel, set.fClickSound);
		set.vSoundBtn.gameObject.AddComponent<UISprite>();
		set.vMusicBtn = Button("MusicBtn", setPanel, set.fClickMusic);
		set.vMusicBtn.gameObject.AddComponent<UISprite>();
		Button("AboutBtn", setPanel, set.fClickAbout);
		set.vAboutPanel = Go("AboutPanel", setPanel);
		set.vAboutPanel.transform.localScale = Vector3.zero;
		Button("MoreBtn", setPanel, set.fClickMoreWonderful);
		set.vAdPanel = Go("AdPanel", setPanel, false);
		Button("URLBtn", set.vAdPanel.transform, set.fClickURL);
		Button("CloseADBtn", set.vAdPanel.transform, set.fCloseAD);
		Button("QuitBtn", setPanel, set.fQuit);

		// Login.cs is the older start (its Awake goes straight on to "ModeSelection"), kept in the scene switched off.
		Go("OldLogin", ui, false).AddComponent<Login>();
	}

	// ---- "ModeSelection": one item per game scene ----
	static void ModeSelection()
	{
		ModeSelection_N mode = Go("UIRoot").AddComponent<ModeSelection_N>();
		mode.vMenuBtn = Button("MenuBtn", mode.transform);
		mode.vStoreBtn = Button("StoreBtn", mode.transform);
		mode.vItemLists = new List<ItemEntity_N>();
		mode.vUVObjects = new List<GameObject>();
		foreach (string country in Countries)
		{
			ItemEntity_N item = Add<ItemEntity_N>(country, mode.transform);
			item.gameObject.AddComponent<UIButton>();
			item.gameObject.AddComponent<BoxCollider>();
			mode.vItemLists.Add(item);
			mode.vUVObjects.Add(Go("UV" + country, item.transform));
		}
	}

	// ---- "CheckLevel": the level choice, 9 levels per game scene ----
	static void CheckLevel()
	{
		CheckLevelUI_N check = Go("UIRoot").AddComponent<CheckLevelUI_N>();
		Transform ui = check.transform;
		check.vTipShowGo = Add<TweenPosition>("vTipShowGo", ui).gameObject;
		check.vRefreshPanel = Go("vRefreshPanel", ui, false);
		check.vFailPanel = Go("vFailPanel", ui, false);
		check.vBackSceneBtn = Button("BackBtn", ui, check.fBackScene);
		Button("HelpBtn", ui, check.fHelp);
		Button("MycjBtn", ui, check.fMycj);
		check.vItemPanel = Add<UIPanel>("vItemPanel", ui);
		check.vChinaItemList = Levels("China", check.vItemPanel.transform);
		check.vThinItemList = Levels("Thai", check.vItemPanel.transform);
		check.vMexicoItemList = Levels("Mexico", check.vItemPanel.transform);
		check.vIndItemList = Levels("India", check.vItemPanel.transform);

		LevelTopSprApply top = Add<LevelTopSprApply>("LevelTop", ui);
		top.vLeftLine = Add<UISprite>("vLeftLine", top.transform).transform;
		top.vRightLine = Add<UISprite>("vRightLine", top.transform).transform;
	}

	// A page of 9 levels: item "1".."9" (LevelEntity_N), its click object PAGE+n (the code reads the level from the
	// click object's parent name).
	static List<LevelEntity_N> Levels(string page, Transform parent)
	{
		Transform p = Go(page, parent).transform;
		List<LevelEntity_N> list = new List<LevelEntity_N>();
		for (int i = 1; i <= 9; i++)
		{
			LevelEntity_N level = Add<LevelEntity_N>(i.ToString(), p);
			level.vBoxCollider = Go(page + i, level.transform);
			level.vBoxCollider.AddComponent<BoxCollider>();
			list.Add(level);
		}
		return list;
	}

	// 12 badge toggles (badge 0 from the level choice, 1-10 the settlement's rules, 11 the WeChat share)
	static UIToggle[] Badges(Transform parent)
	{
		return Many<UIToggle>(parent, "Badge", 12).ToArray();
	}

	static GameObject BadgeUI()
	{
		BadgeUI_N badge = Go("BadgeUI").AddComponent<BadgeUI_N>();
		badge.vTogBadgList = Badges(badge.transform);
		badge.vCloseBtn = Go("BadgeCloseBtn", badge.transform);
		return badge.gameObject;
	}

	static GameObject ReportUI()
	{
		ReportUI_N report = Go("ReportUI").AddComponent<ReportUI_N>();
		Transform t = report.transform;
		report.vTogBadgList = Badges(t);
		report.vBackBtn = Button("ReportBackBtn", t);
		// the tabs: one group (one on at a time), each telling fOpenMuen when it changes
		report.vT1 = Tab("ResultsTog", t, report);
		report.vT2 = Tab("AbilityTog", t, report);
		report.vT3 = Tab("RecommendTog", t, report);
		report.vFristToggle = report.vT1;
		report.vResultsPanel = Go("vResultsPanel", t);
		report.vAbilityPanel = Go("vAbilityPanel", t, false);
		report.vRecommendPanel = Go("vRecommendPanel", t, false);
		Wire(Button("LoginWXBtn", report.vResultsPanel.transform), report, "fClickLogin");
		// a rank window of 10 (HttpCommand.fGetMoreRank), each row shown once filled
		report.vRankItemList = Many<ReportItem_N>(report.vResultsPanel.transform, "RankItem", 10).ToArray();
		foreach (ReportItem_N item in report.vRankItemList) item.gameObject.SetActive(false);
		return report.gameObject;
	}

	static UIToggle Tab(string name, Transform parent, ReportUI_N report)
	{
		UIToggle tab = Add<UIToggle>(name, parent);
		tab.group = 1;
		tab.gameObject.AddComponent<BoxCollider>();
		OnChangeCall call = tab.gameObject.AddComponent<OnChangeCall>();
		call.target = report;
		call.method = "fOpenMuen";
		return tab;
	}
}

// Stands in for a click wired in the inspector (NGUI's serialized EventDelegate) where the wiring must survive
// Instantiate: a click calls METHOD on TARGET.
public class OnClickCall : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;
	public bool passButton;

	void OnClick() { if (passButton) target.gameObject.SendMessage(method, gameObject); else target.gameObject.SendMessage(method); }
}

// Stands in for a toggle's onChange wired in the inspector, where the wiring must survive Instantiate: a change of the
// toggle on this object calls METHOD on TARGET.
public class OnChangeCall : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;

	void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, () => target.gameObject.SendMessage(method)); }
}
