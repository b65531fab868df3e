using UnityEngine;

/// <summary>
/// This component has no members.
/// </summary>
[System.Serializable]
public class PoolClass : MonoBehaviour {
	//System.Serializable allows this to show up in the inspector
	//note that the MonoBehaviour file name and this class name
	//must match and our type must not be nested.
}
