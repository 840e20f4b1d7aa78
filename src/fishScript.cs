/*
 * Declares a component whose only method, Main, does nothing.
 */
using UnityEngine;

[System.Serializable]
public class fishScript : MonoBehaviour {

public virtual void Main () {
	}
}
