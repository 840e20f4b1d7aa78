/*
 * LerpIt moves this object toward target after a random delay of up to 2 seconds, playing its
 * AudioSource if there is one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Lerp2Other : MonoBehaviour{
	public float t;
	public Transform target;
	public float dSync;
	
	public IEnumerator LerpIt(){
		yield return new WaitForSeconds(Random.Range(0f,2f));
		if(audio != null) audio.Play();
		
		while(t < 1){
			
			yield return new WaitForSeconds(0.037f + dSync);
			// Lerping from the current pose by a growing t makes each step cover more ground, and
			// t reaching 1 ends the loop.
			t += 0.01f;
			transform.position = Vector3.Lerp(transform.position, target.position,t );
			transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, target.eulerAngles, t);
		}
	}
	
	void Start(){
			dSync = Random.Range(0f, 0.037f);
	}
}
