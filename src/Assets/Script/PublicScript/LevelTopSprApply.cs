/*
 * Makes each line sprite reach its end sprite. It moves each end sprite under its line's parent,
 * so both sit in one local space, and sets the UISprite width from their x gap.
 */
using UnityEngine;

public class LevelTopSprApply : MonoBehaviour
{

    public Camera uiCma;//UI camera

    public Transform vLeftSpr;
    public Transform vRightSpr;
    public Transform vLeftLine;
    public Transform vRightLine;
    void Start()
    {
        vLeftSpr.parent = vLeftLine.parent;
        vRightSpr.parent = vRightLine.parent;
        // For example, a line at x 100 and a sprite at x 20 gives a width of 81. The right side
        // adds 2 instead of 1.
        int leftWidth = (int)(vLeftLine.localPosition.x - vLeftSpr.localPosition.x)+1;
        int rightWidth = (int)(vRightSpr.localPosition.x - vRightLine.localPosition.x)+2;
        vLeftLine.GetComponent<UISprite>().width = leftWidth;
        vRightLine.GetComponent<UISprite>().width = rightWidth;
    }

}
