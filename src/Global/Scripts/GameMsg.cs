/*
 * Gathers resource path strings for monsters, effects and UI as compile-time constants, read
 * through the class name without any instance.
 */
using UnityEngine;

public class GameMsg : MonoBehaviour {

    /// <summary>
    /// These are plain strings with no compile-time check, so each must match its asset's folder
    /// and name exactly, spelling included.
    /// </summary>
    public const string vChinaEPrefab = "Prefabs/Monster/ChinaMonster";           //中国
    public const string vThailandPrefab = "Prefabs/Monster/ThaiMonster";          //泰国
    public const string vMexicoPrefab = "Prefabs/Monster/MexcioMonster";           //墨西哥
    public const string vIndiaPrefab = "Prefabs/Monster/IndMonster";           //印度
    public const string vFx_Fire = "FX/Fire";
    public const string vFlashToDush = "Prefabs/FlashToDush";             //安全效果
    public const string vExplosion = "Prefabs/Explosion";
    public const string vFirework = "Prefabs/Firework01_Loop";             //烟花特效
    public const string vReportUIPrefab = "Prefabs/UI/ReportUI";
    public const string vFloorUIPrefab = "Prefabs/UI/FloorUI";
    public const string vAniSprUI = "Prefabs/UI/AniSprUI";
    public const string vPauseGameUI = "Prefabs/UI/PauseGmaeUI";
    public const string vSettlementUI = "Prefabs/UI/SettlementUI";

    public const string vTimeMainePrefab = "Prefabs/luoxuantexiao";
}
