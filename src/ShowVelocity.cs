using UnityEngine;
[System.Serializable]
public class ShowVelocity : MonoBehaviour {
	public Vector3 Velocity;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	Velocity = rigidbody.velocity; 
	}
}
