using UnityEngine;

public class EscapeQuit : MonoBehaviour {
	static private YesNoPanel.Handler v;
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
	}
	
	// Update is called once per frame
	protected void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Execute();
		}
	}
	
	/// <summary>
	/// Asks via any YesNoPanel in the scene; with none present the key is ignored.
	/// </summary>
	public void Execute()
	{
		YesNoPanel panel = GameObject.FindObjectOfType(typeof(YesNoPanel)) as YesNoPanel;
		if (panel) {
			
			panel.Quest(Strings.Get("Do you want to quit the game?"),()=>{Application.Quit();},null);
		}		
	}
}
