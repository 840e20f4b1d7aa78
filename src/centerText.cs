/*
 * Serializable MonoBehaviour whose constructor and Main are empty, so it adds no behavior.
 */
using System;

[Serializable]
public class CenterText : UnityEngine.MonoBehaviour
{
    public CenterText()
    {
    }

    public virtual void Main()
    {
    }
}
