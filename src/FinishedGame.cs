/*
 * Saves the game as finished when the player enters this trigger, unless it was already finished
 * when the scene started. The chooser unlocks cars from index 5 up on that flag.
 */
using UnityEngine;

[System.Serializable]
public class FinishedGame : MonoBehaviour {


	private int hasAlreadyFinishedGame;
	public FinishedGame() {
	}

	public virtual void Start () {
		this.hasAlreadyFinishedGame = PlayerPrefs.GetInt("finished", 0);
	}
	
	public virtual void OnTriggerEnter ( Collider other  )  {
		if(other.CompareTag("Player") && this.hasAlreadyFinishedGame == 0) {
			PlayerPrefs.SetInt("finished", 1);
			PlayerPrefs.Save();
		}
	}
	
	public virtual void Main() {
	}

}
