/*
 * Plays a random clip from a list when something hits this object harder than a threshold. A clip
 * that is already playing is never cut off.
 */
using UnityEngine;

[System.Serializable]
public class CatBox : MonoBehaviour {


	
	public AudioClip[] miaus;
	
	public float treshhold;
	
	public float lastRelativeVelocityMagnitude;
	public CatBox() {
	}

	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnCollisionEnter ( Collision collision  )  {
		// Stored on every hit, including hits below the threshold and hits while audio is playing.
		this.lastRelativeVelocityMagnitude = collision.relativeVelocity.magnitude;
		if(!this.audio.isPlaying) {
			if(collision.relativeVelocity.magnitude > this.treshhold) {
				// With int arguments Range leaves out the upper bound, so any index in the array
				// can be picked.
				this.audio.clip = this.miaus[UnityEngine.Random.Range(0, this.miaus.Length)];
				this.audio.Play();
			}
		}
	}
	
	public virtual void Main() {
	}

}
