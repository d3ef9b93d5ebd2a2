/*
 * Destroys its own object on start. Execute opens LevelInfo.fullVersionLink.
 */
using UnityEngine;

public class FullGameButton : MonoBehaviour {

	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
		Destroy(gameObject);
	}

	protected void Execute () {
		Application.OpenURL(LevelInfo.fullVersionLink);
	}
}
