/*
 * Caches the effects preference until NeedUpdate is called, and plays one-shot clips only while
 * that cached value is on.
 */
using UnityEngine;

public static class Effects
{
	static bool effectsEnabled;
	static bool needUpdate = true;
	
	public static void NeedUpdate()
	{
		needUpdate = true;
	}
	
	public static bool GetEnabled() 
	{
		if (needUpdate) {
			effectsEnabled = UserPrefs.Effects;
			needUpdate = false;
		}
		
		return effectsEnabled;
	}
	
	public static void PlayClipAtPoint(AudioClip clip, Vector3 pos) 
	{
		if (GetEnabled())
			AudioSource.PlayClipAtPoint(clip, pos);
	}
}
