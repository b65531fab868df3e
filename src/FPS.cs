/*
 * Measures the frame rate over updateInterval-second intervals. It keeps per-world and overall
 * sums and a minimum for analytics, and shows the value on GUI text in debug builds. While on the
 * road with enableSmartFPS set, it raises quality after a run of fast intervals and lowers it
 * after a run of slow ones. After any decrease it never raises again. Game calls startNewWorld
 * when the world changes and reads the overall figures at quit.
 */
using UnityEngine;
[System.Serializable]
public class FPS : MonoBehaviour {
    public  float updateInterval = 0.5F;
 	public bool enableSmartFPS;
    private float accum   = 0; // FPS accumulated over the interval
    private int   frames  = 0; // Frames drawn over the interval
    private float timeleft; 
   	public bool showOnGUI = true;
	public float overallFPS;
	public int overallFPSSamples;
	public float worldFPS;
	public int worldFPSSamples;
	public int ticksTillSendData= 2000;

 
    // Use this for initialization
    public virtual void Start()
    {
		if(!Debug.isDebugBuild)
			Destroy(this.guiText);
        timeleft = updateInterval;

    }

	private int waitTicksIncrease=50;
	private int waitTicksDecrease=20;
	
	private int goodFPS = 0;
	private int badFPS = 0;
	private bool hasDecreased = false;
	public float minimumFPS = -1;
    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
 
        // Sums each frame's rate scaled by the time scale, and dividing by frames gives the mean:
        // three frames of 0.02 s at time scale 1 sum to 150, so the mean is 50.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
 
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            worldFPS+=fps;
			worldFPSSamples++;
			overallFPS += fps;
			overallFPSSamples++;
			// -1 means no sample yet, so the first finished interval always sets the minimum.
			if (fps < minimumFPS || minimumFPS == -1) minimumFPS=fps;
			if(Debug.isDebugBuild)
			    guiText.text =  ""+fps.ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;

			if(Game.instance.isOnRoad()) {
				// Above 50 counts toward an increase and below 40 toward a decrease; 40 to 50
				// resets both streaks.
				if (fps>50) {
					goodFPS++;
					if(enableSmartFPS && goodFPS>waitTicksIncrease && !hasDecreased && Game.instance.isOnRoad()){
						QualitySettings.IncreaseLevel (false);
						Game.instance.qualityLevel = QualitySettings.GetQualityLevel();
						goodFPS=0;
					}
				}
				else goodFPS=0;
				
				if (fps<40) {
					badFPS++;
					if(enableSmartFPS && badFPS>waitTicksDecrease){
						if(QualitySettings.GetQualityLevel() > 0)
							QualitySettings.DecreaseLevel(false);
						else
							QualitySettings.DecreaseLevel ();
						Game.instance.qualityLevel = QualitySettings.GetQualityLevel();
						hasDecreased=true;
						badFPS=0;
					}
				}
				else badFPS=0;
			}
        }        
    }
	
	public virtual void startNewWorld (){
		Game.instance.logEvent("FPS-Worlds", Game.instance.currentWorld,(int)(worldFPS/worldFPSSamples));
		worldFPS = 0;
		worldFPSSamples = 0;
	}
}
