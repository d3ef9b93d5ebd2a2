/*
 * One level button on the select screen. It shows its lock object when the level is unavailable
 * and reports presses upward to a handler.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	int _levelIndex;

	public GameObject lockObject;
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
		checkLock();
	}
	
	public int levelIndex{
		get	{
			return _levelIndex;
		}
		// Assigning the index rechecks the lock, so buttons made after Start update at once.
		set	{
			_levelIndex = value;
			checkLock();
		}
	}

	public void OnPressed()
	{
		SendMessageUpwards("LevelButtonPressed", this,SendMessageOptions.DontRequireReceiver);
	}
	
	void checkLock(){
   		// Locked for an empty scene name or for more than one level past the passed level.
   		// PassedLevel 4 unlocks indices up to 5.
   		if (string.IsNullOrEmpty(LevelInfo.Levels[levelIndex].Name) || levelIndex > UserPrefs.PassedLevel+1){
   			lockObject.SetActiveRecursively(true);
   		}
   		else {
   			lockObject.SetActiveRecursively(false);
   		}
    }
}
