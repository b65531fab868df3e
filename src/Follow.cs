/*
 * Keeps this object at the offset from its target that was measured at Start. It copies the
 * target's movement every frame but not its rotation.
 */
using UnityEngine;

[System.Serializable]
public class Follow : MonoBehaviour {


	
	public Transform target;
	
	private Vector3 distance;
	public Follow() {
	}

	public virtual void Start () {
		this.distance = this.transform.position - this.target.position;
	}
	
	public virtual void Update () {
		this.transform.position = this.target.position + this.distance;
	}
	
	public virtual void Main() {
	}

}
