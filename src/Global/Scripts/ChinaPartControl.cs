/*
 * Pins up to four objects to the screen corners each frame, skipping any target left unassigned.
 * Each helper projects the world origin and its max point through the main camera and takes the
 * screen offset between them. It then places the target at that offset from its corner, keeping
 * the target's own screen depth, and finally forces its local y to -0.2.
 */
using UnityEngine;

public class ChinaPartControl : MonoBehaviour {
    public Transform leftTopTarget;
    public Vector3 leftTopMaxPoint;
    public Transform RightTopTarget;
    public Vector3 RightTopMaxPoint;
    public Transform leftBottomTarget;
    public Vector3 leftBottomMaxPoint;
    public Transform rightBottomTarget;
    public Vector3 rightBottomMaxPoint;

    void Update() {
        if (leftTopTarget != null) {
            fLeftTop(leftTopTarget, leftTopMaxPoint);
        }
        if (RightTopTarget != null) {
            fRightTop(RightTopTarget, RightTopMaxPoint);
        }
        if (leftBottomTarget != null) {
            fLeftBottom(leftBottomTarget, leftBottomMaxPoint);
        }
        if (rightBottomTarget != null) {
            fRightBottom(rightBottomTarget, rightBottomMaxPoint);
        }
    }

    private void fLeftTop(Transform target, Vector3 point) {
        // The offset only depends on how far the max point lies from the origin on screen, not on
        // either one's distance from a screen edge; e.g. origin at (400, 300) and point at (500,
        // 350) give x = 100 and y = 50.
        Vector3 vctZero = Camera.main.WorldToScreenPoint(Vector3.zero);
        Vector3 vctTemp = Camera.main.WorldToScreenPoint(point);
        float x = vctTemp.x - vctZero.x;
        float y = vctTemp.y - vctZero.y;

        Vector3 vct = Camera.main.WorldToScreenPoint(target.position);
        // Starting from the target's own projection keeps its z, the camera distance
        // ScreenToWorldPoint needs; with the example above x becomes -100 and y becomes
        // Screen.height - 50.
        vct.x = -x;
        vct.y = Screen.height - y;
        target.position = Camera.main.ScreenToWorldPoint(vct);
        // Runs after the world position is set, so local y stays at -0.2 in the parent's space
        // whatever the projection gave.
        target.localPosition = new Vector3(target.localPosition.x, -0.2f, target.localPosition.z);
    }

    private void fLeftBottom(Transform target, Vector3 point) {
        Vector3 vctZero = Camera.main.WorldToScreenPoint(Vector3.zero);
        Vector3 vctTemp = Camera.main.WorldToScreenPoint(point);
        float x = vctTemp.x - vctZero.x;
        float y = vctTemp.y - vctZero.y;

        Vector3 vct = Camera.main.WorldToScreenPoint(target.position);
        vct.x = -x;
        vct.y = -y;
        target.position = Camera.main.ScreenToWorldPoint(vct);
        target.localPosition = new Vector3(target.localPosition.x, -0.2f, target.localPosition.z);
    }

    private void fRightTop(Transform target, Vector3 point) {
        Vector3 vctZero = Camera.main.WorldToScreenPoint(Vector3.zero);
        Vector3 vctTemp = Camera.main.WorldToScreenPoint(point);
        float x = vctTemp.x - vctZero.x;
        float y = vctTemp.y - vctZero.y;

        Vector3 vct = Camera.main.WorldToScreenPoint(target.position);
        // On a 1920x1080 screen with the same offset, the target lands at screen point (1820,
        // 1030).
        vct.x = Screen.width - x;
        vct.y = Screen.height - y;
        target.position = Camera.main.ScreenToWorldPoint(vct);
        target.localPosition = new Vector3(target.localPosition.x, -0.2f, target.localPosition.z);
    }

    private void fRightBottom(Transform target, Vector3 point) {
        Vector3 vctZero = Camera.main.WorldToScreenPoint(Vector3.zero);
        Vector3 vctTemp = Camera.main.WorldToScreenPoint(point);
        float x = vctTemp.x - vctZero.x;
        float y = vctTemp.y - vctZero.y;

        Vector3 vct = Camera.main.WorldToScreenPoint(target.position);
        vct.x = Screen.width - x;
        vct.y = -y;
        target.position = Camera.main.ScreenToWorldPoint(vct);
        target.localPosition = new Vector3(target.localPosition.x, -0.2f, target.localPosition.z);
    }
}
