/*
 * Detaches this object from its parent, waits five seconds, then deactivates it.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class deParent : MonoBehaviour {

public virtual IEnumerator Main () {
	transform.parent = null;
	yield return new WaitForSeconds(5);
	gameObject.active = false;
	}
}
