using UnityEngine;

[System.Serializable]
public class LoadGame : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		Application.LoadLevel("Loading");
	}
}
