/*
 * Main prints "shooter active!" to the console once each second, indefinitely.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class enemyMouth : MonoBehaviour {

public virtual IEnumerator Main () {
	while(true){
			yield return new WaitForSeconds(1);
			print("shooter active!");
			}
	}
}
