using UnityEngine;

/// <summary>
/// Leans and lifts the bike; falls off when his body hits the land.
/// </summary>
public class Rider : MonoBehaviour
{
	/// <summary>
	/// -1 to 1, set by Controller every frame.
	/// </summary>
	public float tilt;
	
	public Rigidbody root;
	public Bike bike;
	public float tiltTorque = 300;
	public float jumpForce = 200;
	
	private bool fallen;
	
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void FixedUpdate()
	{
		bike.rigidbody.AddTorque(bike.transform.right * tilt * tiltTorque);
	}
	
	public void Jump()
	{
		bike.rigidbody.AddForce(Vector3.up * jumpForce);
	}
	
	/// <summary>
	/// Lets the body go from the bike and ends the run; only the first call counts.
	/// </summary>
	public void Fall()
	{
		if (fallen) return;
		fallen = true;
		
		foreach (CharacterJoint joint in GetComponentsInChildren<CharacterJoint>()) {
			Destroy(joint);
		}
		Controller.sharedController.Fall();
	}
	
	protected void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.layer == Const.Land) Fall();
	}
}
