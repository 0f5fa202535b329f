using UnityEngine;

public class NormEntity {

	/// <summary>
	/// 当前辣椒的最大组合数
	/// </summary>
	public string key;

	/// <summary>
	/// 通关数
	/// </summary>
	public int  average;

	/// <summary>
	/// 差的时间。
	/// </summary>
	public int poor;

	/// <summary>
	/// 进入下一关多少秒的时间
	/// </summary>
	public int limiTime;
}
