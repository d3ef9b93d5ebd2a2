/*
 * Runs one level's ride. It clones the chosen touch layout and turns keys, device tilt, joystick
 * and touches into bike and rider inputs each frame. It also counts ride time and drives a follow
 * camera. A static instance pointer lets other scripts reach the live controller. A static
 * checkpoint record lets a reloaded scene resume where the bike last saved. On a fall or finish it
 * destroys itself and spawns the fail or finish controller, handing over the bike; pause,
 * continue, restart and exit come from Escape, touches on UI colliders, or keyboard selection
 * while paused.
 */
using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour 
{
	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is null whenever no controller is enabled;
	/// the dashboard's update loops end on that null.
	/// </summary>
	public static Controller sharedController;
	
	public  Bike bike;
	public  Rider rider;
	
	public  PointStart pointStart;
	public  PointFinish pointFinish;
	/// <summary>
	/// Straight-line distance between the start and finish points, fixed in Start; Points subtracts
	/// elapsed seconds from it.
	/// </summary>
	private float distance;
	/// <summary>
	/// Ride time in seconds: grows in Update only while started, is cut by Flip, and is restored
	/// from a checkpoint.
	/// </summary>
	public  float distanceTime;
	
	public  TextMesh timeText;
	public Camera uiCamera;
	
	public ControllerFail 	failController;
	public ControllerFinish finishController;
	
	/// <summary>
	/// The clone of either the accelerator or the buttons prefab, chosen by UserPrefs.Buttons;
	/// Update compares touch hits against its colliders.
	/// </summary>
	private ControllerUI ui;
	public  ControllerUI acceleratorUI;
	public  ControllerUI buttonsUI;
	
	public GameObject continueButton;
	public Collider continueCollider;
	public Collider restartCollider;
	public Collider exitCollider;
	
	/// <summary>
	/// Gates both the clock and Flip; set by StartDistance or a checkpoint restore, and cleared on
	/// finish or fall.
	/// </summary>
	private bool started;
	public AudioSource tapSource;
	public AudioClip selectClip;
	
	/// <summary>
	/// Written every two seconds by the orientation coroutine; while true the touch UI is kept
	/// hidden.
	/// </summary>
	private bool phoneSlided = false;
	private bool paused;
	
	/// <summary>
	/// Pause-menu entry highlighted for keyboard selection; only selectCollider sets it, and only
	/// on the two device models it checks.
	/// </summary>
	private Collider currentCollider;

	/// <summary>
	/// Snapshot of the bike body's pose and velocities, the level index, the clock and the
	/// checkpoint's object name, enough to resume the same level after a reload.
	/// </summary>
	public 	class CheckpointInfo {
		public int 					level;
		public Vector3 			position;
		public Quaternion 	rotation;
		
		public Vector3			velocity;
		public Vector3			angularVelocity;
		
		public float				time;
		
		public string				checkpointName;
	}
	
	/// <summary>
	/// Static so it survives scene reloads; null means no checkpoint, and the fail and finish
	/// controllers clear it when the player starts over.
	/// </summary>
	public static CheckpointInfo checkpointInfo = null;
	
	#region Life-Circle
	
	protected void Start()
	{
		useGUILayout = false;
		
		// anyway resume speed after paused at editor
		Time.timeScale = 1;
		
		// Stays hidden until Pause shows it.
		continueButton.SetActiveRecursively(false);

		// Only one of the two layouts is cloned; it is parented to this object at local origin so
		// it moves with the controller.
		if (UserPrefs.Buttons) {
			ui = Instantiate(buttonsUI) as ControllerUI;
		}
		else {
			ui = Instantiate(acceleratorUI) as ControllerUI;
		}
		
		ui.transform.parent = transform;
		ui.transform.localPosition = Vector3.zero;
		ui.transform.localRotation = Quaternion.identity;
		
		bike  = FindObjectOfType(typeof(Bike)) as Bike;
		rider = FindObjectOfType(typeof(Rider)) as Rider;
		
		distanceTime = 0;
		
		// resume time scale
		Time.timeScale = 1;
		
		Music.PlayMusic(null);
		
		// find start and finish
		pointStart  = FindObjectOfType(typeof(PointStart)) as PointStart;
		pointFinish = FindObjectOfType(typeof(PointFinish)) as PointFinish;
		
		// This is a straight line, not the path length. For example, start (0,0,0) and finish
		// (300,40,0) give about 302.7.
		distance = (pointStart.transform.position - pointFinish.transform.position).magnitude;
		
		// Each coroutine runs up to its first yield here, so the checkpoint restore places the
		// bike and clock before installCamera snaps the camera onto the bike.
		StartCoroutine(checkpointRestore());
		StartCoroutine(updateText());
		StartCoroutine(updateCamera());
		StartCoroutine(checkForPhoneSlidedStatus());
		StartCoroutine(hideElements());
		
		tapSource.playOnAwake = false;
		
		System.GC.Collect();
	}
	
	/// <summary>
	/// Refreshes the label five times a second rather than every frame, and stops once the label is
	/// destroyed; for example, 12.345 shows as "12.3 s".
	/// </summary>
	private IEnumerator updateText() {
		while(timeText) {
			timeText.text = string.Format("{0:0.0} s", distanceTime);
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	protected void OnEnable()
	{
		sharedController = this;
	}
	
	protected void OnDisable()
	{
		sharedController = null;
	}
	
	/// <summary>
	/// Inputs are rebuilt from nothing each frame. Pause keys and menu touches return early, before
	/// any bike input is written; otherwise drag, throttle, jump and tilt are applied at the end.
	/// </summary>
	protected void Update() 
	{
		if (started) distanceTime += Time.deltaTime;
		
		bool drag 		= false;
		bool throttle 	= false;
		bool jump 		= false;
		float tilt = 0;
		
		if (Input.GetKey(KeyCode.Space)) jump = true;
		
		if (!UserPrefs.Buttons) {
			Vector3 acc = Vector3.zero;
			if (Input.isGyroAvailable) {
				acc = Input.gyro.gravity;
			}
			else {
				acc = Input.acceleration;
			}
			
			// Tilt is five times the negated y of gravity, clamped to [-1, 1]; a y of -0.2 gives
			// full tilt of 1, and a y of 0.04 gives -0.2.
			tilt = Mathf.Min(1, Mathf.Max(-1, -acc.y*5));
		}
		else  {
			if (Input.GetKey(KeyCode.LeftArrow)) tilt = -1;
			else if (Input.GetKey(KeyCode.RightArrow)) tilt = 1;
		}
		
		if (Input.GetKey(KeyCode.UpArrow))  jump = true;
		if (Input.GetKey(KeyCode.Space))    throttle = true;

		if (Input.GetKey("joystick button 0")) drag = true; 
		if (Input.GetKey("joystick button 3")) throttle = true;
		
		// While paused, arrow keys move the menu highlight and Return or joystick button 0
		// activates the highlighted entry.
		if (paused) {
			if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow)) {
				selectNext(true);
			}
			else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow)) {
				selectNext(false);
			}
			else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("joystick button 0")) {
				pressSelected();
			}
		}
		
		// Escape or Pause toggles the menu; returning here skips touch handling and leaves the
		// bike inputs from the previous frame in place.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause)) {
			if (paused) {
				tapSource.Play();
				Continue();
			}
			else {
				tapSource.Play();
				Pause();
			}
			return;
		}
		
		foreach(Touch t in Input.touches)
		{
			Ray ray = uiCamera.ScreenPointToRay(t.position);
			// Pulls the ray origin back 5 units along its direction so colliders at or just before
			// the UI camera's near plane still fall inside the 20-unit cast.
			ray.origin -= ray.direction.normalized*5;
			
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 20)) {
				// Only the nearest collider per touch counts, but several touches combine; for
				// example, one finger on throttle and one on tilt-left give both.
				if (hit.collider == ui.throttleButton) throttle = true;
				else if (hit.collider == ui.dragButton) drag = true;
				else if (hit.collider == ui.jumpButton) jump = true;
				else if (hit.collider == ui.tiltLeftButton) tilt = -1;
				else if (hit.collider == ui.tiltRightButton) tilt = 1;
				else if (hit.collider == ui.pauseButton) {
					tapSource.Play();
					Pause();
					return;
				}
				else if (hit.collider == continueCollider) {
					tapSource.Play();
					Continue();
					return;
				}
				else if (hit.collider == restartCollider) {
					tapSource.Play();
					Restart();
					return;
				}
				else if (hit.collider == exitCollider) {
					tapSource.Play();
					Exit();
					return;
				}
			}
		}
		
		// Reset each frame so that releasing a control stops it; drag with throttle gives throttle
		// 2, and throttle alone gives 1.
		bike.drag 		= false;
		bike.throttle 	= 0;
		
		if (jump) 		rider.Jump();
		
		
		if (drag) {
			bike.drag 		= true;
			if (throttle) bike.throttle 	= 2;
		}
		else if (throttle) {
			bike.throttle 	= 1;
		}
		
		rider.tilt 	= tilt;

		// Forces a garbage collection every 30th frame.
		if ((Time.frameCount % 30) == 0)
		{
			System.GC.Collect();
		}
	}
	
	#endregion
	
	#region Actions
	
	/// <summary>
	/// Starts the clock; Update adds Time.deltaTime from then on.
	/// </summary>
	public void StartDistance()
	{
		print("Start distance");
		started = true;
	}
	
	
	/// <summary>
	/// Destroys the rider component and this controller, which goes at the end of the frame. It
	/// spawns the finish controller with the bike and reports the points and time to the app.
	/// </summary>
	public void FinishDistance()
	{	
		Destroy(rider);
		
		bike.throttle = 0;
		started = false;
		
		Destroy(gameObject);
		ControllerFinish controller = Instantiate(finishController) as ControllerFinish;
		
		controller.bike = bike;
		
		App.SharedApp.FinishCurrentLevel(Points, distanceTime);
	}
	
	/// <summary>
	/// Whole points are the distance minus the seconds, floored and never below zero; for example,
	/// distance 302.7 and 40.5 s give 262. A time of 10 s or less scores 0.
	/// </summary>
	public int Points
	{
		get
		{
			if(distanceTime > 10) return Mathf.Max(0, Mathf.FloorToInt(distance - distanceTime));
			else return 0;
		}
	}
	
	/// <summary>
	/// Each loop takes 2 seconds off the clock, so 3 loops remove 6 s. Calls before the start or
	/// after a finish or fall do nothing, and the clock can drop below zero.
	/// </summary>
	public void Flip(int loops)
	{
		if (!started) return;
		
		distanceTime -= loops * 2;
	}

	/// <summary>
	/// Stops the clock, hides the touch UI, and replaces this controller with the fail controller,
	/// which gets the bike and the rider's root to follow.
	/// </summary>
	public void Fall()
	{
		started = false;
		
		ui.gameObject.SetActiveRecursively(false);
		
		Destroy(gameObject);
		ControllerFail controller = Instantiate(failController) as ControllerFail;
		
		controller.bike 	= bike;
		controller.target 	= rider.root.transform;
	}
	
	/// <summary>
	/// Restores normal time and, if effects are on, the full listener volume that Pause lowered,
	/// before loading the menu.
	/// </summary>
	public void Exit() 
	{
		Time.timeScale = 1;
		
		if (UserPrefs.Effects) AudioListener.volume = 1;
		
		App.LoadMainMenu();
	}
	
	/// <summary>
	/// The reload keeps checkpointInfo, so the new scene's checkpointRestore resumes from the last
	/// checkpoint of this level.
	/// </summary>
	public void Restart() 
	{
		Time.timeScale = 1;
		
		App.ReloadLevel();
		
		if (UserPrefs.Effects) AudioListener.volume = 1;
	}
	
	/// <summary>
	/// Makes the rider fall if it still exists.
	/// </summary>
	public void Stop() 
	{
		if (rider) rider.Fall();
	}
	
	/// <summary>
	/// A system pause, or losing focus in the handler below, opens the pause menu.
	/// </summary>
	protected void OnApplicationPause(bool paused)
  {
      if (paused)
      {
				Pause();
      }
  }
  
  protected void OnApplicationFocus(bool focused)
  {
      if (!focused)
      {
				Pause();
      }
  }
  
  /// <summary>
  /// The time scale is set near zero rather than to zero, so scaled timers still tick very slowly.
  /// The touch UI is hidden because paused is now true, and the effects volume drops to 0.05.
  /// </summary>
  public void Pause() 
	{
		paused = true;
		continueButton.SetActiveRecursively(true);
		ui.gameObject.SetActiveRecursively(!paused && !phoneSlided);
    Time.timeScale = 0.001f;
    
    if(UserPrefs.Effects) AudioListener.volume = 0.05f;
    
		// Highlights Continue first, so keyboard selection starts there.
		selectCollider(continueCollider);
	}
	
	public void Continue() 
	{
		paused = false;
		continueButton.SetActiveRecursively(false);
		// The touch UI comes back only if the phone is not slid.
		ui.gameObject.SetActiveRecursively(!paused && !phoneSlided);
    Time.timeScale = 1;
    
    if(UserPrefs.Effects) AudioListener.volume = 1;
	}
	
	#endregion
	
	#region Camera
	
	/// <summary>
	/// Snaps the camera to 3 units from the bike along the normalized (5,1,0) direction, looking at
	/// the bike and then yawed 15 degrees about its own up axis.
	/// </summary>
	void installCamera() {
		Vector3 offset = new Vector3(5, 1, 0).normalized;
		Quaternion rot = Quaternion.AngleAxis(15, Vector3.up);
		Camera mainCamera = Camera.main;
		Transform cameraTransform = mainCamera.transform;
		Transform bikeTransform = bike.transform;
		
		if(cameraTransform && bikeTransform && bike) {
			Vector3 point = bikeTransform.position;
			
			Vector3 newPos = bikeTransform.position + offset * 3;
			
			cameraTransform.position = newPos;
			
			Quaternion newRot = Quaternion.LookRotation(point-cameraTransform.position) * rot;
			
			cameraTransform.rotation = newRot;
		}
	}
	
	/// <summary>
	/// Follows the bike every physics step. The camera distance eases between 4.5 and 8 units with
	/// speed, the y and z coordinates lag behind, and x snaps to the target.
	/// </summary>
	private IEnumerator updateCamera() {
		installCamera();
		
		
		Vector3 offset = new Vector3(5, 1, 0).normalized;
	   	Quaternion rot = Quaternion.AngleAxis(15, Vector3.up);
	    Camera mainCamera = Camera.main;
	    Transform cameraTransform = mainCamera.transform;
	    Rigidbody bikeBody = bike.rigidbody;
		Transform target = bike.transform;
	    
	    float distance = 4.5f;
	    float distanceSpeed = 0;
	    
		while(cameraTransform && target && bike) {
			Vector3 lookPoint = target.position;
			
			// Speed is scaled by 0.1 and capped at 2, but Lerp clamps its factor to 1, so the
			// target tops out at 8 from 10 units/s. For example, 5 units/s gives a factor of 0.5
			// and a target of 6.25.
			float normalizedSpeed = Mathf.Min(bikeBody.velocity.magnitude*0.1f, 2);
			
			float targetDistance = Mathf.Lerp(4.5f, 8f, normalizedSpeed);
			
			// A 1-second smoothing time keeps distance changes gradual; distanceSpeed carries the
			// damping velocity from step to step.
			distance = Mathf.SmoothDamp(distance, targetDistance, ref distanceSpeed, 1);
			
			Vector3 newPos = target.position  + offset * distance;
			
			// With a fixed step of 0.02, z closes 20% and y 10% of the gap each step.
			newPos.z = Mathf.Lerp(cameraTransform.position.z,  newPos.z,  Time.fixedDeltaTime * 10);
			newPos.y = Mathf.Lerp(cameraTransform.position.y,  newPos.y,  Time.fixedDeltaTime * 5);
			
			cameraTransform.position = newPos;
			
			Quaternion newRot = Quaternion.LookRotation(lookPoint-cameraTransform.position) * rot;
			
			cameraTransform.rotation = newRot;
			
			// The loop ends once the camera, the bike's transform or the bike is destroyed.
			yield return new WaitForFixedUpdate();
		}
	}
	
	#endregion
	
	#region Checkpoint
	/// <summary>
	/// Runs only if the saved checkpoint belongs to the loaded level. It puts the bike body back at
	/// the saved pose and velocities, restores the clock, and destroys the checkpoint object with
	/// the saved name so it is not passed again. Then it restarts the clock.
	/// </summary>
	private IEnumerator checkpointRestore()	{
		if (checkpointInfo != null && Application.loadedLevel == checkpointInfo.level) {
			print("Restore checkpoint");
			
			Rigidbody body = bike.rigidbody;
			
			body.transform.position = checkpointInfo.position;
			body.transform.rotation = checkpointInfo.rotation;
			body.velocity = checkpointInfo.velocity;
			body.angularVelocity = checkpointInfo.angularVelocity;
			
			distanceTime 	= checkpointInfo.time;
			
			// Every child body gets the saved linear velocity so the parts move together; their
			// angular velocities are left as they are.
			foreach(Rigidbody rb in bike.GetComponentsInChildren<Rigidbody>()) {
				rb.velocity = checkpointInfo.velocity;
			}
				
			foreach(Checkpoint cp in FindObjectsOfType(typeof(Checkpoint))) {
				if (cp.gameObject.name == checkpointInfo.checkpointName) {
					Destroy(cp.gameObject);
				}
			}
			
			started = true;
			
			// Time scale
			Time.timeScale = 0.01f;
			
			// Time ramps from 0.01 back to normal using real time, because scaled time barely
			// advances at the start.
			float prevTime = Time.realtimeSinceStartup;
			
			while(Time.timeScale < 1) {
				// Lerping toward 1.1 instead of 1 lets the scale pass 1 and end the loop. Each
				// frame closes a fraction of the gap equal to the real seconds elapsed; for
				// example, 0.02 s from 0.01 gives about 0.032.
				Time.timeScale = Mathf.Lerp(Time.timeScale, 1.1f, Time.realtimeSinceStartup - prevTime);
				prevTime = Time.realtimeSinceStartup;
				
				yield return new WaitForEndOfFrame();
			}
			
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// Overwrites any earlier checkpoint with the bike body's current state, the clock and the
	/// checkpoint's object name.
	/// </summary>
	public void CheckpointSave(Checkpoint checkpoint) {
		Rigidbody body = bike.rigidbody;
		
		checkpointInfo = new CheckpointInfo() { 
			level 	= Application.loadedLevel,
			position = body.transform.position,
			rotation = body.transform.rotation,
			
			velocity = body.velocity,
			angularVelocity = body.angularVelocity,
			
			time = distanceTime,
			
			checkpointName = checkpoint.gameObject.name
		};
		
		print("Save checkpoint");
	}
	
	#endregion
	
	#region Orientation
	/// <summary>
	/// On the two named device models, reads the Android configuration once and stops if a bit of
	/// its navigation field is clear. Otherwise it polls navigationHidden every two seconds to show
	/// or hide the touch UI. Other devices finish at once.
	/// </summary>
	private IEnumerator checkForPhoneSlidedStatus() {
		if (SystemInfo.deviceModel.Contains("R800") || 
				SystemInfo.deviceModel.Contains("Z1i")) {
			AndroidJavaObject config = null;
			
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
				
				config = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
			}
			
			int navCapabilities = config.Get<int>("navigation");
			
		  if ((navCapabilities & 0x0002) == 0) yield break;
			
			while(true) {
				int nav = config.Get<int>("navigationHidden");
				
				// A value of 1 marks the phone as slid; any other value clears it.
				if (nav == 1) phoneSlided = true;
				else phoneSlided = false;
				
				ui.gameObject.SetActiveRecursively(!paused && !phoneSlided);
				
				yield return new WaitForSeconds(2);
			}
		}
	}
	#endregion
	
	#region Hide
	
	/// <summary>
	/// Removes the Note children. On a Korean system it does this at once. Otherwise it does it on
	/// any level after the first, or on the first level after a half-second wait once a touch or
	/// one of the listed keys is seen.
	/// </summary>
	IEnumerator hideElements() {
		if (Strings.GetSystemLanguage() == SystemLanguage.Korean) {
			foreach(Note note in GetComponentsInChildren<Note>()) {
				Destroy(note.gameObject);
			}
			yield break;
		}
			
		if (App.CurrentLevelIndex == 0) yield return new WaitForSeconds(0.5f);
		
		while(true) {
			if (App.CurrentLevelIndex > 0 || Input.touchCount > 0 ||
					Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow) ||
					Input.GetKey(KeyCode.UpArrow) || Input.GetKey("joystick button 3")) {
				
				foreach(Note note in GetComponentsInChildren<Note>()) {
					Destroy(note.gameObject);
				}
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	#endregion
	#region Keyboard
	/// <summary>
	/// Steps through Continue, Restart, Exit, or the reverse order when going backward, wrapping at
	/// the end. With nothing selected it picks the first entry of the chosen order, so backward
	/// from nothing selects Exit.
	/// </summary>
	void selectNext(bool forward) {
		Collider[] sequence = new Collider[] {continueCollider, restartCollider, exitCollider};
		if (!forward) sequence = new Collider[] {exitCollider, restartCollider, continueCollider};
		
		int index = System.Array.IndexOf(sequence, currentCollider);
		
		if (index == -1 || index == sequence.Length-1) {
			selectCollider(sequence[0]);
		}
		else {
			selectCollider(sequence[index+1]);
		}
	}
	
	/// <summary>
	/// Does nothing when no entry is selected.
	/// </summary>
	void pressSelected() {
		if (currentCollider == continueCollider) {
			tapSource.Play();
			Continue();
		}
		else if (currentCollider == restartCollider) {
			tapSource.Play();
			Restart();
		}
		else if (currentCollider == exitCollider) {
			tapSource.Play();
			Exit();
		}
		
	}
	
	/// <summary>
	/// Highlighting happens only on the two device models. The previous entry gets a fixed color
	/// back, and the new one turns red with a select sound. Elsewhere currentCollider stays null,
	/// so pressSelected matches nothing.
	/// </summary>
	void selectCollider(Collider coll) {
		if (SystemInfo.deviceModel.Contains("R800") || 
				SystemInfo.deviceModel.Contains("Z1i")) {
			
			if (currentCollider) {
				currentCollider.renderer.material.color = new Color(0.8666667f, 0.53333336f, 0.13333334f);
			}
			
			currentCollider = coll;
			if (currentCollider) {
				currentCollider.renderer.material.color = Color.red;
				Effects.PlayClipAtPoint(selectClip, Vector3.zero);
			}
		}
	}
	
	#endregion
}
