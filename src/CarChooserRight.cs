/*
 * Forwards a click on this object to the chooser, which steps to the next car.
 */
using UnityEngine;

[System.Serializable]
public class CarChooserRight : MonoBehaviour {


	
	public CarChooser chooserScript;
	public CarChooserRight() {
	}

	public virtual void OnMouseDown () {
		this.chooserScript.Right();
	}
	
	public virtual void Main() {
	}

}
