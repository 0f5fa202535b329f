// The scene table and the prefab table of the classic mode: the level scene "MainScene" (JalrinoGameController and its
// UI, the map camera, the scene backdrop) and what it instantiates: the map ("Manger/ShowMap" with MapControl), the map
// tiles and area parents, the chili, the monsters and the UI prefabs. The maps themselves are src/Resources/Documents.
using System.Collections.Generic;
using UnityEngine;

public static partial class Tables
{
	/// <summary>
	/// Monster() tests these exact names to pick the number of blood marks, so an entry renamed
	/// here must be renamed there too; any name other than ChinaMonster and MexcioMonster gets
	/// three marks.
	/// </summary>
	static readonly string[] Monsters = { "ChinaMonster", "ThaiMonster", "MexcioMonster", "IndMonster" };
	static readonly string[] Peppers = { "ChinaPepper", "ThaiPepper", "MexicoPepper", "IndiaPepper" };

	/// <summary>
	/// Fills the engine's tables for the classic mode: one scene builder and one builder per prefab
	/// path, keyed by the path as the game code passes it.
	/// </summary>
	static partial void Classic()
	{
		Engine.Scenes["MainScene"] = MainScene;
		// MapControl: ShowMap is the prefab's root; these three are not used by the code
		Engine.NoFill.Add("MapControl.ShowAxis");
		Engine.NoFill.Add("MapControl.T");
		Engine.NoFill.Add("MapControl.P");
		// JalrinoGameController: set while playing (the chili, its tile, the monster, the tutorial's hand and flashing)
		foreach (string field in new[] { "D", "vLastLiftGo", "vMonsterGo", "vChiliGo", "vHandSlideGo", "tweenColor", "vLastDragGo" })
			Engine.NoFill.Add("JalrinoGameController." + field);

		Engine.Prefabs["Manger/ShowMap"] = ShowMap;
		// the tiles (BasicShowModule), one prefab per shape, each with the meshes its model labels choose
		for (int i = 0; i < Shapes.Length; i++)
		{
			// A for loop shares one variable across all its passes, so each lambda takes its own
			// copy; without it every tile prefab would be built with shape == Shapes.Length and
			// index past the end.
			int shape = i;
			Engine.Prefabs["Prefabs/Map/" + Shapes[shape]] = () => Tile(shape, false);
		}
		Engine.Prefabs["Prefabs/Map/ShowPlayerPrefab"] = () => Go("ShowPlayerPrefab").AddComponent<ShowPlayerPrefab>().gameObject;
		Engine.Prefabs["Prefabs/Map/ShowNormalPrefab"] = () => Go("ShowNormalPrefab").AddComponent<ShowNormalPrefab>().gameObject;
		Engine.Prefabs["Prefabs/Map/ShowEnemyPrefab"] = () => Go("ShowEnemyPrefab").AddComponent<ShowEnemyPrefab>().gameObject;
		Engine.Prefabs["Prefabs/Map/Axis"] = () => Go("Axis");

		foreach (string name in Monsters)
		{
			// Each lambda keeps its own name, so every monster path builds its own kind.
			string n = name;
			Engine.Prefabs["Prefabs/Monster/" + n] = () => Monster(n);
		}
		foreach (string name in Peppers)
		{
			string n = name;
			Engine.Prefabs["Prefabs/Chili/" + n] = () => Pepper(n);
		}

		Engine.Prefabs["Prefabs/UI/AniSprUI"] = AniSprUI;
		Engine.Prefabs["Prefabs/UI/SettlementUI"] = SettlementUI;
		Engine.Prefabs["Prefabs/UI/PauseGmaeUI"] = PauseUI;
		Engine.Prefabs["Prefabs/UI/StoreUI"] = StoreUI;
		Engine.Prefabs["Prefabs/Guide/GameTipPanel"] = () =>
		{
			GameTip_N tip = Go("GameTipPanel").AddComponent<GameTip_N>();
			tip.vBtnBg = Go("GameTipBtn", tip.transform);
			tip.vBtnBg.AddComponent<BoxCollider>();
			return tip.gameObject;
		};
		Engine.Prefabs["Prefabs/Guide/GuideTip"] = GuideTip;
		foreach (string name in new[] { "AllienUiEffect", "CountDownUiEffect", "GuidingAnimationDirectHand" })
		{
			string n = name;
			Engine.Prefabs["Prefabs/Guide/" + n] = () => Go(n).AddComponent<UIAnchor>().gameObject;
		}
	}

