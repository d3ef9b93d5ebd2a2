using UnityEngine;

public class EscapeBack : MonoBehaviour {
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
	}
	
	// Update is called once per frame
	protected void Update () {
		// Back key steps back one panel; it does nothing when there is no parent panel manager.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			print ("back");
			UIPanelManager manager = ComponentHelper.GetParentComponent<UIPanelManager>(this);
			if (manager)
				manager.MoveBack();
		}
	}
	
}
