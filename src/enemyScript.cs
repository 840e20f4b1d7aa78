/*
 * Flips an enemy between two frames, e1 and e2, every f seconds indefinitely.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class enemyScript : MonoBehaviour {

public GameObject e1;
public GameObject e2;

public float f = 0.5f;

public bool dsyncBool;

public virtual IEnumerator Main () {
	
	// dsyncBool adds up to 0.012 s to f, putting copies out of step.
	if (dsyncBool)
	f += Random.Range(0.0f,.012f);
	 
	while(true){
	e1.active = false;
	e2.active = true;
	yield return new WaitForSeconds(f);
	e2.active = false;
	e1.active = true;
	yield return new WaitForSeconds(f);
			}
	}
}
