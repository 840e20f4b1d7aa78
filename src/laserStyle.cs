/*
 * Makes a projectile burst on its first collision: it plays hitSound, strips its physics and
 * collider, optionally flashes two burst objects for 0.2 seconds each, then destroys itself. Awake
 * hides the burst objects so they appear only during Burst.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class laserStyle : MonoBehaviour {
    public bool burstBool;
    public GameObject laserBurst;
    public GameObject laserBurst2;
    public AudioClip hitSound;
    public float burnDelay;
    
    public laserStyle() {
    }

    public virtual void Awake() {
        if (burstBool) {
            laserBurst.active = false;
            laserBurst2.active = false;
        }
    }

    public virtual IEnumerator Burst() {
        audio.clip = hitSound;
        audio.Play();
        Destroy(constantForce);
        Destroy(rigidbody);
        // Disabling the collider stops further collisions from starting Burst again while it
        // waits.
        collider.enabled = false;
        if (burstBool) {
            renderer.enabled = false;
            laserBurst.active = true;
            yield return new WaitForSeconds(0.2f);
            laserBurst2.active = true;
            laserBurst.active = false;
            yield return new WaitForSeconds(0.2f);
        }
        Destroy(gameObject);
    }

    public virtual void OnCollisionEnter(Collision collision) {
        StartCoroutine_Auto(Burst());
    }

    public virtual void Main() {
    }
}
