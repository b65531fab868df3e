/*
 * On desktop devices, deactivates the left, right and exit objects at start; other devices keep
 * them.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSpecific : MonoBehaviour {
	public GameObject left;	
	public GameObject right;
	public GameObject exitButton;

	public void Start() {
		if(SystemInfo.deviceType == DeviceType.Desktop) {
			left.SetActive(false);
			right.SetActive(false);
			exitButton.SetActive(false);
		}
	}
}
