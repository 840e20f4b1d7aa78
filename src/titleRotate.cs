/*
 * Turns the object 90 degrees on x with a random whole-degree heading from 0 to 359.
 */
using UnityEngine;

public class  titleRotate : MonoBehaviour {
	public virtual void  Main (){
		gameObject.transform.eulerAngles = new Vector3(90, Random.Range(0, 360), 0);
	
	}
}
