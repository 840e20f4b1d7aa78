/*
 * Breaks the door on its first puck hit: it adds 1000 to the score shown in both text meshes, then
 * after 1.5 s makes the collider a trigger and deactivates the object.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class doorScript : MonoBehaviour {

public TextMesh score;
public TextMesh scoreF;
public GameObject door;

public bool dBroke = false;
public GameObject delete;

public virtual void Main () {
	score = (GameObject.Find("score").GetComponent<TextMesh>());
	scoreF = (GameObject.Find("scoreF").GetComponent<TextMesh>());
	}

public virtual void OnCollisionEnter(Collision collision){
	if(collision.gameObject.tag == "puck" && dBroke == false){
		dBroke = true;
		// The score text must parse as an integer; "250" becomes 1250.
		int s = int.Parse(score.text) + 1000;
		score.text = s.ToString();
		scoreF.text = s.ToString();
		gameObject.SetActiveRecursively(true);
		delete = collision.gameObject ;
		StartCoroutine(EraseIt());
		
			}
	}


public virtual IEnumerator EraseIt(){
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(1.25f);
		collider.isTrigger = true;
		gameObject.active = false ; 
		
		}
}
