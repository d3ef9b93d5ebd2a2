/*
 * While its construction renderer is visible, shows live ride time and points from the enabled
 * controller. For a level already passed, it also shows the change against the stored points. Both
 * loops end once no controller is enabled.
 */
using UnityEngine;
using System.Collections;

public class Dashboard : MonoBehaviour 
{
	public float time;
	public float points;
	
	public Renderer construction;
	
	public TextMesh timeValueText;
	public TextMesh pointsValueText;
	public TextMesh deltaText;
	
	protected void Start()
	{
		useGUILayout = false;
		
		StartCoroutine(updateValues());
		StartCoroutine(updatePoints());
	}
	
	IEnumerator updateValues() 
	{
		while(Controller.sharedController) {
			
			if (construction.isVisible)
				timeValueText.text = string.Format("{0:0.0}", Controller.sharedController.distanceTime);
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	IEnumerator updatePoints()
	{
		int oldPoints = App.CurrentLevel.Points;
		bool passed = App.CurrentLevel.Passed;
		
		deltaText.text = "";
		
		while(Controller.sharedController) {
			if (construction.isVisible) {
				float points = Controller.sharedController.Points;
				
				pointsValueText.text = string.Format("{0:0}", points);
				if (passed) {
					// For example, stored 250 and 262 now shows "(+12)", while 240 now shows
					// "(-10)".
					float delta = points - oldPoints;
					
					string sign = "+";
					if (delta < 0) sign = "-";
					
					delta = Mathf.Abs(delta);
					
					deltaText.text = string.Format("({0}{1:0})", sign, delta);
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
