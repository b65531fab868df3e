/*
 * In debug builds, shows the game state, world, quality level, network reachability and device
 * type in the GUI text each frame; otherwise removes itself.
 */
using UnityEngine;
[System.Serializable]
public class DebugLog : MonoBehaviour {
	public virtual void Start () {
		if (!Debug.isDebugBuild) { Destroy (guiText); Destroy (this); }
	}
	
	public virtual void Update () {
		guiText.text = Game.instance.currentState.ToString () + "\n" + Game.instance.currentWorld + "\nQuality: " + QualitySettings.GetQualityLevel() +"\nNetwork Reachable: "+Game.instance.isNetworkReachable()+"\n Device Type: "+SystemInfo.deviceType;
	}
}
