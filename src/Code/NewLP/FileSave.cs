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
        using (FileStream fs = new FileStream(SceneMsg.instance.logPath + "/PlayerPrefs.log", FileMode.Open))
        {
            using (StreamReader sr = new StreamReader(fs))
            {
                string reader;

                while ((reader = sr.ReadLine()) != null)
                {
                    string[] str = reader.Split('\t');

                    int scentId = int.Parse(str[0]);
                    int levelId = int.Parse(str[1]);
                    int status = int.Parse(str[2]);
                    int time = int.Parse(str[3]);
                    int worth = int.Parse(str[4]);
                    int star = int.Parse(str[5]);
                    int rank = int.Parse(str[6]);

                    if (SceneMsg.instance.vSceneList.ContainsKey(scentId))
                    {
                        SceneMsg.instance.vSceneList[scentId].Add(new LevelInfo(levelId, status, time, worth, star, rank));
                    }
                    else
                    {
                        SceneMsg.instance.vSceneList.Add(scentId, new List<LevelInfo>() { new LevelInfo(levelId, status, time, worth, star, rank) });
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
                string reader;

                while ((reader = sr.ReadLine()) != null)
                {
                    string[] str = reader.Split('\t');

                    int scentId = int.Parse(str[0]);
                    int levelId = int.Parse(str[1]);
                    int count = int.Parse(str[2]);

                    if (SceneMsg.instance.vBonusSceneList.ContainsKey(scentId))
                    {
                        SceneMsg.instance.vBonusSceneList[scentId].Add(new LevelInfo(levelId, count));
                    }
                    else
                    {
                        SceneMsg.instance.vBonusSceneList.Add(scentId, new List<LevelInfo>() { new LevelInfo(levelId, count) });
                    }

                }

                sr.Close();

                sr.Dispose();
            }
        }

    }
}
