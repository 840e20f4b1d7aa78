/*
 * Sets the object's world rotation to 90 degrees on x and zero on y and z.
 */
using UnityEngine;

public class  titleZeroRot : MonoBehaviour {
	public virtual void  Main (){
		gameObject.transform.eulerAngles = new Vector3(90, 0, 0);
	
	}
}
