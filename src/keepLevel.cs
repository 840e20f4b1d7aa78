/*
 * Once pa gains a parent, tracks pa's x and z at height 5.9 about thirty times a second, drifting
 * along z by a growing offset and growing in scale, until pa loses its parent or the scale passes
 * 5.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class keepLevel : MonoBehaviour {
    public GameObject pa;
    public float factor;
    public float additive;
    public float scalar;
    public float increase;

    public keepLevel() {
        scalar = 1;
    }

    public virtual IEnumerator Main() {
        while (pa.transform.parent == null) {
            yield return new WaitForSeconds(0.1f);
        }
        while (pa.transform.parent != null) {
            yield return new WaitForSeconds(0.03333f);
            factor = factor + additive;
            scalar = scalar + increase;
            transform.localScale = new Vector3(scalar, scalar, scalar);
            transform.position = new Vector3(pa.transform.position.x, 5.9f, pa.transform.position.z) + new Vector3(0, 0, factor);
            // With increase 0.5 the scale goes 1, 1.5 … 5.5, so destruction comes on the ninth
            // tick.
            if (scalar > 5) {
                Destroy(gameObject);
            }
        }
    }
}
