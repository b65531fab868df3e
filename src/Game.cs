/*
 * The central game singleton, which other scripts read through Game.instance for the play state,
 * coin counts, fuel values and current world. Start registers the instance and syncs the quality
 * level to coins. When analytics is enabled and the network is reachable, it also sets up
 * analytics and logs start and device events. setNewWorld logs the coins from the world being left
 * and restarts the per-world FPS average; at quit, the exit time and device FPS figures are
 * logged. isOnRoad groups the driving, crashed, rolling and out-of-fuel states.
 */
using UnityEngine;

//Singleton
[System.Serializable]
public class Game : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, and the other scripts dereference it without checks.
	/// </summary>
	[System.NonSerialized]
	static public Game instance;
	
	public int coinsCollected = 0;
	public bool enableAnalytics = false;
	/// <summary>
	/// Holds coinsCollected as it was when the current world began, so the difference between them
	/// is that world's coin count.
	/// </summary>
	public int coinsBeforeNewWorld = 0;
	
	public float fuelLevel;
    public float fuelConsumption;
	public float fuelTank;
	
	public Transform Player;
	public PlayerMovement PlayerMovementScript;
	public CarChooser CarChooserScript;
	public int[] GamePoints;
	
	
	//State machine
	public bool isPlaying;
	public string currentWorld ="Garage";
	public FPS FPSScript;
	
	//cheatyCheat
	public bool cheatyUnlock = true;
	public int qualityLevel = 0;
	public bool debugAnalytics = false;
	public bool resetQualitySettings=false;
	
	
	public PlayState currentState = PlayState.Menu;
	
	public virtual void  Start (){	
		Game.instance = this;
		qualityLevel = QualitySettings.GetQualityLevel();
		Coin.qualityLevel = qualityLevel;
		if(Application.isPlaying) {
			Debug.Log("Debug: "+"Start Game");
			if(enableAnalytics)
			{
				if(isNetworkReachable())
				{
					GoogleAnalyticsHelper.Settings("UA-XXXXXXXX-X", "www.driving-game.example/GenerikDriver/"+SystemInfo.deviceType);
					logEvent("game","start",0);
					logEvent("device", SystemInfo.deviceModel, qualityLevel);
					Debug.Log("Debug: "+"Google Analytics enabled");
					
				}
				else
					Debug.LogError("No Network available");
			}
				
		}
			coinsCollected = 0;
			coinsBeforeNewWorld = 0;
	}
	
	public virtual void  OnApplicationQuit (){
		logEvent("game", "exit", (int)Time.fixedTime);
		logEvent("FPS-Device", SystemInfo.deviceModel, (int)(FPSScript.overallFPS/FPSScript.overallFPSSamples));
		logEvent("FPS-DeviceMinimum", SystemInfo.deviceModel, (int)FPSScript.minimumFPS);
	}
	
	public virtual void  increaseCoinCount (){
		coinsCollected+=1;
	}
	
	public virtual void  fillFuel (){
		fuelLevel=fuelTank;
	}
	
	public virtual void  setNewWorld ( string newWorld  ){
		FPSScript.startNewWorld();
		// Logs before the baseline moves, so 30 collected with 18 before logs 12.
		logEvent("level", currentWorld, (coinsCollected-coinsBeforeNewWorld));
		coinsBeforeNewWorld= coinsCollected;
		currentWorld = newWorld;
	}
	
	public virtual void  reset (){
		coinsCollected = 0;
		coinsBeforeNewWorld = 0;
	}
	

	/// <summary>
	/// Prints to the console when debugAnalytics is set, and sends only when analytics is enabled
	/// and a network is reachable; otherwise the event is dropped.
	/// </summary>
	public virtual void  logEvent ( string category , string action , int mvalue  ){
		if(debugAnalytics) Debug.Log("EventLog: "+"GenerikDriver," + category + "," + action + "," + mvalue);
		if(enableAnalytics){
			if(isNetworkReachable())	
				GoogleAnalyticsHelper.LogEvent("ExampleStudio","GenerikDriver", category,action, mvalue);	
			else
				Debug.Log("No Network reachable");
		}
			
	}

	private string readFile () {
		string contents = null;
		try{
			contents = "";
			System.IO.StreamReader sr = new System.IO.StreamReader("C:\\Users\\User\\Desktop\\log\\Log.csv");
			contents = sr.ReadToEnd();
			sr.Close();
		}catch(System.Exception e){

			print("The file could not be read:");
			print(e.Message);
		}
		return contents;
	}

	private void writeLog (string content){
		System.IO.StreamWriter sw = new System.IO.StreamWriter("C:\\Users\\User\\Desktop\\log\\Log.csv");
		sw.Write(content);
		sw.Close();
	}
	

	public virtual bool isDriving () {
		return currentState == PlayState.Driving;
	}
	
	public virtual bool isCrashed () {
		return currentState == PlayState.Crashed;
	}
	
	public virtual bool isRolling () {
		return currentState == PlayState.Rolling;
	}
	
	public virtual bool isOutOfFuel () {
		return currentState == PlayState.OutOfFuel;
	}
	
	public virtual bool isOnRoad () {
		return isDriving() || isCrashed() || isRolling() || isOutOfFuel();
	}
	
	public virtual bool isNetworkReachable () {
		// Either LAN or carrier data counts as reachable.
		return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
	}
    /// <summary>
    /// Editor context-menu actions that zero the saved points or unlocks and save the prefs at
    /// once.
    /// </summary>
    [ContextMenu("Reset Points")]
    public virtual void resetPoints () {
        PlayerPrefs.SetInt("points", 0);
        PlayerPrefs.Save();
    }

    [ContextMenu("Reset Unlocks")]
    public virtual void resetUnlocked() {
        PlayerPrefs.SetInt("unlocked", 0);
        PlayerPrefs.Save();
    }
}
