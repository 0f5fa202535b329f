// The scene table and the prefab table of the bonus (challenge) mode: the chapter choice "BonusChapter", the level
// choice "BonusLevel" and the level scene "BonusScene" (the map camera, the map, the peppers' UI, the bulb, the result
// panels), and what they instantiate: the level items, the tiles and area parents (*_B), the pepper bombs, the pause
// and diamond prefabs and the chapter-0 guidance. The maps are src/Resources/Documents/Chapter{c}Level{n}.
// Monsters, peppers, the store and the guiding hand are the classic mode's prefabs (Tables.Classic.cs).
using System.Collections.Generic;
using UnityEngine;

public static partial class Tables
{
	// what each slot of BonusPlayerControl.m_peperPrefabArr holds; peperNumber's digits count them in this order
	static readonly BonusPlayerControl.Peper[] PeperSlots =
		{ BonusPlayerControl.Peper.Common, BonusPlayerControl.Peper.shove, BonusPlayerControl.Peper.Lightning, BonusPlayerControl.Peper.Cross };

	// the guidance of chapter 0, level n = index + 1: the tile and the pepper it guides to, and its tip count
	static readonly int[] GuideTile = { 1, 1, 1, 3 };
	static readonly int[] GuideTips = { 1, 2, 1, 3 };

	static partial void Bonus()
	{
		Engine.Scenes["BonusChapter"] = BonusChapter;
		Engine.Scenes["BonusLevel"] = BonusLevel;
		Engine.Scenes["BonusScene"] = BonusScene;
		// made or set at run time; the code tests them against null
		foreach (string f in new[] { "BonusControl.vPeperPlaceHint", "BonusControl.vMonsterGo", "BonusControl.vDiamond_Effect",
			"BonusPlayerControl.m_peperCurrentObj", "BonusPlayerControl.m_PeperPrefab", "GuigeControl.vWoldAnimator",
			"GuigeControl.vGuideTipControl", "GuideTipControl.vHandHint", "BonusCollistion.model", "BonusCollistion.v_twoBox",
			"BasicBomb.v_railGun", "BasicBomb.v_shlowPoint", "BasicBomb.v_bombCub", "BonusBasicShowModule.v_bomb",
			"BonusBasicShowModule.vPointObj", "BonusBasicShowModule.vfire", "BonusLoadControl.ShowAxis", "BonusLoadControl.T",
			"BonusLoadControl.P" })
			Engine.NoFill.Add(f);

		Engine.Prefabs["Prefabs/UI/Level_item"] = () =>
		{
			LevelItem item = Go("Level_item").AddComponent<LevelItem>();
			item.btn = Button("LevelBtn", item.transform);
			item.gameObject.AddComponent<LevelBtnName>();
			return item.gameObject;
		};

		// the tiles (BonusBasicShowModule), one prefab per shape
		for (int i = 0; i < Shapes.Length; i++)
		{
			int shape = i;
			Engine.Prefabs["Prefabs/" + Shapes[shape] + "_B"] = () => Tile(shape, true);
		}
		Engine.Prefabs["Prefabs/ShowPlayerPrefab_B"] = () => Go("ShowPlayerPrefab_B").AddComponent<BonusShowPlayerPrefab>().gameObject;
		Engine.Prefabs["Prefabs/ShowNormalPrefab_B"] = () => Go("ShowNormalPrefab_B").AddComponent<BonusShowNormalPrefab>().gameObject;
		Engine.Prefabs["Prefabs/ShowEnemyPrefab_B"] = () => Go("ShowEnemyPrefab_B").AddComponent<BonusShowEnemyPrefab>().gameObject;

		// BonusPlayerControl's bombs (inspector references): the bomb put on a pepper's tile, the Lightning and the Cross
		// rail guns (the beam "box" and the Cross's explosion are triggers that hit the monsters), the shove's palm
		Engine.Prefabs["Prefabs/Bonus/Bomb"] = () =>
		{
			GameObject bomb = Go("Bomb");
			bomb.AddComponent<BonusCollistion>();
			bomb.AddComponent<BasicBomb>();
			return bomb;
		};
		Engine.Prefabs["Prefabs/Bonus/Lightning"] = () => RailGun("Lightning", true);
		Engine.Prefabs["Prefabs/Bonus/CrossBomb"] = () => RailGun("CrossBomb", false);
		Engine.Prefabs["Prefabs/Bonus/Palm"] = () => Go("Palm");

		Engine.Prefabs["Prefabs/UI/BonusPauseGmaeUI"] = () =>
		{
			PausePannelEvent p = Go("BonusPauseGmaeUI").AddComponent<PausePannelEvent>();
			Transform t = p.transform;
			p.m_GoBack = Button("GoBackBtn", t);
			p.m_GoAgain = Button("GoAgainBtn", t);
			p.m_GoLevel = Button("GoLevelBtn", t);
			p.m_BgMusic = Button("BgMusicBtn", t);
			p.m_MusicEffect = Button("MusicEffectBtn", t);
			p.m_bgMusicSp = Add<UISprite>("BgMusicSp", p.m_BgMusic.transform);
			p.m_MusicEffectSp = Add<UISprite>("MusicEffectSp", p.m_MusicEffect.transform);
			return p.gameObject;
		};
		Engine.Prefabs["Prefabs/UI/Diamond_Effect"] = () =>
		{
			DiaEffControl d = Go("Diamond_Effect").AddComponent<DiaEffControl>();
			Transform t = d.transform;
			d.vXuanwoGo = Go("Xuanwo", t, false);
			d.vDiamondGo = Go("Diamond", t, false);
			d.vFlyDiamondGo = Go("FlyDiamond", t, false);
			d.vChiliGoList = new List<GameObject>();
			for (int i = 0; i < 4; i++) d.vChiliGoList.Add(Go("DiaChili" + i, t, false));
			return d.gameObject;
		};

		// chapter 0's guidance: the place hint (GuigeControl), its tips (GuideTipControl) and the 3D hint
		for (int i = 0; i < 4; i++)
		{
			int n = i + 1;
			Engine.Prefabs["Prefabs/Guidance/GuidingLevel_" + n] = () =>
			{
				GuigeControl g = Go("GuidingLevel_" + n).AddComponent<GuigeControl>();
				g.vPeperAniName = new[] { "Place" + n };
				g.vPeperPlacePoint = new[] { GuideTile[n - 1] };
				g.vPeperType = new[] { PeperSlots[new[] { 0, 3, 1, 2 }[n - 1]] };
				return g.gameObject;
			};
			Engine.Prefabs["Prefabs/Guidance/GuideTip_bonus_" + n] = () =>
			{
				GuideTipControl tip = Go("GuideTip_bonus_" + n).AddComponent<GuideTipControl>();
				tip.vHintPoint = new int[GuideTips[n - 1]];
				tip.vPeperDialog = Go("PeperDialog", tip.transform);
				tip.vNextButton = Button("GuideNextBtn", tip.transform);
				tip.vLabel = Add<UILabel>("GuideLbl", tip.vPeperDialog.transform);
				tip.vLabel.gameObject.AddComponent<TypewriterEffect>();
				return tip.gameObject;
			};
			Engine.Prefabs["Prefabs/Guidance/GuidingLevel3D_" + n] = () => Go("GuidingLevel3D_" + n).AddComponent<Animator>().gameObject;
		}
	}

