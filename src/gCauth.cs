/*
 * Serializable MonoBehaviour whose constructor and Main are empty, so it adds no behavior.
 */
using System;

[Serializable]
public class GCauth : UnityEngine.MonoBehaviour
{
    public GCauth()
    {
    }

    public virtual void Main()
    {
    }
}
