/*
 * Holds references to an item's name label, image sprite and percentage label.
 */
using UnityEngine;

public class ItemEntity_N : MonoBehaviour {

	public UILabel vNameLbl;

	public UISprite vImgSpr;

	public UILabel vPercentagLbl;

}
