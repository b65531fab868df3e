/*
 * Shows this run's coin count while driving or rolling, and blank text otherwise.
 */
using UnityEngine;

[System.Serializable]
public class PointsLabel : MonoBehaviour {
	
	public virtual void  Update (){
		if(Game.instance.isDriving() || Game.instance.isRolling()) guiText.text = ""+Game.instance.coinsCollected;
		else  guiText.text = "";
	}
}
