/*
 * Forwards a click on this object to the chooser, which steps to the previous car.
 */
using UnityEngine;

[System.Serializable]
public class CarChooserLeft : MonoBehaviour {


	
	public CarChooser chooserScript;
	public CarChooserLeft() {
	}

	public virtual void OnMouseDown () {
		this.chooserScript.Left();
	}
	
	public virtual void Main() {
	}

}
