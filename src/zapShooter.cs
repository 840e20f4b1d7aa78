/*
 * Spawns copies of prefab every gap seconds for as long as prefab is assigned. Before each spawn
 * it may set the prefab's constant force, either toward optPlayer along z when scanning, or along
 * x or -z depending on squidBool and the shooter's rotation. Each copy is created at the shooter's
 * position with a rotation of 90 degrees on x.
 */
using UnityEngine;
using System.Collections;

public class  zapShooter : MonoBehaviour {
	public float gap=1;
	public GameObject prefab;
	public bool squidBool;
	public bool multiBool;
	public bool randomize;
	public int noFire;
	public bool scanBool;
	public GameObject optPlayer;



	
	public virtual IEnumerator  Main (){
		// Randomizing adds up to 4 seconds to the delay between shots.
		if (randomize) gap+=Random.Range(0f,4f);
		while (prefab!=null){
			yield return new WaitForSeconds(gap);
			if (scanBool && optPlayer!=null){
				// The force is set on the prefab itself, so every copy spawned after this inherits
				// the direction.
				if (optPlayer.transform.position.z>transform.position.z)prefab.constantForce.force =new Vector3 (0, 0, 0.0001f);
				if (optPlayer.transform.position.z<transform.position.z)prefab.constantForce.force =new Vector3 (0, 0, -0.0001f);
				if (randomize){
					// Integer Random.Range excludes noFire, so with noFire 4 the roll is 1 to 3
					// and a shot fires one time in three.
					var roll=Random.Range(1, noFire);
					if (roll==1)	Instantiate (prefab, transform.position, Quaternion.Euler (90, 0, 0));
 				}
			}
			// In scan mode a shot fires only when randomize is set.
			if (!scanBool){

				if (!multiBool){
					if (squidBool){
						if (transform.eulerAngles.x==270f)prefab.constantForce.force =new Vector3 (-0.0001f, 0, 0);
						if (transform.eulerAngles.x==90f)prefab.constantForce.force =new Vector3 (0.0001f, 0, 0);
					}
					if (!squidBool)prefab.constantForce.force =new Vector3 (0, 0, -0.0001f);
				}
				if (randomize){
					var roll=Random.Range(1, noFire);
					if (roll==1)	Instantiate (prefab, transform.position, Quaternion.Euler (90, 0, 0));
				}
				if (!randomize) Instantiate (prefab, transform.position, Quaternion.Euler (90, 0, 0));
			}
		}
	}
}
