/*
 * Startup loader that caches the level asset bundle, then loads the Menu scene. checkLevels tries
 * the cache first. If the bundle is not ready within 2 seconds, it shows the Start panel, whose
 * StartDownload runs loadAssets. updateUI and openMenu drive the progress bar and text.
 */
using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour {

	/// <summary>
	/// Cache version passed to LoadFromCacheOrDownload; a different value makes the cached bundle
	/// count as stale.
	/// </summary>
	private const int downloadVersion = 15;
	public UIProgressBar bar;
	public SpriteText text;

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = 0;
		StartCoroutine (checkLevels ());
	}
	
	public void StartDownload ()
	{
		string url = LevelInfo.GetAssetBundleUrl ();
		print (url);
		StartCoroutine(loadAssets(url));
		UIPanelManager.instance.BringIn("Loading");
	}
	
	public void QuitApp ()
	{
		Application.Quit ();
	}
	
	
	IEnumerator checkLevels ()
	{
		string url = LevelInfo.GetAssetBundleUrl ();
		// download and cache assets even the game is launched 
		
		UIPanelManager.instance.BringIn ("Loading");
		text.Text = "Check levels...";
		WWW download = WWW.LoadFromCacheOrDownload (url, downloadVersion);
		
		// A bundle not done after 2 seconds, or failing, is treated as not cached, and the user is
		// offered a download instead.
		yield return new WaitForSeconds (2);
		if (!download.isDone || download.error != null) {
			download.Dispose ();
			UIPanelManager.instance.BringIn ("Start");
			yield break;
			
		}
		yield return download;	//WAIT FOR COMPLETE
		
		AsyncOperation async = Application.LoadLevelAsync ("Menu");
		StartCoroutine (openMenu (async));		
		yield return async;
	}	
	
	IEnumerator loadAssets (string url)
	{
		// download and cache assets even the game is launched 

		text.Text = "Download levels...";
		WWW download = WWW.LoadFromCacheOrDownload (url, downloadVersion);
		StartCoroutine(updateUI(download));
		
		text.Text = "Download levels...";
		yield return download;
		// On error it stops here, and updateUI shows the error text.
		if (download.error != null) yield break;
		text.Text = "Done!";

		AsyncOperation async = Application.LoadLevelAsync ("Menu");
		StartCoroutine (openMenu (async));		
		yield return async;
	}
	
	IEnumerator openMenu(AsyncOperation oper)
	{
		bar.Value = 0;
		text.Text = "Wait a moment, please...";
		while (!oper.isDone) {
			// Adds 1/300 every 0.2 s, so the bar fills in about 60 s whatever the real load
			// progress.
			bar.Value+=1/(5*60f);text.Text = "Wait a moment, please...";
			yield return new WaitForSeconds (1/5f);
		}
	}
	
	IEnumerator updateUI(WWW www)
	{
		// Polls every 0.1 s and ends when done or on error.
		while (www.error==null) {
			if (www.isDone) {
				yield break;
			}
			else {
				bar.Value = www.progress;
			}
			yield return new WaitForSeconds (1/10f);
		}
		if (www.error!=null) {
			text.Text = www.error;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		// GetKey, not GetKeyDown: holding Escape quits.
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
	
	
}
