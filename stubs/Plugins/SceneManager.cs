// Stand-in for the Scene Manager asset (SMGameEnvironment, SMSceneManager): LoadLevel loads the scene straight away,
// without the transition prefab's fade.
using UnityEngine;

public class SMGameEnvironment
{
	static SMGameEnvironment sInstance;
	readonly SMSceneManager mSceneManager = new SMSceneManager();

	public static SMGameEnvironment Instance { get { return sInstance ?? (sInstance = new SMGameEnvironment()); } }

	public SMSceneManager SceneManager { get { return mSceneManager; } }
}

public class SMSceneManager
{
	public string TransitionPrefab;

	public void LoadLevel(string levelName) { Application.LoadLevel(levelName); }
}
