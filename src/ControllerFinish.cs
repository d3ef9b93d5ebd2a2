/*
 * Runs after the finish. It plays crowd and finish music, and each frame slides the camera toward
 * a point 5 units behind the dashboard while matching its rotation. Exit, Restart and Next clear
 * the saved checkpoint so the next run starts fresh, and Escape exits.
 */
using UnityEngine;

public class ControllerFinish : MonoBehaviour 
{
	public 	AudioClip music;
	public	AudioClip[] crowd;
	
	private Camera mainCamera;
	private Transform target;
	
	public Bike bike;
	
	protected void Start()
	{
		useGUILayout = false;
		
		Time.timeScale = 1;
		
		mainCamera = Camera.main;
		Dashboard dashboard = FindObjectOfType(typeof(Dashboard)) as Dashboard;
		if (dashboard) {
			target = dashboard.transform;
		}
		
		Effects.PlayClipAtPoint(crowd[Random.Range(0, crowd.Length)], bike.transform.position);
		Music.PlayMusic(music);
	}
	
	protected void Update()
	{
		if (target) {
			Transform cameraTransform = mainCamera.transform;
			// The factor is Time.deltaTime, so at 60 fps about 1/60 of the gap closes each frame
			// and the approach slows as it nears.
			cameraTransform.position = Vector3.Slerp(cameraTransform.position, target.position - target.forward*5, Time.deltaTime);
			cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, target.rotation, Time.deltaTime);
		}
		
		if (Input.GetKey(KeyCode.Escape)) {
			Exit();
		}
	}
	
	public void Exit()
	{
		Controller.checkpointInfo = null;
		App.LoadMainMenu();
	}
	
	public void Restart()
	{
		Controller.checkpointInfo = null;
		App.ReloadLevel();
	}


	public void Next()
	{
		Controller.checkpointInfo = null;
		App.LoadNextLevel();
	}
}
