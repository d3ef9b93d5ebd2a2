/*
 * Only turns off GUI layout; its Update does nothing.
 */
using UnityEngine;

public class KeepRotation : MonoBehaviour 
{
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void Update()
	{
	}
}
