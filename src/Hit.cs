/*
 * Plays a random hit clip at the first contact point when a collision's summed impact force
 * exceeds 4 (squared magnitude 16) and the other collider is not in the ignore list.
 */
using UnityEngine;

public class Hit : MonoBehaviour 
{
	public AudioClip[] hit;
	
	public Collider[] ignores;
	
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void OnCollisionEnter(Collision coll)
	{
		if (coll.impactForceSum.sqrMagnitude > 16) {
			if ((ignores == null || System.Array.IndexOf(ignores, coll.collider) == -1)) {
				Effects.PlayClipAtPoint(hit[Random.Range(0, hit.Length)], coll.contacts[0].point);	
			}
		}
	}
}
