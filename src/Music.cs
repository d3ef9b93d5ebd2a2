using UnityEngine;

/// <summary>
/// One music source, kept across scene loads.
/// </summary>
public static class Music
{
	static AudioSource source;
	
	/// <summary>
	/// Plays the clip looping while music is on; a clip already playing goes on, and null stops.
	/// </summary>
	public static void PlayMusic(AudioClip clip)
	{
		if (!source) {
			GameObject go = new GameObject("Music");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
			source.loop = true;
			source.playOnAwake = false;
		}
		if (clip == null || !UserPrefs.Music) {
			source.Stop();
		}
		else if (source.clip != clip || !source.isPlaying) {
			source.clip = clip;
			source.Play();
		}
	}
}
