/*
 * Shows one car prefab at a display point and lets the player step through the car list in a loop.
 * Each change destroys the shown model, spawns the selected prefab at the point, and turns it
 * black when the car is locked. Saved progress ("unlocked" and "finished") decides which cars are
 * available. The model spins while the garage or the new-car event is showing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CarChooser : MonoBehaviour {


	
	public int currentCar;
	
	public Transform[] cars;
	
	public Transform ShowPoint;
	
	public Transform CurrentCarModel;
	
	public Quaternion originalRotation;
	
	public float rotationSpeed;
	
	public Material blackMaterial;
	public CarChooser() {
	}

	public virtual void Start () {
		// Starts on the highest unlocked index; changeToCar clamps it if the saved value is past
		// the end of the list.
		this.currentCar = PlayerPrefs.GetInt("unlocked");
		this.changeToCar();
	}
	
	public virtual void Update () {
		// Rebuilds the model if it has been destroyed, so that Rotate below has a target.
		if(this.CurrentCarModel == null) {
			this.changeToCar();
		}
		if(Game.instance.currentState == PlayState.Garage || Game.instance.currentState == PlayState.NewCarEvent) {
			this.CurrentCarModel.Rotate(new Vector3(0, this.rotationSpeed, 0) * Time.deltaTime);
		}
	}
	
	public virtual void Left () {
		// Wraps around: with 4 cars, Left from index 0 goes to 3, and Right from 3 goes back to 0.
		if(this.currentCar - 1 < 0) {
			this.currentCar = this.cars.Length - 1;
		} else {
			this.currentCar--;
		}
		this.changeToCar();
	}
	
	public virtual void Right () {
		if(this.currentCar + 1 >= this.cars.Length) {
			this.currentCar = 0;
		} else {
			this.currentCar++;
		}
		this.changeToCar();
	}
	
	public virtual void changeToCar () {
		if(this.CurrentCarModel != null) {
			Transform.Destroy(this.CurrentCarModel.gameObject);
		}
		// Clamps to the last car, so with 4 cars a saved index of 6 shows car 3.
		if(this.currentCar >= this.cars.Length) {
			this.currentCar = this.cars.Length - 1;
		}
		this.CurrentCarModel = (Transform) Transform.Instantiate(this.cars[this.currentCar], this.ShowPoint.position, Quaternion.identity);
		this.originalRotation = this.CurrentCarModel.rotation;
		this.CurrentCarModel.position = this.ShowPoint.position;
		this.CurrentCarModel.name = "model";
		// A locked car keeps its shape, but every renderer gets the black material.
		if(this.isUnlocked() == 0) {
			((CarModel) this.CurrentCarModel.GetComponent(typeof(CarModel))).setMaterial(this.blackMaterial);
		}
	}
	
	/// <summary>
	/// Returns 1 or 0 rather than a bool. Indices 5 and above depend only on whether the game was
	/// ever finished. Lower indices count as unlocked up to the saved "unlocked" index. The cheat
	/// flag unlocks every car.
	/// </summary>
	public virtual int isUnlocked () {
		if(!Game.instance.cheatyUnlock) {
			if(this.currentCar >= 5) {
				// just need one win
				return this.hasFinishedGame();
			} else {
				if(this.currentCar <= PlayerPrefs.GetInt("unlocked")) {
					return 1;
				} else {
					return 0;
				}
			}
		} else {
			return 1;
		}
	}
	
	public virtual int hasFinishedGame () {
		return PlayerPrefs.GetInt("finished", 0);
	}
		
	
	public virtual void Main() {
	}

}
