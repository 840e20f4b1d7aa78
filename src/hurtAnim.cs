/*
 * Polls every 0.1 s for this object's local y being exactly 0. When it is, done is lifted to local
 * y 10000 and the tapcontrol two parents above hurt1 drops items and transforms. hurt1 and hurt2
 * then flash alternately for 0.8 s. Finally done returns to y 0 and this object moves to y 10000,
 * so it waits for the next reset to 0.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class hurtAnim : MonoBehaviour {

public GameObject hurt1;
public GameObject hurt2;
public GameObject done;
public GameObject stand;
public tapcontrol otherScript;

public virtual void DownGrade () {
	// With no tapcontrol found, the downgrade is silently skipped.
	if (otherScript != null){
		otherScript.SoftDrop();
		otherScript.StartCoroutine(otherScript.DropItems());
		otherScript.CatTransform();
	}

}	

public virtual IEnumerator Main () {
otherScript = hurt1.transform.parent.parent.gameObject.GetComponent<tapcontrol>();
while(true){
	// Only an exact 0 starts the sequence, so a value such as 0.0001 leaves it idle.
	if(transform.localPosition.y == 0){
	Vector3 pickUp = done.transform.localPosition;
	pickUp.y = 10000;
	done.transform.localPosition = pickUp;
	
	DownGrade();
	
	
	hurt1.active = true;
	yield return new WaitForSeconds(.2f);
	hurt1.active = false;
	hurt2.active = true;
	yield return new WaitForSeconds(.2f);
	hurt2.active = false;
	hurt1.active = true;
	yield return new WaitForSeconds(.2f);
	hurt1.active = false;
	hurt2.active = true;
	yield return new WaitForSeconds(.2f);
	
	Vector3 pickUp2 = done.transform.localPosition;
	pickUp2.y = 0;
	done.transform.localPosition = pickUp2;

	hurt2.active = false;
	hurt1.active = false;

	Vector3 h = transform.localPosition;
	h.y = 10000;
	transform.localPosition = h;

	}
	
	yield return new WaitForSeconds(.1f);
	}
}
}
