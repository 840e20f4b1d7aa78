/*
 * Plays a short two-stage burst: Awake hides both burst objects, then Main gives the object a
 * random whole-degree yaw, shows burst for 0.2 seconds, turns to a new random yaw, swaps in burst2
 * for 0.2 seconds and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class miniBurst : MonoBehaviour {
    public GameObject burst;
    public GameObject burst2;

    public miniBurst() {
    }

    public virtual void Awake() {
        burst.active = false;
        burst2.active = false;
    }

    public virtual IEnumerator Main() {
        int angle = Random.Range(0, 360);
        Vector3 angles = transform.eulerAngles;
        angles.y = angle;
        transform.eulerAngles = angles;
        burst.active = true;
        yield return new WaitForSeconds(0.2f);
        angle = Random.Range(0, 360);
        angles = transform.eulerAngles;
        angles.y = angle;
        transform.eulerAngles = angles;
        burst2.active = true;
        burst.active = false;
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }
}