	// ---- "MainScene": a classic level ----
	static void MainScene()
	{
		// the map camera (orthographic, looking down on the map at the origin)
		GameObject cam = Go("Main Camera");
		cam.tag = "MainCamera";
		Camera main = cam.AddComponent<Camera>();
		main.orthographicSize = 3;
		main.nearClipPlane = -1;	// the tutorials put the chili at the camera's side (JalrinoGameController.fInstanGuideTip1..3)
		// With the rotation below, the view ray from here meets the floor (y = 0) after about 9.9
		// units, near (0, 0, -0.2), so the map at the origin sits in the middle of the view.
		cam.transform.position = new Vector3(6.2f, 5.7f, -5.4f);
		cam.transform.eulerAngles = new Vector3(35, -50, 0);
		cam.AddComponent<CameraImprove>();

		SceneMapControl sceneMap = Go("SceneMap").AddComponent<SceneMapControl>();
		sceneMap.vSenceBg = Add<UITexture>("SenceBg", sceneMap.transform);
		FrameAniControl frame = Go("FrameAniControl").AddComponent<FrameAniControl>();
		frame.vMapList = Textures("Fire", 8);
		frame.vPlayingMapList = Textures("Playing", 8);
		frame.vTirOct = Textures("FireTirOct", 8);
		Go("MainStar").AddComponent<MainStar>();
		// the scene's decorations: parts kept at the screen's corners, the player's picture per scene, the floor blur
		Go("ChinaPart").AddComponent<ChinaPartControl>();
		PlayerSeting player = Go("PlayerSeting").AddComponent<PlayerSeting>();
		player.vPlayerList = new List<Sprite>();
		// Player0..Player3 are loaded by path; Resources.Load returns null for a missing one, and
		// the list then holds a null at that place.
		for (int i = 0; i < 4; i++) player.vPlayerList.Add(Resources.Load<Sprite>("Player" + i));
		Go("Enrcy").AddComponent<Enrcy>();
		Go("FloorScaleUI").AddComponent<FloorScaleUI>();

		JalrinoGameController jgc = Go("UIRoot").AddComponent<JalrinoGameController>();
		Transform ui = jgc.transform;
		Camera uiCam = Add<Camera>("UICamera", ui);
		uiCam.orthographicSize = 1;
		uiCam.gameObject.AddComponent<UICamera>();
		jgc.vCamera = cam.transform;
		jgc.vUICamera = uiCam;
		jgc.vTarget = Go("Target").transform;
		jgc.vCenterPoint = Go("CenterPoint").transform;
		jgc.vPart = Add<UITexture>("Part", ui);
		// Four textures, SceneBg0..SceneBg3.
		jgc.vBgTextures = Textures("SceneBg", 4);

		jgc.vOperationPanel = Go("OperationPanel", ui);
		Transform op = jgc.vOperationPanel.transform;
		jgc.vPauseGameBtn = Button("PauseBtn", op, jgc.fClickPauseGmae);
		jgc.vScoreLbl = Add<UILabel>("ScoreLbl", op);
		jgc.vTrialFillBg = Add<UISprite>("TrialFillBg", op);
		jgc.vTrialFillSpr = Add<UISprite>("TrialFill", op);
		jgc.vChiliBg = Add<UISprite>("ChiliBg", op);
		jgc.vZuanShiLbl = Add<UILabel>("DiamondLbl", op);
		Button("DiamondBtn", op, jgc.fClickDiamond);
		jgc.vRocketPanel = Go("RocketPanel", op);
		Button("RocketBtn", jgc.vRocketPanel.transform, jgc.fClickRocket);
		jgc.vRocketLbl = Add<UILabel>("RocketLbl", jgc.vRocketPanel.transform);
		jgc.vRocketSpr = Add<UISprite>("RocketSpr", jgc.vRocketPanel.transform);
		jgc.vTimePanel = Go("TimePanel", op);
		jgc.vTimeLbl = Add<UILabel>("TimeLbl", jgc.vTimePanel.transform);
		jgc.vTimeSprFill = Add<UISprite>("TimeFill", jgc.vTimePanel.transform);
		jgc.vTimeSprBg = Add<UISprite>("TimeBg", jgc.vTimePanel.transform);

		jgc.vApproachPanel = Go("ApproachPanel", ui, false);
		jgc.vReadyGo = Go("ReadyGo", jgc.vApproachPanel.transform, false);
		jgc.vGo = Go("Go", jgc.vApproachPanel.transform, false);
		jgc.vOKOffset = Go("OKOffset", ui).transform;
		jgc.vOKBtn = Button("OKBtn", jgc.vOKOffset);
		jgc.vOKBtn.gameObject.SetActive(false);

		// the diamond trade: 1 time machine for 5 diamonds
		jgc.vTradPanel = Go("TradPanel", ui);
		Transform trade = jgc.vTradPanel.transform;
		jgc.vInputRocketNum = Add<UILabel>("InputRocketNum", trade);
		jgc.vInputDiamondNum = Add<UILabel>("InputDiamondNum", trade);
		Button("TradeAddBtn", trade, jgc.fAddNum);
		Button("TradeReduseBtn", trade, jgc.fReduseNum);
		Button("TradeSubmitBtn", trade, jgc.fSubmit);
		Button("TradeCloseBtn", trade, jgc.fCloseTrade);
		jgc.vFailPanel = Go("FailPanel", ui, false);
		jgc.vRefreshPanel = Go("RefreshPanel", ui, false);
		// the UI away from the map, so that its colliders stay out of the map's rays
		ui.position = new Vector3(1000, 0, 0);
	}

