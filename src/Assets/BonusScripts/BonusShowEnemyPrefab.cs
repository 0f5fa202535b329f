/*
 * Enemy piece that steps the shared BonusShowPrefab rotation every frame; the override only calls
 * the base.
 */
using UnityEngine;

public class BonusShowEnemyPrefab : BonusShowPrefab
{
    void Update()
    {
        RotateAroundFun();
    }

    // 移动函数调用
    protected override void RotateAroundFun()
    {
        base.RotateAroundFun();
    }
}
