using UnityEngine;

/// <summary>
/// Drives the rear wheel with the throttle and brakes it with the drag that Controller sets every
/// frame.
/// </summary>
public class Bike : MonoBehaviour
{
	public bool drag;
	/// <summary>
	/// 0, 1, or 2 when dragging too.
	/// </summary>
	public int throttle;
	
	public Rigidbody rearWheel;
	public float power = 50;
	
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void FixedUpdate()
	{
		rearWheel.AddTorque(transform.right * throttle * power);
		if (drag) rearWheel.angularVelocity = rearWheel.angularVelocity * 0.5f;
	}
}
