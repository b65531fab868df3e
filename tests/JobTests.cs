/*
 * Plays the game the way a player would and checks what each step leaves behind, such as the
 * PlayState, the saved prefs, the scene, the quality level, the text on screen and the log lines.
 * Every test starts with Session.Boot or BootShowingSplash. These write the saved prefs, seed
 * Random with 7 and stop at the menu of "t1". After that, Session.Do runs text commands such as
 * "click", "run", "steer" and "tap", and asserts that each one returns an empty reply. The tests
 * share static engine state, so Session's assembly attribute turns off parallel runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of shared/jobs.md, played through the example's scenes.</summary>
public class JobTests {
	/// <summary>
	/// Finds the Animation on the first scene object with that name. The menu assertions compare
	/// the `playing` value of several objects, in the order they are listed.
	/// </summary>
	static Animation Animation(string name) => Session.Find<Animation>(name);

	[Fact]
	public void Boot_ShowsTheDevicesSplashAndStartsTheGameUnderTheSavedQuality() {
		// BootShowingSplash captures Host.Show() from a frame rendered while the scene is
		// "Splash". A Handheld device should show the mobile texture and turn on the touch buttons
		// and Exit.
		string splash = Session.BootShowingSplash("quality=2", DeviceType.Handheld);
		Assert.Contains("texture MobileSplash", splash);
		Assert.DoesNotContain("WebSplash", splash);
		Assert.Equal("t1", Engine.sceneName);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.True(Session.Find("LeftButton").activeInHierarchy);
		Assert.True(Session.Find("Exit").activeInHierarchy);
	}

	[Fact]
	public void Menus_PlayTheirAnimationsSetTheStateAndExitQuits() {
		Session.Boot("points=42", DeviceType.Handheld);
		Assert.Equal("42", Session.Find<TextMesh>("TotalPoints").text);
		Assert.True(Session.Find<AudioSource>("Music").isPlaying);
		Session.Do("click Play");
		Assert.Equal(PlayState.Garage, Session.Game.currentState);
		// Clicking Play starts three clips at once, one each on the main menu, the menu camera and
		// the car chooser, matched by position in the two arrays.
		Assert.Equal(new[] { "removeMainMenu", "moveToGarage", "EnableCarChooser" }, new[] { "MainMenu", "MenuCamera", "CarChooser" }.Select(n => Animation(n).playing));
		Session.Do("click BackToMenu");
		Assert.Equal(PlayState.Menu, Session.Game.currentState);
		Assert.Equal(new[] { "CreateMainMenu", "moveToMenu" }, new[] { "MainMenu", "MenuCamera" }.Select(n => Animation(n).playing));
		Session.Do("click Options");
		Assert.Equal(PlayState.Options, Session.Game.currentState);
		Assert.Equal(new[] { "moveToOptions", "CreateOptionsMenu" }, new[] { "MenuCamera", "OptionsMenu" }.Select(n => Animation(n).playing));
		Session.Do("click Dismiss");
		Assert.Equal(PlayState.Menu, Session.Game.currentState);
		Assert.Equal(new[] { "moveToMenuFromOptions", "RemoveOptionsMenu" }, new[] { "MenuCamera", "OptionsMenu" }.Select(n => Animation(n).playing));
		// Starting a run and playing one frame stops the menu music. Exit then logs "Bye!" and a
		// game,exit analytics line, and stops the engine.
		Session.Do("click Play", "click StartGame", "run 1");
		Assert.False(Session.Find<AudioSource>("Music").isPlaying);
		Session.Do("click Exit");
		Assert.True(Session.Logged("Bye!"));
		Assert.True(Session.Logged("GenerikDriver,game,exit,"));
		Assert.False(Engine.running);
	}

	[Fact]
	public void QualityOptions_StepApplyAndDismiss() {
		Session.Boot("quality=2");
		// QualityUp only changes the counter. Dismiss puts it back to the saved 2 without touching
		// QualitySettings.
		Session.Do("click Options", "click QualityUp");
		Assert.Equal("3", Session.Find<TextMesh>("QualityCounter").text);
		Session.Do("click Dismiss");
		Assert.Equal("2", Session.Find<TextMesh>("QualityCounter").text);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		// Apply reloads through the "Splash" scene, and three frames later "t1" is back at the new
		// level 1 in QualitySettings, Game and the counter.
		Session.Do("click Options", "click QualityDown", "click Apply");
		Assert.Equal("Splash", Engine.sceneName);
		Session.Do("run 3");
		Assert.Equal("t1", Engine.sceneName);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(1, Session.Game.qualityLevel);
		Assert.Equal("1", Session.Find<TextMesh>("QualityCounter").text);
	}

	[Fact]
	public void Garage_WrapsThroughTheCarsAndShowsLockedOnesInBlack() {
		// With unlocked=1 the chooser opens on car 1. Right goes to car 2, which is locked, so it
		// is drawn in black and needs 80 points. Three lefts go 2→1→0→5, wrapping to car 5, which
		// asks to finish the game. Two rights go 5→0→1.
		Session.Boot("points=40 unlocked=1");
		Session.Do("click Play");
		CarChooser chooser = Session.Game.CarChooserScript;
		Assert.Equal(1, chooser.currentCar);
		Assert.Equal("car1", Session.CarModel.allRenderer[0].material.name);
		Session.Do("click CarRight");
		Assert.Equal("black", Session.CarModel.allRenderer[0].material.name);
		Assert.Equal("80", Session.Find<TextMesh>("PointsNeededForUnlock").text);
		Session.Do("click CarLeft", "click CarLeft", "click CarLeft");
		Assert.Equal(5, chooser.currentCar);
		Assert.Equal("Finish \nthe Game", Session.Find<TextMesh>("PointsNeededForUnlock").text);
		Session.Do("click CarRight", "click CarRight");
		var radio = Session.Find<AudioSource>("Radio");
		// The radio holds car 1's clip but stays silent in the garage, and it only plays once a
		// run has started and one frame has gone by.
		Assert.Equal(("radio1", false), (radio.clip.name, radio.isPlaying));
		Session.Do("click StartGame", "run 1");
		Assert.True(radio.isPlaying);
	}

	[Fact]
	public void StartGame_StartsARunWithAnUnlockedCarOnly() {
		Session.Boot();
		// With no prefs, car 1 is locked, so StartGame stays in the Garage with the menu camera
		// on. Going back to car 0 starts Driving and makes MainCamera the main camera.
		Session.Do("click Play", "click CarRight", "click StartGame");
		Assert.Equal(PlayState.Garage, Session.Game.currentState);
		Assert.True(Session.Find<Camera>("MenuCamera").enabled);
		Session.Do("click CarLeft", "click StartGame");
		Assert.Equal(PlayState.Driving, Session.Game.currentState);
		Assert.False(Session.Find<Camera>("MenuCamera").enabled);
		Assert.Same(Session.Find<Camera>("MainCamera"), Camera.main);
	}

	[Fact]
	public void Driving_MovesTheCarUsesFuelAndSteersByTheAxis() {
		Session.Boot();
		// After 50 frames the car is between z 20 and 30 and fuel has fallen to about 9. The fuel
		// gauge is drawn as the empty image first and the full image over it.
		Session.Do("click Play", "click StartGame", "run 50");
		Assert.InRange(Session.Car.z, 20, 30);
		Assert.InRange(Session.Game.fuelLevel, 8.9f, 9.1f);
		Assert.Equal(Session.Game.coinsCollected.ToString(), Session.Find<GUIText>("PointsLabel").text);
		Assert.Equal(new[] { "fuelEmpty", "fuelFull" }, GUI.drawn.Select(d => d.image.name));
		Assert.False(Session.Find<Renderer>("Play").enabled);
		Session.Do("steer -1", "run 10");
		Assert.True(Session.Car.x < -0.5f);
		// The main camera trails the car by exactly 10 on z, checked to 3 decimals.
		Assert.Equal(Session.Car.z - 10, Session.Find("MainCamera").transform.position.z, 3);
	}

	[Fact]
	public void EndlessRoad_LaysATileAheadAndHidesThePassedOne() {
		Session.Boot();
		// The starter tile is 120 long, so after 100 frames one of tiles 1 to 4 is active at z
		// 120. After 300 more frames the starter is hidden, that tile is the current world and a
		// further tile sits at z 240.
		Session.Do("click Play", "click StartGame", "run 100");
		WorldManager manager = Session.Worlds;
		GameObject ahead = manager.worlds.Single(w => w.activeSelf && w.transform.position.z == 120);
		Assert.InRange(System.Array.IndexOf(manager.worlds, ahead), 1, 4);
		Session.Do("run 300");
		Assert.False(manager.worlds[0].activeSelf);
		Assert.Equal(ahead.name, Session.Game.currentWorld);
		Assert.Contains(manager.worlds, w => w.activeSelf && w.transform.position.z == 240);
	}

	[Fact]
	public void Pickups_CoinCountsOnceFliesAndHidesAndGasFillsTheTank() {
		Session.Boot();
		// Lay(1) puts tile 1 after the starter. The fuel check then waits for the car to pass z
		// 192 and expects the tank to be above 9 again.
		Session.Lay(1);
		Session.Do("click Play", "click StartGame", "run 40");
		Assert.Equal(1, Session.Game.coinsCollected);
		// The coin that was taken is the one above y 1. Its model child shrinks while it flies,
		// and 30 frames later the coin is inactive.
		Coin coin = Engine.sceneObjects.Select(g => g.GetComponent<Coin>()).First(c => c != null && c.transform.position.y > 1);
		Assert.True(coin.transform.GetChild(0).localScale.x < 1);
		Session.Do("run 30");
		Assert.False(coin.gameObject.activeSelf);
		Session.Until(() => Session.Car.z > 192);
		Assert.True(Session.Game.fuelLevel > 9);
	}

	[Fact]
	public void Crash_OnADeathColliderStopsTheEngineLightsTheFireAndKnocksTheCone() {
		Session.Boot();
		// By frame 150 the car has knocked the cone forward with a sideways speed of 2 to 5.
		// Steering right for 15 frames then drives into the barrier: the fire and crash sound
		// start, the engine stops and the car is thrown above y 0.5.
		Session.Do("click Play", "click StartGame", "run 150");
		Rigidbody cone = Session.Find<Rigidbody>("cone");
		Assert.True(cone.velocity.z > 0);
		Assert.InRange(System.Math.Abs(cone.velocity.x), 2, 5);
		Session.Do("steer 1", "run 15", "steer 0", "run 70");
		Assert.Equal(PlayState.Crashed, Session.Game.currentState);
		CarModel car = Session.CarModel;
		Assert.Equal((true, true, false), (car.Fire.isPlaying, car.CrashAudio.isPlaying, car.EngineAudio.isPlaying));
		Assert.True(Session.Car.y > 0.5f);
	}

	[Fact]
	public void RunOver_AddsThePointsShowsTheNewCarAndRestartsFresh() {
		Session.Boot("points=25");
		Session.Crash();
		int distance = (int) Session.Car.z, coins = Session.Game.coinsCollected;
		Session.Do("run 101");
		Assert.Equal("Distance: " + distance, Session.Find<GUIText>("Distance").text);
		Assert.Equal("Coins: " + coins, Session.Find<GUIText>("Points").text);
		// Points add up as saved + distance/10 (integer division) + coins. For example, z 93.7
		// gives distance 93, so with 4 coins the total is 25 + 9 + 4 = 38.
		Assert.Equal(25 + distance / 10 + coins, PlayerPrefs.GetInt("points"));
		Session.Do("run 105");
		// The run's result unlocks car 1. The chooser shows it, and the menu camera is the only
		// enabled camera.
		Assert.Equal(PlayState.NewCarEvent, Session.Game.currentState);
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("unlocked"), Session.Game.CarChooserScript.currentCar));
		Assert.Same(Session.Find<Camera>("MenuCamera"), Engine.sceneObjects.Select(g => g.GetComponent<Camera>()).Single(c => c != null && c.enabled));
		Session.Do("run 51");
		Assert.Equal(PlayState.Crashed, Session.Game.currentState);
		Assert.Same(Session.Find<Camera>("MainCamera"), Camera.main);
		Assert.True(Session.Find<GUIText>("Restart").enabled);
		// A tap at (280, 120) hits Restart. Coins go to 0, the car goes to z 5 with identity
		// rotation (w 1) and the label hides.
		Session.Do("tap 280 120");
		Assert.Equal(PlayState.Driving, Session.Game.currentState);
		Assert.Equal((0, 5f, 1f), (Session.Game.coinsCollected, Session.Car.z, Session.Game.Player.rotation.w));
		Assert.False(Session.Find<GUIText>("Restart").enabled);
	}

	[Fact]
	public void FrameRate_SlowFramesLowerTheQualityAndTheFigureShows() {
		Session.Boot();
		Session.Drive();
		// Runs 230 frames of 0.05 s each, which is 20 fps and shows as "20.00". Smart FPS lowers
		// quality from 4 to 3 and writes it to the debug log.
		Session.Do("run 230 0.05");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal(3, Session.Game.qualityLevel);
		Assert.Equal("20.00", Session.Find<GUIText>("FPS").text);
		Assert.Contains("Quality: 3", Session.Find<GUIText>("DebugLog").text);
	}

	[Fact]
	public void Analytics_SendsTheGamesEventsToTheHelper() {
		Session.Boot();
		// Boot logs a game,start event with value 0. Quitting logs the device's minimum-FPS event.
		Assert.True(Session.Logged("Analytics (UA-XXXXXXXX-X www.driving-game.example/GenerikDriver/Desktop): ExampleStudio,GenerikDriver,game,start,0"));
		Session.Do("quit");
		Assert.True(Session.Logged("ExampleStudio,GenerikDriver,FPS-DeviceMinimum,Stand-in device,"));
	}

	[Fact]
	public void LevelDesignTools_BakedTheTilesAndRunFromTheMenu() {
		Session.Boot("points=9");
		WorldManager manager = Session.Worlds;
		// Each tile is 120 long, rmW lists each tile's ReleaseMeWorld in the same order, and the
		// decider has one flag per tile, 0 to 6.
		Assert.All(manager.lengths, length => Assert.Equal(120, length));
		Assert.Equal(manager.worlds.Select(w => w.GetComponent<ReleaseMeWorld>()), manager.rmW);
		Assert.Equal(7, manager.worldDecider.Length);
		GameObject starter = manager.worlds[0];
		Assert.Equal("tile0", starter.transform.Find("setLevelCollider").GetComponent<setCurrentLevel>().worldName);
		Assert.Equal(6, starter.transform.Find("modelParent").childCount);
		Assert.Equal(new[] { "coin(Clone)", "coin(Clone)", "coin(Clone)", "cone" }, starter.GetComponent<ReleaseMeWorld>().AllObjects.Select(o => o.name));
		// "menu" commands run editor menu items: resetting points to 0, updating the arm gate and
		// extending its arm to 90°.
		Session.Do("menu Game Reset Points", "menu armGate(Clone) update", "menu armGate(Clone) extendArm");
		Assert.Equal(0, PlayerPrefs.GetInt("points"));
		Assert.Equal(90, Session.Find("arm").transform.localRotation.eulerAngles.y, 3);
		Session.Lay(5);
		Session.Do("run 1");
		// Vectors are compared as strings, so values agree at Vector3.ToString's printed precision
		// rather than needing exact float equality.
		Assert.Equal(new Vector3(3, 0, 3).ToString(), Session.Find("board").transform.localPosition.ToString());
		Assert.Equal(new Vector3(0, 0, 40).ToString(), Session.Find("menuRoad2").transform.position.ToString());
		Assert.Equal(new Vector3(200, 456, 0).ToString(), Session.Find("MenuLogo").transform.position.ToString());
	}
}
