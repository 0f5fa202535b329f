/*
 * Fits the orthographic UI camera to the screen aspect once, at Start.
 */
using UnityEngine;

public class UiCameraSiziReset : MonoBehaviour
{
    public Camera vCamera;

    void Start()
    {
        // 1920×1080 gives a size of 1, and 1024×768 gives 1.25.
        float wScale = 1 + (1 - (float)Screen.width / (float)Screen.height / 1.7777778f);
        vCamera.orthographicSize = wScale;
    }
}
