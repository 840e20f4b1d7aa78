/*
 * Breaks apart once when a puck hits it. On the first "puck"-tagged collision, it adds 10 to both
 * score meshes and detaches and shows itemTray, then runs EraseIt. After 0.25 seconds EraseIt
 * makes the collider a trigger and detaches door. After another 1.25 seconds it shifts the object
 * by its offsets plus random jitter and tilts it, then squashes it vertically until it hides it.
 */
using UnityEngine;
using System.Collections;

public class  wheatScript : MonoBehaviour {

	public TextMesh score;
	public TextMesh scoreF;
	public GameObject door;
	public bool dBroke;
	public float offSet=-0.25f;
	public float xOffSet;
	public GameObject delete;
	public GameObject itemTray;

	public virtual void  OnCollisionEnter (Collision collision){
		if (collision.gameObject.tag=="puck" && !dBroke){
			dBroke=true;
			int score1=(UnityScript.Lang.UnityBuiltins.parseInt (score.text))+10;

 		    score.text=score1.ToString();
			scoreF.text=score1.ToString();
			itemTray.active = true;
			itemTray.transform.parent = null;
			gameObject.SetActiveRecursively (true);
			delete=collision.gameObject;
			StartCoroutine(EraseIt());
		}
	}
	public virtual IEnumerator  EraseIt (){
		yield return new WaitForSeconds (0.25f);
		
		collider.isTrigger=true;
		door.transform.parent=null;
		yield return new WaitForSeconds (1.25f);
		Vector3 lp=transform.localPosition;
		lp.y=transform.localPosition.y+offSet+Random.Range(-0.15f, 0.15f);
		transform.localPosition=lp;
		lp=transform.localPosition;
		lp.x=transform.localPosition.x+xOffSet+Random.Range(-0.15f, 0.15f);
		transform.localPosition=lp;
		// Integer Random.Range excludes the maximum, so the tilt is a whole number from -10 to 9
		// degrees.
		int tilt=Random.Range(-10, 10);
		var comRot=transform.localRotation;
		Vector3 rotE=comRot.eulerAngles;
		rotE.z=tilt;
		comRot.eulerAngles=rotE;
		transform.localRotation=comRot;
		// Each 0.03-second step keeps 90% of the height. Starting from a y scale of 1, it takes 29
		// steps, about 0.9 seconds, to reach 0.05 or below.
		while (gameObject.transform.localScale.y>0.05f){
			yield return new WaitForSeconds (0.03f);
		Vector3 ls=gameObject.transform.localScale; ls.y=ls.y*0.9f; gameObject.transform.localScale=ls;}
		gameObject.active=false;
	
	}
	public  virtual void  Main (){
	}
}
