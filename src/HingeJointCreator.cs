/*
 * On its first Update, moves this object onto the target's pose and adds a character joint to the
 * given body, with ±20 degree twist and 45 degree swing limits. It then removes itself so the
 * joint is made once. Gizmos draw the anchor as seen from the target and from this object.
 */
using UnityEngine;

public class HingeJointCreator : MonoBehaviour 
{
	public Transform targetTransform;
	
	public Rigidbody connectedBody;
	public Vector3 axis;
	public Vector3 anchor;
	
	protected void Start()
	{
		useGUILayout = false;
	}
	
	/// <summary>
	/// The joint is built in the first Update rather than Start; Destroy then removes only this
	/// component, not the object or the joint.
	/// </summary>
	protected void Update()
	{
		createJoint();
		Destroy(this);
	}
	
	private void createJoint() 
	{
		transform.position = targetTransform.position;
		transform.rotation = targetTransform.rotation;
		
		CharacterJoint joint = gameObject.AddComponent<CharacterJoint>();
		joint.connectedBody = connectedBody;
		joint.axis = axis;
		joint.anchor = anchor;
		
		joint.lowTwistLimit = new SoftJointLimit() { limit = -20 };
		joint.highTwistLimit = new SoftJointLimit() { limit = 20 };
		
		joint.swing1Limit = new SoftJointLimit() { limit = 45 };
		joint.swing2Limit = new SoftJointLimit() { limit = 45 };
	}
	
	protected void OnDrawGizmos() 
	{
		Gizmos.color = Color.green;
		Gizmos.DrawLine(targetTransform.position, targetTransform.TransformPoint(anchor));
		Gizmos.DrawSphere(targetTransform.TransformPoint(anchor), 0.03f);
		
		Gizmos.color = Color.yellow;
		Vector3 point = transform.TransformPoint(anchor);
		Gizmos.DrawSphere(point, 0.03f);
		Gizmos.DrawLine(targetTransform.position, point);
	}
}
