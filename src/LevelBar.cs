using UnityEngine;

/// <summary>
/// Empty placeholder component with no behaviour.
/// </summary>
[System.Serializable]
public class LevelBar : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
