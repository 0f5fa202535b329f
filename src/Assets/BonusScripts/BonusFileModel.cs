/*
 * A lazily created singleton for text data. It reads and writes .txt files under the working
 * directory's Assets/Documents folder and loads text assets from the Resources "Documents" folder.
 * SavePath and ReadPath build the full path and hand it to SaveTxt and ReadTxt. LoadTxtResources
 * and LoadTxtLines use Resources.Load instead of the file system.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class BonusFileModel
{
    private static BonusFileModel instance;
    private string baseFolderName = "Assets";
    private string levelFolderName = "Documents";
    /// <summary>
    /// Taken once when the singleton is created, so later changes to the working directory do not
    /// affect the paths.
    /// </summary>
    private string defaultPath = Directory.GetCurrentDirectory();

    public static BonusFileModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BonusFileModel();
            }
            return instance;
        }
    }

    /// <summary>
    /// Only joins the path; it does not check that the file exists.
    /// </summary>
    public string CheckPath(string name)
    {
        return Path.Combine(Path.Combine(Path.Combine(defaultPath, baseFolderName), levelFolderName), name);
    }

    /// <summary>
    /// Returns null rather than an empty list when the folder is missing, and returns bare file
    /// names with their extension.
    /// </summary>
    public List<string> CheckFilesInPath()
    {
        string file_path = Path.Combine(Path.Combine(defaultPath, baseFolderName), levelFolderName);
        if (Directory.Exists(file_path))
        {
            DirectoryInfo root = new DirectoryInfo(file_path);
            List<string> tmpFilesArr = new List<string>();
            foreach (FileInfo file in root.GetFiles("*.txt"))
            {
                tmpFilesArr.Add(file.Name);
            }
            return tmpFilesArr;
        }
        return null;
    }

    public string ReadPath(string name)
    {
        string file_path = Path.Combine(Path.Combine(Path.Combine(defaultPath, baseFolderName), levelFolderName), name);
        return ReadTxt(file_path);
    }

    public string LoadTxtResources(string name)
    {
        // Resources.Load takes paths without an extension, so "Scene1Level1Round1.txt" becomes
        // "Documents/Scene1Level1Round1".
        if (name.EndsWith(".txt"))
        {
            name = name.Substring(0, name.Length - 4);
        }
        string file_path = levelFolderName + "/" + name;
        TextAsset ta = Resources.Load(file_path) as TextAsset;
        return ta.text;
    }

    public string ReadTxt(string path)
    {
        FileStream fileStream = null;
        try
        {
            fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileStream);
            string fileContent = reader.ReadToEnd();
            reader.Close();
            fileStream.Close();
            return fileContent;
        }
        catch (FileNotFoundException e)
        {
            Debug.LogError("ReadTxt:" + e);
        }
        return null;
    }

    public void SavePath(string name, string content)
    {
        string file_path = Path.Combine(Path.Combine(Path.Combine(defaultPath, baseFolderName), levelFolderName), name);
        SaveTxt(file_path, content);
    }

    void SaveTxt(string path, string content)
    {
        FileStream fileStream = null;
        try
        {
            // FileMode.Create overwrites any existing file; only a missing directory is caught and
            // logged.
            fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            StreamWriter writer = new StreamWriter(fileStream);
            writer.Write(content);
            writer.Close();
            fileStream.Close();
        }
        catch (DirectoryNotFoundException e)
        {
            Debug.LogError("SaveTxt:" + e);
        }
    }

    /// <summary>
    /// path is a Resources path without extension, and each returned entry is one line without its
    /// terminator.
    /// </summary>
    public List<string> LoadTxtLines(string path)
    {
        TextAsset ta = Resources.Load(path) as TextAsset;
        StringReader reader = new StringReader(ta.text);
        string data;
        List<string> content = new List<string>();
        while ((data = reader.ReadLine()) != null)
        {
            content.Add(data);
        }
        reader.Close();
        return content;
    }
}
