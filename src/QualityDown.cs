/*
 * Button that lowers the pending quality level by one through the counter.
 */
using UnityEngine;

[System.Serializable]
public class QualityDown : MonoBehaviour {
	public QualityCounter qualityCounterScript;

	public virtual void  OnMouseDown (){
		qualityCounterScript.decreaseQuality();
	}
}
