/*
 * Attaches as a component but does nothing; its constructor and Main are empty.
 */
using UnityEngine;

[System.Serializable]
public class keepRotation : MonoBehaviour {

    public keepRotation() {
    }

    public virtual void Main() {
    }
}
