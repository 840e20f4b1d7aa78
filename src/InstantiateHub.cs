/*
 * Every speed seconds, starting at once, spawns one copy each of w1 and w2 at the world origin,
 * forever, without keeping the spawned objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InstantiateHub : MonoBehaviour{
	public float speed = 15;
	public GameObject w1;
	public GameObject w2;
	
	
	
	IEnumerator Start() {
		while(true){
			print("rezzing new hub!");
		
			GameObject newThing1 = (GameObject)Instantiate(w1, Vector3.zero, Quaternion.identity);
			GameObject newThing2 = (GameObject)Instantiate(w2, Vector3.zero, Quaternion.identity);
			
			yield return new WaitForSeconds(speed);
		}
	}
}
