/*
 * Remembers the starting position, and Play snaps back to it before playing menuMotion, so the
 * motion starts from the same place each time.
 */
using UnityEngine;

[System.Serializable]
public class startMenuMovementAnimation : MonoBehaviour {
	public Vector3 origPosition;

	public virtual void  Start (){
		origPosition = transform.position;
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  Play (){
		this.transform.position = origPosition;
		Quaternion.Euler(Vector3.zero);
		animation.Play("menuMotion");
	}
}
