/*
 * Breaks the block when a "puck" hits it. The first such hit adds 10 to the score in both
 * TextMeshes, frees the item tray, and moves the door to a jittered spot with a random z rotation.
 * EraseIt then detaches the door, turns this collider into a trigger, squashes the block and
 * switches both off. dBroke stops a second hit from doing any of this again.
 */
using UnityEngine;
using System;


[Serializable]
public class blockScript : MonoBehaviour {
	
	public TextMesh score;
	public TextMesh scoreF;
	
	public GameObject door;	
	public bool dBroke;
	public float offSet = -0.25f;
	public float xOffSet;
	
	public GameObject delete;
	public GameObject itemTray;
	
 public virtual void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "puck" &&!( dBroke )) {
		dBroke = true;	
			
		// The score exists only as TextMesh text, so that text must stay an integer string for
		// Int32.Parse.
		int scoreNow = Int32.Parse(score.text) + 10;
		score.text = scoreNow.ToString();
		scoreF.text = scoreNow.ToString();
			
		itemTray.active = true;
		itemTray.transform.parent = null;
		gameObject.SetActiveRecursively(true);	
			// With the default offSet of -0.25 plus noise of up to ±0.15, the door drops between
			// 0.1 and 0.4 units.
			float newPosY = door.transform.localPosition.y + offSet + UnityEngine.Random.Range(-0.15f, 0.15f);		
		Vector3 tempPosY = door.transform.localPosition;
		tempPosY.y = newPosY;
		door.transform.localPosition = tempPosY;
			float newPosX = door.transform.localPosition.x + xOffSet + UnityEngine.Random.Range(-0.15f, 0.15f);		
		Vector3 tempPosX = door.transform.localPosition;
		tempPosX.x = newPosX;
		door.transform.localPosition = tempPosX;
			
		  int x = UnityEngine.Random.Range(0, 360);
		Quaternion temprotation = door.transform.localRotation;
		Vector3 temprotationvector = temprotation.eulerAngles;
		temprotationvector.z = x;
		temprotation.eulerAngles = temprotationvector;
		door.transform.localRotation = temprotation;
		
			
		delete = collision.gameObject;
			
				
		
		StartCoroutine(EraseIt());
		}	
	}

	 public virtual System.Collections.IEnumerator EraseIt ()
	{
		yield return new WaitForSeconds(0.25f);
		
		door.transform.parent = null;
			
			
		yield return new WaitForSeconds(1.25f);
			
		collider.isTrigger = true;
			
		// Each 0.03 s step multiplies y by 0.9, so a scale of 1 needs 29 steps, about 0.9 s, to
		// fall below 0.05.
		while (gameObject.transform.localScale.y > 0.05f) {
		yield return new WaitForSeconds(0.03f);
		  float newScaY = gameObject.transform.localScale.y * 0.9f;
		Vector3 tempScale = gameObject.transform.localScale;
		tempScale.y = newScaY;
		gameObject.transform.localScale = tempScale;
		}
		
		
 		gameObject.active=false;
		door.active = false;
						
	}

	 public virtual void Main ()
	{
	score = (TextMesh)GameObject.Find("score").GetComponent(typeof(TextMesh));
	scoreF = (TextMesh)GameObject.Find("scoreF").GetComponent(typeof(TextMesh));

		
	}
}
