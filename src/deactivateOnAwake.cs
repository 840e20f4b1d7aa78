/*
 * Deactivates this object and all its children as soon as it awakes.
 */
using UnityEngine;

[System.Serializable]
public class deactivateOnAwake : MonoBehaviour {

public virtual void Awake () {
	gameObject.SetActiveRecursively(false);
	}

public virtual void Main () {
	}
}
