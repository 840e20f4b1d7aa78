/*
 * Flips the object's world z rotation between 0 and 180 degrees every half second, forever.
 */
using UnityEngine;
using System.Collections;

public class  waterMap : MonoBehaviour {
	public virtual IEnumerator  Main (){
		while (true){
			yield return new WaitForSeconds(0.5f);
			Vector3 ea=transform.eulerAngles; ea.z=0; transform.eulerAngles=ea;
			yield return new WaitForSeconds(0.5f);
			ea=transform.eulerAngles; ea.z=180; transform.eulerAngles=ea;
		}
	}
}
