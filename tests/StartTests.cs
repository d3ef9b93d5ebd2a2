/*
 * Covers the start of the game: the bundle download, the cached start, the menu's panels, music
 * and device handling, and level select. Each test runs Begin or Menu on the test's own folders
 * and drives the panels with Do commands. It checks the panel names, the printed screen and the
 * printed sounds.
 */
using System.Threading.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartupOpensTheMenuWhenTheBundleIsCachedElseOffersTheDownload()
	{
		// With no bundle on the level server and none cached, the Start panel offers the download,
		// and the download fails with a connection message.
		Begin();
		Do("wait 2.1");
		Assert.Equal("Start", Panel);
		Do("tap Download", "wait 1");
		Assert.Equal("Loader", Application.loadedLevelName);
		Assert.StartsWith("Could not connect", Find<SpriteText>("Status").Text);

		// 3000 bytes at 1000 bytes a second take 3 s, so one second after the tap the bar is near
		// 0.33, and after 2.5 s more the download is done and the menu loads.
		Bundle(3000);
		WWW.bytesPerSecond = 1000;
		Begin();
		Do("wait 2.1");
		Assert.Equal("Start", Panel);
		Do("tap Download", "wait 1");
		Assert.Equal("Loading", Panel);
		Assert.InRange(Find<UIProgressBar>().Value, 0.2f, 0.5f);
		Do("wait 2.5");
		Assert.Equal("Menu", Application.loadedLevelName);

		// The finished download was written to the cache, so this start goes straight to the menu.
		Begin();
		Do("wait 2.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Begin();
		Do("press Escape");
		Assert.False(Player.running);
	}

	[Fact]
	public void MenuPlaysMusicFollowsTheDeviceAndAsksForTheControlOnce()
	{
		// A saved checkpoint is set so the test can check that opening the menu clears it.
		Controller.checkpointInfo = new Controller.CheckpointInfo();
		Menu();
		Assert.Contains("sound menu music", Said());
		Assert.Null(Controller.checkpointInfo);
		Do("turn LandscapeRight");
		Assert.Equal(ScreenOrientation.LandscapeRight, UnityEngine.Screen.orientation);
		// Portrait is ignored and the screen stays in LandscapeRight.
		Do("turn Portrait");
		Assert.Equal(ScreenOrientation.LandscapeRight, UnityEngine.Screen.orientation);
		Assert.Equal("Control", Panel);
		Do("tap Buttons");
		Assert.True(UserPrefs.Buttons);
		Assert.Equal("Call", Panel);

		// After quitting and starting again the control choice is kept and the Control panel is
		// skipped.
		Application.Quit();
		Menu();
		Assert.Equal("Call", Panel);
		Assert.True(UserPrefs.Buttons);
	}

	[Fact]
	public void EscapeAsksBeforeQuittingAndStepsBackOnSubPanels()
	{
		Menu();
		Do("tap Tilt", "press Escape");
		Assert.Equal("Main", Panel);
		Do("press Escape");
		Assert.Contains("Do you want to quit the game?", Screen());
		Do("tap No");
		Assert.Equal("Main", Panel);
		Assert.True(Player.running);
		Do("press Escape", "tap Yes");
		Assert.False(Player.running);
	}

	[Fact]
	public void KoreanMenuIsTranslatedAndSkipsTheControlChoice()
	{
		Menu("language Korean");
		Assert.Equal("Call", Panel);
		Do("press Escape");
		Assert.Contains("[플레이]", Screen());
		Assert.Equal("Korean font", Find<SpriteText>().font.name);
	}

	[Fact]
	public void MainMenuShowsItsButtonsShowroomAndInfo()
	{
		Menu();
		Do("tap Tilt", "press Escape", "tap Dashboard", "wait 0.1");
		Assert.Contains("[Dashboard] disabled", Screen());
		Assert.DoesNotContain("dashboard opened", Said());
		Assert.Null(Find<FullGameButton>());
		Assert.Equal(-50, Find<UIPanel>("Main").transform.position.y);
		Do("tap Info", "wait 0.1");
		Assert.Contains("Device model:Phone", Screen());

		Rigidbody showroom = Find<Rigidbody>("Showroom");
		float spin = showroom.angularVelocity.y;
		Assert.True(spin < 0);
		// Dragging 40 to the right raises the showroom's negative spin.
		Do("touch 100 100", "drag 40 0");
		Assert.True(showroom.angularVelocity.y > spin);
		int playing = 0;
		foreach (AnimationState state in Find<AnimatedRider>().animation) if (state.enabled) playing++;
		Assert.Equal(1, playing);
		Animation single = new GameObject("One clip").AddComponent<Animation>();
		single.AddClip(new AnimationClip() { name = "idle", length = 2 }, "idle");
		single.gameObject.AddComponent<AnimatedRider>();
		// The wait runs on another task so the test can fail after 5000 ms instead of hanging
		// while a rider with one clip plays.
		Assert.True(Task.Run(() => Do("wait 2")).Wait(5000));

		Application.Quit();
		// The Dashboard button only opens the dashboard after social is turned on.
		Menu("social on");
		Do("press Escape", "tap Dashboard", "wait 0.1");
		Assert.Contains("dashboard opened", Said());
	}

	[Fact]
	public void LevelSelectOpensPassedLevelsAndTheNextOne()
	{
		Menu();
		// With level 2 passed, buttons up to level 3 are open, 3 is marked red as the next one,
		// and higher levels are locked.
		LevelInfo.Levels[1].Pass(50, 40);
		Do("tap Tilt", "press Escape", "tap Play", "wait 0.2");
		string[] screen = Screen();
		Assert.Contains("[2]", screen);
		Assert.Contains("[3] red", screen);
		Assert.Contains("[4] disabled grey", screen);
		Assert.Contains("[Prev] disabled", screen);
		foreach (LevelButton button in Object.FindObjectsOfType(typeof(LevelButton))) Assert.Equal(button.levelIndex > 2, button.lockObject.activeSelf);
		// A locked level does nothing when tapped.
		Do("tap 4", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Do("tap Next", "wait 0.2", "tap Next", "wait 0.2");
		// Two pages on, the last page ends at level 36 and Next is disabled.
		Assert.Contains("[36] disabled grey", Screen());
		Assert.Contains("[Next] disabled", Screen());
		Do("tap Prev", "wait 0.2", "tap Prev", "wait 0.2", "tap 3", "wait 0.1");
		// Level 3 loads as Level330, shows its title and stops the menu music.
		Assert.Equal("Level330", Application.loadedLevelName);
		Assert.Contains("Level 3", Screen());
		Assert.False(Find<AudioSource>("Music").isPlaying);
	}
}
