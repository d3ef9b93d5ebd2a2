/*
 * Plays the menu music and clears Controller.checkpointInfo on start. It keeps the screen turned
 * to the device's landscape side, and passes null to Music.PlayMusic on disable.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {
	public AudioClip music;
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
		Music.PlayMusic(music);
		Controller.checkpointInfo = null;
	}
	
	protected void Update () {
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}	
	
	protected void OnDisable()
	{
		Music.PlayMusic(null);
	}
}
