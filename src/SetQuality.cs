/*
 * Applies saved quality, default 4, then loads scene t1.
 */
using UnityEngine;

[System.Serializable]
public class SetQuality : MonoBehaviour {
	public void Start () {
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("quality", 4));
		Application.LoadLevel("t1");
	}
}
