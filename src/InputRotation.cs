using UnityEngine;

public class InputRotation : MonoBehaviour {
	Rigidbody body;
	// Use this for initialization
	protected void Start () {
		body = rigidbody;
		useGUILayout = false;
	}

	// Update is called once per frame
	protected void FixedUpdate () {
		foreach (Touch t in Input.touches) {
			if (t.phase==TouchPhase.Moved) {
				body.AddTorque(new Vector3(0,t.deltaPosition.x/20f,0));
			}
			return;
		}
		body.AddTorque(new Vector3(0,-0.01f,0));
	}
}
