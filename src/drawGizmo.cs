/*
 * Declares a component whose only method, Main, does nothing.
 */
using UnityEngine;

[System.Serializable]
public class drawGizmo : MonoBehaviour {

public virtual void Main () {
	}
}