	static List<Texture> Textures(string prefix, int n)
	{
		List<Texture> list = new List<Texture>();
		// For ("Fire", 8) this gives eight textures named Fire0..Fire7, only the names telling
		// them apart.
		for (int i = 0; i < n; i++) list.Add(new Texture2D(2, 2) { name = prefix + i });
		return list;
	}

	// ---- the map ----
	static GameObject ShowMap()
	{
		GameObject root = Go("ShowMap");
		MapControl map = root.AddComponent<MapControl>();
		TweenScale scale = root.AddComponent<TweenScale>();
		scale.from = new Vector3(0.3f, 0.3f, 0.3f);
		scale.to = Vector3.one;
		scale.duration = 1f;
		scale.enabled = false;
		map.ShowMap = root;
		map.squarePrefab = Resources.Load("Prefabs/Map/SquarePrefab") as GameObject;
		map.equTrianglePrefab = Resources.Load("Prefabs/Map/EquTrianglePrefab") as GameObject;
		map.isoTrianglePrefab = Resources.Load("Prefabs/Map/IsoTrianglePrefab") as GameObject;
		map.trianglePrefab = Resources.Load("Prefabs/Map/TrianglePrefab") as GameObject;
		map.hexagonPrefab = Resources.Load("Prefabs/Map/HexagonPrefab") as GameObject;
		map.octagonPrefab = Resources.Load("Prefabs/Map/OctagonPrefab") as GameObject;
		map.halfSquPrefab = Resources.Load("Prefabs/Map/HalfSquPrefab") as GameObject;
		map.showPlayerPrefab = Resources.Load("Prefabs/Map/ShowPlayerPrefab") as GameObject;
		map.showNormalPrefab = Resources.Load("Prefabs/Map/ShowNormalPrefab") as GameObject;
		map.showEnemyPrefab = Resources.Load("Prefabs/Map/ShowEnemyPrefab") as GameObject;
		map.m_axis = Resources.Load("Prefabs/Map/Axis") as GameObject;
		// 0 player tile, 1 other tile, 2 other triangle/octagon, 3 player triangle/octagon
		map.ModulePicture = Textures("Module", 4);
		return root;
	}

