using UnityEngine;

/// <summary>
/// Saves the bike and time when the bike enters.
/// </summary>
public class Checkpoint : MonoBehaviour
{
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void OnTriggerEnter(Collider other)
	{
		if (Controller.sharedController && ComponentHelper.GetParentComponent<Bike>(other)) {
			Controller.sharedController.CheckpointSave(this);
		}
	}
}
