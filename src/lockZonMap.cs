/*
 * Pins the object's world height to -1.87 every 0.1 seconds, leaving x and z free.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class lockZonMap : MonoBehaviour {

    public lockZonMap() {
    }

    public virtual IEnumerator Main() {
        for(;;) {
            yield return new WaitForSeconds(0.1f);
            Vector3 position = transform.position;
            position.y = -1.87f;
            transform.position = position;
        }
    }
}
