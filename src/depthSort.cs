/*
 * Sets the GUI draw depth to test on each OnGUI pass.
 */
using UnityEngine;

[System.Serializable]
public class depthSort : MonoBehaviour {

public int test;

public virtual void OnGUI() {
		GUI.depth = test;
		}

public virtual void Main() {
	}
}
