/*
 * On awake, the object's rigidbody is frozen completely and its y is set to number (0.48 by
 * default).
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class fortyEightOnY : MonoBehaviour {

public float number = 0.48f;

public virtual void Awake () {
	StartCoroutine(CallIt());
	}
	
	public virtual IEnumerator CallIt(){
	rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	 float startY = number;
			Vector3 position = transform.position;
				position.y = startY;
			transform.position = position;
			
			yield return new WaitForSeconds(0.333f);
			
			// After 0.333 s everything except rotation is released again.
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			}

public virtual void Main () {

	}
}
