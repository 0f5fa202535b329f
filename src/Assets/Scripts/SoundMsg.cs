/*
 * Holds the game's sound names as public string constants, split into in-game effects, background
 * music and bonus-game sounds, plus two folder prefixes for audio paths. Because they are const,
 * each is read through the type, as SoundMsg.vClick, with no instance of this MonoBehaviour
 * needed, and the compiler copies each value into every place that uses it.
 */
using UnityEngine;

public class SoundMsg : MonoBehaviour 
{
	public const string vClick="key";
	
	#region GameMsg
	public const string vChiliJump="chili jump";
	public const string vFanGun="fangun";
	public const string vEdgeLight="edge light";
	public const string vSliding="sliding";
	public const string vWarning="warning";
	
	/// <summary>
	/// Holds the same text as vSliding, so the two names cannot be told apart by value; only
	/// changing one of the strings makes them differ.
	/// </summary>
	public const string vRubikRotat="sliding";
	
	public const string vDownChili="down chili";
	public const string vUpChili="up chili";
	
	public const string vOpenStarSpecial="open ster";
	public const string vLevelActive="level active";
	
	public const string vUpdateChiliSite="update chili site";
	
	public const string vCut="cut";
	
	public const string vWhirlwind="whirlwind";
	
	public const string vMonsterAppear="monster appear";
	
	public const string vTMQbefore="zhengzhuan";
	
	public const string vTMQAfter="fanzhuan";
	
	public const string vMonsterSmile="monster smile";
	
	public const string vRotate="rotate";
	public const string vRotate1="rotate1";
	public const string vFold="fold";
	public const string vMonsterdead="dead";
	
	public const string vSpitWater="spit water";
	public const string vDampen="dampen";
	
	public const string vScoreIncrease="score increase";
	
	public const string vFracture="fracture";
	
	public const string vClickErrorArea="click errorarea";
	public const string vReadyGo="ready go";
	
	public const string vLevelOver="level over";
	public const string vSlide="slide";//滑动音效
	#endregion
	
	#region BGsoundMsg
	/// <summary>
	/// Each level track below comes as a pair whose Bg value is the Bf value plus "loop", as 1SG
	/// and 1SGloop, so renaming one side of a pair breaks that pattern unless the other is renamed
	/// too.
	/// </summary>
	public const string vSelectSceneBgAudio="KCloop";//关卡选择背景音乐
	
	public const string vChinaLevelBfAudio="1SG";//中国随机关卡音乐
	public const string vChinaLevelBgAudio="1SGloop";//中国随机关卡音乐
	
	public const string vThinLevelBfAudio="2XY";//泰国随机关卡音乐
	public const string vThinLevelBgAudio="2XYloop";//泰国随机关卡音乐
	
	public const string vMexicoLevelBfAudio="3HY";//墨西哥随机关卡音乐
	public const string vMexicoLevelBgAudio="3HYloop";//墨西哥随机关卡音乐
	
	public const string vIndLevelBfAudio="4SC";//印度随机关卡音乐
	public const string vIndLevelBgAudio="4SCloop";//印度随机关卡音乐
	#endregion
	
	#region BonusGameSoundMsg
	/// <summary>
	/// Both prefixes end in a slash, so joining one directly with a name works: m_bonusAudioAddress
	/// plus vPeperPalmStart gives Audio/bonusaudio/tuishou. Unlike the other constants, these two
	/// hold folder paths, not sound names.
	/// </summary>
	public  const string m_bonusAudioAddress = "Audio/bonusaudio/";
	public  const string m_commonAudioAddress = "Audio/AudioEffect/";
	public const string vPeperPalmStart="tuishou";//推手出手
	public const string vPeperPalmMove="tuidong";//推手推动
	public const string vPeperPalmOver="tuidi";//推手推底部
	
	public const string vPeperBomdStart="zhadan";//炸弹
	public const string vPeperBomdRailGun="jiguang";//激光炸弹
	public const string vPeperBomdBomd="baozha";//爆炸效果
	
	public const string vPeperLightningStart="shandian";//闪电棒
	
	public const string vPeperCommonStart="putong";//普通人出场
	public const string vPeperCommonMove="yidong";//普通人移动
	public const string vPeperCommonCrush="posui";//普通人粉碎
	
	/// <summary>
	/// The four attack names differ only in their first syllable (pu, tui, zha, dian), so each is a
	/// separate value.
	/// </summary>
	public const string vEnemyOnPeperPuGong="pugong";//怪物攻击
	public const string vEnemyOnPeperTuiGong="tuigong";//怪物攻击
	public const string vEnemyOnPeperZhaGong="zhagong";//怪物攻击
	public const string vEnemyOnPeperDianGong="diangong";//怪物攻击
	
	public const string vEnemyOnPeperBiSi="bisi";//怪物攻击
	
	
	public const string vBonusWinPannel="tongguan";//胜利界面
	public const string vBonusLosePannel="shibai";//失败面板
	
	public const string vEnemyHunFei="hunfei";//身死
	
	/// <summary>
	/// This is a different value from vClick at the top of the class, and it keeps a capital J,
	/// which matters to any case-sensitive comparison.
	/// </summary>
	public const string vBtnClick="dianJi";//按钮点击
	public const string vLevelOnShanGuan="shanguang";//章节刷新
	
	public const string vBasicZheDie="zhedie";//折叠起来
	
	/// <summary>
	/// Its value is vBonusWinPannel's value with a 2 appended, so a prefix match on tongguan would
	/// match both.
	/// </summary>
	public const string vWinAddJewel="tongguan2";//奖励宝石
	public const string vAddJewel="shuzi";//增加宝石
	public const string vFlyJewel="feizuan";//宝石飞行
	
	public const string vPeperToJewel="peperBianShen";//变身
	
	#endregion

}
