/*
 * Keeps this body at a fixed z gap from a parent while driving or rolling. It also zeroes its z
 * velocity, so physics moves it only in x and y.
 */
using UnityEngine;

[System.Serializable]
public class Drag : MonoBehaviour {


	
	public Transform parent;
	
	private Vector3 difference;
	public Drag() {
	}

	public virtual void Start () {
		// The gap is measured once at Start, and that same z gap is kept however the parent moves
		// later.
		this.difference = this.parent.position - this.transform.position;
	}
	
	public virtual void Update () {
		if(Game.instance.isDriving() || Game.instance.isRolling()) {
			var position = this.transform.position;
			position.z = this.parent.position.z - this.difference.z;
			this.transform.position = position;
			var velocity = this.rigidbody.velocity;
			velocity.z = 0;
			this.rigidbody.velocity = velocity;
		}
	}
	
	public virtual void Main() {
	}

}
