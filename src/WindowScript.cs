/*
 * Breakable window. The first puck hit adds 3000 to both score meshes, shows the item tray, hides
 * this renderer and scatters each door with random offsets and a random Z rotation. It then starts
 * EraseIt, which after 1.5 seconds removes the collider. Unless notGoal is set, EraseIt also
 * raises the goal count and activates goalReached once that count reaches the target in complete.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WindowScript : MonoBehaviour 
{
	public TextMesh score;
	public TextMesh scoreF;

	public TextMesh goal;
	public TextMesh complete;

	public GameObject[] doors;

	public GameObject goalReached;


	/// <summary>
	/// Set on the first puck hit, so later hits add no score and do not scatter the doors again.
	/// </summary>
	public bool dBroke;
	/// <summary>
	/// A door at local y 1 ends between 0.6 and 0.9 with the default offSet of -0.25.
	/// </summary>
	public float offSet=-0.25f;

	public float xOffSet;
	public float xF = 0.15f;
	public GameObject delete;
	public GameObject itemTray;

	public bool notGoal;
	
	public void OnCollisionEnter(Collision collision)
	{
	
	if (collision.gameObject.tag == "puck" && dBroke == false) 
	{
		dBroke=true;
		
		int scoreNow = System.Int32.Parse (score.text);
		scoreNow=scoreNow+3000;
		score.text = scoreNow + "";
		scoreF.text = scoreNow + "";
		
		//create an item tray
		itemTray.active=true;
				
		renderer.enabled=false;
		
		gameObject.SetActiveRecursively(true);
		
		//choose a door find its sprite and move it
		for(var i =0; i<doors.Length; i++)
		{
		
		float oo=doors[i].transform.localPosition.y+offSet+Random.Range(-0.15f, 0.15f);
		doors[i].transform.localPosition = new Vector3 (doors[i].transform.localPosition.x, oo, doors[i].transform.localPosition.z);
	
		float xFF=doors[i].transform.localPosition.x+xOffSet+Random.Range(-xF, xF);
		doors[i].transform.localPosition = new Vector3 (xFF, doors[i].transform.localPosition.y, doors[i].transform.localPosition.z);
		
		// An integer draw from 0 to 359, applied as the door's Z angle.
		int randR=Random.Range(0,360);
		Quaternion newQ;
			newQ=doors[i].transform.localRotation;
			newQ.eulerAngles = new Vector3(newQ.eulerAngles.x,newQ.eulerAngles.y,randR);
			doors[i].transform.localRotation=newQ;
		}
		
		delete=collision.gameObject;
		StartCoroutine(EraseIt());
	}
	}

	public IEnumerator EraseIt () 
	{
		// The two waits add up to 1.5 seconds before the collider is removed.
		yield return new WaitForSeconds(0.25f);

		yield return new WaitForSeconds(1.25f);
		Destroy(this.collider);
		
		
if(notGoal==false)
{
				int goalNow = System.Int32.Parse (goal.text);
				
				goalNow=goalNow+1;
				
				goal.text = goalNow + "";


				int completeNow = System.Int32.Parse (complete.text);

				if(goalNow>=completeNow)goalReached.active=true;

}
	}
	
	public void Main ()
	{
	
// Replaces the inspector score references with objects found by name.
score = GameObject.Find("score").GetComponent(typeof(TextMesh)) as TextMesh;
scoreF = GameObject.Find("scoreF").GetComponent(typeof(TextMesh)) as TextMesh;
	
	
	}
}
