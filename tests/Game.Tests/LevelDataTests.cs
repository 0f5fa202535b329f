// The shipped level data: every level the level choices offer has its norm row (SceneMsg.fGetNorm) and its maps,
// and each map loads and builds through the game's own loaders (MapControl / BonusLoadControl.ShowMapFun).
using UnityEngine;
using Xunit;

/// <summary>
/// The test reads every level a level choice can offer: each classic level's norm row and three
/// round maps, then each bonus chapter's maps, built by the same loaders the game scenes call.
/// </summary>
public class LevelDataTests
{
	[Fact]
	public void Each_shipped_map_and_norm_row_loads_and_builds_through_the_games_loaders()
	{
		// The test starts from an empty save with guide step 5, the step EnterLevel uses by
		// default for play without tutorials.
		World.Boot(World.NewDir());
		SceneMsg sm = SceneMsg.instance;
		PlayerPrefs.SetInt("GameTip", 1);
		PlayerPrefs.SetInt("GuideIndex", sm.vGuideIndex = 5);
		sm.vLevelID = 1;
		Engine.LoadScene("MainScene");
		JalrinoGameController jgc = JalrinoGameController.instance;
		// MainScene is loaded and run once so that MapControl and MADTool exist, then fUnLoad
		// drops its level so the loop can build maps by itself.
		Assert.True(World.Until(() => jgc.isPlaying));
		Engine.Run(1);
		jgc.fUnLoad();
		// There are 4 scenes × 9 levels × 3 rounds, so 108 maps. Scene numbers in the file name
		// are one higher than the enum, so s = 0, l = 1, r = 1 reads "Scene1Level1Round1".
		for (int s = 0; s < 4; s++)
			for (int l = 1; l <= 9; l++)
			{
				sm.vScene = (Scene)s;
				sm.vLevelID = l;
				NormEntity norm = sm.fGetNorm();
				Assert.True(norm.average > 0 && norm.poor > 0 && norm.limiTime > 0);
				for (int r = 1; r <= 3; r++)
				{
					// Clearing before each map keeps the previous map's tiles from satisfying the
					// checks below.
					MapControl.instance.fClear();
					MapControl.instance.ShowMapFun("Scene" + (s + 1) + "Level" + l + "Round" + r);
					Assert.NotEmpty(MADTool.Instance.PLAYER_AREA_MEMBER);
					Assert.NotNull(MADTool.Instance.ENEMY_APPEAR_POS);
					Assert.True(MADTool.Instance.DIFFICULTY > 0);
				}
			}

		Engine.LoadScene("BonusChapter");
		Assert.True(World.Until(() => World.Tap("ChapterBtn0"), 50));
		Assert.True(World.Until(() => World.Tap("LevelBtn1"), 50));
		Assert.True(World.Until(() => Application.loadedLevelName == "BonusScene" && BonusMADTool.Instance.AllBasicModule.Count > 0));
		for (int c = 0; c <= 4; c++)
			for (int n = 1; n <= (c == 0 ? 4 : 20); n++)
			{
				BonusLoadControl.instance.fClear();
				BonusLoadControl.instance.ShowMapFun("Chapter" + c + "Level" + n);
				BonusMADTool t = BonusMADTool.Instance;
				Assert.True(t.ENEMY_INDEX_ARR.Count + t.SMALL_BOSS_INDEX_ARR.Count + t.BAG_BOSS_INDEX_ARR.Count > 0);
				Assert.Equal(t.GET_PeperType.Count, t.GET_PeperTypeIndex.Count);
				// Every solution index must point at a module the map actually built.
				Assert.All(t.GET_PeperTypeIndex, i => Assert.InRange(i, 0, t.AllBasicModule.Count - 1));
				foreach (int p in t.GET_PeperType)			// the solution's peppers are among those the map gives
					Assert.Contains(BonusPlayerControl.instance.m_peperUiList, u => u.m_oldIndex == p - 1);
			}
		Assert.Empty(Engine.Errors);
	}
}
