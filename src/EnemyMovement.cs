/*
 * Moves the object along z at a constant speed per second: forward when the flag is set, backward
 * otherwise. The other axes never change.
 */
using UnityEngine;

[System.Serializable]
public class EnemyMovement : MonoBehaviour {


	
	public float speed;
	
	public bool moveForrward;
	public EnemyMovement() {
	}

	public virtual void Start () {
	}
	
	public virtual void Update () {
		if(this.moveForrward) {
			this.transform.position = this.transform.position + new Vector3(0, 0, this.speed) * Time.deltaTime;
		} else {
			this.transform.position = this.transform.position - new Vector3(0, 0, this.speed) * Time.deltaTime;
		}
	}
	
	public virtual void Main() {
	}

}
