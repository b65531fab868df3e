/*
 * Logs a message and quits the application when the object is clicked.
 */
using UnityEngine;

[System.Serializable]
public class Exit : MonoBehaviour {


	public Exit() {
	}

	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnMouseDown () {
		Debug.Log("Bye!");
		Application.Quit();
	}
	
	public virtual void Main() {
	}

}
