// The start: plays the engine's part. It registers the scenes, runs the frames and hands the game
// the player's input, read as typed lines (the README lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Carries the state the typed lines share between frames: the touches and the device configuration
/// that the slide line changes.
/// </summary>
public static class Program
{
	/// <summary>
	/// Touches live here between lines; frame() hands them to Input before each frame and
	/// afterwards marks them stationary with no movement. A touch added or dragged by one line
	/// therefore shows its phase and delta for exactly one frame.
	/// </summary>
	static readonly List<Touch> touches = new List<Touch>();
	/// <summary>
	/// Begin links this object as UnityPlayer.currentActivity's getResources().getConfiguration();
	/// it is kept here so the slide line can change navigationHidden later.
	/// </summary>
	static readonly AndroidJavaObject configuration = new AndroidJavaObject();

	public static void Main(string[] args)
	{
		// The first argument overrides this save folder and the second the server folder.
		string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "trial");
		Begin(args.Length > 0 ? args[0] : save, args.Length > 1 ? args[1] : Path.Combine("stubs", "LevelServer"));
		string line;
		// Reads lines until the input ends or Player.running turns false. An exception from a line
		// is printed and the loop goes on, so a mistyped command does not end the session.
		while (Player.running && (line = Console.ReadLine()) != null) {
			try {
				Do(line);
			}
			catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
		// The input ran out while the game still runs, so it is told to quit.
		if (Player.running) Application.Quit();
	}

	/// <summary>
	/// Starts the game afresh: prefs and the download cache in the save folder, the level server's
	/// files in the server folder.
	/// </summary>
	public static void Begin(string saveFolder, string serverFolder)
	{
		// Resetting comes before the folders and device values are set, so a second Begin in the
		// same process starts from its own settings.
		Player.Reset();
		touches.Clear();
		PlayerPrefs.folder = saveFolder;
		WWW.cacheFolder = Path.Combine(saveFolder, "cache");
		WWW.serverFolder = serverFolder;
		Application.systemLanguage = SystemLanguage.English;
		SystemInfo.deviceModel = "Phone";
		OpenFeintController.IsActive = false;
		Effects.NeedUpdate();
		AndroidJavaObject resources = new AndroidJavaObject(), activity = new AndroidJavaObject(), player = new AndroidJavaObject();
		// Both start at 2; the slide line switches navigationHidden to 1 for "open" and back to 2
		// otherwise.
		configuration.fields["navigation"] = 2;
		configuration.fields["navigationHidden"] = 2;
		resources.fields["getConfiguration"] = configuration;
		activity.fields["getResources"] = resources;
		player.fields["currentActivity"] = activity;
		// Call reads the same fields dictionary as Get. A lookup of currentActivity through this
		// class, then getResources, then getConfiguration, therefore walks this chain down to
		// configuration.
		AndroidJavaClass.classes["com.unity3d.player.UnityPlayer"] = player;
		// Scenes must be registered before the first load. Two frames then run before the first
		// typed line.
		Scenes.Register();
		Application.LoadLevel("Loader");
		Player.Frame();
		Player.Frame();
	}

	/// <summary>
	/// Carries out each typed line, then runs a frame.
	/// </summary>
	public static void Do(params string[] lines)
	{
		foreach (string line in lines) {
			string[] words = line.Split(' ');
			// Math.Min keeps the start inside the line, so a one-word line gets an empty rest. For
			// example, "tap Full game" gives the command "tap" and the rest "Full game".
			string rest = line.Substring(Math.Min(line.Length, words[0].Length + 1));
			switch (words[0]) {
			case "hold":
				Input.keys.Add(rest);
				Input.keysDown.Add(rest);
				break;
			case "release":
				Input.keys.Remove(rest);
				break;
			case "press":
				// The hold runs its own frame with the key down. Then the key is released, and the
				// frame after the switch runs with it up, so a press takes two frames.
				Do("hold " + rest);
				Input.keys.Remove(rest);
				break;
			case "tilt":
				// Takes exactly three numbers, x y z, after the command.
				Input.acceleration = new Vector3(number(words[1]), number(words[2]), number(words[3]));
				break;
			case "turn":
				Input.deviceOrientation = Enum.Parse<DeviceOrientation>(rest);
				break;
			case "touch":
				touches.Add(new Touch() { position = screenPoint(rest) });
				break;
			case "drag":
				// With no touch, one starts at the screen centre, (400, 240) at 800 by 480. For
				// example, "drag 10 -5" moves it to (410, 235) with delta (10, -5) and phase
				// Moved, for the next frame only.
				if (touches.Count == 0) touches.Add(new Touch() { position = new Vector2(Screen.width / 2, Screen.height / 2) });
				touches[0].deltaPosition = new Vector2(number(words[1]), number(words[2]));
				touches[0].position = new Vector2(touches[0].position.x + number(words[1]), touches[0].position.y + number(words[2]));
				touches[0].phase = TouchPhase.Moved;
				break;
			case "untouch":
				touches.Clear();
				break;
			case "tap":
				tap(rest);
				break;
			case "focus":
				Player.Broadcast("OnApplicationFocus", rest != "off");
				break;
			case "model":
				SystemInfo.deviceModel = rest;
				break;
			case "language":
				Application.systemLanguage = Enum.Parse<SystemLanguage>(rest);
				break;
			case "slide":
				configuration.fields["navigationHidden"] = rest == "open" ? 1 : 2;
				break;
			case "social":
				OpenFeintController.IsActive = rest == "on";
				break;
			case "enter":
				// Delivers OnTriggerEnter to the named object with the bike's collider as the
				// other, as when the bike rides into a trigger.
				Collider bike = ((Bike)Object.FindObjectOfType(typeof(Bike))).GetComponent<Collider>();
				find(rest).SendMessage("OnTriggerEnter", bike, SendMessageOptions.DontRequireReceiver);
				break;
			case "hit":
			case "roll":
				// The name is everything between the command and the last space, and the last word
				// is the speed, so names may hold spaces. For example, "hit Rear wheel 3" gives
				// "Rear wheel" and 3.
				string body = line.Substring(words[0].Length + 1, line.LastIndexOf(' ') - words[0].Length - 1);
				collide(find(body), number(words[words.Length - 1]), words[0] == "hit" ? "OnCollisionEnter" : "OnCollisionStay");
				break;
			case "leave":
				collide(find(rest), 0, "OnCollisionExit");
				break;
			case "wait":
				// Runs round(seconds / frameTime) frames; a frame time of 0.02 would make "wait 1"
				// run 50. The continue skips the extra frame other commands get, so "wait 0" runs
				// none.
				for (int i = (int)Math.Round(number(rest) / Player.frameTime); i > 0; i--) frame();
				continue;
			case "show":
				// Prints without running a frame.
				Console.Write(Show());
				continue;
			default:
				Console.WriteLine("unknown line: " + line);
				continue;
			}
			// Every command that breaks gets one frame, so its effect reaches the game before the
			// next line.
			frame();
		}
	}

