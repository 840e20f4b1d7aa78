/*
 * Reacts to physics collisions on its GameObject by printing "okay" to the console; Main is empty.
 */
using System;

[Serializable]
public class AttachToPlayer : UnityEngine.MonoBehaviour
{
    public AttachToPlayer()
    {
    }

    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        UnityEngine.MonoBehaviour.print("okay");
    }

    public virtual void Main()
    {
    }
}
