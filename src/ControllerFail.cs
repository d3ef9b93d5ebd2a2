/*
 * Runs after a fall. It plays a random crowd clip at the bike and the fail music, and eases the
 * camera toward the rider target. It offers restart from the checkpoint, starting over, or exit,
 * and removes the restart button when no checkpoint is saved.
 */
using UnityEngine;
using System.Collections;

public class ControllerFail : MonoBehaviour 
{
	public 	AudioClip music;
	public	AudioClip[] crowd;
	
	public UIButton restartButton;
	
	public Bike bike;
	public Transform target;
	
	private void Start()
	{
		Time.timeScale = 1;
		useGUILayout = false;
		
		Effects.PlayClipAtPoint(crowd[Random.Range(0, crowd.Length)], bike.transform.position);
		Music.PlayMusic(music);
		
		StartCoroutine(updateCamera(target));
		
		if (Controller.checkpointInfo == null)
			Destroy(restartButton.gameObject);
	}
	
	public void Restart()
	{
		App.ReloadLevel();
	}
	
	/// <summary>
	/// Clearing the checkpoint makes the reloaded level start from the beginning, whereas Restart
	/// keeps it and resumes there.
	/// </summary>
	public void StartOver()
	{
		Controller.checkpointInfo = null;
		App.ReloadLevel();
	}
	
	public void Exit()
	{
		Controller.checkpointInfo = null;
		App.LoadMainMenu();
	}
	
	#region Camera
	
	/// <summary>
	/// Each physics step moves the camera three fixed steps' worth of the way toward the target
	/// plus (5,3,0), and turns it toward the target yawed 25 degrees. The loop ends when either
	/// transform is gone.
	/// </summary>
	IEnumerator updateCamera(Transform target) {
	   	Vector3 offset = new Vector3(5, 3, 0);
	    Camera mainCamera = Camera.main;
	    Transform cameraTransform = mainCamera.transform;
	    
	    Quaternion rot = Quaternion.AngleAxis(25, Vector3.up);
	    
		while(cameraTransform && target) {
			Vector3 newPos = target.position + offset;
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, newPos, Time.fixedDeltaTime*3);
			
			Quaternion newRot = Quaternion.LookRotation(target.position-cameraTransform.position) * rot;
			
			cameraTransform.rotation = Quaternion.Lerp(cameraTransform.rotation, newRot, Time.fixedDeltaTime);
			
			yield return new WaitForFixedUpdate();
		}
	}
	
	#endregion
}
