/*
 * On Start, gives the object a random yaw, nudges its local x by up to ±xx and y by up to ±yy,
 * then schedules its destruction after 5 to 9 whole seconds.
 */
using UnityEngine;

[System.Serializable]
public class randomoffset : MonoBehaviour {
    public float xx;
    public float yy;

    public randomoffset() {
    }

    public virtual void Start() {
        int angle = Random.Range(0, 360);
        Vector3 angles = transform.gameObject.transform.eulerAngles;
        angles.y = angle;
        transform.gameObject.transform.eulerAngles = angles;
        transform.localPosition = new Vector3(transform.localPosition.x + Random.Range(-xx, xx), transform.localPosition.y, transform.localPosition.z);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Random.Range(-yy, yy), transform.localPosition.z);
        // Random.Range(0, 5) yields 0 to 4, so the delay is 5 to 9 seconds.
        Destroy(transform.gameObject, 5 + Random.Range(0, 5));
    }

    public virtual void Main() {
    }
}
