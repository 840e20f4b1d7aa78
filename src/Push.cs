/*
 * Lets a CharacterController push the rigidbodies it touches. Steep downward hits press the body
 * down, scaled by weight. Other hits push with the controller's velocity times pushPower, applied
 * at the contact point.
 */
using UnityEngine;

[System.Serializable]
public class Push : MonoBehaviour {
	public float pushPower;
	public float weight;
	
	public Push() {
		pushPower = 2;
		weight = 6;
	}
	
	public void OnControllerColliderHit(ControllerColliderHit hit) {
		Rigidbody body = hit.collider.attachedRigidbody;
		Vector3 force;
		force = new Vector3();
		if (body == null || body.isKinematic) return;
		if (!(hit.moveDirection.y >= -0.3f)) force = new Vector3(0, -0.5f, 0) * weight; else force = hit.controller.velocity * pushPower;
		body.AddForceAtPosition(force, hit.point);
	}
	
}
