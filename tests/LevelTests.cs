/*
 * Drives whole levels through scripted input and checks riding, timing, pausing, checkpoints,
 * crashes and finishing. Each test starts a level with Level, which opens the menu from a small
 * served bundle, then feeds Do commands such as hold, tap, hit or wait. It reads back the
 * controller, found components, the printed screen and the printed sounds. Steps in a test run in
 * order on the same level, so each assertion depends on the state the earlier commands left.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void RidingInButtonsModeTakesKeysAndTouches()
	{
		// Passing true turns on buttons mode before level 0 loads, so keys and on-screen touch
		// zones steer the bike instead of the phone's tilt.
		Controller controller = Level(true);
		Bike bike = controller.bike;
		// The level opens with Note hints under the controller; the test expects them gone once
		// the rider has leaned for 0.6 s.
		Assert.NotEmpty(controller.GetComponentsInChildren<Note>());
		CharacterJoint joint = Find<CharacterJoint>();
		Assert.True(joint.lowTwistLimit.limit < joint.highTwistLimit.limit);
		Do("hold Space");
		Assert.Equal(1, bike.throttle);
		Assert.True(bike.rigidbody.velocity.y > 0);
		// With Space still held, joystick button 0 adds to it: throttle goes from 1 to 2 and the
		// test expects drag on with the rear wheel spinning forward.
		Do("hold joystick button 0");
		Assert.True(bike.rearWheel.angularVelocity.x > 0);
		Assert.Equal(2, bike.throttle);
		Assert.True(bike.drag);
		Do("release Space", "release joystick button 0", "hold LeftArrow");
		Assert.Equal(-1, controller.rider.tilt);
		Do("wait 0.6", "release LeftArrow");
		Assert.Empty(controller.GetComponentsInChildren<Note>());
		Do("touch Throttle", "touch Right");
		Assert.Equal(1, bike.throttle);
		Assert.Equal(1, controller.rider.tilt);
		// A single untouch drops every touch, so the throttle falls back to 0.
		Do("untouch");
		Assert.Equal(0, bike.throttle);
	}

	[Fact]
	public void RidingInTiltModeLeansWithThePhone()
	{
		Controller controller = Level();
		// The two readings fit a factor of -5 on the y axis: -0.2 × -5 = 1 and 0.04 × -5 = -0.2,
		// compared to three decimals.
		Do("tilt 0 -0.2 0");
		Assert.Equal(1, controller.rider.tilt);
		Do("tilt 0 0.04 0");
		Assert.Equal(-0.2f, controller.rider.tilt, 3);
		// Tilt mode shows only the Throttle touch zone; the Left and Right zones exist only in
		// buttons mode.
		Assert.NotNull(Find<Collider>("Throttle"));
		Assert.Null(Find<Collider>("Left"));
		App.LoadLevel(1);
		Do("wait 0.1");
		Assert.Empty(Controller.sharedController.GetComponentsInChildren<Note>());
	}

	[Fact]
	public void GamePadSlideHidesTheTouchUIOnR800()
	{
		// On the R800 model an open slide hides the touch controls; after closing it the test
		// waits 2 s before it expects them back.
		Level(false, "model R800", "slide open");
		Assert.Null(Find<Collider>("Throttle"));
		Do("slide closed", "wait 2");
		Assert.NotNull(Find<Collider>("Throttle"));
	}

	[Fact]
	public void RunTimesTheRideAndTakesTwoSecondsAFlip()
	{
		Controller controller = Level();
		Do("wait 1");
		// The run clock stays at 0 until the bike enters the Start trigger.
		Assert.Equal(0, controller.distanceTime);
		Do("enter Start", "wait 1");
		Assert.InRange(controller.distanceTime, 1, 1.1f);
		Assert.NotEqual("0.0 s", controller.timeText.text);
		Assert.True(Find<Animation>("Girl")["start"].enabled);
		Rigidbody body = controller.bike.rigidbody;
		// Spinning at 5π rad/s about the bike's right axis for one second turns it 2.5 times, two
		// whole flips. The landing hit should then take 3.9 to 4 s off the time, 2 s a flip.
		body.angularVelocity = body.transform.right * (5 * Mathf.PI);
		Do("wait 1");
		body.angularVelocity = Vector3.zero;
		float time = controller.distanceTime;
		Do("hit Rear wheel 5");
		Assert.InRange(controller.distanceTime, time - 4, time - 3.9f);
		Assert.Contains("sound wheel hit", Said());
		Assert.True(Find<Wheel>("Rear wheel").dirt.emit);
		Do("roll Rear wheel 1");
		Assert.False(Find<Wheel>("Rear wheel").dirt.emit);
		// A wheel hit of 2 and a body hit of 4 make no sound, while a wheel hit of 5 and a body
		// hit of 5 do.
		Do("hit Rear wheel 2", "hit Bike 4");
		Assert.DoesNotContain("sound", Said());
		Do("hit Bike 5");
		Assert.Contains("sound body hit", Said());
		// Turning effects off in the prefs only takes hold after Effects.NeedUpdate; after that,
		// hits are silent and the ambience volume is 0.
		PlayerPrefs.SetInt(Const.Effects, 0);
		Effects.NeedUpdate();
		Do("hit Bike 5", "hit Front wheel 5");
		Assert.DoesNotContain("sound", Said());
		Assert.Equal(0, Find<AudioSource>("Ambience").volume);
	}

	[Fact]
	public void PauseStopsTheRideUntilItGoesOn()
	{
		Controller controller = Level();
		Do("press Escape");
		// Pause sets the time scale to 0.001, not 0, and removes the touch controls until play
		// goes on.
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Contains("Continue", Screen());
		Assert.Null(Find<Collider>("Throttle"));
		Do("press Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Continue", Screen());
		Assert.NotNull(Find<Collider>("Throttle"));
		// Losing focus pauses the ride the same way Escape does.
		Do("focus off");
		Assert.Equal(0.001f, Time.timeScale);
		Do("tap Continue");
		Assert.Equal(1, Time.timeScale);
		Do("tap Pause", "tap Restart", "wait 0.1");
		// Restart loads the same level again with a new controller.
		Assert.NotSame(controller, Controller.sharedController);
		Assert.Equal("Level000", Application.loadedLevelName);
		Do("tap Pause", "tap Exit", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PauseMenuTakesArrowKeysOnR800()
	{
		Level(false, "model R800");
		Do("press Escape");
		// With the R800 model the highlighted pause item is coloured red; two DownArrow presses
		// move the highlight from Continue to Exit.
		Assert.Equal(Color.red, Find<Renderer>("Continue").material.color);
		Do("press DownArrow", "press DownArrow");
		Assert.Equal(Color.red, Find<Renderer>("Exit").material.color);
		Assert.NotEqual(Color.red, Find<Renderer>("Continue").material.color);
		Do("press Return", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CheckpointResumesAfterACrashUntilStartOver()
	{
		Controller controller = Level();
		Do("enter Start", "wait 1");
		// The bike is moved to z = 50 before it enters the Checkpoint, so a resumed run can be
		// told from a fresh start at z = 0.
		controller.bike.transform.position = new Vector3(0, 1, 50);
		Do("enter Checkpoint", "wait 1", "hit Rider 3", "wait 0.1");
		Do("tap Restart", "wait 0.1");
		controller = Controller.sharedController;
		// After Restart the test expects the bike back at z = 50 with the time kept from the first
		// second, and the used checkpoint gone.
		Assert.Equal(50, controller.bike.transform.position.z);
		Assert.InRange(controller.distanceTime, 1, 1.2f);
		Assert.Null(Find<Checkpoint>());
		Do("hit Rider 3", "wait 0.1", "tap Start over", "wait 0.1");
		// Start over drops the saved checkpoint, so the bike starts at z = 0 and the checkpoint is
		// back.
		Assert.Null(Controller.checkpointInfo);
		Assert.Equal(0, Controller.sharedController.bike.transform.position.z);
		Assert.NotNull(Find<Checkpoint>());
	}

	[Fact]
	public void CrashEndsTheRunOnTheFailScreen()
	{
		Controller controller = Level();
		Do("enter Start", "hit Rider 3", "wait 0.1");
		string said = Said();
		Assert.Contains("sound crowd", said);
		Assert.Contains("sound fail music", said);
		// Without a checkpoint the fail screen offers only Start over, not Restart.
		Assert.DoesNotContain("[Restart]", Screen());
		Assert.Contains("[Start over]", Screen());
		Assert.Empty(controller.rider.GetComponentsInChildren<CharacterJoint>());
		// The camera should close in on a point 5 units along x and 3 up from the rider's root,
		// halving its distance within one second.
		Vector3 view = controller.rider.root.transform.position + new Vector3(5, 3, 0);
		float distance = (Camera.main.transform.position - view).magnitude;
		Do("wait 1");
		Assert.True((Camera.main.transform.position - view).magnitude < distance / 2);
		Do("tap Exit", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);

		// Stopping the controller of a new level should also end on the fail screen.
		Level().Stop();
		Do("wait 0.1");
		Assert.NotNull(Find<ControllerFail>());
	}

	[Fact]
	public void FinishRecordsTheRunAndOpensTheNextLevel()
	{
		Level();
		Do("enter Start", "wait 12", "enter Finish", "wait 0.1");
		Assert.True(LevelInfo.Levels[0].Passed);
		// A 12 s run on level 0 is expected to score between 87 and 88 points and to set the
		// passed level to 0.
		Assert.InRange(LevelInfo.Levels[0].Points, 87, 88);
		Assert.Equal(0, UserPrefs.PassedLevel);
		Assert.Contains("sound crowd cheer", Said());
		Assert.True(Find<Animation>("Girl")["glade"].enabled);
		Do("tap Restart", "wait 0.6");
		// After a restart the dashboard shows a difference against the recorded run that starts
		// with a minus sign.
		Assert.StartsWith("(-", Find<Dashboard>().deltaText.text);
		Do("enter Start", "wait 11", "enter Finish", "wait 0.1", "tap Next", "wait 0.1");
		// Next after finishing level 0 loads Level200, and Escape after that finish returns to the
		// menu.
		Assert.Equal("Level200", Application.loadedLevelName);
		Do("enter Start", "enter Finish", "wait 0.1", "press Escape", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
