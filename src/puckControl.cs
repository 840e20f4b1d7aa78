/*
 * Drives sound and spark effects for an object while it is tagged puck. Awake retags it special
 * and deactivates an object named EnemyDead, so both handlers stay idle until the tag becomes
 * puck. A collision places the shared spark object and runs SparkIt, which isSparking limits to
 * one run at a time; trigger entries play one of two hit sounds. Main fills spark and other by
 * looking up spark1 and Player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class puckControl : MonoBehaviour {
    public GameObject other;
    public GameObject spark;
    public Vector3 vectSpark;
    public bool shurBool;
    public bool isSparking;
    public float throwDelay;
    public AudioClip soundA;
    public AudioClip soundB;
    public AudioClip soundC;
    public AudioClip soundD;
    public bool pickedUpBool;
    public int counter;
    
    public puckControl() {
    }

    public virtual void Awake() {
        gameObject.tag = "special";
        if (gameObject.name == "EnemyDead") {
            gameObject.SetActiveRecursively(false);
        }
    }

    public virtual void OnCollisionEnter(Collision collision) {
        if (gameObject.tag == "puck") {
            // Kept in a field because SparkIt re-reads it at each stage, so the spark follows the
            // newest contact, 1 unit above it.
            vectSpark = collision.contacts[0].point + new Vector3(0, 1, 0);
            if (!isSparking && spark != null) {
                spark.transform.position = collision.contacts[0].point;
                spark.active = true;
                StartCoroutine_Auto(SparkIt());
            }
        }
    }

    public virtual void OnTriggerEnter(Collider coll) {
        // Skips the player, walls, ground, other pucks and anything carrying puckControl, and
        // needs an enabled AudioSource.
        if (shurBool && coll.gameObject != other && coll.gameObject.tag != "walls" && coll.gameObject.tag != "ground" && coll.gameObject.tag != "puck" && coll.gameObject.GetComponent(typeof(puckControl)) == null && this.audio != null && this.audio.enabled && gameObject.tag == "puck") {
            // Whole-number Random.Range excludes the top value, so i is 0 or 1 with equal odds.
            int i = Random.Range(0, 2);
            if (i == 0) {
                this.audio.clip = soundA;
                this.audio.Play();
            }
            if (i == 1) {
                this.audio.clip = soundB;
                this.audio.Play();
            }
        }
        // When both conditions hold, this block picks and plays again, so its clip is the one
        // heard.
        if (coll.gameObject != other && this.audio != null && this.audio.enabled && gameObject.tag == "puck") {
            int i2 = Random.Range(0, 2);
            if (i2 == 0) {
                this.audio.clip = soundA;
                this.audio.Play();
            }
            if (i2 == 1) {
                this.audio.clip = soundB;
                this.audio.Play();
            }
        }
    }

    public virtual IEnumerator SparkIt() {
        isSparking = true;
        int angle = Random.Range(0, 360);
        Vector3 angles = spark.transform.localEulerAngles;
        angles.y = angle;
        spark.transform.localEulerAngles = angles;
        if (this.audio != null && this.audio.enabled) {
            // Random.Range(0, 1) returns only 0, so soundC plays whenever the AudioSource is
            // enabled.
            int i5 = Random.Range(0, 1);
            if (i5 == 0) {
                this.audio.clip = soundC;
                this.audio.Play();
            }
        }
        // The spark grows 0.1, 0.3, 0.6, holds, then shrinks 0.3, 0.1, about 0.78 seconds in all
        // before it is hidden.
        yield return new WaitForSeconds(0.111f);
        spark.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        spark.transform.position = vectSpark;
        yield return new WaitForSeconds(0.111f);
        spark.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        spark.transform.position = vectSpark;
        yield return new WaitForSeconds(0.111f);
        spark.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        spark.transform.position = vectSpark;
        yield return new WaitForSeconds(0.222f);
        spark.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        spark.transform.position = vectSpark;
        yield return new WaitForSeconds(0.111f);
        spark.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        spark.transform.position = vectSpark;
        yield return new WaitForSeconds(0.111f);
        spark.active = false;
        isSparking = false;
    }

    public virtual void Main() {
        spark = GameObject.Find("spark1");
        other = GameObject.Find("Player");
    }
}