	/// <summary>
	/// What the screen shows: the scene, the current panel, the texts and buttons, the GUI labels.
	/// </summary>
	public static string Show()
	{
		// Show lists each button as [text] with its marks, then texts not under a button, since
		// those already appear in their button's line. Empty text meshes are skipped; for example,
		// a bar value of 0.5 prints "progress 50%".
		StringBuilder screen = new StringBuilder("scene " + Application.loadedLevelName);
		if (UIPanelManager.instance) screen.Append(", panel " + UIPanelManager.instance.CurrentPanel.name);
		screen.AppendLine();
		foreach (UIButton b in Object.FindObjectsOfType(typeof(UIButton)))
			screen.AppendLine("[" + b.Text + "]" + (b.Disabled ? " disabled" : "") + mark(b.spriteText.color));
		foreach (SpriteText t in Object.FindObjectsOfType(typeof(SpriteText)))
			if (!t.transform.parent || !t.transform.parent.GetComponent<UIButton>()) screen.AppendLine(t.Text + mark(t.color));
		foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)))
			if (t.text != "") screen.AppendLine(t.text);
		foreach (UIProgressBar bar in Object.FindObjectsOfType(typeof(UIProgressBar)))
			screen.AppendLine(string.Format("progress {0:0%}", bar.Value));
		foreach (string label in GUILayout.labels) screen.AppendLine(label);
		return screen.ToString();
	}

	static string mark(Color color)
	{
		// Only exact red and grey are marked; any other colour adds nothing.
		return color.Equals(Color.red) ? " red" : color.Equals(Color.gray) ? " grey" : "";
	}

	static void frame()
	{
		// Input gets a new array, but the Touch objects are shared, so the reset below also
		// changes what Input holds.
		Input.touches = touches.ToArray();
		Player.Frame();
		foreach (Touch t in touches) {
			t.phase = TouchPhase.Stationary;
			t.deltaPosition = new Vector2(0, 0);
		}
	}

	static float number(string text)
	{
		// Invariant culture makes the dot the decimal mark whatever the machine's locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject find(string name)
	{
		// Takes the first transform with exactly that name in the order FindObjectsOfType returns
		// them.
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform))) if (t.name == name) return t.gameObject;
		throw new ArgumentException("nothing named " + name);
	}

	/// <summary>
	/// A point given as "x y", or where the level's UI camera sees the named object.
	/// </summary>
	static Vector2 screenPoint(string target)
	{
		string[] xy = target.Split(' ');
		float x;
		// Two words whose first parses as a number are taken as a point, so "touch 100 200" is a
		// point. "touch Throttle" is instead projected through uiCamera, which Scenes.level sets.
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) return new Vector2(x, number(xy[1]));
		Vector3 point = Scenes.uiCamera.WorldToScreenPoint(find(target).transform.position);
		return new Vector2(point.x, point.y);
	}

	/// <summary>
	/// Taps the button with that name or text, else touches the named collider for a frame.
	/// </summary>
	static void tap(string name)
	{
		// Matches either the object name or the shown text. A found button is tapped directly,
		// with no touch, and Do's frame follows.
		foreach (UIButton b in Object.FindObjectsOfType(typeof(UIButton))) {
			if (b.name == name || b.Text == name) {
				b.Tap();
				return;
			}
		}
		// Otherwise a touch lasts for this one frame and is then removed, so a tap on a collider
		// runs two frames: this one and Do's.
		touches.Add(new Touch() { position = screenPoint(name) });
		frame();
		touches.RemoveAt(touches.Count - 1);
	}

	/// <summary>
	/// The object hits, rolls on or leaves the land, at the speed.
	/// </summary>
	static void collide(GameObject go, float speed, string message)
	{
		// The collision is always against Land, with velocity and impact straight up at the speed
		// and one contact at the object's own position. For example, "hit Bike 5" gives a relative
		// velocity of (0, 5, 0).
		Vector3 velocity = new Vector3(0, speed, 0);
		ContactPoint contact = new ContactPoint() { point = go.transform.position, normal = Vector3.up };
		Collision collision = new Collision() { relativeVelocity = velocity, impactForceSum = velocity, contacts = new ContactPoint[] { contact } };
		collision.collider = find("Land").GetComponent<Collider>();
		go.SendMessage(message, collision, SendMessageOptions.DontRequireReceiver);
	}
}
