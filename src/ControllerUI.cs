/*
 * Holds the colliders of one touch layout; the level controller compares touch raycast hits
 * against them to choose inputs.
 */
using UnityEngine;

public class ControllerUI : MonoBehaviour 
{
	public Collider throttleButton;
	public Collider dragButton;
	public Collider jumpButton;
	
	public Collider tiltLeftButton;
	public Collider tiltRightButton;
	
	public Collider pauseButton;
	
	protected void Start()
	{
		useGUILayout = false;
	}
}
