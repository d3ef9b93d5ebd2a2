/*
 * Writes the localized word "Level" and the 1-based current level number in white, then removes
 * this component so it runs once.
 */
using UnityEngine;

public class LevelLabel : MonoBehaviour
{
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
		SpriteText text = GetComponent<SpriteText>();
		text.SetColor(Color.white);
		GetComponent<SpriteText>().Text = string.Format("{0} {1}",Strings.Get("Level"),App.CurrentLevelIndex+1);
		Destroy(this);
	}
}
