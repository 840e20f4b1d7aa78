/*
 * Animates an enemy by flipping between two frame objects, e1 and e2, every f seconds, and chooses
 * flying or ground meshes by height. Main records the enemy's starting z as groundSky. Above that
 * z the FF meshes are used, below it the EE meshes, and at exactly that z the current meshes are
 * kept. With the default f of 0.5, each frame shows for 0.5 s.
 */
using UnityEngine;

using System;

[Serializable]
public class FlyingEnemyScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject enemy;

    public UnityEngine.Mesh FF1;

    public UnityEngine.Mesh FF2;

    public UnityEngine.Mesh EE1;

    public UnityEngine.Mesh EE2;

    public UnityEngine.GameObject e1;

    public UnityEngine.GameObject e2;

    public float f;

    public float groundSky;

    public FlyingEnemyScript()
    {
        this.f = 0.5f;
    }

    public virtual System.Collections.IEnumerator Main()
    {
        this.groundSky = this.enemy.transform.position.z;
        while (true)
        {
            if (!(enemy.transform.position.z <= this.groundSky))
            {
                ((UnityEngine.MeshFilter) e1.GetComponent(typeof(UnityEngine.MeshFilter))).mesh = this.FF1;
                ((UnityEngine.MeshFilter) e2.GetComponent(typeof(UnityEngine.MeshFilter))).mesh = this.FF2;
            }
            if (!(enemy.transform.position.z >= this.groundSky))
            {
                ((UnityEngine.MeshFilter) this.e1.GetComponent(typeof(UnityEngine.MeshFilter))).mesh = this.EE1;
                ((UnityEngine.MeshFilter) this.e2.GetComponent(typeof(UnityEngine.MeshFilter))).mesh = this.EE2;
            }
            this.e1.active = false;
            this.e2.active = true;
            yield return new UnityEngine.WaitForSeconds(this.f);
            this.e2.active = false;
            this.e1.active = true;
            yield return new UnityEngine.WaitForSeconds(this.f);
        }
    }
}
