/*
 * While on stays true, moves the object by (xx, yy, zz) in its own local space every 0.02 seconds.
 * Once its world x strays dist or more from homeX in either direction, it snaps x back to homeX.
 */
using UnityEngine;
using System.Collections;

public class  transformTranslate : MonoBehaviour {
	public float xx;
	public float yy;
	public float zz;
	public float homeX;
	public float dist;
	public bool on = true;
	public virtual void  OnEnable (){
		StartCoroutine(Go());
	}
	public virtual IEnumerator  Go (){
		while (on){
			yield return new WaitForSeconds(0.02f);
			transform.Translate(new Vector3(xx, yy, zz));
			if (homeX+dist<=transform.position.x || homeX-dist>=transform.position.x){ Vector3 pos=transform.position; pos.x=homeX; transform.position=pos; }
		}
	}
	public virtual void  Main (){homeX=transform.position.x;
	
	}
}
