using UnityEngine;

/// <summary>
/// Holds two camera references and has no behaviour.
/// </summary>
[System.Serializable]
public class StartGame : MonoBehaviour {
	public Camera MainCamera;
	public Camera MenuCamera;
}
