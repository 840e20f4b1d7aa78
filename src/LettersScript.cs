/*
 * When a "puck" hits this letter, AddPoints runs once, guarded by scored: it adds amount to both
 * score texts, increments the goal count and shows goalReached once goal reaches complete. The
 * letter then freezes in place, becomes a trigger, and after 1.5 seconds shrinks and spins until
 * it is hidden.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class LettersScript : MonoBehaviour{
	public TextMesh score;
	public TextMesh scoreF;
	public bool scored;
	public int amount;
	
	public TextMesh goal;
	public TextMesh complete;
	public GameObject goalReached;




public IEnumerator AddPoints(){
	if(!scored){
			scored = true;
			int scoreNow = UnityBuiltins.parseInt(score.text) + amount;
			score.text = scoreNow.ToString();
			scoreF.text = scoreNow.ToString();
	
			int goalNow =0;
			goalNow = UnityBuiltins.parseInt(goal.text);
			goalNow ++;
			goal.text = goalNow.ToString();
			
			int completeNow =0;
			completeNow = UnityBuiltins.parseInt(complete.text);
			
			if(goalNow >= completeNow)
				goalReached.active = true;
	
		
		
			this.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
			this.collider.isTrigger = true;
			
			yield return new WaitForSeconds(1.5f);
			// Every 0.03 seconds removes 0.1 of scale and 6 degrees of yaw, so from a scale of 1
			// it takes about 10 steps.
			while(this.gameObject.transform.localScale.y > 0.05f){
			yield return new WaitForSeconds(0.03f);
			
			
			this.gameObject.transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);
			Vector3 angles = this.transform.eulerAngles;
			angles.y = this.transform.eulerAngles.y - 6;
			this.transform.eulerAngles = angles;
			
			}
			
			this.gameObject.active = false;
		}
}

void OnCollisionEnter (Collision collision) {

	if(collision.gameObject.tag == "puck"){
	
		this.gameObject.SetActiveRecursively(true);
	
		StartCoroutine( AddPoints() );
	}

}
}
