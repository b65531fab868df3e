/*
 * Handles a collectable coin. Each time it is enabled it may switch itself off at random. While
 * active it spins and bobs when near the player and switches off once the player is well past it.
 * When the player touches it, it counts itself, then flies toward a fixed screen point while
 * shrinking. The static quality level chooses between a detailed prefab with spin, bob and flight
 * and a fast prefab without them; the shrink runs at both levels. The model is spawned once in
 * Start as a child and reused on later enables.
 */
using UnityEngine;

[System.Serializable]
public class Coin : MonoBehaviour {


		
	
	public float probabilityInPercent;
	
	public float rotationSpeed;
	
	public float jumpheight;
	
	public float jumpTime;
	
	public float hitVelocity;
	
	public Vector3 endPositionOnScreen;
	
	public float moveSpeed;
	
	public float resizeSpeed;
	
	public static int qualityLevel;
	
	/// <summary>
	/// Shared distance ahead of the player; coins farther than this skip spinning and bobbing.
	/// </summary>
	public static int far = 70;
	
	private float normHeight;
	
	private float timerForJumps;
	
	private bool up;
	
	public Transform prefab;
	
	public Transform prefabFast;
	
	/// <summary>
	/// Distance behind the player after which the coin switches itself off.
	/// </summary>
	private int longGone;
	
	private bool wasHit;
	
	private float timeWhenHit;
	
	private Vector3 oldPosition;
	
	private Transform model;
	public Coin() {
		this.up = true;
		this.longGone = 20;
	}

	public virtual void Start () {
		if(this.model != null) {
			this.model.localScale = Vector3.one;
		}
		if(Coin.qualityLevel > 3) {
			this.model = (Transform) Transform.Instantiate(this.prefab, this.transform.position, Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0));
			// Starting the half-cycle up to jumpTime before now gives each coin its own phase, so
			// coins don't bob in sync.
			this.timerForJumps = Time.time - UnityEngine.Random.Range(0, this.jumpTime);
			// The base height is only recorded on the detailed path, which is the only path that
			// bobs.
			this.normHeight = this.transform.position.y;
		} else {
			this.model = (Transform) Transform.Instantiate(this.prefabFast, this.transform.position, Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0));
		}
		this.model.parent = this.transform;
	}

	public virtual void OnEnable () {
		if(this.model != null) {
			this.model.localScale = Vector3.one;
		}
		this.wasHit = false;
		// The roll is repeated on every enable. Range(0, 100) gives 0..99, so with 30 the values
		// 0..29 keep the coin (30 of 100).
		if(UnityEngine.Random.Range(0, 100) >= this.probabilityInPercent) {
			this.gameObject.SetActive(false);
		}
	}
	
	public virtual void Update () {
		// For a hit coin, (now - hit time) * moveSpeed above 1 means the flight has finished. With
		// a moveSpeed of 2, that is after 0.5 seconds.
		if(this.isLongGone() || this.wasHit && ((Time.time - this.timeWhenHit) * this.moveSpeed > 1)) {
			this.gameObject.SetActive(false);
		}
		if(!this.isTooFarAway() && Coin.qualityLevel > 3) {
			var euler = this.transform.rotation.eulerAngles;
			euler.y += this.rotationSpeed;
			this.transform.rotation = Quaternion.Euler(euler);
			// Keeps the y angle within one turn by taking off 360 once it goes past it.
			if(this.transform.rotation.eulerAngles.y > 360) {
				var wrappedEuler = this.transform.rotation.eulerAngles;
				wrappedEuler.y -= 360;
				this.transform.rotation = Quaternion.Euler(wrappedEuler);
			}
			if(!this.wasHit) {
				// After each half-cycle of jumpTime the direction flips and the timer restarts.
				// The height therefore moves back and forth between normHeight and normHeight +
				// jumpheight.
				if(Time.time > this.timerForJumps + this.jumpTime) {
					this.up = !this.up;
					this.timerForJumps = Time.time;
				}
				if(this.up) {
					var risingPosition = this.transform.position;
					risingPosition.y = Mathf.Lerp(this.normHeight, this.normHeight + this.jumpheight, ((Time.time - this.timerForJumps) / this.jumpTime));
					this.transform.position = risingPosition;
				} else {
					var fallingPosition = this.transform.position;
					fallingPosition.y = Mathf.Lerp(this.normHeight + this.jumpheight, this.normHeight, ((Time.time - this.timerForJumps) / this.jumpTime));
					this.transform.position = fallingPosition;
				}
			}
		}
		if(this.wasHit) {
			// Lerp clamps its factor at 1, so the scale stays at zero after 1/resizeSpeed seconds.
			this.model.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, (Time.time - this.timeWhenHit) * this.resizeSpeed);
			if(Coin.qualityLevel > 3) {
				// The flight starts from the position at the moment of the hit. The end point is
				// worked out again each frame from the main camera, so the coin tracks the camera
				// as it moves.
				this.transform.position = Vector3.Lerp(this.oldPosition, Camera.main.ViewportToWorldPoint(this.endPositionOnScreen), ((Time.time - this.timeWhenHit) * this.moveSpeed));
			}
		}
	}
	
	public virtual void OnTriggerEnter ( Collider  collision  )  {
		// The wasHit check makes sure a coin counts only once, even if the trigger fires again
		// during its flight.
		if(!this.wasHit && collision.CompareTag("Player")) {
			Game.instance.increaseCoinCount();
			this.oldPosition = this.transform.position;
			this.Explode();
		}
	}
	
	private void Explode () {
		this.audio.Play();
		this.wasHit = true;
		this.timeWhenHit = Time.time;
	}
	
	private bool isTooFarAway () {
		// With far at 70, a coin at z 200 is skipped while the player's z is below 130.
		return Game.instance.Player.transform.position.z + Coin.far < this.transform.position.z;
	}
		
	
	private bool isLongGone () {
		return Game.instance.Player.transform.position.z - this.longGone > this.transform.position.z;
	}
		
	
	public virtual void Main() {
	}

}
