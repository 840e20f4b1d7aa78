/*
 * Defines only empty Start, Update and Main methods, so it has no effect.
 */
using UnityEngine;

[System.Serializable]
public class logScript : MonoBehaviour {
    public logScript() {
    }

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    public virtual void Main() {
    }
}
