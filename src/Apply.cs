/*
 * Applies the chosen quality level: it stores it for coins and under the "quality" pref, clears
 * the singleton and the worlds, then reloads scene 0.
 */
using UnityEngine;

[System.Serializable]
public class Apply : MonoBehaviour {
	public QualityCounter qualityCounterScript;
	public GameObject Worlds;
	
	

	public virtual void  OnMouseDown (){
		Coin.qualityLevel = qualityCounterScript.newQualityLevel;
		PlayerPrefs.SetInt("quality", qualityCounterScript.newQualityLevel);
		Game.instance = null;
		TotalPoints.shouldIUpdate=true;
		Destroy(Worlds);
		Application.LoadLevel(0);
	}
}
