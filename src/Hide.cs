using UnityEngine;

[System.Serializable]
public class Hide : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		// Scaling to zero keeps the object active but makes it invisible.
		transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
