/*
 * Shows the points needed to unlock the selected car, refreshing only when the selection changes:
 * blank if the car is unlocked, a finish message past the end of the GamePoints table, otherwise
 * the table entry.
 */
using UnityEngine;

[System.Serializable]
public class PointsNeededForUnlock : MonoBehaviour {
	public TextMesh textMesh;
	public CarChooser carChooserScript;	
	private int lastCarIndex = 0;

	
	public virtual void  Update (){
		if(lastCarIndex != carChooserScript.currentCar){
			lastCarIndex = carChooserScript.currentCar;
				if(carChooserScript.isUnlocked()!=0)
					textMesh.text="";
				else  if(carChooserScript.currentCar >= Game.instance.GamePoints.Length)
						textMesh.text="Finish \nthe Game";
				else
					textMesh.text = ""+Game.instance.GamePoints[lastCarIndex];
		}
	}
}