	// ---- "BonusChapter": the five chapters ----
	static void BonusChapter()
	{
		BonusChapterControl chapter = Go("UIRoot").AddComponent<BonusChapterControl>();
		Transform ui = chapter.transform;
		chapter.vRefreshPanel = Go("RefreshPanel", ui, false);
		chapter.vBackBtn = Button("BackBtn", ui);
		chapter.vChapterTypeList = new List<ChapterType>();
		for (int i = 0; i < 5; i++)
		{
			ChapterType type = Add<ChapterType>("Chapter" + i, ui);
			type.typeIndex = i;
			type.type = (BonusChapter)i;
			type.gameObject.AddComponent<ChapterItem>().vChapter = (BonusChapter)i;
			type.chapterBtn = Button("ChapterBtn" + i, type.transform);
			type.vLockSpr = Add<UISprite>("Lock" + i, type.transform);
			type.vLockSpr.spriteName = "lock";
			chapter.vChapterTypeList.Add(type);
		}
		PeperChapterUiItem pepper = Add<PeperChapterUiItem>("ChapterPeper", ui);
		pepper.gameObject.AddComponent<Animator>();
		pepper.gameObject.AddComponent<AudioSource>();
		pepper.audioName = new[] { "", "", "", "" };
	}

	// ---- "BonusLevel": the levels of a chapter ----
	static void BonusLevel()
	{
		BonusLevelControl level = Go("UIRoot").AddComponent<BonusLevelControl>();
		Transform ui = level.transform;
		BonusBg(ui);
		level.vOffsetItems = Go("OffsetItems", ui).transform;
		level.vScrollView = Add<UIScrollView>("ScrollView", level.vOffsetItems);
		level.vScrollView.gameObject.AddComponent<UIPanel>();
		level.m_grid = Go("Grid", level.vScrollView.transform).transform;
		level.vBackChapterPannelBtn = Button("BackChapterBtn", ui);
		level.vUpChapterBtn = Button("UpChapterBtn", ui);
		level.vUpLabel = Add<UILabel>("UpLabel", level.vUpChapterBtn.transform);
		level.vNextChapterBtn = Button("NextChapterBtn", ui);
		level.vNextLabel = Add<UILabel>("NextLabel", level.vNextChapterBtn.transform);
		level.vChapterLable = Add<UILabel>("ChapterLabel", ui);
	}

