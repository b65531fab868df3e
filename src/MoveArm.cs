/*
 * Swings an arm around its local y axis between a base angle and an extended angle. Any trigger
 * entry extends the arm for half a second, then returns it to base. Start turns the angles into
 * vectors, and the context-menu entries let an editor rerun that step after changing them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveArm : MonoBehaviour {


	

	
	public float baseRotation;
	
	public float extendedRotation;
	
	public Transform Arm;
	
	private Vector3 VextendedRotation;
	
	private Vector3 VbaseRotation;
	public MoveArm() {
	}

	public virtual void Start () {
		this.VextendedRotation = new Vector3(0, this.extendedRotation, 0);
		this.VbaseRotation = new Vector3(0, this.baseRotation, 0);
		this.baseArm();
	}
	
	/// <summary>
	/// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine. Overlapping entries
	/// each schedule their own return to base.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter ( Collider other  )  {
		this.extendArm();
		yield return (new WaitForSeconds(0.5f));
		this.baseArm();
	}
		
	
	[ContextMenu("extendArm")]
	public virtual void extendArm () {
		Quaternion rotation = this.Arm.localRotation;
		// Setting eulerAngles replaces the whole rotation: only the y angle is set, and x and z
		// become 0.
		rotation.eulerAngles = this.VextendedRotation;
		this.Arm.localRotation = rotation;
	}
	
	[ContextMenu("baseArm")]
	public virtual void baseArm () {
		Quaternion rotation = this.Arm.localRotation;
		rotation.eulerAngles = this.VbaseRotation;
		this.Arm.localRotation = rotation;
	}
	
	[ContextMenu("update")]
	public virtual void updateRotations () {
		this.Start();
	}
	
	public virtual void Main() {
	}
}
