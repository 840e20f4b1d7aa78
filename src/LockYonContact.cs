/*
 * On first touching an object named "floor", freezes Y and Z movement and X and Y rotation, then
 * removes this script.
 */
using UnityEngine;

[System.Serializable]
public class LockYonContact : MonoBehaviour{

void OnTriggerEnter (Collider other) {
	if(other.gameObject.name == "floor"){
		this.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		Destroy(this);
	}
}
}
