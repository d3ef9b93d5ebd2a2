/*
 * Builds a paged 4×3 grid of level buttons from a template. It rebuilds on enable and on Next or
 * Prev. Each button's state follows UserPrefs.PassedLevel, and presses arriving by message load
 * the level.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour {
	
	const int cols  = 4;
	const int rows  = 3;
	const int cells = cols*rows;
	int page        = 0; 
	
	
	public UIButton nextButton;
	public UIButton prevButton;
	
	public UIButton levelButtonSource;
	
	protected void Start () {
		useGUILayout = false;
	}
	
	// Update is called once per frame
	protected void Update () {
	}
	
	protected void OnEnable()
	{
		// Deferred by 0.1 s, so the rebuild runs after enabling has finished.
		Invoke("updateLevelButtons",0.1f);
	}
	
	protected void OnDisable()
	{
	}
	
	int pagesCount{
		get {
			// 36 levels over 12 cells gives 3 pages; the 1f forces float division so that
			// CeilToInt rounds up.
			return Mathf.CeilToInt(1f* LevelInfo.Levels.Length / cells);
		}
	}
	
	void updateLevelButtons()
	{
		
		// Clears the previous page's buttons before rebuilding.
		LevelButton[] buttons = gameObject.GetComponentsInChildren<LevelButton>();
		
		foreach (LevelButton button in buttons) {
			Destroy(button.gameObject);
		}

		
		prevButton.controlIsEnabled = page>0;
		nextButton.controlIsEnabled = page<pagesCount-1;

		print (UserPrefs.PassedLevel);
		
		// Stops at the page's 12 cells or at the end of the table, so a last partial page gets
		// fewer buttons.
		for (int n=0; page*cells+n<LevelInfo.Levels.Length && n<cells; n++)
		{
			int x = n%cols;
			int y = n/cols;
			
			UIButton button = Instantiate(levelButtonSource) as UIButton;
			
			button.transform.parent = transform;
			// The integer math (60*-3)/2 gives -90, so columns sit at -90, -30, 30 and 90 and rows
			// at 40, 0 and -40.
			button.transform.localPosition = new Vector3(60*-(cols-1)/2 + x*60,40*(rows-1)/2 - y*40,0);
			LevelButton lb = button.GetComponent<LevelButton>();
			lb.levelIndex = page*cells+n;
			
			
			button.Text = (lb.levelIndex+1).ToString();
			
			// The next level to play is red. Later levels are grey, have no action and are
			// disabled. Passed levels keep their default look.
			if (UserPrefs.PassedLevel+1 == lb.levelIndex) {
				button.spriteText.SetColor(Color.red);
			}
			else if (UserPrefs.PassedLevel<lb.levelIndex) {
				button.spriteText.SetColor(Color.gray);
				button.methodToInvoke = null;
				button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}

		gameObject.SendMessage("OnButtonChanged",SendMessageOptions.DontRequireReceiver);
	}
	
	protected void LevelButtonPressed(LevelButton button)
	{
		print ("Level button pressed "+button.levelIndex);
		App.LoadLevel(button.levelIndex);
	}
	
	protected void Next()
	{
		if (page<pagesCount-1) {
			page++;
			updateLevelButtons();
		}
	}
	
	protected void Prev()
	{
		if (page>0) {
			page--;
			updateLevelButtons();
		}
	}
}
