using UnityEngine;

/// <summary>
/// Counts the whole turns the body makes about its side axis since the last Reset.
/// </summary>
public class RotationDetector : MonoBehaviour
{
	public Rigidbody body;
	
	private float angle;
	
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void FixedUpdate()
	{
		angle += Vector3.Dot(body.angularVelocity, body.transform.right) * Mathf.Rad2Deg * Time.fixedDeltaTime;
	}
	
	/// <summary>
	/// Hands the whole turns, if any, to the controller and starts counting again.
	/// </summary>
	public void Reset()
	{
		int loops = Mathf.FloorToInt(Mathf.Abs(angle) / 360);
		if (loops > 0 && Controller.sharedController) Controller.sharedController.Flip(loops);
		angle = 0;
	}
}
