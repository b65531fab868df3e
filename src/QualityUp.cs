/*
 * Button that raises the pending quality level by one through the counter.
 */
using UnityEngine;

[System.Serializable]
public class QualityUp : MonoBehaviour {
	public QualityCounter qualityCounterScript;

	public virtual void  OnMouseDown (){
		qualityCounterScript.increaseQuality();
	}
}
