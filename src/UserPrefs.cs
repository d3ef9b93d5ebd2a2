using UnityEngine;

/// <summary>
/// The player's settings and progress, kept in PlayerPrefs.
/// </summary>
public static class UserPrefs
{
	/// <summary>
	/// On-screen buttons instead of tilt; tilt by default.
	/// </summary>
	public static bool Buttons
	{
		get {
			return PlayerPrefs.GetInt(Const.Control) == 1;
		}
		set {
			PlayerPrefs.SetInt(Const.Control, value ? 1 : 0);
		}
	}
	
	public static bool Effects
	{
		get {
			return PlayerPrefs.GetInt(Const.Effects, 1) == 1;
		}
	}
	
	public static bool Music
	{
		get {
			return PlayerPrefs.GetInt(Const.Music, 1) == 1;
		}
	}
	
	/// <summary>
	/// The highest level passed, as LevelInfo.Pass records it; -1 while none is.
	/// </summary>
	public static int PassedLevel
	{
		get {
			return PlayerPrefs.GetInt("PassedLevel", -1);
		}
	}
}
