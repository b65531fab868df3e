/*
 * Reloads the saved points total into the text once each time the static flag is raised, as Apply
 * does before reloading.
 */
using UnityEngine;

[System.Serializable]
public class TotalPoints : MonoBehaviour {
	public TextMesh textMesh;
	[System.NonSerialized]
	static public bool shouldIUpdate = true;
	
	public virtual void  FixedUpdate (){
		if(shouldIUpdate) {
			shouldIUpdate=false;
			textMesh.text = ""+PlayerPrefs.GetInt("points");
		}
	}
}