	// ---- "BonusScene": a bonus level ----
	static void BonusScene()
	{
		// the map camera looks down on the map at the origin; BonusCameraControll moves it over the map's camera points
		GameObject cam = Go("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.eulerAngles = new Vector3(30, -45, 0);
		cam.transform.position = cam.transform.rotation * new Vector3(0, 0, -10);
		cam.AddComponent<BonusCameraControll>();

		// the map (BonusLoadControl first: its Start loads the prefabs BonusControl.Start's first map needs)
		BonusLoadControl load = Go("BonusLoadControl").AddComponent<BonusLoadControl>();
		load.ShowMap = Go("ShowMap");
		TweenScale appear = load.ShowMap.AddComponent<TweenScale>();
		appear.from = new Vector3(0.5f, 0.5f, 0.5f);
		appear.duration = 0.5f;
		appear.enabled = false;
		load.m_axis = Resources.Load("Prefabs/Map/Axis") as GameObject;
		// 0 fixed triangle/octagon, 1 fixed tile, 2 and 3 the tiles a pepper goes on, 4 a monster's tile
		load.ModulePicture = Textures("BonusModule", 5);
		BonusFrameAniControl frame = Go("BonusFrameAniControl").AddComponent<BonusFrameAniControl>();
		frame.vMapList = Textures("BonusFire", 8);
		frame.vTirOct = Textures("BonusFireTirOct", 8);
		// under the map: a pepper dragged off the tiles lands here and goes back to its item
		GameObject delete = Go("DeleteFloor");
		delete.tag = "delete";
		delete.transform.position = new Vector3(0, -1, 0);
		delete.AddComponent<BoxCollider>().size = new Vector3(100, 0.1f, 100);

		// the UI (moved away from the map at the end, so that its colliders stay out of the map's rays)
		BonusControl control = Go("UIRoot").AddComponent<BonusControl>();
		Transform ui = control.transform;
		control.vUICamera = Add<Camera>("UICamera", ui);
		control.vUICamera.gameObject.AddComponent<UICamera>();
		control.vUICamera.gameObject.AddComponent<UiCameraSiziReset>().vCamera = control.vUICamera;
		BonusBg(ui);
		control.vRefreshPanel = Go("RefreshPanel", ui, false);
		control.vOperationPanel = Go("OperationPanel", ui);
		control.vOperationPanel.AddComponent<UIAnchor>().enabled = false;	// switched on at Start
		control.vOperationPanel.AddComponent<UIAnctorReset>();
		control.vPauseGameBtn = Button("PauseBtn", control.vOperationPanel.transform);

		BulbControl bulb = Add<BulbControl>("Bulb", control.vOperationPanel.transform);
		Transform b = bulb.transform;
		bulb.vDiamonNum = Add<UILabel>("DiamondLbl", b);
		bulb.vBtnBulbOpen = Button("BulbBtn", b);
		bulb.vBulbBtnBackground = Add<UISprite>("BulbBg", bulb.vBtnBulbOpen.transform);
		TweenScale open = Add<TweenScale>("BulbPannel", b);
		open.from = Vector3.zero;
		open.duration = 0.2f;
		open.enabled = false;
		bulb.vBulbPannel = open.gameObject;
		EventDelegate.Add(bulb.vBtnBulbOpen.onClick, open.PlayForward);		// the bulb opens its panel
		bulb.vBtnBulbHint = Button("HintBtn", open.transform);
		bulb.vHintBtnBackground = Add<UISprite>("HintBg", bulb.vBtnBulbHint.transform);
		bulb.vHintBtnLabel = Add<UILabel>("HintLbl", bulb.vBtnBulbHint.transform);
		bulb.vSiteLblTip = Add<UILabel>("SitePromptLbl", bulb.vBtnBulbHint.transform);
		bulb.vBtnToPass = Button("PassBtn", open.transform);
		bulb.vToPassBtnBackground = Add<UISprite>("PassBg", bulb.vBtnToPass.transform);
		bulb.vToPassBtnLabel = Add<UILabel>("PassLbl", bulb.vBtnToPass.transform);
		bulb.vPassLblTip = Add<UILabel>("PassPromptLbl", bulb.vBtnToPass.transform);

		// the peppers' items (one per slot), the Go button and the bombs
		BonusPlayerControl player = Add<BonusPlayerControl>("PlayerControl", ui);
		player.m_UIcamera = control.vUICamera;
		player.m_peperPrefabArr = new BonusPlayerControl.PeperItem[PeperSlots.Length];
		for (int i = 0; i < PeperSlots.Length; i++)
		{
			PeperUiItem item = Add<PeperUiItem>("PeperItem" + i, player.transform);
			item.gameObject.AddComponent<BoxCollider>();
			item.m_peperNum = Add<UISprite>("PeperNum" + i, item.transform);
			player.m_peperPrefabArr[i] = new BonusPlayerControl.PeperItem
			{
				m_prefab = Resources.Load("Prefabs/Chili/" + Peppers[i]) as GameObject,
				m_item_control = item,
				m_type = PeperSlots[i]
			};
		}
		player.m_peperBurmButton = Button("GoBtn", player.transform);
		player.m_bombPrefab = Resources.Load("Prefabs/Bonus/Bomb") as GameObject;
		player.m_lightning = Resources.Load("Prefabs/Bonus/Lightning") as GameObject;
		player.m_bomb = Resources.Load("Prefabs/Bonus/CrossBomb") as GameObject;
		player.m_palm = Resources.Load("Prefabs/Bonus/Palm") as GameObject;

		// the result: the defeat and the win panel (retry, back, next), their backdrops
		control.vWinBg = Add<TweenScale>("WinBg", ui).gameObject;
		control.vWinBg.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
		control.vWinBg.GetComponent<TweenScale>().enabled = false;
		control.vWinBg.SetActive(false);
		OverPannelMH_bg over = Add<OverPannelMH_bg>("OverBg", ui);
		over.gameObject.AddComponent<UITexture>();
		over.vBgTextureMHList = Textures("OverBg", 4);
		over.gameObject.SetActive(false);
		control.vOver_MhBg = over.gameObject;
		control.vDefeatedPannel = ResultPanel("Lose", ui, control.vWinBg);
		control.vWinPannel = ResultPanel("Win", ui, control.vWinBg);
		ui.position = new Vector3(1000, 0, 0);
	}

	// The chapter's backdrop and its effects (one per chapter).
	static void BonusBg(Transform parent)
	{
		BonusBgControl bg = Add<BonusBgControl>("BonusBg", parent);
		bg.vBgTexture = Add<UITexture>("BgTexture", bg.transform);
		bg.vBgTextureList = Textures("BonusBg", 5);
		bg.vEffectParent = Go("BgEffects", bg.transform);
		for (int i = 0; i < 5; i++) Go("BgEffect" + i, bg.vEffectParent.transform);
	}

	static GameObject ResultPanel(string name, Transform ui, GameObject winBg)
	{
		DefeatedPannelEvent panel = Add<DefeatedPannelEvent>(name + "Pannel", ui);
		panel.uiResetBtn = Button(name + "ResetBtn", panel.transform);
		panel.uiBackLevelBtn = Button(name + "BackBtn", panel.transform);
		panel.uiNextLevelBtn = Button(name + "NextBtn", panel.transform);
		panel.vWinBG = winBg;
		panel.gameObject.SetActive(false);
		return panel.gameObject;
	}

	// A rail gun (BasicBomb): the beam grows from the bomb along the tile's up (1 unit of its length = 1 unit of scale
	// y); the Lightning's beam carries the trigger "box", the Cross explodes its cube where the beam hits.
	static GameObject RailGun(string name, bool lightning)
	{
		BasicBomb gun = Go(name).AddComponent<BasicBomb>();
		Transform t = gun.transform;
		gun.v_railGun = Go("RailGun", t, false);
		gun.v_shlowPoint = Go("ShlowPoint", t);
		if (lightning)
		{
			GameObject beam = Go("box", gun.v_railGun.transform);
			beam.transform.localPosition = new Vector3(0, 0.5f, 0);
			beam.AddComponent<BoxCollider>().isTrigger = true;
			beam.AddComponent<BulletItem>();
		}
		else
		{
			gun.v_bombCub = Go("BombCub", t, false);
			BoxCollider cub = gun.v_bombCub.AddComponent<BoxCollider>();
			cub.size = new Vector3(11, 1.2f, 11);
			cub.isTrigger = true;
			gun.v_bombCub.AddComponent<BulletItem>();
		}
		return gun.gameObject;
	}
}

// The level list makes every level's item from one prefab; so that a player's tap can tell them apart, each item's
// button is named after its level once the list has numbered it (LevelBtn1..LevelBtn20).
public class LevelBtnName : MonoBehaviour
{
	void Start()
	{
		LevelItem item = GetComponent<LevelItem>();
		item.btn.name = "LevelBtn" + item.index;
	}
}
