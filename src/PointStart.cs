using UnityEngine;

/// <summary>
/// Starts the run when the bike enters, and the girl waves.
/// </summary>
public class PointStart : MonoBehaviour
{
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void OnTriggerEnter(Collider other)
	{
		if (Controller.sharedController && ComponentHelper.GetParentComponent<Bike>(other)) {
			Controller.sharedController.StartDistance();
			Girl girl = FindObjectOfType(typeof(Girl)) as Girl;
			if (girl) girl.Waved();
		}
	}
}
