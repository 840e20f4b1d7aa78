/*
 * Pulls the player into this trigger's centre. Entering while start is false clears maptap.check
 * and runs SmoothLerp. SmoothLerp sets MapTap speed to 0, passes levelName to the level button,
 * plays audio, and lerps the player's x and z here every 0.05 s before setting speed back to 5.
 * Start caches MapTap and nudges the player once.
 */
using UnityEngine;
using System;


[Serializable]
public class centerPlayer : MonoBehaviour {
	public bool start;
	public GameObject player;
	public MapTap maptap;
	public float smooth;
	public float e;
	
	public string levelName;
	public GameObject levelButton;
	public ButtonReloadLevel levelButtonScript;
	
	
 	
 /// <summary>
 /// A tiny nudge of 0.001 on x, likely to wake physics contacts.
 /// </summary>
 public virtual void DropCat ()
	{
		if (player!=null){
		      float newX = player.transform.position.x + 0.001f;
		      Vector3 tempPos = player.transform.position;
		      tempPos.x = newX;
     	      player.transform.position = tempPos;
		}
	}
	
 public virtual void Start ()
	{
		maptap = (MapTap)player.GetComponent(typeof(MapTap));
		DropCat();
	}
	
	
 public virtual void OnTriggerEnter (Collider other)
	{
		 if (other.gameObject == player && start == false) {
			e = 1.1f;
			 e = 0;
			 if (maptap != null)	maptap.check = null;
			StartCoroutine(SmoothLerp());	
		}
	}
	
 public virtual void OnTriggerExit (Collider other)
	{
		if (other.gameObject == player) {
		// Pushing e past 1 ends a running SmoothLerp at its next check, so leaving halfway stops
		// the pull and restores speed.
		if (start == false) e = 1.1f;
		start = false;
		}
	}
	
 public virtual System.Collections.IEnumerator SmoothLerp()
	{
		if (maptap != null)	maptap.speed = 0;
		
		if (levelName != null && levelButton != null) {
			
		if (levelButtonScript == null) levelButtonScript = (ButtonReloadLevel)levelButton.GetComponent(typeof(ButtonReloadLevel));
			
		levelButtonScript.levelName = levelName;
		}
		
		// The delay is given in samples at the 44.1 kHz reference rate, so 16000 waits about 0.36 s.
		if (audio != null) audio.Play(16000);
		
		// e is both the loop counter and the lerp factor. With smooth at 0.1 the loop runs about
		// 10 times, about 0.5 s, and each pass covers a larger share of the remaining distance.
		while (e < 1) {
		  e = e+smooth;
		if (player!=null) player.transform.position = Vector3.Lerp (player.transform.position, new Vector3(transform.position.x,player.transform.position.y,transform.position.z), e);
	    yield return new WaitForSeconds(0.05f);
		}
		
		if (maptap != null)	maptap.speed = 5;
		
	}
	
	 public virtual void Main ()
	{
		// The script is fetched only when a level name and a button are both set, which matches
		// the guard in SmoothLerp.
		if (levelName != null && levelButton != null)	levelButtonScript = (ButtonReloadLevel)levelButton.GetComponent(typeof(ButtonReloadLevel));
	}

}
