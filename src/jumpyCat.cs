/*
 * Makes the object hop repeatedly: it remembers its start position, jumps 0.2 to 0.3 forward on z
 * for a quarter second, snaps back and rests 0.5 to 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class jumpyCat : MonoBehaviour {
    public Vector3 homeP;

    public jumpyCat() {
    }

    public virtual IEnumerator Main() {
        homeP = transform.position;
        for(;;) {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Random.Range(0.2f, 0.3f));
            yield return new WaitForSeconds(0.25f);
            transform.position = homeP;
            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        }
    }
}
