/*
 * Sets the object's Y rotation to a random whole degree from 0 to 359, keeping X and Z.
 */
using UnityEngine;

[System.Serializable]
public class RandomRotateOnY : MonoBehaviour {
	
	public void Main() {
		int angle = Random.Range(0, 360);
		Vector3 euler = this.gameObject.transform.eulerAngles;
		euler.y = angle;
		this.gameObject.transform.eulerAngles = euler;
	}
	
}
