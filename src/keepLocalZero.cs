/*
 * Every 0.02 seconds resets the object's world rotation to identity, cancelling any rotation from
 * parents or physics.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class keepLocalZero : MonoBehaviour {

    public keepLocalZero() {
    }

    public virtual IEnumerator Main() {
        for(;;) {
            yield return new WaitForSeconds(0.02f);
            transform.rotation = Quaternion.identity;
        }
    }
}
