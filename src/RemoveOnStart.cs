using UnityEngine;

[System.Serializable]
public class RemoveOnStart : MonoBehaviour {
	// Update is called once per frame
	public void Update () {
		// Every object carrying this script is destroyed on its first frame.
		Destroy(transform.gameObject); 
	}
}
