/*
 * Runs the end-of-run screen. Once the game reports a crash or an empty tank, it records the run's
 * coins and distance, logs statistics, and adds the points to the saved total. It then shows the
 * results in timed steps while a dark overlay fades in. Next it counts both numbers down to zero
 * with a falling sound pitch, then either raises the saved unlocked level and starts an event, or
 * shows the restart and back buttons. The flags isWorking, hasCrashed, hasUpdatedValues and
 * hasSaved keep these stages in order, and reset clears all of them.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public partial class CrashGUI : MonoBehaviour {


	
	public float timeToSleepInSeconds;
	
	public GUIText points;
	
	public GUIText restartText;
	
	public GUIText backText;
	
	public CarChooser carChooser;
	
	public WorldManager worldManager;
	
	public GUIText distance;
	
	public Camera MainCamera;
	
	public Camera MenuCamera;
	
	public GUIText levelBar;
	
	public GUITexture background;
	
	public GUITexture DeathScreen;
	
	private int pointsCounter;
	
	private int distanceCounter;
	
	private int coinsSpeedModifier;
	
	private int distanceSpeedModifier;
	
	private bool hasCrashed;
	
	private bool isWorking;
	
	private bool hasUpdatedValues;
	
	private bool hasSaved;
	
	private bool deathScreenChangeBack;
	public CrashGUI() {
		this.timeToSleepInSeconds = 1;
	}

	public virtual void Start () {
		this.pointsCounter = 0;
		this.distanceCounter = 0;
		this.coinsSpeedModifier = 0;
		this.distanceSpeedModifier = 0;
		this.hide();
	}
	
	public virtual void Update () {
		if(!this.isWorking && !this.hasCrashed) {
			if(Game.instance.isCrashed() || Game.instance.isOutOfFuel()) {
				// isWorking stops this block from running again while the coroutine waits. The
				// coroutine later sets hasCrashed, which starts the countdown stage.
				this.isWorking = true;
				StartCoroutine(this.showPointsWithLag());
				this.pointsCounter = Game.instance.coinsCollected;
				// The distance is the player's z position taken as a whole number.
				this.distanceCounter = UnityBuiltins.parseInt(Game.instance.Player.position.z);
				this.distance.text = "Distance: " + this.distanceCounter;
				this.points.text = "Coins: " + this.pointsCounter;
				this.updateDeathScreen();
				if(!this.hasSaved) {
					if(Game.instance.isCrashed()) {
						Game.instance.logEvent("deathBy", "Crash", 0);
					} else {
						Game.instance.logEvent("deathBy", "OutOfFuel", 0);
					}
					Game.instance.logEvent("deathWorld", Game.instance.currentWorld, 0);
					Game.instance.logEvent("death", "coins", this.pointsCounter);
					Game.instance.logEvent("death", "distance", this.distanceCounter);
					// Points are distance / 10 in integer division plus coins. For example, a
					// distance of 1234 and 56 coins gives 123 + 56 = 179.
					Game.instance.logEvent("death", "points", (this.distanceCounter / 10) + this.pointsCounter);
					// hasSaved makes this addition to the saved total happen only once per run.
					PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + (this.distanceCounter / 10) + this.pointsCounter);
					PlayerPrefs.Save();
					// update totalpoints from main menu once
					TotalPoints.shouldIUpdate = true;
					this.hasSaved = true;
				}
			}
		}
		if(this.hasCrashed && !Game.instance.isCrashed() && Game.instance == null) {
			this.hasCrashed = false;
			this.hide();
		}
		if(this.hasCrashed) {
			// While the results are showing, the overlay fade and the countdown each move one step
			// per frame.
			this.updateDeathScreen();
			if(!this.hasUpdatedValues) {
				this.updateValues();
			}
			if(!this.levelBar.enabled) {
				this.levelBar.enabled = true;
			}
			// Touch and mouse input are both checked. Each button clears hasCrashed and hides the
			// screen before it acts.
			foreach (Touch touch in Input.touches) {
    			if(this.restartText.enabled && this.restartText.HitTest(touch.position)) {
    				this.hasCrashed = false;
					this.hide();
					this.Restart();
    			}
				if(this.backText.enabled && this.backText.HitTest(touch.position)) {
					this.hasCrashed = false;
					this.hide();
					this.Back();
				}
			}
			// on android or for testing in the editor
			if(Input.GetMouseButtonDown(0)) {
				if(this.restartText.enabled && this.restartText.HitTest(Input.mousePosition)) {
					this.hasCrashed = false;
					this.hide();
					this.Restart();
				}
				if(this.backText.enabled && this.backText.HitTest(Input.mousePosition)) {
					this.hasCrashed = false;
					this.hide();
					this.Back();
				}
			}
		}
	}
	
	/// <summary>
	/// A linear remap: map(50, 0, 100, 1, 2) gives 1.5. If istart equals istop, the float division
	/// gives infinity or NaN.
	/// </summary>
	public static float map ( float val, float istart, float istop, float ostart, float ostop  )  {
		return ostart + (ostop - ostart) * ((val - istart) / (istop - istart));
	}
	
	/// <summary>
	/// Also clears isWorking and makes the overlay fully transparent, so the next fade starts again
	/// from zero.
	/// </summary>
	private void hide () {
		this.points.enabled = false;
		this.restartText.enabled = false;
		this.backText.enabled = false;
		this.distance.enabled = false;
		this.isWorking = false;
		this.levelBar.enabled = false;
		this.background.enabled = false;
		var color = this.DeathScreen.color;
		color.a = 0;
		this.DeathScreen.color = color;
	}
	
	/// <summary>
	/// Shows the results in two steps: the totals after the first delay, then hasCrashed after the
	/// second delay, which starts the countdown.
	/// </summary>
	private IEnumerator showPointsWithLag () {
		yield return (new WaitForSeconds(this.timeToSleepInSeconds));
		this.points.enabled = true;
		this.distance.enabled = true;
		this.background.enabled = true;
		yield return (new WaitForSeconds(this.timeToSleepInSeconds));
		this.hasCrashed = true;
	}
	
	private IEnumerator showButtonsWithLag () {
		yield return (new WaitForSeconds(0));
		this.restartText.enabled = true;
		this.backText.enabled = true;
	}
	
	private void updateDeathScreen () {
		// The alpha rises by 0.01 per frame until it reaches 0.4, which takes about 40 frames from
		// zero.
		if(!(this.DeathScreen.color.a >= 0.4f)) {
			var color = this.DeathScreen.color;
			color.a += 0.01f;
			this.DeathScreen.color = color;
		}
	}
	
	private void updateValues () {
		if(this.coinsSpeedModifier == 0 && Game.instance.coinsCollected != 0) {
			// Step sizes are set once, so larger totals count down faster. For example, 250 coins
			// gives 2 per frame and a distance of 1234 gives 24 per frame, with a minimum of 1.
			// With no coins the step stays 0 and the coin loop does nothing.
			this.coinsSpeedModifier = (Game.instance.coinsCollected / 100);
			if(this.coinsSpeedModifier < 1) {
				this.coinsSpeedModifier = 1;
			}
		}
		if(this.distanceSpeedModifier == 0) {
			if(UnityBuiltins.parseInt(Game.instance.Player.position.z) != 0) {
				this.distanceSpeedModifier = (UnityBuiltins.parseInt(Game.instance.Player.position.z) / 50);
				if(this.distanceSpeedModifier < 1) {
					this.distanceSpeedModifier = 1;
				}
			}
		}
		for (int index = 0; index < this.coinsSpeedModifier; index++) {
			if(this.pointsCounter > 0) {
				this.pointsCounter--;
			} else {
				break;
			}
		}
		for (int index = 0; index < this.distanceSpeedModifier; index++) {
			if(this.distanceCounter > 0) {
				this.distanceCounter--;
			} else {
				break;
			}
		}
		if(this.pointsCounter == 0 && this.distanceCounter == 0) {
			if(!this.hasUpdatedValues) {
				int level = 0;
				// level ends up as the last index, in array order, whose threshold the saved total
				// is above, or 0 if there is none.
				for (int index = 0; index < Game.instance.GamePoints.Length; index++) {
					if(PlayerPrefs.GetInt("points") > Game.instance.GamePoints[index]) {
						level = index;
					}
				}
				this.hasUpdatedValues = true;
				// A level higher than the saved one is stored and starts the event coroutine
				// instead of showing the buttons.
				if(level > PlayerPrefs.GetInt("unlocked")) {
					PlayerPrefs.SetInt("unlocked", level);
					PlayerPrefs.Save();
					StartCoroutine(this.showEvent());
				} else {
					StartCoroutine(this.showButtonsWithLag());
				}
			}
		} else {
			// The pitch starts at 2, when nothing has been counted down, and moves toward 1 as the
			// counters fall. It is 1.5 when half of the combined total remains.
			this.audio.pitch = map(this.pointsCounter + this.distanceCounter, 0, Game.instance.coinsCollected + UnityBuiltins.parseInt(Game.instance.Player.position.z), 1, 2);
			if(!this.audio.isPlaying) {
				this.audio.Play();
			}
		}
		// With integer division this reads coins + z/10 - (remaining coins + remaining
		// distance/10), the points counted so far. For 56 coins and z 1234, it goes from 0 to 179.
		this.levelBar.text = (Game.instance.coinsCollected + UnityBuiltins.parseInt(Game.instance.Player.position.z) / 10 - (this.pointsCounter + this.distanceCounter / 10)) + "";
	}
	
	private void Restart () {
		Game.instance.currentState = PlayState.Driving;
		this.reset();
	}
	
	public virtual void reset () {
		this.pointsCounter = 0;
		this.distanceCounter = 0;
		this.coinsSpeedModifier = 0;
		this.distanceSpeedModifier = 0;
		this.hasCrashed = false;
		this.isWorking = false;
		this.hasUpdatedValues = false;
		this.hasSaved = false;
		// Resets the player movement, then the game, then the world, and finally rebuilds the
		// shown car.
		Game.instance.PlayerMovementScript.reset();
		Game.instance.reset();
		this.worldManager.reset();
		this.carChooser.changeToCar();
	}
	
	public virtual void Main() {
	}
}
