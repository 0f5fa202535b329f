/*
 * Component holding a single BonusChapter value for its object.
 */
using UnityEngine;

public class ChapterItem : MonoBehaviour {

    public BonusChapter vChapter;
}