	// The tile shapes in the order of their codes "001".."007" (MADConst.MAP_SHAPE_*), by prefab name.
	static readonly string[] Shapes = { "SquarePrefab", "EquTrianglePrefab", "IsoTrianglePrefab", "TrianglePrefab", "HexagonPrefab", "OctagonPrefab", "HalfSquPrefab" };

	// The outline of SHAPE (an index of Shapes) on the x-z plane: the mesh of model label 0.
	static Vector3[] ShapeOutline(int shape)
	{
		// With every edge 1 long, h3 is half the height of an equilateral triangle (sqrt(3)/2 / 2
		// ≈ 0.433), and tri is half the height of the triangle with 67.5° base angles (tan 67.5° /
		// 2 ≈ 1.207, halved ≈ 0.604).
		float h3 = Mathf.Sqrt(3) / 4, tri = Mathf.Tan(67.5f * Mathf.PI / 180) / 4;
		switch (shape)
		{
			case 0: return Outline(0.5f, 0.5f, -0.5f, 0.5f, -0.5f, -0.5f, 0.5f, -0.5f);
			case 1: return Outline(0, h3, -0.5f, -h3, 0.5f, -h3);
			// A right isosceles triangle: base 1 and height 0.5, so the apex angle is 90°.
			case 2: return Outline(0, 0.25f, -0.5f, -0.25f, 0.5f, -0.25f);
			case 3: return Outline(0, tri, -0.5f, -tri, 0.5f, -tri);
			// A regular hexagon's side equals its circumradius, so radius 1 gives edges of 1; the
			// start of 30° puts two edges parallel to x at z = ±0.866.
			case 4: return Polygon(6, 1f, Mathf.PI / 6);
			// Radius 0.5 / sin(22.5°) ≈ 1.307 makes each octagon edge 2 · 1.307 · sin(22.5°) = 1.
			case 5: return Polygon(8, 0.5f / Mathf.Sin(Mathf.PI / 8), Mathf.PI / 8);
			// The half square: 1 along x, 0.5 along z.
			default: return Outline(0.5f, 0.25f, -0.5f, 0.25f, -0.5f, -0.25f, 0.5f, -0.25f);
		}
	}

	// A tile of SHAPE: Module carries the mesh (model label 0 is the shape's outline). A classic tile (BasicShowModule)
	// is named after its prefab, its collider "box" under Module; a bonus tile (BonusBasicShowModule) is named by its
	// shape code, and its "Box" is the collider tagged "BasicItem" that the peppers' rays find, a thin trigger over the
	// outline, so the bomb's copy of it ("boxTwo") meets the monsters it runs into.
	static GameObject Tile(int shape, bool bonus)
	{
		// A bonus tile takes the three-digit code of its shape, e.g. shape 0 becomes "001" and
		// shape 6 "007".
		string name = bonus ? (shape + 1).ToString("000") : Shapes[shape];
		Vector3[] outline = ShapeOutline(shape);
		GameObject go = Go(name);
		GameObject module = Go("Module", go.transform);
		MeshFilter filter = module.AddComponent<MeshFilter>();
		module.AddComponent<MeshRenderer>();
		// The mesh holds vertices only; its bounds still come from them, and the box collider
		// below is sized from those bounds.
		List<Mesh> meshes = new List<Mesh> { new Mesh { name = name, vertices = outline } };
		if (!bonus)
		{
			BasicShowModule tile = go.AddComponent<BasicShowModule>();
			tile.Module = module;
			tile.meshfielList = meshes;
			Bounds b = meshes[0].bounds;
			tile.box = Go("box", module.transform);
			BoxCollider box = tile.box.AddComponent<BoxCollider>();
			box.center = b.center;
			// The collider covers the outline's extent in x and z and is 0.1 thick, e.g. 1 × 0.1 ×
			// 1 for the square and 2 × 0.1 × 1.732 for the hexagon.
			box.size = new Vector3(b.size.x, 0.1f, b.size.z);
			return go;
		}
		BonusBasicShowModule bonusTile = go.AddComponent<BonusBasicShowModule>();
		bonusTile.Module = module;
		bonusTile.m_meshFiel = filter;
		bonusTile.meshfielList = meshes;
		// Each outline point is copied 0.05 above and 0.05 below, giving the convex collider a 0.1
		// thick prism; a set of points all on one plane has no volume to build a convex hull from.
		Vector3[] thin = new Vector3[outline.Length * 2];
		for (int i = 0; i < outline.Length; i++)
		{
			thin[2 * i] = outline[i] + new Vector3(0, 0.05f, 0);
			thin[2 * i + 1] = outline[i] - new Vector3(0, 0.05f, 0);
		}
		bonusTile.Box = Go("Box", go.transform);
		bonusTile.Box.tag = "BasicItem";
		MeshCollider trigger = bonusTile.Box.AddComponent<MeshCollider>();
		trigger.sharedMesh = new Mesh { name = name + "Box", vertices = thin };
		trigger.convex = true;
		trigger.isTrigger = true;
		return go;
	}

