/*
 * Plays this object's audio in the garage, menu and options states, restarting it whenever it has
 * stopped, and stops it in every other state.
 */
using UnityEngine;

[System.Serializable]
public class MusicManager : MonoBehaviour {

	public virtual void Update () {
		if(Game.instance.currentState == PlayState.Garage || Game.instance.currentState == PlayState.Menu || Game.instance.currentState == PlayState.Options){
			if(!audio.isPlaying)
				audio.Play();
		}else{
			audio.Stop();
		}
	}
}
