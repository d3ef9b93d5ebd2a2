/*
 * Each frame sets this object's audio source to full volume or silence from the cached effects
 * setting.
 */
using UnityEngine;

public class EffectsMute : MonoBehaviour 
{
	AudioSource source;
	
	public void Start()
	{
		source = audio;
	}
	
	public void Update()
	{
		if(source) {
			if (Effects.GetEnabled()) source.volume = 1;
			else source.volume = 0;
		}
	}
}
