/*
 * Punishes the player for touching this trigger. Entry by an object named "Player" that isn't
 * tagged "puck" starts Go, which lifts the player two units, resets the hurt marker's height,
 * takes damage off the health bar's x scale, plays a sound and vibrates. The bar's x scale is the
 * health value itself. Main looks up hurtP and healthInd by name.
 */
using UnityEngine;
using System;


[Serializable]
public class bathTrigger : MonoBehaviour {
	
	public GameObject m;
	public GameObject hurtP;
	public GameObject healthInd;
	/// <summary>
	/// This amount comes off the bar's x scale for each hit, so a bar of scale 1 is empty after 16
	/// hits.
	/// </summary>
	public float damage = 0.0625f;
	
	public AudioClip meowSound;
	
	public GameObject gameOver;
	public GameObject goalReached;
	
	 
 public virtual void OnTriggerEnter (Collider other)
	{
	  if (other.gameObject.name == "Player" && other.gameObject.tag != "puck") {
		m = other.gameObject; 
		  StartCoroutine(Go());	
		}
    } 
	
 public virtual System.Collections.IEnumerator  Go ()
	{
		if (gameOver.active == true || goalReached.active == true) Destroy(gameObject);
		float newPosY = (m.transform.position.y + 2);
		Vector3 tempPos = m.transform.position;
		tempPos.y = newPosY;
		m.transform.position = tempPos;
		Vector3 tempHurtPos = hurtP.transform.localPosition;
		tempHurtPos.y = 0;
		hurtP.transform.localPosition = tempHurtPos;
		
		// Once the bar is at or below zero, later hits stop shrinking it.
		if (!(healthInd.transform.localScale.x <= 0)) {
		float newScaX = healthInd.transform.localScale.x - damage;
		Vector3 tempScale = healthInd.transform.localScale;
		tempScale.x = newScaX;
		healthInd.transform.localScale = tempScale;
		}
		audio.clip = meowSound;
		if (audio.enabled == true) audio.Play();
		
		Handheld.Vibrate();
		
		// At half scale or less the bar is turned to 180 on x and z, and the >160 check lets this
		// happen only once.
		if (!(healthInd.transform.localScale.x > 0.5f)) {
			if (!(healthInd.transform.localEulerAngles.x > 160)) {
		Vector3 tempAngles = healthInd.transform.localEulerAngles;
		tempAngles.x = 180;
		healthInd.transform.localEulerAngles = tempAngles;
		tempAngles = healthInd.transform.localEulerAngles;
		tempAngles.z = 180;
		healthInd.transform.localEulerAngles = tempAngles;
		tempAngles = healthInd.transform.localEulerAngles;
		tempAngles.y = 0;
		healthInd.transform.localEulerAngles = tempAngles;
			}	
		}

		// A bar at or below zero is set to exactly 0 and the game-over object is turned on.
		if (!(healthInd.transform.localScale.x > 0)) {
		Vector3 tempZeroScale = healthInd.transform.localScale;
		tempZeroScale.x = 0;
		healthInd.transform.localScale = tempZeroScale;
		gameOver.active = true;
		}
		
		
		yield return new WaitForSeconds(1);
	}

	 public virtual void Main ()
	{
		hurtP = GameObject.Find("HeroHurt");
		healthInd = GameObject.Find("healthInd");
	}
}
