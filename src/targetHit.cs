/*
 * Scores a single puck hit on a target. On the first collision with a "puck"-tagged object, it
 * adds 100 to both score meshes and hides the renderer. After 1.5 seconds it removes the collider
 * and raises the goal counter, activating goalReached once that counter reaches the complete
 * count.
 */
using UnityEngine;
using System.Collections;

public class  targetHit : MonoBehaviour {

	public TextMesh goal;
	public TextMesh score;
	public TextMesh scoreF;
	public bool dBroke;
	public TextMesh complete;
	public GameObject goalReached;
	public virtual void  OnCollisionEnter (Collision collision){
		// dBroke latches on the first hit, so later puck contacts add nothing.
		if (collision.gameObject.tag=="puck" && !dBroke){
			dBroke=true;
			int scr = (UnityScript.Lang.UnityBuiltins.parseInt(score.text))+100;

			score.text=scr.ToString();
			scoreF.text=scr.ToString();
			gameObject.renderer.enabled=false;
			gameObject.SetActiveRecursively (true);
			StartCoroutine(EraseIt());
		}
	}
	public virtual IEnumerator  EraseIt (){
		yield return new WaitForSeconds (1.5f);
		Destroy(collider);
		int goalNow = 0;
		goalNow=UnityScript.Lang.UnityBuiltins.parseInt(goal.text);
		goalNow+=1;
		goal.text=goalNow.ToString();
		int completeNow=0;
		completeNow=UnityScript.Lang.UnityBuiltins.parseInt(complete.text);
		// Both counts come from text, so with goal "2" and complete "3" this hit makes 3 and
		// triggers goalReached.
		if (goalNow>=completeNow){
			goalReached.active=true;

		}
	}
	public  virtual void  Main (){
		score = (TextMesh) GameObject.Find("score").GetComponent(typeof(TextMesh));
		scoreF = (TextMesh) GameObject.Find("scoreF").GetComponent(typeof(TextMesh));
	}
}
