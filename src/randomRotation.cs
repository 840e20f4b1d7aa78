/*
 * Sets a random whole-degree yaw from 0 to 359, keeping pitch and roll.
 */
using UnityEngine;

[System.Serializable]
public class randomRotation : MonoBehaviour {

    public randomRotation() {
    }

    public virtual void Main() {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, Random.Range(0, 360), transform.eulerAngles.z);
    }
}
