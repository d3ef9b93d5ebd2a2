using UnityEngine;

/// <summary>
/// Removes its object as soon as the scene starts.
/// </summary>
public class DemoContainer : MonoBehaviour {

	// Use this for initialization
	protected void Start () {
		Destroy(gameObject);
	}
}
