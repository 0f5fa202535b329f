/*
 * Whenever the animation stops, activates the next listed object and plays the clip of that name;
 * element 0 is never activated here.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeadLineAni : MonoBehaviour {
    public Animation vAnimation;
    public List<GameObject> vObjectList;

    private int index;

    void Update() {
        if (!vAnimation.isPlaying) {
            index++;
            if (index < vObjectList.Count) {
                vObjectList[index].SetActive(true);
                vAnimation.Play(vObjectList[index].name);
            }
        }
    }
}
