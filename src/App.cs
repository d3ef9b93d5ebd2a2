using UnityEngine;

/// <summary>
/// Knows the level being played and moves between the levels and the main menu.
/// </summary>
public class App
{
	public static readonly App SharedApp = new App();
	
	public static int CurrentLevelIndex;
	public static bool showCallForAction;
	
	public static LevelInfo CurrentLevel
	{
		get {
			return LevelInfo.Levels[CurrentLevelIndex];
		}
	}
	
	public static void LoadLevel(int index)
	{
		CurrentLevelIndex = index;
		CurrentLevel.Load();
	}
	
	/// <summary>
	/// Loads the current level again; a saved checkpoint resumes there.
	/// </summary>
	public static void ReloadLevel()
	{
		LoadLevel(CurrentLevelIndex);
	}
	
	/// <summary>
	/// Past the last level the main menu opens.
	/// </summary>
	public static void LoadNextLevel()
	{
		if (CurrentLevelIndex + 1 < LevelInfo.Levels.Length) {
			LoadLevel(CurrentLevelIndex + 1);
		}
		else {
			LoadMainMenu();
		}
	}
	
	public static void LoadMainMenu()
	{
		Application.LoadLevel("Menu");
	}
	
	public void FinishCurrentLevel(int points, float time)
	{
		CurrentLevel.Pass(time, points);
	}
}
