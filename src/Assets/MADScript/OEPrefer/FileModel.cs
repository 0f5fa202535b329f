/*
 * Reads and writes text files in Assets/Documents under the process's current directory, or loads
 * them as TextAssets from Resources/Documents. A single lazily created instance holds the folder
 * names and captures the current directory once, when it is built. CheckPath, ReadPath and
 * SavePath each join that directory, Assets, Documents and a file name. ReadTxt and SaveTxt do the
 * stream work and log a missing file instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class FileModel
{
    private static FileModel instance;

    public static FileModel Instance
    {
        get 
        {
            // Created on first access; every caller then shares this one instance.
            if(instance == null)
            {
                instance = new FileModel();
            }
            return instance;
        }
    }

    string baseFolderName = "Assets";        //主目录名
    string levelFolderName = "Documents";   //副目录名
    /// <summary>
    /// Read when the instance is built, so later changes to the current directory don't move the
    /// paths.
    /// </summary>
    string defaultPath = Directory.GetCurrentDirectory(); //默认地址

    /// <summary>
    /// 检测目录路径
    /// </summary>
    public string CheckPath(string name)
    {
        // Only builds the path; nothing checks that it exists.
        string basePath = Path.Combine(defaultPath, baseFolderName);
        basePath = Path.Combine(basePath, levelFolderName);
        basePath = Path.Combine(basePath, name);//设置完毕
        return basePath;
    }

    /// <summary>
    /// 检测路径内的文件
    /// </summary>
    public List<string> CheckFilesInPath()
    {
        string basePath = Path.Combine(defaultPath, baseFolderName);
        basePath = Path.Combine(basePath, levelFolderName);//设置完毕
        if (Directory.Exists(basePath))
        {
            DirectoryInfo folder = new DirectoryInfo(basePath);
            List<string> dirArr = new List<string>();
            foreach (FileInfo file in folder.GetFiles("*.txt"))
            {
                // Collects names with their extension, not full paths.
                dirArr.Add(file.Name);
            }
            return dirArr;
        }
        // Returns null, not an empty list, when the folder is missing.
        return null;
    }

    /// <summary>
    /// 读取该目录下的文件
    /// </summary>
    public string ReadPath(string name)
    {
        string basePath = Path.Combine(defaultPath, baseFolderName);
        basePath = Path.Combine(basePath, levelFolderName);
        basePath = Path.Combine(basePath, name);//设置完毕
        return ReadTxt(basePath);
    }

    /// <summary>
    /// 读取该主目录下的文件 制备版本
    /// </summary>
    public string LoadTxtResources(string name)
    {
        // Resources paths take no extension, so "level1.txt" becomes "Documents/level1". A missing
        // asset leaves text null, and the return line then throws.
        if (name.EndsWith(".txt"))
            name = name.Substring(0, name.Length - 4);
        string path = levelFolderName + "/" + name;
        TextAsset text = Resources.Load(path) as TextAsset;
        return text.text;
    }

    /// <summary>
	/// 读取文本
	/// </summary>
    public string ReadTxt(string path)
    {
        try
        {
            // Only FileNotFoundException is caught. A missing folder raises
            // DirectoryNotFoundException, which propagates to the caller.
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(file);
            string value = sr.ReadToEnd();
            sr.Close();
            file.Close();
            return value;
        }
        catch (FileNotFoundException e)
        {
            Debug.LogError("ReadTxt:" + e);
        }

        // Reached only after a missing file has been logged.
        return null;
    }

    /// <summary>
    /// 保存地址
    /// </summary>
    public void SavePath(string name,string content)
    {
        string path = Path.Combine(defaultPath, baseFolderName);
        path = Path.Combine(path, levelFolderName);

        path = Path.Combine(path, name);//设置完毕
        SaveTxt(path, content);
    }

    /// <summary>
    /// 保存文本
    /// </summary>
    private void SaveTxt(string path, string content)
    {
        try
        {
            // FileMode.Create truncates an existing file or creates a new one, but the folder must
            // already exist.
            FileStream file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(file);
            sw.Write(content);
            sw.Close();
            file.Close();
        }
        catch (FileNotFoundException e)
        {
            Debug.LogError("SaveTxt:" + e);
        }
    }

}
