/*
 * Its empty Start and Update methods do nothing at runtime.
 */
using UnityEngine;


[System.Serializable]
public class PoolManager : MonoBehaviour {

	public void Start() {
	}

	public void Update() {
	}
}
