/*
 * A lazily created single instance that loads tab-separated rows from files under
 * SceneMsg.instance.logPath into SceneMsg's scene dictionaries, grouping rows into lists keyed by
 * the first column. ReadFile fills vSceneList from PlayerPrefs.log with full level records, and
 * ReadBonusFile fills vBonusSceneList from BonusLevel.log with two-value records. WriteFile
 * replaces PlayerPrefs.log with a given string. SceneMsg.instance.logPath must be set before any
 * of them runs.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class FileSave
{
    static FileSave Instance;

    public static FileSave instance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new FileSave();
            }
            return FileSave.Instance;
        }   
    }
	
	private static void WriteFile(string str)
    {
		// FileMode.Create truncates an existing file, so each call replaces the whole log rather
		// than appending to it.
		using (FileStream fs = new FileStream(SceneMsg.instance.logPath + "/PlayerPrefs.log", FileMode.Create))
		{
			using (StreamWriter sw = new StreamWriter(fs))
			{
				sw.Write(str.ToCharArray());
		
				sw.Close();
			}
		
			fs.Close();
		}
		
    }
	
    public void ReadFile()
    {
        // FileMode.Open throws if PlayerPrefs.log does not exist. Rows are added to whatever lists
        // vSceneList already holds, so reading twice adds each row twice.
        using (FileStream fs = new FileStream(SceneMsg.instance.logPath + "/PlayerPrefs.log", FileMode.Open))
        {
            using (StreamReader sr = new StreamReader(fs))
            {
                string line;

                while ((line = sr.ReadLine()) != null)
                {
                    string[] fields = line.Split('\t');

                    // Each line needs at least seven tab-separated integers, and a blank line or a
                    // missing field throws. Example: "1\t3\t2\t500\t4\t1\t0" adds LevelInfo(3, 2,
                    // 500, 4, 1, 0) to scene 1.
                    int sceneId = int.Parse(fields[0]);
                    int levelId = int.Parse(fields[1]);
                    int starNum = int.Parse(fields[2]);
                    int score = int.Parse(fields[3]);
                    int playNum = int.Parse(fields[4]);
                    int passNum = int.Parse(fields[5]);
                    int shareNum = int.Parse(fields[6]);

                    if (SceneMsg.instance.vSceneList.ContainsKey(sceneId))
                    {
                        SceneMsg.instance.vSceneList[sceneId].Add(new LevelInfo(levelId, starNum, score, playNum, passNum, shareNum));
                    }
                    else
                    {
                        SceneMsg.instance.vSceneList.Add(sceneId, new List<LevelInfo>() { new LevelInfo(levelId, starNum, score, playNum, passNum, shareNum) });
                    }

                }

                sr.Close();

                sr.Dispose();
            }
        }

    }

    public void ReadBonusFile()
    {
        using (FileStream fs = new FileStream(SceneMsg.instance.logPath + "/BonusLevel.log", FileMode.Open))
        {
            using (StreamReader sr = new StreamReader(fs))
            {
                string line;

                while ((line = sr.ReadLine()) != null)
                {
                    string[] fields = line.Split('\t');

                    // Bonus rows need three integer fields (scene id, level id and type) and use
                    // the two-argument LevelInfo constructor.
                    int sceneId = int.Parse(fields[0]);
                    int levelId = int.Parse(fields[1]);
                    int diamandType = int.Parse(fields[2]);

                    if (SceneMsg.instance.vBonusSceneList.ContainsKey(sceneId))
                    {
                        SceneMsg.instance.vBonusSceneList[sceneId].Add(new LevelInfo(levelId, diamandType));
                    }
                    else
                    {
                        SceneMsg.instance.vBonusSceneList.Add(sceneId, new List<LevelInfo>() { new LevelInfo(levelId, diamandType) });
                    }

                }

                sr.Close();

                sr.Dispose();
            }
        }

    }
}
