/*
 * Shows its button only while the dashboard controller is active, polling every 2 seconds. Execute
 * opens the dashboard when the controller instance exists.
 */
using UnityEngine;
using System.Collections;

public class OpenFeintLauncher : MonoBehaviour {
	UIButton button;	
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
		button = GetComponent<UIButton>();
		StartCoroutine(checkStatus());
	}
	
	public void Execute()
	{
		if (OpenFeintController.Instance){
			OpenFeintController.Instance.Dashboard();
		}
	}
	
	IEnumerator checkStatus()
	{
		Vector3 originalPos = transform.localPosition;
		while (true)
		{
			if (OpenFeintController.IsActive)
			{
				transform.localPosition = originalPos;
				button.enabled = true;
			}
			else
			{
				// Moved far off-screen and disabled rather than deactivated, so this coroutine
				// keeps polling.
				transform.localPosition = new Vector3(1000,-1000,1000);
				button.enabled = false;
			}
			yield return new WaitForSeconds(2);
		}
	}
}
