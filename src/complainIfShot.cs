/*
 * Reacts when an object named "!laser(Clone)" hits this one: it plays this object's audio, stops
 * the player's tapcontrol movement and laser, walks the player to a point just past the bar, then
 * pans the camera to targetMe and replaces the menu with an OK dialog showing dialogString.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class complainIfShot : MonoBehaviour {

public GameObject CamStand;
public Transform targetMe;

public GameObject okElement;
public GameObject okGUI;
public TextMesh okText;

public GameObject optionSquid;
public GameObject menu;
public GameObject bar;
public GameObject menuGUI;
public GameObject menuText;

public string dialogString;

public GameObject player;

public virtual IEnumerator OnCollisionEnter(Collision collision) {

if (collision.gameObject.name == "!laser(Clone)") {
	audio.Play();
	tapcontrol pt;
	pt = player.GetComponent<tapcontrol>();
	pt.speed = 0;
	pt.laserBool = false;
	Vector3 v;
	// The stop point keeps the player's height and takes the bar's x, with z shifted 0.25 past it.
	v = new Vector3(bar.transform.position.x, player.transform.position.y, (bar.transform.position.z + 0.25f));
	
	// Each pass moves at most 1 unit every 0.1666 s, and the loop ends once MoveTowards lands
	// exactly on v, so a player 3.5 units away arrives after four steps.
	while(player.transform.position != v){ 
			yield return new WaitForSeconds(.1666f); //ten frame skip
			player.transform.position = Vector3.MoveTowards(player.transform.position, v , 1);
	 		  }
 
 
	 if (optionSquid != null) Destroy(optionSquid);
	
	// A new empty object acts as a movable camera target, starting at v and stepping toward
	// targetMe the same way.
	Transform targetOne = new GameObject().transform;
	targetOne.position = v;	
	CamStand.GetComponent<SimpleCam>().targetTransform = targetOne;

			while(targetOne.position != targetMe.position){ 
				yield return new WaitForSeconds(.1666f); //ten frame skip
				targetOne.position = Vector3.MoveTowards(targetOne.position, targetMe.position , 1);
		 		  }

		okText.text = dialogString;
		okElement.SetActiveRecursively(true);
		menu.SetActiveRecursively(false);
		menuGUI.active = false;
		menuText.active = false;
		okGUI.active = true;

	
	}
}

public virtual void Main() {
	}
}
