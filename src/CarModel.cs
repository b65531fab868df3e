/*
 * Groups one car's engine and crash audio with its fire, smoke and spark particles, and switches
 * them together for engine start, engine stop, crash and reset. It also holds tuning values and a
 * renderer list that other scripts read or recolour. Start runs reset, so a new car plays its
 * engine sound with every effect stopped.
 */
using UnityEngine;

[System.Serializable]
public class CarModel : MonoBehaviour {


	
	public AudioSource EngineAudio;
	
	public AudioSource CrashAudio;
	
	public ParticleSystem Fire;
	
	public ParticleSystem Smoker;
	
	public ParticleSystem Sparkles;
	
	public float forwardSpeed;
	
	public float movementSpeed;
	
	public float maxRotationX;
	
	public float maxRotationY;
	
	public float maxRotationZ;
	
	public float fuelTank;
	
	public float fuelConsumption;
	
	public float slowDownSpeed;
	
	public Renderer[] allRenderer;
	
	public float mass;
	
	public float drag;
	
	public float angularDrag;
	
	public Transform GroundTester;
	public CarModel() {
	}

	public virtual void Start () {
		this.reset();
	}
	
	public virtual void StartEngine () {
		this.EngineAudio.Play();
		this.Smoker.Play();
	}
	
	public virtual void StopEngine () {
		this.EngineAudio.Stop();
		this.Smoker.Stop();
	}
	
	/// <summary>
	/// Stops the engine sound and smoke first, then starts the crash sound and the fire.
	/// </summary>
	public virtual void Crash () {
		this.StopEngine();
		this.CrashAudio.Play();
		this.Fire.Play();
	}
	
	public virtual void reset () {
		// reset restarts the engine sound but leaves the smoke off; only StartEngine turns the
		// smoke on.
		this.EngineAudio.Play();
		this.CrashAudio.Stop();
		this.Fire.Stop();
		this.Smoker.Stop();
		this.Sparkles.Stop();
	}
	
	public virtual void setMaterial ( Material mat  )  {
		foreach (Renderer rend in this.allRenderer) {
			rend.material = mat;
		}
	}
	
	public virtual void Main() {
	}

}
