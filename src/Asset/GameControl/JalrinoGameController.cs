/*
 * Runs one level of a tile-folding game: it dresses the scene for the current SceneMsg scene and
 * plays three rounds. In each round a monster prefab is placed on the enemy area and a chili
 * prefab on the player area, and the player drags the chili onto a player tile and confirms with
 * OK. The OK click lerps the camera back, runs the chili's attack in fPlayerAppear, and hands the
 * map to MapControl; fTrigger, reached from fMoveFinish or fPress, then decides hit or miss. A hit
 * scores and goes through fNextTrail, and a miss goes through fReplayTrial; both use fBang, which
 * clears the round with fUnLoad and spawns a new one through fStartVillainLogin. Most objects
 * arrive through SceneMsg.fInstan callbacks, so fields such as vMonsterGo, vChiliGo and vGuiDeGo
 * hold values only after those callbacks run. Level-1 guides, the countdown, rocket use and the
 * diamond-to-rocket trade share the same static instance and public flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JalrinoGameController : MonoBehaviour
{
	/// <summary>
	/// Single live controller, set in Awake; other code in this class also reaches itself through
	/// it, as in instance.vTrialIndex.
	/// </summary>
	public static JalrinoGameController instance;

	/// <summary>
	/// When true while isMove is set, Update returns before moving D and before its touch check.
	/// </summary>
	public bool vPause;
	public Transform vCamera;
	public Transform vTarget;
	public Transform vCenterPoint;
	public UITexture vPart;
	public List<Texture> vBgTextures;

	/// <summary>
	/// Units per second that Update moves D along its local up axis; fLastMove raises it to 1.8
	/// before each move.
	/// </summary>
	public float vSpeed = 1.0f;
	public Camera vUICamera;
	public Mode vMode;
	public GameObject vOperationPanel;
	public GameObject vApproachPanel;
	public UILabel vRocketLbl;
	public UISprite vRocketSpr;
	public GameObject vRocketPanel;
	public UILabel vScoreLbl;
	public UISprite vTrialFillBg;
	public UISprite vTrialFillSpr;
	public GameObject vReadyGo;
	public GameObject vGo;
	public UILabel vZuanShiLbl;
	/// <summary>
	/// Holds a count as text, not a label: fStarInit sets it to "0", fClickOK parses and increments
	/// it, and it goes to the settlement screen.
	/// </summary>
	public string vChiliNumLbl;
	public UISprite vTimeSprFill;
	public UISprite vTimeSprBg;
	public UISprite vChiliBg;
	public GameObject vFailPanel;
	public GameObject vRefreshPanel;
	public UIButton vPauseGameBtn;


	/// <summary>
	/// Round number from 1 to 3: fStartGame sets 1, fNextTrail increments it while it is below 3
	/// and ends the level at 3.
	/// </summary>
	public int vTrialIndex;
	/// <summary>
	/// Sum of the per-hit scores from fTrigger, shown in vScoreLbl and passed to the settlement
	/// screen.
	/// </summary>
	private int vTotalScore;       
	private GameObject vSceneParticle;
	private GameObject vFrameAni;
	public NormEntity norm;
	/// <summary>
	/// Stored "GameTip" preference; while it is 0 the tip panel is shown instead of starting the
	/// countdown at once.
	/// </summary>
	private int once;

	//场景引导
	private bool ChinafristLevel;
	private bool ThaifristLevel;
	private bool MexicofristLevel;
	private bool IndiafristLevel;
	public bool vInitHandSlide;
	private bool isClickDiamon;
	//外星人引导
	private GameObject vGuiDeGo;
	private GameObject vAllienUIEffect;
	private GameObject vCountDownUiEffect;
	private GameObject vGuidingAnimationDirectHand;
	/// <summary>
	/// Position in vGuideTipArray for the China level-1 guide; fGuideNext and fGuideOver advance
	/// it.
	/// </summary>
	private int vClickGuideIndex;
	private string[] vGuideTipArray;
	public bool isGuide;
	/// <summary>
	/// vTime at the start of a round; it is not refreshed after a miss (isErrorTime), so fTrigger's
	/// cost time spans all retries of the round.
	/// </summary>
	public float vTrialStartTime;

	private string timeStr;
	public UILabel vTimeLbl;
	public GameObject vTimePanel;
	public bool isTimer;
	/// <summary>
	/// Whole seconds of vTime last drawn, so fTimerforUpdate rebuilds the strings only once per
	/// second.
	/// </summary>
	private int vLastTime;
	/// <summary>
	/// Seconds since the current round's monster was spawned; fClickOK subtracts vOnceClick from
	/// it.
	/// </summary>
	public float vTrialTime;
	/// <summary>
	/// Seconds counted by fTimerforUpdate for the whole level; fGameStart sets it to zero when the
	/// countdown ends.
	/// </summary>
	private float vTime;
	public bool isJoinSacel;

	public bool isClick;
	public bool isDrag;


	/// <summary>
	/// Set by fDragChili to the tile under the pointer and by fPressChili to the first player tile
	/// when nothing is chosen; Update moves it and fTrigger measures its distance to the monster.
	/// </summary>
	public GameObject D;

	/// <summary>
	/// Rebuilt in every fNextTrail call and sent as JSON with the round's timings and counts.
	/// </summary>
	public System.Collections.Hashtable table;          //保存录入数据
	private string vNumRecord;      //记录每回合变化的辣椒数

	/// <summary>
	/// Turns true on the first tile change of a round so the reaction-time event ends only once;
	/// fNextTrail clears it.
	/// </summary>
	public bool Once;
	/// <summary>
	/// Read as the start-operation time in fNextTrail and subtracted from vTrialTime in fClickOK.
	/// </summary>
	public float vOnceClick;
	private float vOnceClickOK;
	/// <summary>
	/// Per-round counters that fNextTrail reports and then resets; fReplayTrial increments
	/// vNumError on each miss.
	/// </summary>
	public int vUpdateChiliNum;
	private int vNumError;

	private GameObject vHitLastGo;
	private GameObject vHitGo;

	public bool isPlaying;

	private GameObject fx_fire;

	/// <summary>
	/// Transforms returned by Unit.fGetSameAllTrans for D, filled in fPlayerAppear and resized
	/// again in fPress.
	/// </summary>
	private List<Transform> vSameParentTrans;

	public int vRotaIndex;
	public bool isPlayFinished;
	public List<GameObject> vLastColliderGos;
	public string vLastColliderName;
	/// <summary>
	/// Lets fMonsterJump raise the monster only once; fPress clears it in Normal mode after
	/// lowering the monster back.
	/// </summary>
	private bool isJumping;
	/// <summary>
	/// Set by fCameraCloser; makes fPress pan the map to -vLastPointPos and wait 0.5 s before
	/// calling fNextFun.
	/// </summary>
	private bool isCloser;
	public bool isMove;
	public bool vLastAction;
	public bool isFinish;

	public bool isOpportunity;
	public GameObject vLastLiftGo;
	public Vector3 vPoint;
	public bool isCush;
	public GameObject vMonsterGo;
	public GameObject vChiliGo;

	/// <summary>
	/// True after a miss, so fStartVillainLogin keeps vTrialStartTime for the retried round;
	/// fTrigger on a hit and fUnLoad clear it.
	/// </summary>
	private bool isErrorTime;

	private Vector3 vOrgitg;

	/// <summary>
	/// Resource path chosen by fInstanMonster: the large mesh explosion for a square enemy tile,
	/// the small one otherwise.
	/// </summary>
	public string vExlpoderPrafab;

	public GameObject vHandSlideGo;
	public TweenColor tweenColor;

	public float vRoleY;


	public GameObject vLastDragGo;
	public bool VibrateOnce;
	/// <summary>
	/// Average position of a group of tiles computed by fGetLastPointPostion; fLastMove uses it as
	/// a pivot, and fPress and fMovePoint move the map to its negation.
	/// </summary>
	public Vector3 vLastPointPos;


	public GameObject vTradPanel;       //钻石兑换界面
	public UILabel vInputRocketNum;
	public UILabel vInputDiamondNum;
	/// <summary>
	/// Rockets requested in the trade panel, kept between 1 and 50 by fAddNum and fReduseNum; each
	/// costs 5 diamonds.
	/// </summary>
	private int rocketNum;

	public UIButton vOKBtn;
	public Transform vOKOffset;		//新加的OK偏移量


	/// <summary>
	/// Shader looked up in Start and applied by fAllLookCameraObjects to tiles with a clear line to
	/// the camera.
	/// </summary>
	private Shader vDisShader;
	void Awake()
	{		
		// A second controller removes only its own component, not its GameObject, and keeps the
		// first instance.
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(this);
		}



	}

	/// <summary>
	/// Refreshs the command.
	/// </summary>
	public void fSetRefresh(bool isOpen)
	{
		// The coroutine is started by name so that StopCoroutine with the same name can cancel it
		// when the panel is closed early.
		vRefreshPanel.SetActive(isOpen);
		if (isOpen)
		{
			//设置倒计时 10 秒
			StartCoroutine("fCheckRefresh");
		}
		else
		{
			StopCoroutine("fCheckRefresh");
		}

	}
	/// <summary>
	/// Waits ten one-second steps, then shows the fail panel for 2 s and hides both panels;
	/// WaitForSeconds uses scaled time, so with Time.timeScale at 0 it does not advance.
	/// </summary>
	private IEnumerator fCheckRefresh()
	{
		int refreshTime = 0;
		while (refreshTime < 10)
		{
			yield return new WaitForSeconds(1);
			refreshTime++;

		}
		vFailPanel.SetActive(true);
		yield return new WaitForSeconds(2);
		vFailPanel.SetActive(false);
		vRefreshPanel.SetActive(false);
	}




	// Use this for initialization
	void Start()
	{

		// GetInt returns 0 when the key is missing, so a first run shows the tip panel in
		// fStarInit.
		once = PlayerPrefs.GetInt("GameTip");
		InmobiSDK.instance.fCreatInterstitial();

		// Store, animation, settlement and report UI are instantiated asynchronously under this
		// transform; the pause UI is set at z -500.
		SceneMsg.instance.fAsyncInstan("Prefabs/UI/StoreUI", transform, Vector3.zero, Vector3.one);

		// Level setup continues in fInistanShowMap, so nothing in fStarInit runs until the map
		// prefab has been created.
		SceneMsg.instance.fInstan("Manger/ShowMap", new SceneMsg.FINSTAN(fInistanShowMap));
		vDisShader = Shader.Find("Legacy Shaders/Transparent/Diffuse");

		// The OK button's click runs fClickOKEvent, which starts the confirm sequence of the
		// round.
		UIEventListener.Get(vOKBtn.gameObject).onClick += fClickOKEvent;

		SceneMsg.instance.fAsyncInstan("Prefabs/UI/AniSprUI", transform, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
		SceneMsg.instance.fAsyncInstan("Prefabs/UI/SettlementUI", transform, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
		SceneMsg.instance.fAsyncInstan("Prefabs/UI/ReportUI", transform, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
		SceneMsg.instance.fAsyncInstan("Prefabs/UI/PauseGmaeUI", transform, new Vector3(0, 0, -500), new Vector3(1, 1, 1));

		//锦囊兑换
		vTradPanel.SetActive(false);
		// The trade panel starts hidden; fOpenTradPanel and fClickDiamond toggle it later.
		fInitMusic();







	}

	private void fInistanShowMap(GameObject go)
	{

		// Map at the origin with scale 0.3, then the level starts; fStarInit depends on this map
		// existing.
		go.transform.position = new Vector3(0, 0, 0);
		go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		fStarInit();
	}

	//音乐
	private void fInitMusic()
	{
		// Only these four scenes set background music; any other scene value leaves the current
		// music unchanged.
		if (SceneMsg.instance.vScene == Scene.China)
		{
			SoundControl.instance.fSetBgMusic(Music.ChinaBg);
		}
		else if (SceneMsg.instance.vScene == Scene.Thailand)
		{
			SoundControl.instance.fSetBgMusic(Music.ThailandBg);
		}
		else if (SceneMsg.instance.vScene == Scene.Mexico)
		{
			SoundControl.instance.fSetBgMusic(Music.MexicoBg);
		}
		else if (SceneMsg.instance.vScene == Scene.India)
		{
			SoundControl.instance.fSetBgMusic(Music.IndiaBg);
		}

	}

	//场景实例化
	private void fInstanMo()
	{
		// Each scene picks background texture 0 to 3 and matching fill sprites "n_b" and "n";
		// vBgTextures needs at least four entries. All four scenes load the same frame-animation
		// prefab and their own particle prefab, and only while vFrameAni is still unset.
		if (SceneMsg.instance.vScene == Scene.China)
		{
			vPart.mainTexture = vBgTextures[0];
			vTrialFillBg.spriteName = "1_b";
			vTrialFillSpr.spriteName = "1";
			if (vFrameAni == null)
			{
				SceneMsg.instance.fInstan("Prefabs/FrameAni/ChinaFrameAni", new SceneMsg.FINSTAN(fInstanFrameAni));
				SceneMsg.instance.fInstan("Prefabs/Scene/ChinaSenceWind", new SceneMsg.FINSTAN(fInstanSenceParticle));

			}

		}
		else if (SceneMsg.instance.vScene == Scene.Thailand)
		{

			vTrialFillBg.spriteName = "2_b";
			vTrialFillSpr.spriteName = "2";
			vPart.mainTexture = vBgTextures[1];
			if (vFrameAni == null)
			{
				SceneMsg.instance.fInstan("Prefabs/FrameAni/ChinaFrameAni", new SceneMsg.FINSTAN(fInstanFrameAni));
				SceneMsg.instance.fInstan("Prefabs/Scene/ThaiSenceRain", new SceneMsg.FINSTAN(fInstanSenceParticle));
			}

		}
		else if (SceneMsg.instance.vScene == Scene.Mexico)
		{
			vTrialFillBg.spriteName = "3_b";
			vTrialFillSpr.spriteName = "3";
			vPart.mainTexture = vBgTextures[2];
			if (vFrameAni == null)
			{
				SceneMsg.instance.fInstan("Prefabs/FrameAni/ChinaFrameAni", new SceneMsg.FINSTAN(fInstanFrameAni));
				SceneMsg.instance.fInstan("Prefabs/Scene/MexicoSenceTornado", new SceneMsg.FINSTAN(fInstanSenceParticle));
			}

		}
		else if (SceneMsg.instance.vScene == Scene.India)
		{
			vTrialFillBg.spriteName = "4_b";
			vTrialFillSpr.spriteName = "4";
			vPart.mainTexture = vBgTextures[3];
			if (vFrameAni == null)
			{
				SceneMsg.instance.fInstan("Prefabs/FrameAni/ChinaFrameAni", new SceneMsg.FINSTAN(fInstanFrameAni));
				SceneMsg.instance.fInstan("Prefabs/Scene/IndiaSenceDust", new SceneMsg.FINSTAN(fInstanSenceParticle));

			}
		}
	}

	private void fInstanFrameAni(GameObject go)
	{
		vFrameAni = go;
	}
	private void fInstanSenceParticle(GameObject go)
	{
		vSceneParticle = go;
		// Only the Mexico and India particle effects are parented to the scene map, so they move
		// with it.
		if (SceneMsg.instance.vScene == Scene.Mexico || SceneMsg.instance.vScene == Scene.India)
		{
			vSceneParticle.transform.parent = SceneMapControl.instance.transform;
		}

	}

	//数组赋值
	public int[] Array_Random()
	{
		// Returns three distinct values from 1 to 5. Each step draws an index below length, stores
		// pool[index]+1, swaps the picked slot to the end and shrinks length. Example: with length
		// 5 and index 1 the result gets 2, the pool becomes [0,4,2,3,1] and length becomes 4, so 1
		// can no longer be drawn. The array then goes through Unit.instance.BubbleSort before it
		// is returned.
		int[] result = new int[3];
		int[] pool = new int[5];
		for (int i = 0; i < 5; i++)
		{
			pool[i] = i;
		}
		int index = 0;
		int length = 5;
		int temple = 0;
		for (int i = 0; i < 3; i++)
		{
			index = Random.Range(0, length);
			result[i] = pool[index] + 1;
			if (index != length - 1)
			{
				temple = pool[index];
				pool[index] = pool[length - 1];
				pool[length - 1] = temple;
			}
			length--;
		}
		Unit.instance.BubbleSort(result);
		return result;

	}



	/// <summary>
	/// Sta the init.
	/// </summary>
	public void fStarInit()
	{

		// Resets per-level UI from SceneMsg values and puts the camera at the fixed pose (6.2,
		// 5.7, -5.4) that fScaleCSize, fSetFloorCamera and fQuitLevel also use.
		vOKOffset.gameObject.SetActive(true);
		vTime = 0;
		norm = SceneMsg.instance.fGetNorm();
		isClickDiamon = false;
		vRocketPanel.SetActive(true);
		vZuanShiLbl.text = SceneMsg.instance.vDiamondNum + "";

		vRocketLbl.text = SceneMsg.instance.vRocketNum + "";

		vCamera.position = new Vector3(6.2f, 5.7f, -5.4f);
		fInstanMo();
		isPlayFinished = false;



		// Loads round 1's map before the tip or countdown, so the board is visible behind them.
		fStartGame();
		vChiliNumLbl = "0";
		// When the tip panel is shown, this method does not call fCoroutine, so the countdown
		// waits until fCoroutine is called.
		if (once == 0)
		{
			SceneMsg.instance.fInstan("Prefabs/Guide/GameTipPanel", new SceneMsg.FINSTAN(fInstanGameTip));
		}
		else
		{
			fCoroutine();
		}

	}
	/// <summary>
	/// Fs the instan game tip.
	/// </summary>
	/// <param name="go">Go.</param>
	private void fInstanGameTip(GameObject go)
	{
		// The tip grows from scale 0 to 1 over 1 s after a 0.5 s delay; the counter is saved so
		// the tip is shown only while the stored value is 0.
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.transform.localScale = new Vector3(0, 0, 0);
		iTween.ScaleTo(go, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1.0f, "easetype", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none, "delay", 0.5f));

		once++;
		PlayerPrefs.SetInt("GameTip", once);

	}

	public void fCoroutine()
	{

		// Public entry that starts the ready/go countdown.
		StartCoroutine(fGameStart());
	}




	private IEnumerator fGameStart()
	{
		// The time bar starts full with the level limit. After 1 s, isStar is set, which
		// fClickPauseGmae needs before pausing; "ready" and "go" then show for 1 s each.
		vTimePanel.SetActive(true);
		vTimeLbl.text = norm.limiTime + "";
		vTimeSprFill.fillAmount = 1;
		vApproachPanel.SetActive(true);
		vReadyGo.SetActive(false);
		vGo.SetActive(false);
		yield return new WaitForSeconds(1);
		SceneMsg.instance.isStar = true;
		SoundControl.instance.fPlaySound("ready go");

		vReadyGo.SetActive(true);
		yield return new WaitForSeconds(1);
		vReadyGo.SetActive(false);
		vGo.SetActive(true);

		yield return new WaitForSeconds(1);
		vGo.SetActive(false);
		vApproachPanel.SetActive(false);
		// The first round is started 3 s after the countdown begins; vTime is zeroed after this
		// call, but fStartVillainLogin waits 1 s before reading it, so vTrialStartTime is taken
		// from the cleared timer.
		StartCoroutine(fStartVillainLogin());
		//开启计时器
		vTime = 0;
	}


	/// <summary>
	/// Scheduled by Invoke 10 s after a round starts; it only shows the guiding hand.
	/// </summary>
	public void fTipUseRocket()
	{
		//使用时光机
		fInitHand();
		Debug.Log("----------------使用时光机-------------------");
	}

	/// <summary>
	/// Cancels the pending hint and hides the hand; Update calls it on any touch, and fUnLoad and
	/// fClickOKEvent call it too.
	/// </summary>
	public void fStopInvoke()
	{

		CancelInvoke("fTipUseRocket");
		fDestoryHand();
	}

	public void fGuideNext()
	{
		// Guide index 0 steps through the China level-1 tips; indexes 2, 3 and 4 are one-step
		// guides that finish at once.
		if (SceneMsg.instance.vGuideIndex == 0)
		{
			vClickGuideIndex++;
			if (vClickGuideIndex < vGuideTipArray.Length)
			{

				// Step 1 swaps the alien overlay for the countdown overlay and lowers the chili
				// background depth from 6 back to 2.
				if (vClickGuideIndex == 1)
				{
					Destroy(vAllienUIEffect);
					vChiliBg.depth = 2;
					SceneMsg.instance.fInstan("Prefabs/Guide/CountDownUiEffect", new SceneMsg.FINSTAN(fInstanDownUI));
				}
				else if (vClickGuideIndex == 2)
				{
					//让倒计时开始计时
					isTimer = true;
					Destroy(vCountDownUiEffect);
					vTimeSprFill.depth = 1;
					vTimeSprBg.depth = 0;
					vTimeLbl.depth = 2;
					if (vHandSlideGo == null)
					{
						SceneMsg.instance.fInstan("Prefabs/HandSlideChina", new SceneMsg.FINSTAN(fInstanHand));
					}
					else
					{
						vHandSlideGo.SetActive(true);
					}
					GuideUI_N.instance.vOKBtn.SetActive(false);
					// A new TweenColor is added on each call and ping-pongs the tile's module
					// between white and 0.66 grey every 0.5 s.
					tweenColor = MADTool.Instance.PLAYER_AREA_MEMBER[2].GetComponent<BasicShowModule>().Module.AddComponent<TweenColor>();
					tweenColor.from = new Color(1, 1, 1);
					tweenColor.to = new Color(0.66f, 0.66f, 0.66f);
					tweenColor.duration = 0.5f;
					tweenColor.style = UITweener.Style.PingPong;
					GuideUI_N.instance.vClickObj.SetActive(false);

				}

				// The tip text pops from half size to full over 0.5 s each time a new tip is
				// shown.
				GuideUI_N.instance.vTextObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				iTween.ScaleTo(GuideUI_N.instance.vTextObj, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none));
				GuideUI_N.instance.vTipLbl.text = vGuideTipArray[vClickGuideIndex];
			}

		}
		else if (SceneMsg.instance.vGuideIndex == 2 || SceneMsg.instance.vGuideIndex == 3 || SceneMsg.instance.vGuideIndex == 4)
		{
			// The advanced guide index is saved to "GuideIndex", so the guide for that scene does
			// not return on later runs.
			SceneMsg.instance.vGuideIndex++;
			PlayerPrefs.SetInt("GuideIndex", SceneMsg.instance.vGuideIndex);
			isGuide = false;
			isTimer = true;

			Destroy(vGuiDeGo);
		}

	}
	private void fInstanDownUI(GameObject go)
	{
		// The countdown overlay is kept at z 0 under this controller; time-widget depths 3/5/6
		// lift them above it until fGuideNext step 2 lowers them.
		vCountDownUiEffect = go;
		vCountDownUiEffect.transform.parent = transform;
		vCountDownUiEffect.transform.localPosition = new Vector3(vCountDownUiEffect.transform.localPosition.x, vCountDownUiEffect.transform.localPosition.y, 0);
		vCountDownUiEffect.transform.localScale = new Vector3(1, 1, 1);
		vCountDownUiEffect.GetComponent<UIAnchor>().enabled = true;

		vTimeSprFill.depth = 5;
		vTimeLbl.depth = 6;
		vTimeSprBg.depth = 3;

	}

	public void fGuideOver()
	{
		//双人引导
		if (SceneMsg.instance.vLevelID == 1 && SceneMsg.instance.vScene == Scene.China && SceneMsg.instance.vGuideIndex == 0)
		{
			vClickGuideIndex++;
			if (vClickGuideIndex < vGuideTipArray.Length)
			{
				SceneMsg.instance.vGuideIndex++;
				GuideUI_N.instance.vTextObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				iTween.ScaleTo(GuideUI_N.instance.vTextObj, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none));
				GuideUI_N.instance.vTipLbl.text = vGuideTipArray[vClickGuideIndex];

			}
		}
	}

	//计时器
	private void fTimerforUpdate()
	{
		// Both clocks advance every frame while isTimer is set. Example with limiTime 60 and vTime
		// 47.3: vLastTime 47, timeStr "00:47", remaining 60-47%60 = 13, label "13", fill 13/60 ≈
		// 0.22. At 52 s the remainder 8 becomes "08" and the panel shakes once per second.
		vTrialTime += Time.deltaTime;
		vTime += Time.deltaTime;
		if (vLastTime != (int)vTime)
		{
			vLastTime = (int)vTime;
			string second;
			if (vLastTime % 60 < 10)
			{
				second = "0" + vLastTime % 60;
			}
			else
			{
				second = vLastTime % 60 + "";
			}
			string minute;
			if (vLastTime / 60 < 10)
			{
				minute = "0" + vLastTime / 60;
			}
			else
			{
				minute = vLastTime / 60 + "";
			}
			string second_f;
			// When the elapsed seconds equal the limit, the label reads "00" and the time panel is
			// hidden. limiTime is used as a modulus, so it must be non-zero once the elapsed
			// seconds differ from it.
			if (vLastTime != norm.limiTime)
			{
				if (norm.limiTime - vLastTime % norm.limiTime < 10)
				{
					second_f = "0" + (norm.limiTime - vLastTime % norm.limiTime);
					iTween.ShakePosition(vTimePanel, new Vector3(0.01f, 0.01f, 0), 0.5f);
					iTween.ShakeScale(vTimePanel, new Vector3(0.1f, 0.1f, 0), 0.5f);
				}
				else
				{
					second_f = (norm.limiTime - vLastTime % norm.limiTime) + "";
				}
			}
			else
			{
				second_f = "00";
				vTimePanel.SetActive(false);

			}

			// timeStr counts up as mm:ss and goes to the settlement screen; the label and fill
			// show the remaining seconds instead.
			timeStr = minute + ":" + second;
			vTimeLbl.text = second_f;
			vTimeSprFill.fillAmount = int.Parse(second_f) * 1.0f / norm.limiTime;
		}


	}

	/// <summary>
	/// Fs the start game.
	/// </summary>
	private void fStartGame()
	{
		// Clears score, round and progress. The map name uses the scene's enum value plus one:
		// value 0, level 2 and round 1 give "Scene1Level2Round1".
		SceneMsg.instance.vUnLock = false;
		vTotalScore = 0;
		vTrialIndex = 1;
		vTrialFillSpr.fillAmount = 0;

		vScoreLbl.text = "0";

		vOperationPanel.SetActive(true);
		MapControl.instance.ShowMapFun("Scene" + ((int)SceneMsg.instance.vScene + 1) + "Level" + SceneMsg.instance.vLevelID + "Round" + vTrialIndex);

	}
	public void fNextTrail()
	{

		// Hides the guide object, if any, before the next round, since its fields are reused.
		if (vGuiDeGo != null)
		{
			vGuiDeGo.SetActive(false);
		}

		// Analytics events keyed by scene, level and round, for chili position changes and the
		// round's errors.
		TalkingData.instance.fOnEvent("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + (instance.vTrialIndex) + "修改辣椒位置", vUpdateChiliNum + ",次数");
		TalkingData.instance.fOnEvent("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + (instance.vTrialIndex) + "完成每回合错误次数", vNumError + ",次数");
		//上传数据
		table = new System.Collections.Hashtable();

		table.Add("LevelRound", ((int)SceneMsg.instance.vScene + 1) + "_" + SceneMsg.instance.vLevelID + "_" + vTrialIndex);
		table.Add("Type", 0);
		// Times are sent with two decimals; the record's key combines scene, level and round, for
		// example "1_2_3".
		table.Add("StartOperationTime", vOnceClick.ToString("F2"));
		table.Add("StartToClickOKTime", vOnceClickOK.ToString("F2"));
		table.Add("UpdateChiliSiteNum", vUpdateChiliNum);

		table.Add("ErrorNum", vNumError);
		SceneMsg.instance.vHttpCommandHander.fSendRecode("Scene:" + ((int)SceneMsg.instance.vScene + 1), MiniJSON.jsonEncode(table));



		// Rounds 1 and 2 clear the per-round counters and rebuild through fBang; round 3 stops the
		// timer and opens the settlement.
		if (vTrialIndex < 3)
		{
			vNumRecord = string.Empty;
			Once = false;
			vNumError = 0;
			vUpdateChiliNum = 0;
			//还有下回合
			vTrialIndex++;
			StartCoroutine(fBang());

		}
		else
		{
			isTimer = false;

			//游戏结束
			SoundControl.instance.fPlaySound("level over");
			TalkingData.instance.fOnEvent("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID, vTime + "s,所用时间");


			vOperationPanel.SetActive(false);
			HUDFloatText.instance.vText.alpha = 0;
			SettlementUI_N.instance.fOpenSettlementUI("" + ((int)SceneMsg.instance.vScene + 1) + "_" + SceneMsg.instance.vLevelID + "_" + vTrialIndex, vChiliNumLbl, vTotalScore, timeStr, vLastTime);
		}


	}

	//爆炸
	private IEnumerator fBang()
	{
		// Disabling isClickDiamon blocks fClickRocket until fInstanChili enables it for the new
		// round; isJoinSacel stays true until fVillainLogin clears it.
		isClickDiamon = false;
		vRocketPanel.SetActive(true);
		isJoinSacel = true;

		// The map scale tween is reversed and given 1 s before the board is cleared.
		MapControl.instance.ShowMap.GetComponent<TweenScale>().PlayReverse();
		yield return new WaitForSeconds(1);

		//播放特效
		SceneMsg.instance.fAsyncInstan("Prefabs/Explosion", null, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
		SoundControl.instance.fPlaySound("cut");
		// fUnLoad calls StopAllCoroutines, so the next round's coroutine is started only after
		// that call; this coroutine itself has no later yield that could be lost.
		fUnLoad();
		//卸载外星人
		Destroy(vMonsterGo);

		MapControl.instance.ShowMapFun("Scene" + ((int)SceneMsg.instance.vScene + 1) + "Level" + SceneMsg.instance.vLevelID + "Round" + vTrialIndex);

		StartCoroutine(fStartVillainLogin());


	}

	private void fInitTrial()
	{
		// Clearing vLastColliderName and isFinish stops fPress from re-judging the previous
		// round's hit.
		vLastColliderName = string.Empty;
		isFinish = false;

	}

	void Update()
	{
		//计时器
		if (isTimer)
		{
			// The countdown advances only while isTimer is set; pauses, trade panels and guides
			// clear it.
			fTimerforUpdate();
		}

		if (isMove)
		{
			if (vPause)
			{
				return;
			}
			// Movement stops by itself if D has been cleared, for example by fDragChili or
			// fUnLoad.
			if (D != null)
			{
				D.transform.Translate(Vector3.up * vSpeed * Time.deltaTime);

			}
			else
			{
				isMove = false;
			}
		}

		// Any touch cancels the 10 s rocket hint, except during guide index 1, where the China
		// guide shows that hand on purpose.
		if (Input.touchCount >= 1)
		{
			if (SceneMsg.instance.vGuideIndex != 1)
			{
				fStopInvoke();
			}

		}


	}

	public void fMoveFinish(Transform hit)
	{


		// "Crush" is the name fInstanMonster gives the monster, so touching it does not end the
		// move.
		if (hit.name == "Crush")
		{
			return;
		}

		// Stops the move, judges the hit by the collider's name, nudges D 0.075 up and hides the
		// hit object's grandparent.
		isMove = false;
		fTrigger(hit.transform.name);
		D.transform.Translate(Vector3.up * 0.075f);
		hit.parent.parent.gameObject.SetActive(false);
	}



	public void fClickOK()
	{

		CancelInvoke("fTipUseRocket");


		// The dragged tile's grey tint from fDragChili is removed before the attack.
		vLastDragGo.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);
		TalkingData.instance.fOnCompleted("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + (instance.vTrialIndex) + "第一次点击确认");

		// Time from vOnceClick to OK within the round, reported later by fNextTrail.
		vOnceClickOK = vTrialTime - vOnceClick;
		vChiliNumLbl = int.Parse(vChiliNumLbl) + 1 + "";
		isClick = false;

		StartCoroutine(fPlayerAppear());
	}

	public void fClickPauseGmae()
	{
		// Pause is ignored during a guide and before fGameStart sets isStar; fTimeStar undoes what
		// this method changes.
		if (isGuide)
		{
			return;
		}
		if (!SceneMsg.instance.isStar)
		{
			return;
		}
		JalrinoGameController.instance.isClick = true;
		SoundControl.instance.fPlaySound("key");
		isTimer = false;
		vOKOffset.gameObject.SetActive(false);
		PauseGameUI_N.instance.fOpenUI();

	}

	
	
	public void fTimeStar()
	{
		// Restores time scale, the OK offset and the timer that fClickPauseGmae cleared.
		Time.timeScale = 1;
		vOKOffset.gameObject.SetActive(true);
		vPause = false;
		isTimer = true;
	}
	
	private void fClickBackLevel(GameObject go)
	{
		fBackLevel();

	}

	public void fBackLevel()
	{
		// Stops the timer and clears the round before loading the "CheckLevel" scene.
		isTimer = false;
		fUnLoad();
		Application.LoadLevel("CheckLevel");
	}



	//出现
	private IEnumerator fPlayerAppear()
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(Unit.instance.fGetObjectPoint(D));
		pos = vUICamera.ScreenToWorldPoint(pos);
		SoundControl.instance.fPlaySound("whirlwind");



		// The chili shows its flash, plays "Attack" and has its body materials reset to white. It
		// hides after 0.8 s and the sequence waits 0.7 s more.
		vChiliGo.GetComponent<ChiliPeper>().vFlash.SetActive(true);
		vChiliGo.GetComponent<ChiliPeper>().vEffectMator.SetActive(true);

		if (vChiliGo.GetComponent<ChiliPeper>().vEffectMator.GetComponent<Animator>())
		{
			vChiliGo.GetComponent<ChiliPeper>().vEffectMator.GetComponent<Animator>().Play("Effect");
		}

		vChiliGo.GetComponent<ChiliPeper>().mator.Play("Attack");
		for (int i = 0; i < vChiliGo.GetComponent<ChiliPeper>().vBody.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
		{

			vChiliGo.GetComponent<ChiliPeper>().vBody.GetComponent<SkinnedMeshRenderer>().materials[i].color = new Color(1, 1, 1);
		}

		yield return new WaitForSeconds(0.8f);
		vChiliGo.GetComponent<ChiliPeper>().mator.gameObject.SetActive(false);
		vChiliGo.GetComponent<ChiliPeper>().vShadowGO.SetActive(false);
		yield return new WaitForSeconds(0.7f);

		//把效果放在辣椒盒子下

		if (D.GetComponent<BasicShowModule>().box.GetComponent<BoxCollider>())
		{
			// D's box becomes a trigger with ColliderCheck and a Rigidbody without gravity; Unity
			// sends trigger events only when one side has a Rigidbody.
			D.GetComponent<BasicShowModule>().box.GetComponent<BoxCollider>().isTrigger = true;
		}
		else
		{
			D.GetComponent<BasicShowModule>().box.GetComponent<MeshCollider>().isTrigger = true;
		}
		D.GetComponent<BasicShowModule>().box.AddComponent<ColliderCheck>();
		D.GetComponent<BasicShowModule>().box.AddComponent<Rigidbody>().useGravity = false;



		// Starts the frame animation on D's module, restores the chili's parts and hides it, then
		// attaches the fire effect to D.
		FrameAniControl.instance.fStarFrameAni(D.transform.GetComponent<BasicShowModule>().Module);
		vChiliGo.GetComponent<ChiliPeper>().vFlash.SetActive(false);
		vChiliGo.GetComponent<ChiliPeper>().mator.gameObject.SetActive(true);
		vChiliGo.GetComponent<ChiliPeper>().vEffectMator.SetActive(false);
		vChiliGo.SetActive(false);
		SceneMsg.instance.fInstan("FX/Fire", new SceneMsg.FINSTAN(fInstanFire));

		yield return new WaitForSeconds(1);

		// Outside India and Mexico all tiles sharing D's parent are set to height 0.72 and D to
		// 0.73; in those two scenes only D is set, to 0.72.
		if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
		{
			if (D != null)
			{
				vSameParentTrans = Unit.instance.fGetSameAllTrans(D.transform);
			}

			for (int i = 0, imax = vSameParentTrans.Count; i < imax; i++)
			{
				vSameParentTrans[i].localScale = new Vector3(1.02f, 0.72f, 1.02f);
			}
			D.transform.localScale = new Vector3(1.02f, 0.73f, 1.02f);
		}

		else
		{
			D.transform.localScale = new Vector3(1, 0.72f, 1);

		}


		// Renaming D's box to "Chili" marks it for collision checks before MapControl.PlayFun(1)
		// starts the fold.
		D.GetComponent<BasicShowModule>().box.name = "Chili";
		MapControl.instance.PlayFun(1);


	}
	/// <summary>
	/// Fs the instan fire.
	/// </summary>
	/// <param name="go">Go.</param>
	private void fInstanFire(GameObject go)
	{
		// The fire effect becomes a child of D at its local origin so it follows D's movement;
		// fDestoryFire removes it.
		fx_fire = go;
		fx_fire.transform.parent = D.transform;
		fx_fire.transform.localPosition = new Vector3(0, 0, 0);
	}
	/// <summary>
	/// Fs the trigger.
	/// </summary>
	/// <param name="colliderName">Collider name.</param>
	public void fTrigger(string colliderName)
	{
		// A hit needs the collider named "TPrefab" (the enemy box from fInstanMonster). Outside
		// India and Mexico, D must also be within 0.2 units of the monster; in those two scenes
		// the distance is not checked.
		if (colliderName == "Crush")
		{
			return;
		}
		bool isHit = false;
		if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
		{
			if (Vector3.Distance(D.transform.position, vMonsterGo.transform.position) < 0.2f)
			{
				isHit = true;
			}
		}
		else
		{
			isHit = true;
		}


		if (colliderName == "TPrefab" && isHit)
		{
			// The attack animation's callback fToAttackFinish advances the round only when
			// isPlayFinished is still false.
			if (!isPlayFinished)
			{
				vMonsterGo.GetComponent<UIFrameAni>().fPlayToAttackAni(fToAttackFinish);
			}
			isErrorTime = false;
			// Progress bar shows the round: round 2 gives 2/3.
			vTrialFillSpr.fillAmount = vTrialIndex / 3.0f;
			Vector3 vPivotscreenPoint = Camera.main.WorldToScreenPoint(vMonsterGo.GetComponent<UIFrameAni>().vPivot.position);
			vPivotscreenPoint = UICamera.currentCamera.ScreenToWorldPoint(vPivotscreenPoint);
			// Cost time is the round's elapsed seconds rounded to two decimals plus 2.5, which
			// keeps the divisor at least 2.5 for a non-negative elapsed time.
			float costTime = float.Parse((vTime - vTrialStartTime).ToString("F2")) + 2.5f;
			TalkingData.instance.fOnEvent("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + (instance.vTrialIndex) + "使用时间", costTime + ",秒");
			int errorNum = vNumError + 1;

			Debug.Log("-------------Time:" + costTime);
			int sceneNum = (int)SceneMsg.instance.vScene + 1;
			//得分，改为关卡分数乘以飞行难度

			int score = 0;

			// Example: DIFFICULTY 3 and 9.5 s elapsed give cost 12 and score (int)(600/12) = 50.
			score = (int)(MADTool.Instance.DIFFICULTY * 200 / costTime);

			vTotalScore += score;
			vScoreLbl.text = vTotalScore + "";
			HUDFloatText.instance.fShowText(score.ToString(), vPivotscreenPoint);
		}
		else
		{
			// A miss marks the next round as a retry. The miss animation, whose callback replays
			// the round, runs in India and Mexico or in Normal mode; otherwise no replay is
			// started here.
			isErrorTime = true;

			if (SceneMsg.instance.vScene == Scene.India || SceneMsg.instance.vScene == Scene.Mexico)
			{
				vMonsterGo.GetComponent<UIFrameAni>().fPlayNotToAttackAni(fNotAttackFinish);
			}
			else if (instance.vMode == Mode.Normal)
			{
				vMonsterGo.GetComponent<UIFrameAni>().fPlayNotToAttackAni(fNotAttackFinish);
			}
		}


	}
	/// <summary>
	/// Fs the attack failed.
	/// </summary>
	public void fAttackFailed()
	{

		// Plays the miss animation, whose callback fNotAttackFinish removes the fire and replays
		// the round.
		vMonsterGo.GetComponent<UIFrameAni>().fPlayNotToAttackAni(fNotAttackFinish);
	}






	/// <summary>
	/// Fs to attack finish.
	/// </summary>
	private void fToAttackFinish()
	{
		// Runs after the hit animation: removes the fire effect and moves to the next round or the
		// settlement.
		fDestoryFire();
		fNextTrail();

	}

	/// <summary>
	/// Fs the destory fire.
	/// </summary>
	public void fDestoryFire()
	{
		Destroy(fx_fire);
	}
	/// <summary>
	/// Fs the monster jump.
	/// </summary>
	public void fMonsterJump()
	{
		// Outside India and Mexico, after vLastAction, the monster is raised 0.1 once; fPress
		// lowers it by the same amount in Normal mode.
		if (!vLastAction)
		{
			return;
		}
		if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
		{
			if (!isJumping)
			{
				vMonsterGo.transform.position = new Vector3(vMonsterGo.transform.position.x, vMonsterGo.transform.position.y + 0.1f, vMonsterGo.transform.position.z);
				isJumping = true;
			}
		}

	}

	/// <summary>
	/// Fs the not attack finish.
	/// </summary>
	private void fNotAttackFinish()
	{
		// Runs after the miss animation: removes the fire effect and replays the round through
		// fBang.
		fDestoryFire();
		fReplayTrial();

	}

	/// <summary>
	/// Fs the camera closer.
	/// </summary>
	public void fCameraCloser()
	{
		// Both paths set isCloser; only the flat scenes also set isCush.
		if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
		{
			isCush = true;
			isCloser = true;

		}
		else
		{

			isCloser = true;
		}

	}

	/// <summary>
	/// Fs the completed.
	/// </summary>
	public void fCompleted()
	{

		// In flat scenes the flag is read by fPress, which then calls fTrigger; India and Mexico
		// instead run the final camera and map move.
		if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
		{
			isFinish = true;
		}
		else
		{
			StartCoroutine(fLastMove());
		}

	}


	/// <summary>
	/// Fs the move to point.
	/// </summary>
	public void fMoveToPoint()
	{
		// Waits 1 s, then asks MapControl to replay.
		StartCoroutine(MoveToPoint());
	}

	IEnumerator MoveToPoint()
	{
		yield return new WaitForSeconds(1);
		MapControl.instance.ReplayFun();
	}
	//旋转完后的动作
	private IEnumerator fLastMove()
	{
		// The ray goes along the enemy tile's up axis on the Default layer only (mask 1<<0) for up
		// to 1000 units. Example: a hit 1.25 units away gives dis = (1.25+0.35)/2 = 0.8, and
		// vTarget is raised by that before the camera rig is detached.
		if (SceneMsg.instance.vScene == Scene.India || SceneMsg.instance.vScene == Scene.Mexico)
		{
			float dis = 0;
			Vector3 up = MADTool.Instance.ENEMY_APPEAR_POS.transform.TransformDirection(Vector3.up);
			Ray ray = new Ray(MADTool.Instance.ENEMY_APPEAR_POS.transform.position, up);
			int mask = (1 << 0);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000, mask))
			{
				dis = (Vector3.Distance(MADTool.Instance.ENEMY_APPEAR_POS.transform.position, hit.transform.position) + 0.35f) / 2;

			}
			vTarget.localPosition = new Vector3(vTarget.localPosition.x, vTarget.localPosition.y + dis, vTarget.localPosition.z);
			fSetFloorCamera(false);
		}

		// Pivot is the mean of all player, normal and enemy tiles.
		fGetLastPointPostion();


		// The map is parented to the pivot, which moves onto vTarget over 0.5 s so the whole map
		// follows. It is then unparented and the pivot reset, so fLastMove can run again.
		vCenterPoint.position = vLastPointPos;

		MapControl.instance.ShowMap.transform.parent = vCenterPoint;

		iTween.MoveTo(vCenterPoint.gameObject, vTarget.position, 0.5f);

		yield return new WaitForSeconds(0.5f);
		MapControl.instance.ShowMap.transform.parent = null;
		vCenterPoint.position = new Vector3(0, 0, 0);
		vCenterPoint.eulerAngles = new Vector3(0, 0, 0);
		vCenterPoint.localScale = new Vector3(1, 1, 1);
		fAllLookCameraObjects();
		vSpeed = 1.8f;
		D.GetComponent<BasicShowModule>().box.transform.localScale = new Vector3(0.8f, 0.72f, 0.8f);


		// After dimming unobstructed tiles and shrinking D's box, Update moves D at speed 1.8.
		isMove = true;

		//判断是否在一条线上
		fGetDirection(MADTool.Instance.ENEMY_APPEAR_POS.transform, D.transform);



	}
	/// <summary>
	/// Compares horizontal screen positions as fractions of screen width. Example on a 1000-pixel
	/// screen: 400 and 420 give 0.02, below 0.025, so isOpportunity becomes true.
	/// </summary>
	private void fGetDirection(Transform A, Transform B)
	{

		Vector3 screenPointA = Camera.main.WorldToScreenPoint(A.position);
		Vector3 screenPointB = Camera.main.WorldToScreenPoint(B.position);
		if (Mathf.Abs(screenPointA.x / Screen.width - screenPointB.x / Screen.width) < 0.025f)
		{
			isOpportunity = true;
		}
		else
		{
			isOpportunity = false;
		}

	}

	/// <summary>
	/// Fs the all look camera objects.
	/// </summary>
	private void fAllLookCameraObjects()
	{
		// A tile counts as clear when a ray of unlimited length from it toward the main camera
		// hits no collider. Clear tiles get the transparent shader and a dark colour at alpha 0.2;
		// D is skipped only in the player list.
		for (int i = 0, imax = MADTool.Instance.PLAYER_AREA_MEMBER.Count; i < imax; i++)
		{
			if (!Physics.Raycast(MADTool.Instance.PLAYER_AREA_MEMBER[i].transform.position, Camera.main.transform.position - MADTool.Instance.PLAYER_AREA_MEMBER[i].transform.position))
			{
				if (MADTool.Instance.PLAYER_AREA_MEMBER[i] != D.gameObject)
				{
					MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.shader = vDisShader;
					MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f, 0.2f);
				}
			}
		}
		for (int i = 0, imax = MADTool.Instance.ENEMY_AREA_MEMBER.Count; i < imax; i++)
		{
			if (!Physics.Raycast(MADTool.Instance.ENEMY_AREA_MEMBER[i].transform.position, Camera.main.transform.position - MADTool.Instance.ENEMY_AREA_MEMBER[i].transform.position))
			{

				MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.shader = vDisShader;

				MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f, 0.2f);
			}

		}

		for (int i = 0, imax = MADTool.Instance.NORMAL_AREA_MEMBER.Count; i < imax; i++)
		{
			if (!Physics.Raycast(MADTool.Instance.NORMAL_AREA_MEMBER[i].transform.position, Camera.main.transform.position - MADTool.Instance.NORMAL_AREA_MEMBER[i].transform.position))
			{
				MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.shader = vDisShader;
				MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f, 0.2f);
			}

		}
	}
	/// <summary>
	/// Fs the replay trial.
	/// </summary>
	public void fReplayTrial()
	{
		// Counts the miss and rebuilds the same round, since vTrialIndex is not changed.
		vNumError++;
		StartCoroutine(fBang());
		isPlayFinished = false;



	}

	public void fScaleCamera()
	{

		StartCoroutine(fScaleCSize());

	}

	IEnumerator fScaleCSize()
	{
		// Lerps the orthographic size and camera position by Time.deltaTime*3 every 0.01 s; Lerp
		// only approaches its target, so the loop ends at a 0.05 tolerance and then calls
		// fClickOK.
		isPlaying = false;
        while (Mathf.Abs(vCamera.GetComponent<Camera>().orthographicSize - MADTool.Instance.MAP_FAST_CAMERA_SIZE) > 0.05f || Vector3.Distance(vCamera.position, new Vector3(6.2f,5.7f,-5.4f))>0.05f)
        {
			vCamera.GetComponent<Camera>().orthographicSize = Mathf.Lerp(vCamera.GetComponent<Camera>().orthographicSize, MADTool.Instance.MAP_FAST_CAMERA_SIZE, Time.deltaTime * 3);
			vCamera.position = Vector3.Lerp(vCamera.position, new Vector3(6.2f, 5.7f, -5.4f), Time.deltaTime * 3);
			yield return new WaitForSeconds(0.01f);
		}

		fClickOK();



	}


	public void fStartLift(GameObject go, Vector3 point)
	{

		// Starts raising the given tile; it does not wait.
		StartCoroutine(fLift(go, point));
	}

	private IEnumerator fLift(GameObject go, Vector3 point)
	{


		// Raises local y toward 0.1. Mathf.Lerp clamps its t, so at 60 fps (t = 1) the tile
		// reaches 0.1 in one step; then it is recorded as vLastLiftGo and its ShowPrefab starts
		// playing.
		while (Vector3.Distance(go.transform.localPosition, new Vector3(go.transform.localPosition.x, 0.1f, go.transform.localPosition.z)) > 0.0001f)
		{

			go.transform.localPosition = new Vector3(go.transform.localPosition.x, Mathf.Lerp(go.transform.localPosition.y, 0.1f, 60 * Time.deltaTime), go.transform.localPosition.z);
			yield return new WaitForSeconds(0.01f);
		}
		vLastLiftGo = go;

		go.GetComponent<ShowPrefab>().isPlay = true;
		SoundControl.instance.fPlaySound("rotate");


	}

	public void fStarPress(GameObject go)
	{

		StartCoroutine(fPress(go));
	}


	private IEnumerator fPress(GameObject go)
	{



		// When TYPE is not 0, the monster first drops back the 0.1 from fMonsterJump (flat scenes,
		// Normal mode), then the tile sinks to y 0, or to 0.003 outside Normal mode.
		if (MADTool.Instance.TYPE != 0)
		{
			//先把圆心为0相邻的所有对象回归原来的位置
			if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
			{
				if (vLastAction && instance.vMode == Mode.Normal)
				{
					vMonsterGo.transform.position = new Vector3(vMonsterGo.transform.position.x, vMonsterGo.transform.position.y - 0.1f, vMonsterGo.transform.position.z);
				}
			}




			if (instance.vMode == Mode.Normal)
			{
				while (Vector3.Distance(go.transform.localPosition, new Vector3(go.transform.localPosition.x, 0, go.transform.localPosition.z)) > 0.00015f)
				{

					go.transform.localPosition = new Vector3(go.transform.localPosition.x, Mathf.Lerp(go.transform.localPosition.y, 0, 60 * Time.deltaTime), go.transform.localPosition.z);
					yield return new WaitForSeconds(0.01f);
				}
			}
			else
			{
				while (Vector3.Distance(go.transform.localPosition, new Vector3(go.transform.localPosition.x, 0.003f, go.transform.localPosition.z)) > 0.00015f)
				{
					go.transform.localPosition = new Vector3(go.transform.localPosition.x, Mathf.Lerp(go.transform.localPosition.y, 0.003f, 60 * Time.deltaTime), go.transform.localPosition.z);
					yield return new WaitForSeconds(0.01f);
				}
			}
		}
		if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
		{
			// In flat scenes fCompleted has set isFinish, so the final hit test happens here with
			// the last collider name.
			if (isFinish)
			{
				yield return new WaitForSeconds(0.01f);
				fTrigger(vLastColliderName);
			}
			if (MADTool.Instance.ANIMATION_PLAY_NUMBER != 0)
			{

				// Hides the boxes of all NEXT_AREA_COMPONENT tiles; with TYPE 0 it also flattens
				// them to 0.72 high.
				for (int i = 0, imax = MADTool.Instance.NEXT_AREA_COMPONENT.Count; i < imax; i++)
				{
					for (int j = 0, jmax = MADTool.Instance.NEXT_AREA_COMPONENT[i].Count; j < jmax; j++)
					{
						if (MADTool.Instance.TYPE == 0)
						{
							MADTool.Instance.NEXT_AREA_COMPONENT[i][j].transform.localScale = new Vector3(1.02f, 0.72f, 1.02f);

						}

						if (MADTool.Instance.NEXT_AREA_COMPONENT[i][j].GetComponent<BasicShowModule>().box.activeSelf)
						{
							MADTool.Instance.NEXT_AREA_COMPONENT[i][j].GetComponent<BasicShowModule>().box.SetActive(false);
						}


					}
				}


				//因为当对象出现是辣椒盒子,为了当辣椒盒子没有关闭的时候覆盖到其他区域,设置其颜色相同
				if (MADTool.Instance.TYPE != 0)
				{
					// With TYPE not 0, neighbours of D copy the material of
					// NEXT_AREA_COMPONENT[0][0], which must exist, and D grows 0.01 in height.
					for (int i = 0, imax = vSameParentTrans.Count; i < imax; i++)
					{

						if (vSameParentTrans[i].gameObject != D)
						{
							vSameParentTrans[i].localScale = new Vector3(1.02f, 0.72f, 1.02f);
							vSameParentTrans[i].GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material = MADTool.Instance.NEXT_AREA_COMPONENT[0][0].GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material;

						}
					}
					FrameAniControl.instance.fReplace();
					D.transform.localScale = new Vector3(1.02f, D.transform.localScale.y + 0.01f, 1.02f);

				}






			}
		}

		if (instance.vMode == Mode.Normal)
		{
			isJumping = false;
		}


		// The 0.5 s pan to -vLastPointPos happens after fCameraCloser or when no animation is
		// counted; the pan is skipped in India and Mexico, but the wait still applies.
		if (isCloser || MADTool.Instance.ANIMATION_PLAY_NUMBER == 0)
		{
			if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
			{
				iTween.MoveTo(MapControl.instance.ShowMap, -vLastPointPos, 0.5f);
			}



			yield return new WaitForSeconds(0.5f);


			isCloser = false;
		}
		// Every path ends by asking MapControl for the next step.
		MapControl.instance.fNextFun();

		
	}

	public void fClickRocket()
	{
		// Ignored during a guide and until fInstanChili has spawned the round's chili.
		if (isGuide)
		{
			return;
		}
		if (!isClickDiamon)
		{
			return;
		}
		//双人引导
		if (SceneMsg.instance.vLevelID == 1 && SceneMsg.instance.vScene == Scene.China && SceneMsg.instance.vGuideIndex == 1 && vGuiDeGo != null)
		{
			Destroy(vGuiDeGo);
			Destroy(vGuidingAnimationDirectHand);

			SceneMsg.instance.vGuideIndex++;

			PlayerPrefs.SetInt("GuideIndex", SceneMsg.instance.vGuideIndex);

			vRocketLbl.depth = 2;
			vRocketSpr.depth = 1;
		}
		// With no rockets the trade panel opens; otherwise one rocket is spent and saved, the
		// panel hidden and the vortex started.
		if (SceneMsg.instance.vRocketNum < 1)
		{
			fOpenTradPanel();
		}
		else
		{
			CancelInvoke("fTipUseRocket");

			TalkingData.instance.fOnEvent("使用锦囊次数", "场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + (instance.vTrialIndex) + ",使用锦囊");

			SceneMsg.instance.vRocketNum--;
			vRocketLbl.text = SceneMsg.instance.vRocketNum + "";
			PlayerPrefs.SetInt("RocketNum", SceneMsg.instance.vRocketNum);
			SoundControl.instance.fPlaySound("key");
			vRocketPanel.SetActive(false);


			SceneMapControl.instance.fVortex();


		}

	}

	/// <summary>
	/// Fs the start move.
	/// </summary>
	public void fStartMove()
	{

		StartCoroutine(fMovePoint());
	}

	private IEnumerator fMovePoint()
	{
		// Starts a 1 s slide of the map to -vLastPointPos with y forced to 0, then calls fNextFun
		// after one frame without waiting for the slide.
		iTween.MoveTo(MapControl.instance.ShowMap, -new Vector3(vLastPointPos.x, 0, vLastPointPos.z), 1.0f);
		yield return null;


			MapControl.instance.fNextFun();


	}


	private IEnumerator fStartVillainLogin()
	{
		// Clears trial state and grows the map, then spawns the monster after 1 s and restarts the
		// round timer.
		fInitTrial();
		MapControl.instance.ShowMap.GetComponent<TweenScale>().PlayForward();


		yield return new WaitForSeconds(1);
		fVillainLogin();
		vTrialTime = 0;
		TalkingData.instance.fOnBegin("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + (instance.vTrialIndex) + "反应时");
		// After a miss vTrialStartTime is kept, so the score counts from the first attempt of the
		// round.
		if (!isErrorTime)
		{
			vTrialStartTime = vTime;

		}
		// China level 1 at guide index 1 shows the rocket guide and raises rocket widget depths to
		// 6/5. Other scenes and levels schedule the hint for 10 s; China level 1 at other guide
		// indexes schedules nothing.
		if (SceneMsg.instance.vLevelID == 1)
		{
			if (SceneMsg.instance.vScene == Scene.China)
			{
				if (SceneMsg.instance.vGuideIndex == 1 && vGuiDeGo != null)
				{

					isGuide = false;
					isTimer = false;
					vGuiDeGo.SetActive(true);
					GuideUI_N.instance.vClickObj.SetActive(true);
					GuideUI_N.instance.vTipLbl.text = "提前看看这个回合怎么折叠吧";
					fInitHand();
					GuideUI_N.instance.vTextObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					iTween.ScaleTo(GuideUI_N.instance.vTextObj, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none));
					vRocketLbl.depth = 6;
					vRocketSpr.depth = 5;
				}

			}
			else
			{
				Invoke("fTipUseRocket", 10);
			}
		}
		else
		{
			Invoke("fTipUseRocket", 10);
		}

	}

	private void fInitHand()
	{

		// Reuses the existing hand when one has been created; otherwise it is instantiated and set
		// up in fInstanDirectHand.
		if (vGuidingAnimationDirectHand == null)
		{
			SceneMsg.instance.fInstan("Prefabs/Guide/GuidingAnimationDirectHand", new SceneMsg.FINSTAN(fInstanDirectHand));
		}
		else
		{
			vGuidingAnimationDirectHand.SetActive(true);
		}
	}

	private void fInstanDirectHand(GameObject go)
	{
		// Kept under this controller at z 0 and scale 1 with its UIAnchor enabled, like the other
		// guide overlays.
		vGuidingAnimationDirectHand = go;
		vGuidingAnimationDirectHand.transform.parent = transform;
		vGuidingAnimationDirectHand.transform.localPosition = new Vector3(vGuidingAnimationDirectHand.transform.localPosition.x, vGuidingAnimationDirectHand.transform.localPosition.y, 0);
		vGuidingAnimationDirectHand.transform.localScale = new Vector3(1, 1, 1);
		vGuidingAnimationDirectHand.GetComponent<UIAnchor>().enabled = true;


	}

	/// <summary>
	/// Fs the destory hand.
	/// </summary>
	public void fDestoryHand()
	{
		if (vGuidingAnimationDirectHand != null)
		{
			vGuidingAnimationDirectHand.SetActive(false);

		}

	}

	/// <summary>
	/// Fs the villain login.
	/// </summary>
	private void fVillainLogin()
	{
		// Clears the end-of-round flags. India and Mexico attach the camera rig to the enemy tile
		// before the monster prefab loads.
		isPlayFinished = false;
		vLastAction = false;
		isJoinSacel = false;
		if (SceneMsg.instance.vScene == Scene.India || SceneMsg.instance.vScene == Scene.Mexico)
		{
			fSetFloorCamera(true);
		}
		switch (SceneMsg.instance.vScene)
		{
			case Scene.China:

				SceneMsg.instance.fInstan("Prefabs/Monster/ChinaMonster", new SceneMsg.FINSTAN(fInstanMonster));
				break;
			case Scene.Thailand:
				SceneMsg.instance.fInstan("Prefabs/Monster/ThaiMonster", new SceneMsg.FINSTAN(fInstanMonster));

				break;
			case Scene.Mexico:

				SceneMsg.instance.fInstan("Prefabs/Monster/MexcioMonster", new SceneMsg.FINSTAN(fInstanMonster));

				break;
			case Scene.India:
				SceneMsg.instance.fInstan("Prefabs/Monster/IndMonster", new SceneMsg.FINSTAN(fInstanMonster));
				break;
		}


	}
	/// <summary>
	/// Fs the instan monster.
	/// </summary>
	/// <param name="go">Go.</param>
	private void fInstanMonster(GameObject go)
	{
		Vector3 pos = Vector3.zero;
		vMonsterGo = go;
		// The name "Crush" makes fTrigger and fMoveFinish ignore the monster's own collider.
		vMonsterGo.name = "Crush";
		for (int i = 0, imax = vMonsterGo.GetComponent<Monster>().l_blood.Count; i < imax; i++)
		{
			vMonsterGo.GetComponent<Monster>().l_blood[i].SetActive(false);

		}
		// UIFrameAni is added at runtime and given the Monster component's animation, pivot,
		// particle and shadow references.
		vMonsterGo.AddComponent<UIFrameAni>();
		vMonsterGo.GetComponent<UIFrameAni>().vAni = vMonsterGo.GetComponent<Monster>().vAni;
		vMonsterGo.GetComponent<UIFrameAni>().vPivot = vMonsterGo.GetComponent<Monster>().vPivot;
		vMonsterGo.GetComponent<UIFrameAni>().vParticle = vMonsterGo.GetComponent<Monster>().vParticle;
		vMonsterGo.GetComponent<UIFrameAni>().vShadowGo = vMonsterGo.GetComponent<Monster>().vShadowGo;
		// Trigger box 0.4 units wide, centred 0.3 above the monster's origin.
		vMonsterGo.AddComponent<BoxCollider>().center = new Vector3(0, 0.3f, 0);
		vMonsterGo.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		vMonsterGo.GetComponent<BoxCollider>().isTrigger = true;
		
		float size = MADTool.CalculateEnemyAreaScale(MADTool.Instance.ENEMY_APPEAR_POS.name);
		MapShape type = MADTool.Instance.ChangeStringToMapShape(MADTool.Instance.ENEMY_APPEAR_POS.name);
		// A square enemy tile uses its transform position and the large explosion; other shapes
		// use Unit.fGetObjectPoint and the small one.
		if (type == MapShape.Square)
		{
			pos = MADTool.Instance.ENEMY_APPEAR_POS.transform.position;
			vExlpoderPrafab = "Prefabs/MeshExplosion";
		}
		else
		{
			pos = Unit.instance.fGetObjectPoint(MADTool.Instance.ENEMY_APPEAR_POS);
			vExlpoderPrafab = "Prefabs/MeshExplosionSmall";
		}
		if (MADTool.Instance.ENEMY_APPEAR_POS.GetComponent<BasicShowModule>().box.GetComponent<BoxCollider>())
		{
			MADTool.Instance.ENEMY_APPEAR_POS.GetComponent<BasicShowModule>().box.GetComponent<BoxCollider>().isTrigger = true;
		}
		else
		{
			MADTool.Instance.ENEMY_APPEAR_POS.GetComponent<BasicShowModule>().box.GetComponent<MeshCollider>().isTrigger = true;
		}
		// Renaming the enemy box to "TPrefab" is what fTrigger tests for a hit.
		MADTool.Instance.ENEMY_APPEAR_POS.GetComponent<BasicShowModule>().box.name = "TPrefab";
		// Monster height comes from fGetSize's per-shape offset, and its scale is three times the
		// enemy area scale, turned 40 degrees around y.
		vRoleY = fGetSize(MADTool.Instance.ENEMY_APPEAR_POS);
		vMonsterGo.transform.parent = MADTool.Instance.ENEMY_APPEAR_POS.transform.parent;
		vMonsterGo.transform.localScale = 3f * new Vector3(size, size, size);
		vMonsterGo.transform.position = new Vector3(pos.x, vRoleY, pos.z);
		vMonsterGo.transform.localEulerAngles = new Vector3(0, 40, 0);

		//订位
		if (SceneMsg.instance.vScene != Scene.India && SceneMsg.instance.vScene != Scene.Mexico)
		{
			// In flat scenes the pivot is set from tiles sharing the enemy tile's parent, and
			// CrushCheck is added.
			fGetLastPointPostion(MADTool.Instance.ENEMY_APPEAR_POS.transform);
			vMonsterGo.GetComponent<UIFrameAni>().gameObject.AddComponent<CrushCheck>();
		}
		vMonsterGo.GetComponent<UIFrameAni>().fApproachAni();
		//渲染辣椒



		if (vChiliGo == null)
		{
			switch (SceneMsg.instance.vScene)
			{
				case Scene.China:
					SceneMsg.instance.fInstan("Prefabs/Chili/ChinaPepper", new SceneMsg.FINSTAN(fInstanChili));
					break;
				case Scene.Thailand:
					SceneMsg.instance.fInstan("Prefabs/Chili/ThaiPepper", new SceneMsg.FINSTAN(fInstanChili));

					break;
				case Scene.Mexico:

					SceneMsg.instance.fInstan("Prefabs/Chili/MexicoPepper", new SceneMsg.FINSTAN(fInstanChili));

					break;
				case Scene.India:
					SceneMsg.instance.fInstan("Prefabs/Chili/IndiaPepper", new SceneMsg.FINSTAN(fInstanChili));
					break;
			}

		}
	}

	private void fInstanChili(GameObject go)
	{
		// The chili starts hidden; its position and the timer depend on level and guide state.
		float size = MADTool.CalculateEnemyAreaScale(MADTool.Instance.ENEMY_APPEAR_POS.name);
		vChiliGo = go;
		vChiliGo.SetActive(false);
		//第一次出场的是第一个格子
		Vector3 pos = Vector3.zero;

		if (SceneMsg.instance.vLevelID == 1)
		{

			if (SceneMsg.instance.vScene == Scene.China)
			{


				// A scene's guide runs on level 1 when the guide index matches: China 0, Thailand
				// 2, Mexico 3, India 4. Any other case puts the chili on the first player tile at
				// vRoleY and starts the timer.
				if (SceneMsg.instance.vGuideIndex == 0)
				{
					//单人新手引导
					isGuide = true;
					// Four tips stepped by fGuideNext and fGuideOver; the first is shown from
					// fInstanEffect.
					vGuideTipArray = new string[]{
				   "你的任务是把它们都消灭掉",
				   "三星任务之一：在限定时间内通关",
				   "点中辣椒，拖动到指定位置",
				   "折叠后火焰正好对准了外星人！攻击成功！"
			};
					isTimer = false;
					vClickGuideIndex = 0;
					if (vGuiDeGo != null)
					{
						Destroy(vGuiDeGo);
					}
					SceneMsg.instance.fInstan("Prefabs/Guide/GuideTip", new SceneMsg.FINSTAN(fInstanGuideTip));

				}
				else
				{
					pos = Unit.instance.fGetObjectPoint(MADTool.Instance.PLAYER_AREA_MEMBER[0]);
					vChiliGo.transform.position = new Vector3(pos.x, vRoleY, pos.z);
					vChiliGo.SetActive(true);
					isTimer = true;
				}

			}
			else if (SceneMsg.instance.vScene == Scene.Thailand)
			{
				if (SceneMsg.instance.vGuideIndex == 2)
				{

					//判断是双人引导
					if (vGuiDeGo != null)
					{
						Destroy(vGuiDeGo);
					}
					isTimer = false;
					SceneMsg.instance.fInstan("Prefabs/Guide/GuideTip", new SceneMsg.FINSTAN(fInstanGuideTip1));
				}
				else
				{

					pos = Unit.instance.fGetObjectPoint(MADTool.Instance.PLAYER_AREA_MEMBER[0]);
					vChiliGo.transform.position = new Vector3(pos.x, vRoleY, pos.z);
					vChiliGo.SetActive(true);
					isTimer = true;

				}


			}
			else if (SceneMsg.instance.vScene == Scene.Mexico)
			{
				if (SceneMsg.instance.vGuideIndex == 3)
				{

					//判断是双人引导
					if (vGuiDeGo != null)
					{
						Destroy(vGuiDeGo);
					}
					isTimer = false;
					SceneMsg.instance.fInstan("Prefabs/Guide/GuideTip", new SceneMsg.FINSTAN(fInstanGuideTip2));

				}
				else
				{

					pos = Unit.instance.fGetObjectPoint(MADTool.Instance.PLAYER_AREA_MEMBER[0]);
					vChiliGo.transform.position = new Vector3(pos.x, vRoleY, pos.z);
					vChiliGo.SetActive(true);
					isTimer = true;
				}
			}
			else if (SceneMsg.instance.vScene == Scene.India)
			{
				if (SceneMsg.instance.vGuideIndex == 4)
				{

					//判断是双人引导
					if (vGuiDeGo != null)
					{
						Destroy(vGuiDeGo);
					}
					isTimer = false;
					SceneMsg.instance.fInstan("Prefabs/Guide/GuideTip", new SceneMsg.FINSTAN(fInstanGuideTip3));
				}
				else
				{
					pos = Unit.instance.fGetObjectPoint(MADTool.Instance.PLAYER_AREA_MEMBER[0]);
					vChiliGo.transform.position = new Vector3(pos.x, vRoleY, pos.z);
					vChiliGo.SetActive(true);
					isTimer = true;
				}

			}
		}
		else
		{

			pos = Unit.instance.fGetObjectPoint(MADTool.Instance.PLAYER_AREA_MEMBER[0]);
			vChiliGo.transform.position = new Vector3(pos.x, vRoleY, pos.z);
			vChiliGo.SetActive(true);
			isTimer = true;

		}
		// Scaled like the monster, three times the enemy area scale, then given an appear effect
		// and a ChiliPeper that copies the Chili component's references.
		vChiliGo.transform.localScale = new Vector3(3f * size, 3f * size, 3f * size);
		SceneMsg.instance.fInstan("Prefabs/Chili/PepperAppear", new SceneMsg.FINSTAN(fInstanAppear));
		vChiliGo.AddComponent<ChiliPeper>();
		vChiliGo.GetComponent<ChiliPeper>().mator = vChiliGo.GetComponent<Chili>().mator;
		vChiliGo.GetComponent<ChiliPeper>().vEffectMator = vChiliGo.GetComponent<Chili>().vEffectMator;
		vChiliGo.GetComponent<ChiliPeper>().vFlash = vChiliGo.GetComponent<Chili>().vFlash;
		vChiliGo.GetComponent<ChiliPeper>().vButtonEvent = vChiliGo.GetComponent<Chili>().vButtonEvent;
		vChiliGo.GetComponent<ChiliPeper>().vBody = vChiliGo.GetComponent<Chili>().vBody;
		vChiliGo.GetComponent<ChiliPeper>().vShadowGO = vChiliGo.GetComponent<Chili>().vShadowGO;
		vChiliGo.GetComponent<ChiliPeper>().fIdelAni();



		isPlaying = true;

		// Turning isClickDiamon on here lets fClickRocket work only once the chili exists.
		isClickDiamon = true;
	}
	/// <summary>
	/// Fs the instan appear.
	/// </summary>
	/// <param name="go">Go.</param>
	private void fInstanAppear(GameObject go)
	{
		go.transform.parent = vChiliGo.transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.transform.localEulerAngles = new Vector3(0, 0, 0);
		go.transform.localScale = new Vector3(1, 1, 1);
	}




	/// <summary>
	/// Fs the instan guide tip.
	/// </summary>
	/// <param name="go">Go.</param>
	private void fInstanGuideTip(GameObject go)
	{
		// China guide: fixed chili position, then the alien overlay, which shows the first tip.
		vGuiDeGo = go;
		vGuiDeGo.transform.parent = transform;
		vGuiDeGo.transform.localPosition = new Vector3(vGuiDeGo.transform.localPosition.x, vGuiDeGo.transform.localPosition.y, 0);
		vGuiDeGo.transform.localScale = new Vector3(1, 1, 1);
		vChiliGo.transform.position = new Vector3(0.58f, 0, 1.09f);
		vChiliGo.SetActive(true);
		SceneMsg.instance.fInstan("Prefabs/Guide/AllienUiEffect", new SceneMsg.FINSTAN(fInstanEffect));





	}

	private void fInstanGuideTip1(GameObject go)
	{
		// Thailand guide: reuses or loads the Thai hand slide and places the chili at a fixed
		// position.
		vGuiDeGo = go;
		vGuiDeGo.transform.parent = transform;
		vGuiDeGo.transform.localPosition = new Vector3(vGuiDeGo.transform.localPosition.x, vGuiDeGo.transform.localPosition.y, 0);
		vGuiDeGo.transform.localScale = new Vector3(1, 1, 1);
		if (vHandSlideGo == null)
		{
			SceneMsg.instance.fInstan("Prefabs/HandSlideThai", new SceneMsg.FINSTAN(fInstanHand));
		}
		else
		{
			vHandSlideGo.SetActive(true);
		}

		vChiliGo.transform.position = new Vector3(7.3f, 5.6f, -4.3f);
		vChiliGo.SetActive(true);



	}
	private void fInstanGuideTip2(GameObject go)
	{
		// Mexico guide: same steps with the Mexico hand slide and chili position.
		vGuiDeGo = go;
		vGuiDeGo.transform.parent = transform;
		vGuiDeGo.transform.localPosition = new Vector3(vGuiDeGo.transform.localPosition.x, vGuiDeGo.transform.localPosition.y, 0);
		vGuiDeGo.transform.localScale = new Vector3(1, 1, 1);
		if (vHandSlideGo == null)
		{
			SceneMsg.instance.fInstan("Prefabs/HandSlideMexcio", new SceneMsg.FINSTAN(fInstanHand));
		}
		else
		{
			vHandSlideGo.SetActive(true);
		}
		vChiliGo.transform.position = new Vector3(7.0f, 5.5f, -3.9f);
		vChiliGo.SetActive(true);

	}
	private void fInstanGuideTip3(GameObject go)
	{
		// India guide: same steps with the India hand slide and chili position.
		vGuiDeGo = go;
		vGuiDeGo.transform.parent = transform;
		vGuiDeGo.transform.localPosition = new Vector3(vGuiDeGo.transform.localPosition.x, vGuiDeGo.transform.localPosition.y, 0);
		vGuiDeGo.transform.localScale = new Vector3(1, 1, 1);
		if (vHandSlideGo == null)
		{
			SceneMsg.instance.fInstan("Prefabs/HandSlideInd", new SceneMsg.FINSTAN(fInstanHand));
		}
		else
		{
			vHandSlideGo.SetActive(true);
		}

		vChiliGo.transform.position = new Vector3(7.34f, 4.63f, -3.9f);
		vChiliGo.SetActive(true);

	}

	private void fInstanHand(GameObject go)
	{

		vHandSlideGo = go;
		// Thailand and Mexico flash the first player tile and India the eighth, so India needs at
		// least eight player tiles. The tip label is switched off and on right after its text is
		// set.
		if (SceneMsg.instance.vScene == Scene.Thailand)
		{
			vHandSlideGo.transform.position = new Vector3(0, 0, 0);
			//闪烁宝石
			tweenColor = MADTool.Instance.PLAYER_AREA_MEMBER[0].GetComponent<BasicShowModule>().Module.AddComponent<TweenColor>();
			tweenColor.from = new Color(1, 1, 1);
			tweenColor.to = new Color(0.66f, 0.66f, 0.66f);
			tweenColor.duration = 0.5f;
			tweenColor.style = UITweener.Style.PingPong;
			GuideUI_N.instance.vTipLbl.text = "不同区域将在旋转之后重叠";

			GuideUI_N.instance.vTipLbl.gameObject.SetActive(false);
			GuideUI_N.instance.vTipLbl.gameObject.SetActive(true);
		}
		else if (SceneMsg.instance.vScene == Scene.Mexico)
		{
			vHandSlideGo.transform.position = new Vector3(0.51f, 0.24f, 0);
			//闪烁宝石
			tweenColor = MADTool.Instance.PLAYER_AREA_MEMBER[0].GetComponent<BasicShowModule>().Module.AddComponent<TweenColor>();
			tweenColor.from = new Color(1, 1, 1);
			tweenColor.to = new Color(0.66f, 0.66f, 0.66f);
			tweenColor.duration = 0.5f;
			tweenColor.style = UITweener.Style.PingPong;
			GuideUI_N.instance.vTipLbl.text = "这幅展开图可以组成一个立方体，你发现了吗？";
			GuideUI_N.instance.vTipLbl.gameObject.SetActive(false);
			GuideUI_N.instance.vTipLbl.gameObject.SetActive(true);
		}
		else if (SceneMsg.instance.vScene == Scene.India)
		{
			vHandSlideGo.transform.position = new Vector3(0.51f, 0.24f, 0);
			//闪烁宝石
			tweenColor = MADTool.Instance.PLAYER_AREA_MEMBER[7].GetComponent<BasicShowModule>().Module.AddComponent<TweenColor>();
			tweenColor.from = new Color(1, 1, 1);
			tweenColor.to = new Color(0.66f, 0.66f, 0.66f);
			tweenColor.duration = 0.5f;
			tweenColor.style = UITweener.Style.PingPong;
			GuideUI_N.instance.vTipLbl.text = "这里有更复杂的展开图，接受挑战吧";
			GuideUI_N.instance.vTipLbl.gameObject.SetActive(false);
			GuideUI_N.instance.vTipLbl.gameObject.SetActive(true);
			vInitHandSlide = true;


		}


		// Every scene, China included, marks the hand slide as shown; fClickOKEvent and fUnLoad
		// clear the flag.
		vInitHandSlide = true;
	}

	/// <summary>
	/// Fs the instan effect.
	/// </summary>
	/// <param name="go">Go.</param>
	private void fInstanEffect(GameObject go)
	{
		// The alien overlay shows the current tip and raises the chili background to depth 6 until
		// guide step 1.
		vAllienUIEffect = go;
		vAllienUIEffect.transform.parent = transform;
		vAllienUIEffect.transform.localPosition = new Vector3(vAllienUIEffect.transform.localPosition.x, vAllienUIEffect.transform.localPosition.y, 0);
		vAllienUIEffect.transform.localScale = new Vector3(1, 1, 1);
		GuideUI_N.instance.vTipLbl.text = vGuideTipArray[vClickGuideIndex];
		vAllienUIEffect.GetComponent<UIAnchor>().enabled = true;
		vChiliBg.depth = 6;




		vInitHandSlide = true;
	}



	/// <summary>
	/// Fs the press chili.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="isPress">If set to <c>true</c> is press.</param>
	private void fPressChili(GameObject go, bool isPress)
	{
		// On release with no tile chosen, the first player tile becomes D and is tinted 0.8 grey.
		// The dragged object snaps to D's screen position mapped into the UI camera, at z 0.
		if (isPress)
		{
			//点中辣椒的音效
			SoundControl.instance.fPlaySound("down chili");
		}
		else
		{
			//松开辣椒的音效
			SoundControl.instance.fPlaySound("up chili");
			if (D == null)
			{
				D = vLastDragGo = MADTool.Instance.PLAYER_AREA_MEMBER[0];
				D.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(0.8f, 0.8f, 0.8f);
			}
			Vector3 po = Unit.instance.fGetObjectPoint(D);
			Vector3 screenpoint = Camera.main.WorldToScreenPoint(po);
			screenpoint = vUICamera.ScreenToWorldPoint(screenpoint);
			go.transform.position = screenpoint;
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);

		}

	}
	/// <summary>
	/// Fs the drag chili.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="detal">Detal.</param>
	private void fDragChili(GameObject go, Vector2 detal)
	{
		// The tile under the pointer decides the drop target by a physics ray from the main
		// camera.
		Vector3 inputPoint = Input.mousePosition;

		Ray ray = Camera.main.ScreenPointToRay(inputPoint);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			// A hit counts as a player tile when its grandparent's name starts with "player". The
			// hit needs a grandparent whose name has at least six characters, or Substring throws.
			if (hit.transform.parent.parent.name.Substring(0, 6) == "player")
			{
				if (vLastDragGo != hit.transform.parent.gameObject)
				{
					VibrateOnce = false;
					// The first tile change of a round ends the reaction-time event and starts the
					// "first OK" event.
					if (!Once)
					{
						TalkingData.instance.fOnCompleted("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + (instance.vTrialIndex) + "反应时");
						TalkingData.instance.fOnBegin("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "回合" + (instance.vTrialIndex) + "第一次点击确认");
						Once = true;
					}
					if (vLastDragGo != null)
					{
						vLastDragGo.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);


					}
					D = hit.transform.parent.gameObject;
					D.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(0.8f, 0.8f, 0.8f);
					vLastDragGo = hit.transform.parent.gameObject;
					SoundControl.instance.fPlaySound("update chili site");
				}
			}
			else
			{
				// Leaving the player area shakes the camera, plays the error sound and vibrates
				// once until a player tile is reached again.
				if (!VibrateOnce)
				{
					if (vLastDragGo != null)
					{

						vLastDragGo.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);
						vLastDragGo = null;
					}
					iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.3f, 0.03f, 0.03f), 0.1f);
					SoundControl.instance.fPlaySound("click errorarea");
					Handheld.Vibrate();
					VibrateOnce = true;
				}
			}

		}
		else
		{
			// Hitting nothing drops the choice, so fPressChili falls back to the first player
			// tile.
			if (vLastDragGo != null)
			{
				vLastDragGo.GetComponent<BasicShowModule>().Module.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);
				D = null;

				vLastDragGo = null;
			}
		}


		// The drag object follows the pointer, clamped to the viewport.
		inputPoint.x = Mathf.Clamp01(inputPoint.x / Screen.width);
		inputPoint.y = Mathf.Clamp01(inputPoint.y / Screen.height);
		go.transform.position = vUICamera.ViewportToWorldPoint(inputPoint);
	}
	/// <summary>
	/// Fs the set floor camera.
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	private void fSetFloorCamera(bool active)
	{
		// When active, the camera, pivot and target are reset to fixed poses and parented to the
		// enemy tile, so they move with it; when inactive, all three are detached and keep their
		// world poses.
		if (active)
		{
			vCamera.position = new Vector3(6.2f, 5.7f, -5.4f);
			vCamera.localEulerAngles = new Vector3(35, -50, 0);
			vTarget.position = Vector3.zero;
			vTarget.localEulerAngles = Vector3.zero;
			vCenterPoint.parent = MADTool.Instance.ENEMY_APPEAR_POS.transform;
			vCamera.parent = MADTool.Instance.ENEMY_APPEAR_POS.transform;
			vTarget.parent = MADTool.Instance.ENEMY_APPEAR_POS.transform;
		}
		else
		{
			vCenterPoint.parent = null;
			vTarget.parent = null;
			vCamera.parent = null;
		}


	}

	public void fQuitLevel()
	{
		// Detaches the camera rig and puts the camera back at the fixed pose used in fStarInit.
		vCamera.parent = null;
		vTarget.parent = null;
		vCenterPoint.parent = null;

		vCamera.position = new Vector3(6.2f, 5.7f, -5.4f);
		vCamera.localEulerAngles = new Vector3(35, -50, 0);
	}



	private float fGetSize(GameObject go)
	{
		// Height offset per tile shape: EquTriangle 0.05, IsoTriangle 0.04, HalfSquare 0.01;
		// Square and all other shapes 0.
		float size = 0;
		MapShape role = MADTool.Instance.ChangeStringToMapShape(go.name);
		switch (role)
		{
			case MapShape.EquTriangle:
				size = 0.05f;

				break;
			case MapShape.HalfSquare:
				size = 0.01f;
				break;
			case MapShape.Hexagon:

				break;
			case MapShape.IsoTriangle:
				size = 0.04f;
				break;
			case MapShape.Octagon:

				break;
			case MapShape.Square:
				size = 0f;
				break;
			case MapShape.Triangle:

				break;
			default:
				break;
		}






		return size;
	}

	/// <summary>
	/// Fs the get last point postion.
	/// </summary>
	/// <param name="target">Target.</param>
	private void fGetLastPointPostion(Transform target)
	{
		// Mean of the transforms sharing the target's parent, e.g. (0,0,0) and (2,0,0) give
		// (1,0,0); the list must hold at least one entry.
		List<Transform> vSameTransTemple = Unit.instance.fGetSameAllTrans(target);
		Vector3 vTemple = Vector3.zero;
		for (int i = 0, imax = vSameTransTemple.Count; i < imax; i++)
		{
			vTemple += vSameTransTemple[i].transform.position;

		}
		vLastPointPos = vTemple / vSameTransTemple.Count;
	}

	private void fGetLastPointPostion()
	{
		// Mean of every player, normal and enemy tile, used by fLastMove as the pivot.
		Vector3 vTemple = Vector3.zero;
		for (int i = 0, imax = MADTool.Instance.PLAYER_AREA_MEMBER.Count; i < imax; i++)
		{
			vTemple += MADTool.Instance.PLAYER_AREA_MEMBER[i].transform.position;
		}

		for (int i = 0, imax = MADTool.Instance.NORMAL_AREA_MEMBER.Count; i < imax; i++)
		{
			vTemple += MADTool.Instance.NORMAL_AREA_MEMBER[i].transform.position;
		}
		for (int i = 0, imax = MADTool.Instance.ENEMY_AREA_MEMBER.Count; i < imax; i++)
		{
			vTemple += MADTool.Instance.ENEMY_AREA_MEMBER[i].transform.position;
		}

		vLastPointPos = vTemple / (MADTool.Instance.PLAYER_AREA_MEMBER.Count + MADTool.Instance.NORMAL_AREA_MEMBER.Count + MADTool.Instance.ENEMY_AREA_MEMBER.Count);
	}



	public void fUnLoad()
	{

		// StopAllCoroutines also ends the countdown, camera and press coroutines, so callers
		// restart any they need afterwards, as fBang does.
		isErrorTime = false;
		fStopInvoke();
		isCloser = false;
		vOKBtn.gameObject.SetActive(false);
		vInitHandSlide = false;
		StopAllCoroutines();
		// Only India and Mexico have the camera rig parented to the enemy tile, so only they need
		// it detached.
		if (SceneMsg.instance.vScene == Scene.India || SceneMsg.instance.vScene == Scene.Mexico)
		{
			fQuitLevel();

		}


		if (vHandSlideGo != null)
		{
			vHandSlideGo.SetActive(false);
		}

		// The chili is destroyed and cleared so fInstanMonster creates a new one next round.
		if (vChiliGo != null)
		{
			Destroy(vChiliGo);
			vChiliGo = null;
		}
		if (vHandSlideGo != null)
		{
			Destroy(vHandSlideGo);
		}

		FrameAniControl.instance.isPlay = false;

		MapControl.instance.fClear();
		MapControl.instance.ShowMap.transform.position = Vector3.zero;
		vLastPointPos = Vector3.zero;

		// After the map is cleared and reset to the origin, a garbage collection and unused-asset
		// unload free the round's objects.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();

	}

	#region 钻石兑换部分

	public void fClickDiamond()
	{
		// Toggles the trade panel; closing it restarts the timer.
		if (vTradPanel.activeSelf)
		{
			isTimer = true;
			vTradPanel.SetActive(false);

		}
		else
		{
			fOpenTradPanel();
		}
	}

	public void fOpenTradPanel()
	{
		// Blocked during a guide; opens with 1 rocket for 5 diamonds and stops the timer.
		if (isGuide)
		{
			return;
		}
		isTimer = false;
		vTradPanel.SetActive(true);
		rocketNum = 1;
		vInputRocketNum.text = "1";
		vInputDiamondNum.text = "5";
	}

	/// <summary>
	/// Restarts the countdown that fOpenTradPanel stopped.
	/// </summary>
	public void fCloseTrade()
	{
		isTimer = true;
		vTradPanel.SetActive(false);
	}

	public void fAddNum()
	{
		// Upper limit 50; from 7 it moves to 8 and shows 40 diamonds.
		if (int.Parse(vInputRocketNum.text) + 1 <= 50)
		{
			rocketNum = int.Parse(vInputRocketNum.text) + 1;
			vInputRocketNum.text = rocketNum + "";
			vInputDiamondNum.text = (rocketNum * 5) + "";

		}
	}

	public void fReduseNum()
	{
		// Lower limit 1; from 2 it moves to 1 and shows 5 diamonds.
		if (int.Parse(vInputRocketNum.text) - 1 >= 1)
		{
			rocketNum = int.Parse(vInputRocketNum.text) - 1;

			vInputRocketNum.text = rocketNum + "";
			vInputDiamondNum.text = (rocketNum * 5) + "";
		}
	}

	public void fSubmit()
	{
		// Affordability uses integer division: 23 diamonds allow 4 rockets, so asking for 5 opens
		// the store instead.
		if (int.Parse(vInputRocketNum.text) == 0)
		{
			fCloseTrade();
			return;
		}
		//如果钻石数量不够兑换
		if (rocketNum > SceneMsg.instance.vDiamondNum / 5)
		{
			SotreUI_N.instance.fInitData();
			return;
		}

		// Diamonds are deducted, rockets added, and both counts saved before the panel closes.
		SceneMsg.instance.vDiamondNum -= rocketNum * 5;
		//记录钻石消费情况
		TalkingData.instance.fOnPurchase("兑换时光机", rocketNum, rocketNum * 5);
		TalkingData.instance.fOnUse("兑换时光机", rocketNum * 5);
		vZuanShiLbl.text = SceneMsg.instance.vDiamondNum + "";

		SceneMsg.instance.vRocketNum += rocketNum;
		vRocketLbl.text = SceneMsg.instance.vRocketNum + "";
		PlayerPrefs.SetInt("DiamondNum", SceneMsg.instance.vDiamondNum);
		PlayerPrefs.SetInt("RocketNum", SceneMsg.instance.vRocketNum);


		fCloseTrade();
	}
	#endregion


	#region 关于OK的处理
	public void fSetOKSite(Vector3 pos)
	{
		// Positioned in world space, then flattened to z 0 in local space so it stays on the UI
		// plane.
		vOKBtn.gameObject.SetActive(true);
		vOKBtn.transform.position = pos;
		vOKBtn.transform.localPosition = new Vector3(vOKBtn.transform.localPosition.x, vOKBtn.transform.localPosition.y, 0);



	}
	/// <summary>
	/// Fs the click OKE vent.
	/// </summary>
	/// <param name="go">Go.</param>
	public void fClickOKEvent(GameObject go)
	{
		// Stops hints and disables the chili's box collider, then reactivates every tile box of
		// the three lists that fPress or others had hidden.
		if (vInitHandSlide)
		{
			vInitHandSlide = false;
		}
		fStopInvoke();
		vChiliGo.GetComponent<BoxCollider>().enabled = false;
		for (int i = 0; i < MADTool.Instance.PLAYER_AREA_MEMBER.Count; i++)
		{
			if (!MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf)
			{
				MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(true);
			}
		}
		for (int i = 0; i < MADTool.Instance.ENEMY_AREA_MEMBER.Count; i++)
		{
			if (!MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf)
			{
				MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(true);
			}
		}
		for (int i = 0; i < MADTool.Instance.NORMAL_AREA_MEMBER.Count; i++)
		{
			if (!MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf)
			{
				MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(true);
			}
		}
		// Hides the rocket and OK buttons and starts the camera return; fScaleCSize calls fClickOK
		// when it finishes.
		vRocketPanel.SetActive(false);
		vOKBtn.gameObject.SetActive(false);
		JalrinoGameController.instance.isClick = true;

		//OK后的处理
		JalrinoGameController.instance.fScaleCamera();


	}


	#endregion 
}
