using UnityEngine;

/*
	This script is specifically for the fire truck
	on the road. It should flash and create sounds
	when you are close by to it. On low quality
	settings it gets destroyed.
*/

[System.Serializable]
public class TooClose : MonoBehaviour {
	public float totalBlinkTime;
	public float blinkTime;

	private bool isBlinking;


	private float startedBlinkingAt;
	private float lastBlinkSwitch;

	public Renderer light1;
	public Renderer light2;

	public AudioSource audioSource;

	private int chanceToBlink = 100;
	public void Start() {
		// On low quality the truck removes itself, so no other members run after that frame.
		if(QualitySettings.GetQualityLevel() < 3) Destroy(gameObject);
	}

	public void OnEnable() {
		// Lights start off each time the object is enabled. isBlinking is not cleared here, so
		// blinking can continue if time remains.
		light1.enabled =false;
		light2.enabled = false;
	}

	public void Update () {
		if(isBlinking) {

			// stop blinking
			if(startedBlinkingAt + totalBlinkTime <= Time.time) return;

			// Toggling both lights keeps whatever phase they started in. With blinkTime 0.2, they
			// switch about five times a second.
			if(lastBlinkSwitch + blinkTime < Time.time) {
				light1.enabled = !light1.enabled;
				light2.enabled = !light2.enabled;
				lastBlinkSwitch = Time.time;
			}
		}
	}

	public void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Player")) {
			// Random.Range with ints excludes 99, so the result is 0 to 98 and always below 100.
			// Every player entry starts blinking and restarts the sound.
			if(Random.Range(0,99) < chanceToBlink) {
				isBlinking = true;
				startedBlinkingAt = Time.time;
				audioSource.Play();	
			}
		}
	}
}
