/*
 * Schedules its own GameObject for destruction rip seconds after Main runs; the default is 14.8
 * seconds.
 */
using UnityEngine;

using System;

[Serializable]
public class DestroyAtSetTime : UnityEngine.MonoBehaviour
{
    public float rip;

    public DestroyAtSetTime()
    {
        this.rip = 14.8f;
    }

    public virtual void Main()
    {
        UnityEngine.Object.Destroy(gameObject, rip);
    }
}
