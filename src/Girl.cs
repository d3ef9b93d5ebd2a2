/*
 * Crossfades over 0.1 s into the start clip on Waved or the glade clip on Glade, then queues the
 * standing clip to follow.
 */
using UnityEngine;

public class Girl : MonoBehaviour 
{
	public string stayClip = "stand";
	public string startClip = "start";
	public string gladeClip = "glade";
	
	public void Start()
	{
		useGUILayout = false;
	}
	
	public void Waved()
	{
		animation.CrossFade(startClip, 0.1f);
		animation.CrossFadeQueued(stayClip);
	}
	
	public void Glade()
	{
		animation.CrossFade(gladeClip, 0.1f);
		animation.CrossFadeQueued(stayClip);
	}
}
