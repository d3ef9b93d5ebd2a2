using UnityEngine;

/// <summary>
/// Finishes the run when the bike enters, and the girl cheers.
/// </summary>
public class PointFinish : MonoBehaviour
{
	protected void Start()
	{
		useGUILayout = false;
	}
	
	protected void OnTriggerEnter(Collider other)
	{
		if (Controller.sharedController && ComponentHelper.GetParentComponent<Bike>(other)) {
			Girl girl = FindObjectOfType(typeof(Girl)) as Girl;
			if (girl) girl.Glade();
			Controller.sharedController.FinishDistance();
		}
	}
}
