/*
 * Every frame, runs the rotation step inherited from ShowPrefab; the override only forwards to the
 * base.
 */
using UnityEngine;

public class ShowEnemyPrefab : ShowPrefab
{
	void Update ()
	{
		RotateAroundFun ();
	}

	protected override void RotateAroundFun ()
	{
		base.RotateAroundFun ();
	}
}
