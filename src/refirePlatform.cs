/*
 * When an object on layer 9 leaves this trigger, restarts the assigned shooter's Fire coroutine,
 * or drops the shooter for good once myShooter.aa is true.
 */
using UnityEngine;

[System.Serializable]
public class refirePlatform : MonoBehaviour {
    public carShooter myShooter;

    public refirePlatform() {
    }

    public virtual void OnTriggerExit(Collider collision) {
        if (myShooter != null && collision.gameObject.layer == 9) {
            if (myShooter.aa) {
                myShooter = null;
            } else {
                // Starting it on the shooter ties the coroutine to that component rather than this
                // one.
                myShooter.StartCoroutine_Auto(myShooter.Fire());
            }
        }
    }

    public virtual void Main() {
    }
}
