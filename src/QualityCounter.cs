/*
 * Holds the pending quality level for the options menu and shows it in a text mesh. Start resets
 * it to the active level, and the step methods keep it between 0 and the number of levels minus
 * one.
 */
using UnityEngine;

[System.Serializable]
public class QualityCounter : MonoBehaviour {
	public TextMesh textMesh;
	public int newQualityLevel = 0;
	private int qualityLevelCount;

	public virtual void  Start (){
		qualityLevelCount = QualitySettings.names.Length;
		newQualityLevel = QualitySettings.GetQualityLevel();
		UpdateCounter();
	}
	
	public virtual void  increaseQuality (){
		if(newQualityLevel+1 < qualityLevelCount) {
			newQualityLevel++;
			UpdateCounter();
		}
	}
	
	public virtual void  decreaseQuality (){
		if(newQualityLevel-1 >= 0) {
			newQualityLevel--;
			UpdateCounter();
		}
	}
	
	private void  UpdateCounter (){
		textMesh.text = (""+newQualityLevel);
	}
}
