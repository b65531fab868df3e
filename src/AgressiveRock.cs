/*
 * Holds a rock still as a kinematic body until the player gets close behind it along z. It then
 * hands the rock to physics with a small downward push.
 */
using UnityEngine;

[System.Serializable]
public class AgressiveRock : MonoBehaviour {


	
	public float distanceBeforeLaunch;
	
	private bool hasStartedRolling;
	public AgressiveRock() {
		this.distanceBeforeLaunch = 20;
	}

	public virtual void OnEnable () {
		this.rigidbody.isKinematic = true;
		this.hasStartedRolling = false;
	}
	
	public virtual void FixedUpdate () {
		if(!this.hasStartedRolling) {
			// The rock launches once the player's z plus the distance passes the rock's z. With
			// the default of 20, a rock at z 100 starts as soon as the player is beyond z 80.
			if(Game.instance.Player.transform.position.z + this.distanceBeforeLaunch > this.transform.position.z) {
				this.rigidbody.isKinematic = false;
				this.rigidbody.AddForce(Vector3.down);
				this.hasStartedRolling = true;
			}
		}
	}
	public virtual void Main() {
	}

}
