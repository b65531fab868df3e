/*
 * Checks the edge cases behind the jobs, such as locked and unlocked cars, the bounds of the
 * quality counter, running out of fuel, spawn chances, world picking, the scenery triggers, the
 * end-of-run screens, frame-rate quality and analytics. Each test boots through Session and then
 * either plays commands or sets fields directly on Game, WorldManager or a pickup. It then reads
 * the state, prefs or log that comes out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on, grouped by part.</summary>
public class RuleTests {
	[Fact]
	public void Boot_OnADesktopWithNothingSavedShowsTheWebSplashAtQualityFourWithoutTouchButtons() {
		// With no saved prefs on a desktop, the game uses the web splash and quality 4, and none
		// of LeftButton, RightButton or Exit is active.
		string splash = Session.BootShowingSplash();
		Assert.Contains("texture WebSplash", splash);
		Assert.DoesNotContain("MobileSplash", splash);
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.DoesNotContain(new[] { "LeftButton", "RightButton", "Exit" }, name => Session.Find(name).activeInHierarchy);
	}

	[Fact]
	public void QualityCounter_StaysWithinTheLevels() {
		// The counter is clamped: QualityUp at 5 stays at 5, and seven QualityDown clicks from 5
		// stop at 0.
		Session.Boot("quality=5");
		Session.Do("click Options", "click QualityUp");
		Assert.Equal("5", Session.Find<TextMesh>("QualityCounter").text);
		for (int i = 0; i < 7; i++) Session.Do("click QualityDown");
		Assert.Equal("0", Session.Find<TextMesh>("QualityCounter").text);
	}

	[Fact]
	public void CarChooser_UnlocksBySavedLevelFinishedFlagAndCheatAndWrapsRight() {
		Session.Boot("unlocked=2");
		CarChooser chooser = Session.Game.CarChooserScript;
		// Sets the chosen car and returns isUnlocked as 1 or 0. With unlocked=2, car 2 is open and
		// cars 3 and 5 are not.
		int At(int car) {
			chooser.currentCar = car;
			return chooser.isUnlocked();
		}
		Assert.Equal((1, 0, 0), (At(2), At(3), At(5)));
		PlayerPrefs.SetInt("unlocked", 9);
		// unlocked=9 opens car 4, but car 5 still needs the "finished" flag. With unlocked 0,
		// cheatyUnlock alone opens car 3.
		Assert.Equal((1, 0), (At(4), At(5)));
		PlayerPrefs.SetInt("finished", 1);
		Assert.Equal(1, At(5));
		PlayerPrefs.SetInt("unlocked", 0);
		Session.Game.cheatyUnlock = true;
		Assert.Equal(1, At(3));
		chooser.currentCar = 5;
		// Clicking CarRight on car 5 wraps to car 0.
		Session.Do("click Play", "click CarRight");
		Assert.Equal(0, chooser.currentCar);
	}

	[Fact]
	public void Fuel_RunsOutToRollingThenOutOfFuelWithTheEngineOff() {
		Session.Boot();
		Session.Do("click Play", "click StartGame", "run 1");
		// Two frames after fuel is set to 0.01, the tank reads exactly 0 and the car is Rolling.
		// Once out of fuel, the engine and smoke stop and z does not change over 10 frames.
		Session.Game.fuelLevel = 0.01f;
		Session.Do("run 2");
		Assert.Equal((PlayState.Rolling, 0f), (Session.Game.currentState, Session.Game.fuelLevel));
		Session.Until(() => Session.Game.isOutOfFuel());
		CarModel car = Session.CarModel;
		Assert.False(car.EngineAudio.isPlaying || car.Smoker.isPlaying);
		float z = Session.Car.z;
		Session.Do("run 10");
		Assert.Equal(z, Session.Car.z);
	}

	[Fact]
	public void Steering_ByTouchAndMouseButtonsOnlyOnTheGround() {
		Session.Boot("", DeviceType.Handheld);
		// A touch at (100, 100) steers left and shows the pressed texture. A bare "touch" releases
		// it, and a tap at (700, 100) pushes the car right.
		Session.Do("click Play", "click StartGame", "touch 100 100", "run 10");
		Assert.True(Session.Car.x < -0.2f);
		Assert.Equal("leftPressed", Session.Find<GUITexture>("LeftButton").texture.name);
		Session.Do("touch", "run 1");
		Assert.Equal("left", Session.Find<GUITexture>("LeftButton").texture.name);
		Session.Do("run 50", "tap 700 100");
		Assert.True(Session.Game.Player.rigidbody.velocity.x > 0);
		Session.Game.Player.position = new Vector3(15, 0, Session.Car.z);
		Session.Game.Player.rigidbody.velocity = Vector3.zero;
		// With the car moved to x 15 and its velocity zeroed, steering left for 10 frames leaves x
		// at exactly 15.
		Session.Do("steer -1", "run 10");
		Assert.Equal(15, Session.Car.x);
	}

	[Fact]
	public void JumpRamp_DoublesTheStepAndTheShadowKeepsWithTheCar() {
		Session.Boot();
		Session.Do("click Play", "click StartGame", "run 50");
		float gap = Session.Car.z - Session.Find("Shadow").transform.position.z, z = Session.Car.z;
		Session.Do("run 1");
		// A normal frame moves the car 0.4. Past z 68 a frame moves it 0.8, and the shadow keeps
		// the same gap behind the car.
		Assert.Equal(0.4f, Session.Car.z - z, 3);
		Session.Until(() => Session.Car.z > 68);
		z = Session.Car.z;
		Session.Do("run 1");
		Assert.Equal(0.8f, Session.Car.z - z, 3);
		Assert.Equal(gap, Session.Car.z - Session.Find("Shadow").transform.position.z, 3);
	}

	[Fact]
	public void ShowOnlyInCertainPhase_ShowsTheGarageOnlyInTheGarage() {
		Session.Boot();
		// The garage's CarLeft button is hidden at the menu and shows one frame after Play.
		Renderer left = Session.Find<Renderer>("CarLeft");
		Assert.False(left.enabled);
		Session.Do("click Play", "run 1");
		Assert.True(left.enabled);
	}

	[Fact]
	public void WorldPick_StaysInTheUnlockedTilesAndCoinsUnlockTheRest() {
		Session.Boot();
		WorldManager manager = Session.Worlds;
		// A threshold of 1000 coins keeps the picks within tiles 1 to 4. Fuel is topped up after
		// every ten frames so the run lasts. Tiles count as laid only if they are active at these
		// checks.
		manager.nextWorldEnabledAfterEveryXCoins = 1000;
		Session.Drive();
		var laid = new HashSet<int>();
		void Drive(int frames) {
			for (int i = 0; i < frames; i += 10) {
				Session.Do("run 10");
				Session.Game.fuelLevel = 100;
				laid.UnionWith(Enumerable.Range(1, 6).Where(k => manager.worlds[k].activeSelf));
			}
		}
		Drive(1500);
		Assert.Equal(new[] { 1, 2, 3, 4 }, laid.OrderBy(k => k));
		// With a threshold of 1 and 10 coins collected, tile 6 gets picked, and no log line starts
		// with "Error".
		manager.nextWorldEnabledAfterEveryXCoins = 1;
		Session.Game.coinsCollected = 10;
		laid.Clear();
		Drive(2000);
		Assert.Contains(6, laid);
		Assert.DoesNotContain(Engine.log, line => line.StartsWith("Error"));
	}

	[Fact]
	public void WorldDecider_PicksOnlyFlaggedTilesAndIsSwitchedOffWithOnlyTheStarterFlagged() {
		Session.Boot();
		WorldManager manager = Session.Worlds;
		// Lay(3) puts tile 3 right after the starter, at z 120.
		Session.Lay(3);
		Assert.Equal((true, 120f), (manager.worlds[3].activeSelf, manager.worlds[3].transform.position.z));
		manager.worldDecider = new bool[7];
		manager.worldDecider[0] = true;
		// With only the starter flagged, checkWorldDecider switches the decider off.
		manager.checkWorldDecider();
		Assert.False(manager.worldDeciderEnabled);
	}

	[Fact]
	public void ReleaseMe_HidesPassedObjectsAndRestoresATileWhenItIsLaidAgain() {
		Session.Boot();
		GameObject starter = Session.Worlds.worlds[0];
		var coins = starter.GetComponentsInChildren<Coin>();
		// Forcing 100% makes every starter coin appear. Past z 85 the passed coins and tree are
		// hidden. reset() shows them again, with each coin back at y 0 and model scale 1.
		foreach (var c in coins) c.probabilityInPercent = 100;
		Session.Drive();
		Session.Until(() => Session.Car.z > 85);
		Assert.False(Session.Find("tree(Clone)").activeSelf);
		Assert.All(coins, c => Assert.False(c.gameObject.activeSelf));
		Session.Worlds.reset();
		Assert.All(coins, c => Assert.Equal((true, 0f, 1f), (c.gameObject.activeSelf, c.transform.localPosition.y, c.transform.GetChild(0).localScale.x)));
		Assert.True(Session.Find("tree(Clone)").activeSelf);
	}

	[Fact]
	public void Pickups_SpawnChancesAtTheirEdgesAndACoinCountsOnce() {
		Session.Boot();
		int Spawned(MonoBehaviour pickup, float percent) {
			// Both Coin and gas have a public probabilityInPercent field, set here by reflection.
			// Each of the 300 toggles counts whether the object stays active after
			// SetActive(true).
			pickup.GetType().GetField("probabilityInPercent").SetValue(pickup, percent);
			int shown = 0;
			for (int i = 0; i < 300; i++) {
				pickup.gameObject.SetActive(false);
				pickup.gameObject.SetActive(true);
				if (pickup.gameObject.activeSelf) shown++;
			}
			return shown;
		}
		Session.Lay(1);
		Coin coin = Session.Worlds.worlds[1].GetComponentsInChildren<Coin>()[0];
		gas gas = Session.Worlds.worlds[1].GetComponentsInChildren<gas>()[0];
		// At 30%, about 90 of 300 are expected. The 60 to 130 range allows for chance, while 0%
		// and 100% must be exact.
		Assert.InRange(Spawned(coin, 30), 60, 130);
		Assert.Equal((0, 300, 300, 0), (Spawned(coin, 0), Spawned(coin, 100), Spawned(gas, 100), Spawned(gas, 0)));
		Session.Drive();
		Collider car = Session.Game.Player.Find("collider").GetComponent<Collider>();
		Engine.SendMessage(coin.gameObject, "OnTriggerEnter", car);
		Engine.SendMessage(coin.gameObject, "OnTriggerEnter", car);
		// Sending OnTriggerEnter twice to the same coin adds only one to the count.
		Assert.Equal(1, Session.Game.coinsCollected);
	}

	[Fact]
	public void Coin_BelowQualityFourUsesTheFastModelAndDoesNotFly() {
		Session.Boot("quality=3");
		Session.Do("click Play", "click StartGame", "run 40");
		Coin coin = Session.Worlds.worlds[0].GetComponentsInChildren<Coin>().First(c => c.transform.GetChild(0).localScale.x < 1);
		// Below quality 4 the coin uses the fast model and stays at y 0 instead of flying.
		Assert.Equal(("coinModelFast(Clone)", 0f), (coin.transform.GetChild(0).name, coin.transform.position.y));
	}

	[Fact]
	public void Scenery_CatBoxMeowsAndSparksTheTruckBlinksAndDrives() {
		Session.Boot();
		GameObject tile = Session.Lay(2);
		Session.Drive();
		TooClose truck = tile.GetComponentsInChildren<TooClose>()[0];
		float truckZ = truck.transform.position.z;
		// As the car nears the truck on tile 2, its sound starts. Over the next 20 frames its
		// light shows both states, and the truck moves forward.
		Session.Until(() => truck.audioSource.isPlaying);
		var lights = new HashSet<bool>();
		for (int i = 0; i < 20; i++, Session.Do("run 1")) lights.Add(truck.light1.enabled);
		Assert.Equal(2, lights.Count);
		Assert.True(truck.transform.position.z > truckZ);
		Session.Until(() => Session.Car.z > 208);
		// Past z 208 the cat box meows and the car's sparkles play.
		Assert.True(tile.GetComponentsInChildren<CatBox>()[0].audio.isPlaying);
		Assert.True(Session.CarModel.Sparkles.isPlaying);
	}

	[Fact]
	public void Scenery_RockFallsArmSwingsAndTheFinishLineSetsTheFlag() {
		Session.Boot();
		Rigidbody rock = Session.Lay(1).GetComponentsInChildren<AgressiveRock>()[0].rigidbody;
		Transform arm = Session.Lay(3).GetComponentsInChildren<MoveArm>()[0].Arm;
		Session.Lay(6);
		Session.Drive();
		// The rock drops once the car is near z 190. The arm swings past 89° and, 26 frames later,
		// is back at 0°. The finish line on tile 6 sets "finished" near z 455 to 460.
		Session.Until(() => !rock.isKinematic);
		Assert.InRange(Session.Car.z, 189, 191);
		Assert.True(rock.velocity.y < 0);
		Session.Until(() => arm.localRotation.eulerAngles.y > 89);
		Session.Do("run 26");
		Assert.Equal(0, arm.localRotation.eulerAngles.y, 3);
		Session.Until(() => PlayerPrefs.GetInt("finished") == 1);
		Assert.InRange(Session.Car.z, 455, 460);
	}

	[Fact]
	public void Scenery_ACrashLaunchesTheCrateOnceAndTheTruckLeavesOnLowQuality() {
		Session.Boot("quality=2");
		GameObject tile = Session.Lay(3);
		Rigidbody crate = tile.GetComponentsInChildren<launchOnCollision>()[0].rigidbody;
		Session.Lay(2);
		Session.Crash();
		// At quality 2 the crash launches the crate at (0, 5, 2) and moves its lid to layer 13,
		// and tile 2 has no truck.
		Assert.Equal(new Vector3(0, 5, 2).ToString(), crate.velocity.ToString());
		Assert.Equal(13, crate.transform.Find("lid").gameObject.layer);
		Assert.Empty(Session.Worlds.worlds[2].GetComponentsInChildren<TooClose>());
	}

	[Fact]
	public void RunOver_BackLeavesForTheGarageWithTheRunReset() {
		Session.Boot();
		Session.Crash();
		Session.Until(() => Session.Find<GUIText>("Back").enabled);
		// A tap at (500, 120) hits Back. This returns to the garage with only the menu camera on
		// and the run reset, and a new run can start.
		Session.Do("tap 500 120");
		Assert.Equal(PlayState.Garage, Session.Game.currentState);
		Assert.Equal((true, false), (Session.Find<Camera>("MenuCamera").enabled, Session.Find<Camera>("MainCamera").enabled));
		Assert.Equal((0, 5f), (Session.Game.coinsCollected, Session.Car.z));
		Assert.False(Session.Find<GUIText>("Back").enabled);
		Session.Do("click StartGame", "run 50");
		Assert.Equal(PlayState.Driving, Session.Game.currentState);
	}

	[Fact]
	public void RunOver_TheLevelNeedsMoreThanItsPointsAndOutOfFuelEndsARunToo() {
		Session.Boot("unlocked=1");
		Session.Do("click Play", "click StartGame", "run 1");
		Session.Game.fuelLevel = 0.01f;
		// Running dry ends the run. It saves points and logs deathBy OutOfFuel with value 0.
		Session.Until(() => PlayerPrefs.GetInt("points") > 0);
		Assert.True(Session.Logged("GenerikDriver,deathBy,OutOfFuel,0"));
		PlayerPrefs.SetInt("points", 80);
		Session.Until(() => Session.Find<GUIText>("Restart").enabled);
		// Even with 80 points, unlocked stays 1 once Restart shows.
		Assert.Equal((PlayState.OutOfFuel, 1), (Session.Game.currentState, PlayerPrefs.GetInt("unlocked")));
	}

	[Fact]
	public void FrameRate_StaysWithoutSmartFPSAndLogsEachWorldsAverage() {
		Session.Boot();
		// Without smart FPS, 20 fps keeps quality at 4, and the world's average FPS is logged
		// under Garage.
		Session.Find<FPS>("FPS").enableSmartFPS = false;
		Session.Drive();
		Session.Do("run 230 0.05");
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.True(Session.Logged("GenerikDriver,FPS-Worlds,Garage,20"));
	}

	[Fact]
	public void Analytics_NeedsTheNetworkAndTheDebugLogNeedsNoAnalytics() {
		Session.Boot();
		// Offline, logEvent logs "No Network reachable" and not the event itself. With analytics
		// off, debugAnalytics still writes the EventLog line.
		Application.internetReachability = NetworkReachability.NotReachable;
		Session.Game.logEvent("test", "offline", 1);
		Assert.True(Session.Logged("No Network reachable"));
		Assert.False(Session.Logged("test,offline"));
		Session.Game.enableAnalytics = false;
		Session.Game.debugAnalytics = true;
		Session.Game.logEvent("test", "debug", 2);
		Assert.Equal("EventLog: GenerikDriver,test,debug,2", Engine.log.Last());
	}

	[Fact]
	public void EditorTools_RebuildPrefabsOnceAndReplaceAStaleLevelCollider() {
		Session.Boot();
		GameObject items = Session.Worlds.worlds[4].transform.Find("items").gameObject;
		// Running the update twice still leaves exactly one child in each Prefab slot.
		Session.Do("menu items Do Update", "menu items Do Update");
		Assert.All(items.GetComponentsInChildren<Prefab>(), slot => Assert.Equal(1, slot.transform.childCount));
		WorldData data = Session.Worlds.worlds[4].GetComponent<WorldData>();
		GameObject old = data.nextWorldCollider;
		data.colliderIsSet = false;
		Session.Do("menu tile4 Update WorldData");
		// Once colliderIsSet is cleared, the update destroys the old collider, which Unity's ==
		// then reports as null, and makes a new one named "tile4".
		Assert.True(old == null);
		Assert.Equal("tile4", data.nextWorldCollider.GetComponent<setCurrentLevel>().worldName);
	}
}