	static Vector3[] Outline(params float[] xz)
	{
		Vector3[] v = new Vector3[xz.Length / 2];
		for (int i = 0; i < v.Length; i++) v[i] = new Vector3(xz[2 * i], 0, xz[2 * i + 1]);
		return v;
	}

	static Vector3[] Polygon(int n, float radius, float start)
	{
		Vector3[] v = new Vector3[n];
		// Angles are measured from +z towards +x, e.g. the hexagon's first vertex at 30° is (0.5,
		// 0, 0.866).
		for (int i = 0; i < n; i++) v[i] = new Vector3(radius * Mathf.Sin(start + 2 * Mathf.PI * i / n), 0, radius * Mathf.Cos(start + 2 * Mathf.PI * i / n));
		return v;
	}

	// A monster (classic and bonus): Monster's parts; a kinematic body so that its trigger meets the tiles folding over
	// it (CrushCheck).
	static GameObject Monster(string name)
	{
		Monster m = Go(name).AddComponent<Monster>();
		Transform t = m.transform;
		m.vAni = Add<Animator>("Body", t);
		m.m_player = m.vAni.gameObject;
		m.vPivot = Go("Pivot", t).transform;
		m.vPivot.localPosition = new Vector3(0, 0.3f, 0);
		m.vParticle = Go("Particle", t, false);
		m.vShadowGo = Go("Shadow", t);
		Transform blood = Go("Blood", t).transform;
		// one blood mark per hit the kind takes in the bonus mode (1 to 3); a classic level hides them all
		int marks = name == "ChinaMonster" ? 1 : name == "MexcioMonster" ? 2 : 3;
		m.l_blood = new List<GameObject>();
		for (int i = 0; i < marks; i++) m.l_blood.Add(Add<MeshRenderer>("Blood" + i, blood).gameObject);
		m.vCrush = Go("Crush", t);
		BoxCollider crush = m.vCrush.AddComponent<BoxCollider>();
		// The crush box spans y 0.1 to 0.5 above the monster's root.
		crush.center = new Vector3(0, 0.3f, 0);
		crush.size = new Vector3(0.4f, 0.4f, 0.4f);
		crush.enabled = false;		// the bonus level switches it on (BonusControl); a classic level gives the root a collider (fInstanMonster)
		m.v_lightningSP = Add<SpriteRenderer>("Lightning", t);
		Rigidbody body = m.gameObject.AddComponent<Rigidbody>();
		// Trigger events need a Rigidbody on at least one side; being kinematic and without
		// gravity, it leaves the monster's movement to its own code.
		body.isKinematic = true;
		body.useGravity = false;
		return m.gameObject;
	}

