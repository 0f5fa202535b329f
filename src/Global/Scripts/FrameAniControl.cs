/*
 * Plays a texture flipbook at 12 frames per second on one target's material, choosing the texture
 * list by the shape its parent's name gives. fStarFrameAni must run first to set the target and
 * list. fReplace swaps to vPlayingMapList without resetting the frame index. fQuench stops
 * playback, clears the controller's move flag and shows a quench texture.
 */
using UnityEngine;  
using System.Collections.Generic;

public class FrameAniControl : MonoBehaviour {
    public static FrameAniControl instance;

    private GameObject target;
    public List<Texture> vMapList;
    public List<Texture> vPlayingMapList;
    public List<Texture> vTirOct;
    public Texture vMapQuench;
    public Texture vTirOctQuench;
    private float time;
    private int currentIndex;
    private List<Texture> vPlayTexture;
    private MapShape shape;
    private float fps = 12;
    private bool isPlaying;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            // Only the component is destroyed, so a duplicate's GameObject stays alive.
            Destroy(this);
        }
    }

    void Update() {
        if (isPlaying) {
             FrameAnimation();
        }
    }

    private void FrameAnimation() {
        // Frames 0 to 5 play once, and later frames loop back to index 6. For example, with ten
        // textures in vMapList the order is 0 to 8, then 6, 7, 8 again, because reaching index 9
        // resets the index to 6.
        if (currentIndex < 6) {
            time += Time.deltaTime;
            target.GetComponent<MeshRenderer>().material.mainTexture = vPlayTexture[currentIndex];
            if (time >= 1.0f / fps) {
                currentIndex++;
                time = 0f;
            }
        } else {
            time += Time.deltaTime;
            target.GetComponent<MeshRenderer>().material.mainTexture = vPlayTexture[currentIndex];
            if (time >= 1.0f / fps) {
                currentIndex++;
                time = 0f;
                // The wrap uses vMapList.Count whichever list is playing, so the other lists need
                // at least vMapList.Count - 1 entries.
                if (currentIndex == vMapList.Count-1) {
                    currentIndex = 6;
                }
            }
        }
    }

    public void fStarFrameAni(GameObject target) {
        shape = MADTool.Instance.ChangeStringToMapShape(target.transform.parent.name);
        if (shape != MapShape.Octagon && shape!=MapShape.Triangle) {
            vPlayTexture = vMapList;
        } else {
            vPlayTexture = vTirOct;
        }
        this.target = target;
        currentIndex = 0;
        isPlay = true;
    }

    public void fReplace() {
        if (vPlayTexture != vPlayingMapList) {
            vPlayTexture = vPlayingMapList;
        }
    }

    public void fQuench() {
        JalrinoGameController.instance.isMove = false;
        isPlaying = false;
        JalrinoGameController.instance.fDestoryFire();
        if (shape != MapShape.Octagon && shape !=MapShape.Triangle) {
            target.GetComponent<MeshRenderer>().material.mainTexture = vMapQuench;
        } else {
            target.GetComponent<MeshRenderer>().material.mainTexture = vTirOctQuench;
        }
    }

    public bool isPlay {
        get { return isPlaying; }
        set { isPlaying = value; }
    }
}
