/*
 * Holds references to a ranking row's two backgrounds, player head texture, and name, rank and
 * score labels.
 */
using UnityEngine;

public class ReportItem_N : MonoBehaviour {

	public UISprite vBg1;
	public UISprite vBg2;

	public UITexture vPlayerHead;

	public UILabel vNameLbl;

	public UILabel vRankLbl;

	public UILabel vScroeLbl;

}
