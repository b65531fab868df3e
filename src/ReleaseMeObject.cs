/*
 * Deactivates this object once the player passes its z by additionalDistance, which is 20, or 10
 * below quality level 3.
 */
using UnityEngine;

[System.Serializable]
public class ReleaseMeObject : MonoBehaviour {
	public int additionalDistance = 20;

	// use this as Constructor!
	public void Start() {
		if(Game.instance.qualityLevel < 3){
			additionalDistance = 10;
		}
	}

	public void FixedUpdate()
	{
		if(Game.instance.Player.transform.position.z > gameObject.transform.position.z + additionalDistance)
			gameObject.SetActive(false);
	}
}
