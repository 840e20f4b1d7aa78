/*
 * Serializable MonoBehaviour whose constructor and Main are empty, so it adds no behavior.
 */
using System;

[Serializable]
public class ButtonGameCenter : UnityEngine.MonoBehaviour
{
    public ButtonGameCenter()
    {
    }

    public virtual void Main()
    {
    }
}
