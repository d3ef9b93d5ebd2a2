/*
 * Execute sends methodName with value to this object and its ancestors; nothing fails if there is
 * no receiver.
 */
using UnityEngine;

public class MessageSender : MonoBehaviour {
	public string methodName;
	public object value;
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
	}
	
	public void Execute()
	{
		SendMessageUpwards(methodName,value,SendMessageOptions.DontRequireReceiver);
	}
}
