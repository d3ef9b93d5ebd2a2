// The scenes that the start builds, as the scene files would hold them: the game's components
// wired as there, and the prefabs that the scripts instantiate. No art: clips are placeholders.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The level's UI camera, through which touches reach the touch colliders.
	/// </summary>
	public static Camera uiCamera;

	public static void Register()
	{
		// Every level in LevelInfo.Levels is registered under its own name with the same builder,
		// so all levels share one layout.
		Player.Register("Loader", loader);
		Player.Register("Menu", menu);
		foreach (LevelInfo level in LevelInfo.Levels) Player.Register(level.Name, Scenes.level);
	}

	static void loader()
	{
		UIPanelManager manager = add<UIPanelManager>("Panels");
		// Neither loader panel steps back on Escape; Loading starts active and Start hidden.
		UIPanel loading = panel("Loading", manager, true, false);
		Loader loader = add<Loader>("Loader");
		loader.text = text("Status", loading);
		loader.bar = add<UIProgressBar>("Bar", loading);
		UIPanel start = panel("Start", manager, false, false);
		// The Start buttons call StartDownload and QuitApp on the Loader component.
		button("Download", start, loader, "StartDownload");
		button("Quit", start, loader, "QuitApp");
	}

	static void menu()
	{
		camera("Camera", "MainCamera", 0);
		add<MenuController>("Menu").music = clip("menu music");
		UIPanelManager manager = add<UIPanelManager>("Panels");
		UIPanel main = panel("Main", manager, true, false);
		// The main panel quits on Escape instead of stepping back.
		main.gameObject.AddComponent<EscapeQuit>();
		// MessageSender sends BringIn with the panel name upward, where
		// UIPanelManager.BringIn(string) on the Panels object above picks the panel by name.
		sender("Play", main, "BringIn", "Levels");
		sender("Info", main, "BringIn", "Info");
		// The button is built with no script, then script<T> adds the component on the button's
		// own object and points the button at it.
		script<OpenFeintLauncher>(button("Dashboard", main, null, "Execute"));
		script<FullGameButton>(button("Full game", main, null, "Execute"));

		UIPanel levels = panel("Levels", manager, false);
		LevelsController levelsController = levels.gameObject.AddComponent<LevelsController>();
		// Next and Prev send their method with no value upward, towards the Levels panel where
		// LevelsController sits.
		levelsController.nextButton = sender("Next", levels, "Next", null);
		levelsController.prevButton = sender("Prev", levels, "Prev", null);
		// The level button has no parent and becomes a prefab. Its Lock child is handed to
		// LevelButton, and the button itself is handed to LevelsController as levelButtonSource.
		UIButton levelButton = button("Level", null, null, "OnPressed");
		script<LevelButton>(levelButton).lockObject = obj("Lock", levelButton);
		Player.Prefab(levelButton.gameObject);
		levelsController.levelButtonSource = levelButton;

		panel("Info", manager, false).gameObject.AddComponent<SysInfo>();

		UIPanel question = panel("Question", manager, false);
		// YesNoPanel sits on the manager's object; Quest and answer find this manager again by
		// walking up from the Question panel.
		YesNoPanel yesNo = manager.gameObject.AddComponent<YesNoPanel>();
		yesNo.panel = question;
		yesNo.text = text("Question", question);
		button("Yes", question, yesNo, "Yes");
		button("No", question, yesNo, "No");

		UIPanel call = panel("Call", manager, false);
		text("Get the full game!", call);
		manager.gameObject.AddComponent<CallForAction>().panel = call;

		// Choosing the control is a step Escape cannot leave.
		UIPanel control = panel("Control", manager, false, false);
		ChoiseControl choise = manager.gameObject.AddComponent<ChoiseControl>();
		choise.panel = control;
		text("Choose the control", control);
		button("Tilt", control, choise, "Tilt");
		button("Buttons", control, choise, "Buttons");

		MovePanels move = manager.gameObject.AddComponent<MovePanels>();
		// Only the main and levels panels get the (0, -50, 0) translation.
		move.panels = new UIPanel[] { main, levels };
		move.translation = new Vector3(0, -50, 0);

		GameObject showroom = obj("Showroom", null, 0, 0, 10);
		showroom.AddComponent<Rigidbody>();
		showroom.AddComponent<InputRotation>();
		animation("Showroom rider", showroom.transform, "idle", "wave").gameObject.AddComponent<AnimatedRider>();
	}

	static void level()
	{
		camera("Camera", "MainCamera", 0);
		// The untagged UI camera sits at height 1000. Controller (0, 1000, 10) and the level label
		// (0, 1004, 10) are placed near it, and screenPoint projects named objects through it.
		uiCamera = camera("UI camera", "", 1000);
		GameObject land = obj("Land");
		// Rider falls when it collides with something on this layer.
		land.layer = Const.Land;
		land.AddComponent<Collider>().size = new Vector3(20, 1, 300);

		// The bike starts at height 1; the wheels hang 0.5 below it, 0.7 ahead and behind.
		Bike bike = add<Bike>("Bike", null, 0, 1, 0);
		Rigidbody body = bike.gameObject.AddComponent<Rigidbody>();
		bike.gameObject.AddComponent<Collider>();
		bike.gameObject.AddComponent<Hit>().hit = new AudioClip[] { clip("body hit") };
		bike.rearWheel = wheel("Rear wheel", bike, -0.7f, body);
		wheel("Front wheel", bike, 0.7f, body);
		Rider rider = add<Rider>("Rider", bike, 0, 1, 0);
		rider.bike = bike;
		rider.root = rider.gameObject.AddComponent<Rigidbody>();
		rider.gameObject.AddComponent<Collider>();
		// Holds the rider to the Seat point on the bike's body, hinged about the side axis.
		HingeJointCreator joint = rider.gameObject.AddComponent<HingeJointCreator>();
		joint.targetTransform = obj("Seat", bike, 0, 0.8f, -0.2f).transform;
		joint.connectedBody = body;
		joint.axis = Vector3.right;
		animation("Rider body", rider, "ride", "look around").gameObject.AddComponent<AnimatedRider>();

		// The start, checkpoint and finish triggers lie at z 5, 50 and 105, 100 apart from start
		// to finish; the dashboard stands past the finish at z 110.
		add<PointStart>("Start", null, 0, 1, 5).gameObject.AddComponent<Collider>();
		add<Checkpoint>("Checkpoint", null, 0, 1, 50).gameObject.AddComponent<Collider>();
		add<PointFinish>("Finish", null, 0, 1, 105).gameObject.AddComponent<Collider>();
		animation("Girl", null, "stand", "start", "glade").gameObject.AddComponent<Girl>();
		Dashboard dashboard = add<Dashboard>("Dashboard", null, 3, 2, 110);
		dashboard.construction = dashboard.gameObject.AddComponent<Renderer>();
		dashboard.timeValueText = add<TextMesh>("Time value", dashboard);
		dashboard.pointsValueText = add<TextMesh>("Points value", dashboard);
		dashboard.deltaText = add<TextMesh>("Delta", dashboard);
		add<SpriteText>("Level label", null, 0, 1004, 10).gameObject.AddComponent<LevelLabel>();
		AudioSource ambience = add<AudioSource>("Ambience");
		ambience.clip = clip("wind");
		ambience.loop = true;
		ambience.gameObject.AddComponent<EffectsMute>();
		add<DemoContainer>("Demo");

		Controller controller = add<Controller>("Controller", null, 0, 1000, 10);
		controller.uiCamera = uiCamera;
		controller.timeText = add<TextMesh>("Time", controller, 0, 3, 0);
		controller.acceleratorUI = controllerUI("Tilt UI", false);
		controller.buttonsUI = controllerUI("Buttons UI", true);
		// Must be set before the pause items, since pauseItem parents them under this object.
		// Their y offsets of 2, 0 and -2 stack Continue, Restart and Exit.
		controller.continueButton = obj("Pause menu", controller);
		controller.continueCollider = pauseItem("Continue", controller, 2);
		controller.restartCollider = pauseItem("Restart", controller, 0);
		controller.exitCollider = pauseItem("Exit", controller, -2);
		controller.tapSource = controller.gameObject.AddComponent<AudioSource>();
		controller.tapSource.clip = clip("tap");
		controller.selectClip = clip("select");
		add<Note>("Hint", controller, 0, 1, 0).gameObject.AddComponent<TextMesh>().text = "Hold the right side to ride";

		ControllerFail fail = ending<ControllerFail>("Crash!", "Restart", "Restart", "Start over", "StartOver", "Exit", "Exit");
		fail.music = clip("fail music");
		fail.crowd = new AudioClip[] { clip("crowd oh"), clip("crowd ah") };
		// Index 0 is taken as the restart button; ending adds Restart first.
		fail.restartButton = fail.GetComponentsInChildren<UIButton>()[0];
		controller.failController = fail;
		ControllerFinish finish = ending<ControllerFinish>("Finish!", "Next", "Next", "Restart", "Restart", "Exit", "Exit");
		finish.music = clip("finish music");
		finish.crowd = new AudioClip[] { clip("crowd cheer") };
		controller.finishController = finish;
	}

	static Rigidbody wheel(string name, Bike bike, float z, Rigidbody body)
	{
		Wheel wheel = add<Wheel>(name, bike, 0, -0.5f, z);
		wheel.gameObject.AddComponent<Collider>();
		wheel.dirt = add<ParticleEmitter>("Dirt", wheel);
		WheelHit hit = wheel.gameObject.AddComponent<WheelHit>();
		hit.hit = new AudioClip[] { clip("wheel hit") };
		hit.detector = wheel.gameObject.AddComponent<RotationDetector>();
		// The detector counts the turns of the bike's body passed in, not of the wheel.
		hit.detector.body = body;
		// The wheel's own body is returned, and the caller stores the rear one for Bike's torque.
		return wheel.gameObject.AddComponent<Rigidbody>();
	}

	/// <summary>
	/// The touch UI prefab; the buttons one gets tilt buttons too.
	/// </summary>
	static ControllerUI controllerUI(string name, bool tiltButtons)
	{
		ControllerUI ui = add<ControllerUI>(name);
		ui.throttleButton = touchButton("Throttle", ui, 6, -3);
		ui.dragButton = touchButton("Brake", ui, -6, -3);
		ui.jumpButton = touchButton("Jump", ui, 4, -3);
		ui.pauseButton = touchButton("Pause", ui, 6, 4);
		// Only the buttons version gets the Left and Right tilt buttons, beside the brake on the
		// left.
		if (tiltButtons) {
			ui.tiltLeftButton = touchButton("Left", ui, -6, -1);
			ui.tiltRightButton = touchButton("Right", ui, -4, -1);
		}
		Player.Prefab(ui.gameObject);
		return ui;
	}

	static Collider pauseItem(string name, Controller controller, float y)
	{
		Collider item = touchButton(name, controller.continueButton.transform, 0, y);
		item.gameObject.AddComponent<Renderer>().material.color = new Color(0.8666667f, 0.53333336f, 0.13333334f);
		return item;
	}

	/// <summary>
	/// A collider that touches hit, with its label.
	/// </summary>
	static Collider touchButton(string name, Component parent, float x, float y)
	{
		Collider button = add<Collider>(name, parent, x, y, 0);
		// The label carries the name, so Show lists each touch button by it.
		button.gameObject.AddComponent<TextMesh>().text = name;
		return button;
	}

	/// <summary>
	/// The fail or finish prefab, with a button for each label and method pair.
	/// </summary>
	static T ending<T>(string title, params string[] buttons) where T : MonoBehaviour
	{
		T ending = add<T>(typeof(T).Name);
		ending.gameObject.AddComponent<Localized>();
		text(title, ending);
		// Labels and method names alternate, so the list must come in pairs.
		for (int i = 0; i < buttons.Length; i += 2) button(buttons[i], ending, ending, buttons[i + 1]);
		Player.Prefab(ending.gameObject);
		return ending;
	}

	static GameObject obj(string name, Component parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so the offsets are relative to it; with no
		// parent they are world coordinates.
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T add<T>(string name, Component parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return obj(name, parent, x, y, z).AddComponent<T>();
	}

	static Camera camera(string name, string tag, float y)
	{
		Camera camera = add<Camera>(name, null, 0, y, 0);
		camera.gameObject.tag = tag;
		return camera;
	}

	static AudioClip clip(string name)
	{
		// Each call makes a new clip, even for the same name.
		return new AudioClip() { name = name };
	}

	static Animation animation(string name, Component parent, params string[] clips)
	{
		Animation animation = add<Animation>(name, parent);
		// Every clip is 2 long and keyed by its own name.
		foreach (string c in clips) animation.AddClip(new AnimationClip() { name = c, length = 2 }, c);
		return animation;
	}

	/// <summary>
	/// A panel of the manager, translated when it first shows; Escape on it steps back.
	/// </summary>
	static UIPanel panel(string name, UIPanelManager manager, bool active, bool escapeBack = true)
	{
		UIPanel panel = add<UIPanel>(name, manager);
		// Panels are built active only when asked; EscapeBack is added unless escapeBack is false.
		panel.gameObject.AddComponent<Localized>();
		if (escapeBack) panel.gameObject.AddComponent<EscapeBack>();
		panel.gameObject.activeSelf = active;
		return panel;
	}

	static SpriteText text(string content, Component parent)
	{
		// The object is named by its text, so find and tap can reach it by the wording.
		SpriteText text = add<SpriteText>(content, parent);
		text.Text = content;
		return text;
	}

	static UIButton button(string label, Component parent, MonoBehaviour script, string method)
	{
		UIButton button = add<UIButton>(label, parent);
		// The button object and its label child both carry the label as their name.
		button.spriteText = text(label, button);
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		return button;
	}

	/// <summary>
	/// A button that invokes a script of its own object.
	/// </summary>
	static T script<T>(UIButton button) where T : MonoBehaviour
	{
		T script = button.gameObject.AddComponent<T>();
		button.scriptWithMethodToInvoke = script;
		return script;
	}

	/// <summary>
	/// A button whose MessageSender sends the method with the value up from it.
	/// </summary>
	static UIButton sender(string label, Component parent, string method, object value)
	{
		UIButton result = button(label, parent, null, "Execute");
		MessageSender sender = script<MessageSender>(result);
		sender.methodName = method;
		sender.value = value;
		return result;
	}
}
