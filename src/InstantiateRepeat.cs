/*
 * Forever spawns a copy of whatt at this object's position and rotation, waiting a random 0.066 to
 * randTime seconds before each one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InstantiateRepeat : MonoBehaviour{
	public float randTime;
	public GameObject whatt;
	
	IEnumerator Start() {
		while(true){
			
			yield return new WaitForSeconds( 	Random.Range( 0.066f, randTime) );
			
			
			
			GameObject clone;
			clone = (GameObject)Instantiate (whatt, transform.position, transform.rotation);
		}
	}
}
