/*
 * A fuel pickup that, each time it is enabled, either appears with a set chance or switches itself
 * off. While it is near enough and quality is above 3, it spins and bobs. On touching the player
 * it refills fuel, plays a sound, then shrinks and flies toward a viewport point. It turns off
 * once that flight ends or the player is 20 units past it.
 */
using UnityEngine;

public class gas : MonoBehaviour {
	
	void  Start (){
		// Shrinking this transform shrinks the whole pickup, since it is the object's own
		// transform.
		model = transform;
	}
	public float probabilityInPercent;
	public float rotationSpeed;
	public float jumpheight;
	public float jumpTime;
	/// <summary>
	/// Static, so all pickups share it.
	/// </summary>
	static public int far = 50;
	public float hitVelocity;
	public Vector3 endPositionOnScreen;
	public float moveSpeed;
	public float resizeSpeed;
	private float normHeight;
	
	
	void  OnEnable (){
		// Random.Range(0, 100) with ints returns 0 to 99, so 0 percent never spawns and 100 or more
		// always spawns.
		if (Random.Range(0, 100) < probabilityInPercent) {
			// random rotation
			int rotY = Random.Range(0, 360);
			Vector3 startAngles = transform.rotation.eulerAngles;
			startAngles.y = rotY;
			transform.rotation = Quaternion.Euler(startAngles);
		
			if (model != null) model.localScale = Vector3.one;
			wasHit = false;
			// Starting the half-cycle up to jumpTime before now desynchronises the bob phase
			// between pickups.
			timerForJumps = Time.time - Random.Range(0f, jumpTime);
			normHeight = transform.position.y;
		}
		else gameObject.SetActive(false);
	}
	
	private float timerForJumps;
	private bool up = true;
	private int longGone = 20;
	
	private bool wasHit;
	private float timeWhenHit;
	
	private Vector3 oldPosition;
	
	void  Update (){
		// && binds before ||. The flight ends once elapsed time times moveSpeed exceeds 1, e.g.
		// 0.5 s after the hit when moveSpeed is 2.
		if (isLongGone() ||wasHit && (Time.time - timeWhenHit) * moveSpeed > 1)
			gameObject.SetActive(false);
		
		if (!isTooFarAway() && Game.instance.qualityLevel > 3) {
			// wirbeln
			Vector3 angles = transform.rotation.eulerAngles;
			angles.y += rotationSpeed;
			transform.rotation = Quaternion.Euler(angles);
			if (transform.rotation.eulerAngles.y > 360) {
				angles = transform.rotation.eulerAngles;
				angles.y -= 360;
				transform.rotation = Quaternion.Euler(angles);
			}
		
			// kurze fluktuation
			if (!wasHit) {
				// Direction flips every jumpTime seconds, so the Lerp fraction runs 0 to 1 per
				// half-cycle. With jumpTime 0.5 and jumpheight 1, 0.25 s into a rise gives
				// normHeight + 0.5.
				if (Time.time > timerForJumps + jumpTime) {
					up =! up;
					timerForJumps = Time.time;
				}
		
				Vector3 position = transform.position;
				if (up) {
					position.y = Mathf.Lerp(normHeight, normHeight + jumpheight, (Time.time - timerForJumps) / jumpTime);
				} else {
					position.y = Mathf.Lerp(normHeight + jumpheight, normHeight, (Time.time - timerForJumps) / jumpTime);
				}
				transform.position = position;
			}
		}
		
		if (wasHit) {
			// Lerp clamps, so scale reaches zero after 1/resizeSpeed seconds and stays there.
			model.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, (Time.time - timeWhenHit) * resizeSpeed);
			// The target is recomputed each frame, so it follows the camera.
			transform.position = Vector3.Lerp(oldPosition, Camera.main.ViewportToWorldPoint(endPositionOnScreen), (Time.time - timeWhenHit) * moveSpeed);
		}
	}
	
	
	void  OnTriggerEnter ( Collider collision  ){
		// wasHit keeps one pickup from refilling fuel twice during its flight.
		if (!wasHit && collision.CompareTag("Player")) {
			Game.instance.fillFuel();
			oldPosition = transform.position;
			Explode();
		}
	}
	private Transform model;
	
	
	void  Explode (){
		audio.Play();
		wasHit = true;
		timeWhenHit = Time.time;
		
	}
	
	
	bool  isTooFarAway (){
		return Game.instance.Player.transform.position.z + far < transform.position.z;
	}
	
	
	bool  isLongGone (){
		return Game.instance.Player.transform.position.z - longGone > transform.position.z;
	}	
}
