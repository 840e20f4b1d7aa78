/*
 * Once a second, reads this object's yaw and sets the y torque on the rotator's constant force to
 * plus or minus force.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class pendulum : MonoBehaviour {
	public float force;
	public GameObject rotator; 
	public int min;
	public int max;

	public IEnumerator Main() {
		while(true){
			yield return new WaitForSeconds(1);
			if(rotator != null){
				float pos = this.transform.eulerAngles.y;
	      		// Yaw strictly between 180 and max gets positive torque; for example, yaw 200 with
	      		// max 270 sets force.
	      		if(!(pos >= max) && !(pos <= 180)){

	          	Vector3 torque = rotator.constantForce.torque;
	          	torque.y = force;
	          	rotator.constantForce.torque = torque;
	      	}
		      	// Yaw strictly between min and 180 gets negative torque; at exactly 180 neither
		      	// branch runs.
		      	if(!(pos <= min) && !(pos >= 180)){
		          Vector3 torque = rotator.constantForce.torque;
		          torque.y = -force;
		          rotator.constantForce.torque = torque;
		      	}
	      	}
		}
	}
}
