/*
 * Spawner that creates one enemy instance when a "spawnRing" object enters its trigger. It tracks
 * that instance in unique, so no second copy appears while it exists. It also keeps a Rigidbody
 * object of the instance in uniqueDead and refuses to respawn while that object is active.
 * Throttle adds an optional 25 s cooldown, and onlyOne makes the spawner remove itself after one
 * trigger.
 */
using UnityEngine;

using System;

[Serializable]
public class EnemySpawnScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject spawn;

    public UnityEngine.GameObject player;

    public UnityEngine.GameObject unique;

    public UnityEngine.GameObject uniqueDead;

    public bool onlyOne;

    public UnityEngine.Vector3 eulerQ;

    public bool timeOut;

    public bool timedRelease;

    public bool destructBool;
    public bool optTransform;

    public EnemySpawnScript()
    {
        this.eulerQ = new UnityEngine.Vector3(90, 0, 0);
    }

    public virtual System.Collections.IEnumerator Throttle()
    {
        this.timeOut = true;
        yield return new UnityEngine.WaitForSeconds(25);
        timeOut = false;
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (destructBool)
        {
            // With destructBool, Random.Range(0, 3) returns 2 one time in three, and then the
            // trigger is ignored.
            int roll = UnityEngine.Random.Range(0, 3);
            if (roll == 2)
            {
                return;
            }
        }
        if (other.gameObject.name == "spawnRing" && this.unique == null)
        {
            if (this.uniqueDead != null && uniqueDead.active)
            {
                return;
            }
            if (!timeOut)
            {
                // The spawn keeps the prefab's y unless optTransform is set, in which case it uses
                // the spawner's full position. Rotation comes from eulerQ, which is (90, 0, 0) by
                // default.
                if (!optTransform) this.unique = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(spawn, new UnityEngine.Vector3(transform.position.x, spawn.transform.position.y, transform.position.z), UnityEngine.Quaternion.Euler(this.eulerQ));
                if (optTransform) this.unique = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(spawn, new UnityEngine.Vector3(transform.position.x, transform.position.y, transform.position.z), UnityEngine.Quaternion.Euler(this.eulerQ));
                if (this.timedRelease && !timeOut)
                {
                    StartCoroutine_Auto(Throttle());
                }
            }
            if (this.onlyOne)
            {
                // Destroy takes effect after the current update, so the rest of this method still
                // runs.
                UnityEngine.Object.Destroy(gameObject);
            }
            UnityEngine.Component[] bodies = null;
            if (this.unique != null)
            {
                // Includes inactive children; after the loop, uniqueDead holds the object of the
                // last Rigidbody found.
                bodies = unique.GetComponentsInChildren(typeof(UnityEngine.Rigidbody), true);
                for (int i = 0; i < bodies.Length; ++i)
                {
                    this.uniqueDead = ((UnityEngine.Rigidbody) bodies[i]).gameObject;
                }
            }
        }
    }

    public virtual void Main()
    {
        this.player = UnityEngine.GameObject.Find("Player");
    }
}
