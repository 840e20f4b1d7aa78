/*
 * Shows string a on two TextMesh objects for 3.5 seconds whenever the object named Player enters
 * this trigger. If dest is set, the collider and this component are then removed so it speaks only
 * once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class sayScript : MonoBehaviour {
    public string a;
    public bool dest;
    public GameObject g;
    public GameObject g2;

    public sayScript() {
    }

    public virtual IEnumerator OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "Player") {
            ((TextMesh)g.GetComponent(typeof(TextMesh))).text = a;
            ((TextMesh)g2.GetComponent(typeof(TextMesh))).text = a;
            g.active = true;
            g2.active = true;
            // A second entry during this wait starts another run, and the first run's hide cuts
            // the new display short.
            yield return new WaitForSeconds(3.5f);
            g.active = false;
            g2.active = false;
            if (dest) {
                if (collider != null) {
                    Destroy(collider);
                }
                Destroy(this);
            }
        }
    }

    public virtual void Main() {
    }
}