	// A chili: Chili's parts and the collider it is picked up by.
	static GameObject Pepper(string name)
	{
		Chili c = Go(name).AddComponent<Chili>();
		Transform t = c.transform;
		BoxCollider box = c.gameObject.AddComponent<BoxCollider>();
		// With centre 0.15 and height 0.3 the box runs from the chili's root at y 0 up to 0.3.
		box.center = new Vector3(0, 0.15f, 0);
		box.size = new Vector3(0.2f, 0.3f, 0.2f);
		c.mator = Add<Animator>("Model", t);
		c.vBody = Go("Body", c.mator.transform);
		c.vBody.AddComponent<SkinnedMeshRenderer>();
		c.vEffectMator = Go("Effect", t, false);
		c.vEffectMator.AddComponent<Animator>();
		c.vFlash = Go("Flash", t, false);
		c.vButtonEvent = Go("ButtonEvent", t).transform;
		c.vButtonEvent.localPosition = new Vector3(0, 0.3f, 0);
		c.vShadowGO = Go("Shadow", t);
		c.vShaddd = Go("Shaddd", t);
		return c.gameObject;
	}

	// ---- the level's UI prefabs ----
	// The monster's arrival effect (ApproackControl, one sprite animation per scene) and the floating score text.
	static GameObject AniSprUI()
	{
		ApproackControl approach = Go("AniSprUI").AddComponent<ApproackControl>();
		Transform t = approach.transform;
		// The index order is 0 China, 1 Thai, 2 Mexico, 3 India, as assigned below.
		GameObject[] items = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			SprAniEntity_N item = Add<SprAniEntity_N>("Approach" + i, t);
			item.vSprAni = item.gameObject.AddComponent<UISpriteAnimation>();
			items[i] = item.gameObject;
		}
		approach.vChina = items[0];
		approach.vThai = items[1];
		approach.vMex = items[2];
		approach.vInd = items[3];
		HUDFloatText hud = Add<HUDFloatText>("HUDFloatText", t);
		hud.vText = Add<UILabel>("FloatText", hud.transform);
		hud.vTextMator = hud.vText.gameObject.AddComponent<Animator>();
		return approach.gameObject;
	}

	static GameObject SettlementUI()
	{
		SettlementUI_N s = Go("SettlementUI").AddComponent<SettlementUI_N>();
		s.vOffsetTran = Go("SettlementPanel", s.transform);
		Transform t = s.vOffsetTran.transform;
		// Four backgrounds, SettlementBg0..SettlementBg3.
		s.vBgLists = Textures("SettlementBg", 4).ToArray();
		s.vBg = Add<UITexture>("SettlementBg", t);
		s.vNextBtn = Button("NextLevelBtn", t);
		Wire(s.vNextBtn, s, "fNextLevel");
		Wire(Button("ReplayLevelBtn", t), s, "fReplayLevel");
		Wire(Button("BackLevelBtn", t), s, "fBackLevel");
		Wire(Button("ShareBtn", t), s, "fClickShare");
		s.vGrowthBtn = Button("GrowthBtn", t);
		s.vSprChili = Add<UISprite>("SprChili", t);
		s.vSprMonster = Add<UISprite>("SprMonster", t);
		s.vLblChiliNum = Add<UILabel>("ChiliNumLbl", t);
		s.vSprStarFill = Add<UISprite>("StarFill", t);
		s.vTimeLbl = Add<UILabel>("SettlementTimeLbl", t);
		s.vLblScore = Add<UILabel>("SettlementScoreLbl", t);
		s.vLblRanks = Add<UILabel>("RanksLbl", t);
		s.vLevelTxt = Add<UILabel>("LevelTxt", t);
		s.vT1 = Add<UIToggle>("Star1", t);
		s.vT2 = Add<UIToggle>("Star2", t);
		s.vT3 = Add<UIToggle>("Star3", t);
		s.vShareUIPanel = Go("ShareUIPanel", t, false);
		// the share buttons: fShare reads the share type from the button's name (0 a WeChat friend, 1 the moments);
		// no code shares to Weibo, so its button stays off
		Transform share = s.vShareUIPanel.transform;
		Wire(s.vWxFriendbtn = Button("0", share), s, "fShare", true);
		Wire(s.vWxQuanbtn = Button("1", share), s, "fShare", true);
		s.vWeibobtn = Button("WeiboBtn", share);
		s.vWeibobtn.gameObject.SetActive(false);
		s.vTopRight = Add<UIAnchor>("TopRight", t);
		s.vUnLockPanel = Go("UnLockPanel", t, false);
		s.vTweenGo = Go("UnLockTween", s.vUnLockPanel.transform);
		s.vClickTween = Go("UnLockClick", s.vUnLockPanel.transform);
		s.vClickTween.AddComponent<BoxCollider>();
		s.vUnlockTipLbl = Add<UILabel>("UnlockTipLbl", s.vTweenGo.transform);
		s.vTipShowGo = Add<TweenPosition>("TipShow", t).gameObject;
		s.vTipShowGo.SetActive(false);
		return s.gameObject;
	}

	static GameObject PauseUI()
	{
		PauseGameUI_N p = Go("PauseGmaeUI").AddComponent<PauseGameUI_N>();
		Transform t = p.transform;
		Wire(p.vContinueBtn = Button("ContinueBtn", t), p, "fClickContinue");
		Wire(p.vReplayBtn = Button("ReplayBtn", t), p, "fClickReplay");
		Wire(p.vHomeBtn = Button("HomeBtn", t), p, "fClickHome");
		Wire(p.vSoundBtn = Button("SoundBtn", t), p, "fClickSound");
		Wire(p.vMusicBtn = Button("MusicBtn", t), p, "fClickMusic");
		p.vSprNum = Add<UISprite>("LevelNum", t);
		return p.gameObject;
	}

	static GameObject StoreUI()
	{
		SotreUI_N store = Go("StoreUI").AddComponent<SotreUI_N>();
		Transform t = store.transform;
		store.vLineList = new List<GameObject>();
		// Five rows, Line0..Line4, all built inactive.
		for (int i = 0; i < 5; i++) store.vLineList.Add(Go("Line" + i, t, false));
		store.vRefreshPanel = Go("StoreRefreshPanel", t, false);
		// the buy buttons: the product id is the button's name (SotreUI_N.fBuyItem)
		string[] ids = { "malaxing0", "miaoxing0", "wangxing0", "bujixing0", "quanbujiesuoguanqia", "zuanshi200", "zuanshi620", "zuanshi1250", "zuanshi448" };
		UIButton[] buy = new UIButton[ids.Length];
		// Each button is named by the fixed prefix plus its id, and fBuyItem reads the product
		// from that name; only the first five are also kept in fields, so the diamond packs are
		// reached by name alone.
		for (int i = 0; i < ids.Length; i++) Wire(buy[i] = Button("com.teldelia." + ids[i], t), store, "fBuyItem", true);
		store.vBuyBtnChapter1_1 = buy[0];
		store.vBuyBtnChapter2_1 = buy[1];
		store.vBuyBtnChapter3_1 = buy[2];
		store.vBuyBtnChapter4_1 = buy[3];
		store.vBuyAllChapter = buy[4];
		Wire(Button("StoreBackBtn", t), store, "fClickBack");
		Wire(Button("StoreRestoreBtn", t), store, "fRestore");
		return store.gameObject;
	}

	// The tutorial's tip (GuideUI_N): a click on its background goes on to the next tip.
	static GameObject GuideTip()
	{
		GuideUI_N guide = Go("GuideTip").AddComponent<GuideUI_N>();
		Transform t = guide.transform;
		guide.gameObject.AddComponent<UIAnchor>();
		guide.vAni = Add<Animator>("GuideHand", t);
		guide.vClickObj = Go("GuideClick", t);
		guide.vClickObj.AddComponent<BoxCollider>();
		guide.vTextObj = Go("GuideText", t);
		guide.vTipLbl = Add<UILabel>("GuideTipLbl", guide.vTextObj.transform);
		guide.vOKBtn = Go("GuideOKBtn", t);
		return guide.gameObject;
	}
}
