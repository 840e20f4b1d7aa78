/*
 * Main deactivates the assigned object r together with its children.
 */
using UnityEngine;

[System.Serializable]
public class deactivateOther : MonoBehaviour {

public GameObject r;

public virtual void Main () {
	r.SetActiveRecursively(false);
	}
}
