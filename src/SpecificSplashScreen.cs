/*
 * Shows the mobile splash on handheld devices, otherwise the web splash, deactivating the one not
 * used.
 */
using UnityEngine;

[System.Serializable]
public class SpecificSplashScreen : MonoBehaviour {
	public GameObject WebSplash;	
	public GameObject MobileSplash;
	public void Start () {
		if(SystemInfo.deviceType == DeviceType.Handheld) {
			WebSplash.SetActive(false);
			MobileSplash.SetActive(true);
		} else {
			WebSplash.SetActive(true);
			MobileSplash.SetActive(false);
		}
	}
}
