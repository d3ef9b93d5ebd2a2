using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimatedRider : MonoBehaviour {
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
		StartCoroutine(animate());
	}
	
	/// <summary>
	/// Picks a clip that is not playing, while there is one.
	/// </summary>
	IEnumerator animate()
	{
		List<AnimationState> states = new List<AnimationState>();
		
		foreach (AnimationState state in animation) {
			states.Add(state);
		}
		
		while (true) {
			AnimationState next = null;
			do {
				next = states[Random.Range(0,states.Count)];
			} while (next.enabled && states.Exists(s => !s.enabled));
			animation.CrossFade(next.name,1.5f);
			// Starts the next fade before the clip ends: a 2 s clip switches after 1.7 s.
			yield return new WaitForSeconds(next.length*0.85f);
		}
		
	}
}
