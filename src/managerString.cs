/*
 * Sets the trail length from motion: every 0.03 seconds it compares two x samples, making the
 * trail near-permanent while still and shortening it step by step while moving.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class managerString : MonoBehaviour {
    public TrailRenderer trailer;

    public managerString() {
    }

    public virtual IEnumerator Main() {
        trailer = (TrailRenderer)gameObject.GetComponent(typeof(TrailRenderer));
        for(;;) {
            yield return new WaitForSeconds(0.015f);
            float f = transform.position.x;
            yield return new WaitForSeconds(0.015f);
            float f2 = transform.position.x;
            if (f == f2) {
                trailer.time = 1000000;
            }
            if (f != f2) {
                // Moving after a still spell drops time to 19, then 18, 17 … down to a floor of 1;
                // a time of exactly 20 stays unchanged.
                if (trailer.time > 20) {
                    trailer.time = 19;
                }
                else if (trailer.time < 20) {
                    trailer.time = trailer.time - 1;
                }
                if (trailer.time < 1) {
                    trailer.time = 1;
                }
            }
        }
    }
}
