/*
 * Static level table and build constants, plus per-level progress stored in PlayerPrefs. Each
 * LevelInfo gets an id "of"+index that prefixes its Time, Passed and Points keys. Pass writes best
 * results and raises the global PassedLevel key. Load opens the level's scene, or the main menu
 * for an unnamed entry. Static helpers build the asset bundle and loader file names.
 */
using System.IO;
using UnityEngine;

public class LevelInfo
{ 
	public const bool isDemoversion = false;
	public const bool showAds = true;
	
	public const string version = "2.4";
	public const int versionNumber = 55;
	
	public const bool versionHD = true;	
	public const bool testVersion = false;
	
	const string bundleID = "com.prilelor.trialx2_gl2";
	
	public const string fullVersionLink = "market://details?id=" + bundleID;
	
	public const string targetPlatform = "android";
	
	public const string assetBundleFolder = "https://cdn.example/";

	public const string publicKey = "YOUR_LICENSE_PUBLIC_KEY";

	/// <summary>
	/// Scene names are not in index order; each entry's index equals its array position, and
	/// callers rely on that.
	/// </summary>
	public static readonly LevelInfo[] Levels = new LevelInfo[]{
		new LevelInfo(0,    "Level000"),
		new LevelInfo(1,    "Level200"),
		new LevelInfo(2,    "Level330"),
		new LevelInfo(3 ,   "Level005"),
		new LevelInfo(4 ,   "Level030"),
		new LevelInfo(5 ,   "Level020"),
		new LevelInfo(6 ,   "Level320"),
		new LevelInfo(7 ,   "Level230"),
		new LevelInfo(8 ,   "Level210"),
		new LevelInfo(9 ,   "Level120"),
		new LevelInfo(10,   "Level410"),
		new LevelInfo(11,   "Level060"),
		new LevelInfo(12,   "Level370"),
		new LevelInfo(13,   "Level280"),
		new LevelInfo(14,   "Level070"),
		new LevelInfo(15,   "Level380"),
		new LevelInfo(16,   "Level350"),
		new LevelInfo(17,   "Level270"),
		new LevelInfo(18,   "Level300"),
		new LevelInfo(19,   "Level110"),
		new LevelInfo(20,   "Level260"),
		new LevelInfo(21,   "Level160"),
		new LevelInfo(22,   "Level290"),
		new LevelInfo(23,   "Level390"),
		new LevelInfo(24,   "Level140"),
		new LevelInfo(25,   "Level310"),
		new LevelInfo(26,   "Level420"),
		new LevelInfo(27,   "Level250"),
		new LevelInfo(28,   "Level240"),
		new LevelInfo(29,   "Level360"),
		new LevelInfo(30,   "Level190"),
		new LevelInfo(31,   "Level340"),
		new LevelInfo(32,   "Level130"),
		new LevelInfo(33,   "Level150"),
		new LevelInfo(34,   "Level170"),
		new LevelInfo(35,   "Level400")
	};

	
	private readonly int index;
	private readonly string name;
	private readonly string openFeintID;
	
	public LevelInfo(int index, string name)
	{
		this.index = index;
		this.name = name;
		// Forms progress keys, for example "of3Time" for index 3.
		this.openFeintID = "of" + index;
	}
	
	public static string GetBundleID()
	{
		return bundleID;
	}
	
	public static string GetAssetBundleUrl()
	{
		// In the editor, reads the bundle from a folder beside the project instead of downloading
		// it.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return "file://" + Application.dataPath  + "/../AssetBundles/" + GetAssetBundleName();
		}
		else {
			return Path.Combine(assetBundleFolder , GetAssetBundleName());
		}
	}
	
	public static string GetProductName()
	{
		return "TrialX2";
	}
	
	public static string GetLoaderName()
	{
		string fileName = GetProductName();
		fileName += "_H";
		// The suffix depends on the link scheme; the current link matches neither prefix, so the
		// name ends in "_H.apk".
		if (fullVersionLink.ToLower().StartsWith("tstore:")) {
			fileName += "_TStore";
		}
		else if (fullVersionLink.ToLower().StartsWith("appzil:")) {
			fileName += "_Appzil";
		}
		fileName += ".apk";
		return fileName;
	}
	
	/// <summary>
	/// Yields product, "_android", versionNumber and ".unity3D", for example the product name
	/// followed by "_android_55.unity3D".
	/// </summary>
	public static string GetAssetBundleName()
	{
		string fileName = GetProductName();
		fileName += "_android";
		fileName = fileName + "_" + versionNumber;
		fileName += ".unity3D";
		return fileName;
	}
	
	public string Name
	{
		get {
			return name;
		}
	}
	
	public string OpenFeintID
	{
		get {
			return openFeintID;
		}
	}
	
	public float Time
	{
		get {
			// Unset keys read as 0, so an unplayed level reports 0 time, not passed and 0 points.
			return PlayerPrefs.GetFloat(openFeintID + "Time");
		}
	}
	
	public bool Passed
	{
		get {
			return PlayerPrefs.GetInt(openFeintID + "Passed")==1;
		}
	}

	public int Points
	{
		get
		{
			return PlayerPrefs.GetInt(openFeintID + "Points");
		}
	}
	
	public void Load()
	{
		// dump to menu
		if (string.IsNullOrEmpty(name))
		{
			// An unnamed entry sends the player to the main menu with the call-for-action flag
			// raised.
			App.showCallForAction = true;
			App.LoadMainMenu();
		}else
		{
			Application.LoadLevel(name);
		}		
	}
	
	/// <summary>
	/// Resets only this level's keys and leaves the global PassedLevel as it was.
	/// </summary>
	public void Clear()
	{
		PlayerPrefs.SetFloat(openFeintID + "Time", 0);
		PlayerPrefs.SetInt(openFeintID + "Passed", 0);
		PlayerPrefs.SetInt(openFeintID + "Points", 0);
	}
		
	public void Pass(float time, int points)
	{
		// Records only a first pass or a faster time. With 40 s stored, 38 s replaces it, but 42 s
		// is ignored even with more points.
		if (Passed == false || time < Time)
		{
			PlayerPrefs.SetFloat(openFeintID + "Time", time);
			PlayerPrefs.SetInt(openFeintID + "Passed", 1);
			// Max keeps PassedLevel from dropping when an earlier level is replayed.
			PlayerPrefs.SetInt("PassedLevel", Mathf.Max(index,PlayerPrefs.GetInt("PassedLevel")));
			PlayerPrefs.SetInt(openFeintID + "Points", points);
			PlayerPrefs.Save();
		}
	}
}
