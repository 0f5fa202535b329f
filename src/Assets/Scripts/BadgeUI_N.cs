/*
 * Shows the badge panel: fOpenUI sets each toggle from a saved 0/1 flag array, then a coroutine
 * turns on newly earned badges one second apart with a burst effect, marks them in SceneMsg's
 * badge list and saves that list. isClick blocks the close button until the coroutine finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BadgeUI_N : MonoBehaviour 
{
	public GameObject vTweenGo;

	public UIToggle[] vTogBadgList;

	public GameObject vCloseBtn;

	private bool isClick;

	void Start()
	{
		UIEventListener.Get(vCloseBtn).onClick += fClose;
	}

	public void fOpenUI(int[] vBadgList,List<int> actives)
	{
		// Toggle i mirrors vBadgList[i]; the loop runs over vBadgList, so vTogBadgList must be at
		// least as long.
		for (int i = 0; i < vBadgList.Length; i++) 
		{
			if(vBadgList[i] == 0)
			{
				vTogBadgList[i].value = false;
			}
			else
			{
				vTogBadgList[i].value = true;
			}
		}

		StartCoroutine(fActive(actives));
	}

	IEnumerator fActive(List<int> actives)
	{
		isClick = true;
		yield return new WaitForSeconds(1);
		for (int i = 0; i < actives.Count; i++) 
		{
			vTogBadgList[actives[i]].value = true;
			SceneMsg.instance.vBadeList[actives[i]] = 1;

			GameObject go = Instantiate(Resources.Load("Prefabs/AchivmentBoom")as GameObject);
			go.transform.parent = vTogBadgList[actives[i]].transform;
			go.transform.localPosition = new Vector3(0,0,0);
			
			if(i+1<actives.Count)
			{
				yield return new WaitForSeconds(1);
			}
		}
		PlayerPrefsX.SetIntArray("Bade",SceneMsg.instance.vBadeList);
		isClick = false;
	}

	public void fClose(GameObject go)
	{
		if(isClick)return;

		gameObject.SetActive(false);
		if(Application.loadedLevelName == "MainScene")
		{
			SettlementUI_N.instance.fCloseBadgeUI();
		}
		else
		{
			CheckLevelUI_N.instance.fInitLevelTip();
		}
	}
}
