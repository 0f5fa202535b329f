/// <summary>
/// Five bonus chapters in order, numbered implicitly from ChapterFirst as 0 to ChapterFour as 4.
/// </summary>
public enum BonusChapter {
	ChapterFirst, 
	ChapterOne,
	ChapterTwo,
	ChapterThree,
	ChapterFour
}
