/*
 * Groups a chapter button, its index, a BonusChapter value and a lock sprite.
 */
using UnityEngine;

public class ChapterType : MonoBehaviour {

    public UIButton chapterBtn;
    public int typeIndex;
    public BonusChapter type;
    public UISprite vLockSpr;
}
