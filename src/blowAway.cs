/*
 * Kills an enemy with wind. WindSim runs its body once, guarded by doneBool: it renames the
 * object, adds 5 to both score texts, shows the detached point popups and lifts the body five
 * units. It then loops forever at about 30 steps a second, turning the body by dir degrees and
 * pushing it forward by a slowly growing force.
 */
using UnityEngine;
using System;


[Serializable]
public class blowAway : MonoBehaviour {
	
	public bool doneBool;
	
	public float force = 0.01f;
	public float residual = 0.0001f;
	public int dir = 1;
	
	public bool droppedBool;
	public GameObject bugPicker;
	
	public TextMesh score;
	public TextMesh scoreF;
		
	public GameObject points;
	public GameObject pointsO;
	

 public virtual System.Collections.IEnumerator WindSim ()
	{
		
		if (doneBool==false) {
		
		doneBool = true;
		gameObject.name = "EnemyDead";
		
	
		int scoreNow1 = Int32.Parse(score.text) + 5;
		score.text = scoreNow1.ToString();
		scoreF.text = scoreNow1.ToString();
		
		points.transform.parent = null;
		pointsO.transform.parent = null;
		
		points.transform.eulerAngles = new Vector3(90,0,0);
		pointsO.transform.eulerAngles = new Vector3(90,0,0);
		
		points.active = true;
		pointsO.active = true;
		
		
		collider.isTrigger = true;
		
		float newPosY = (transform.position.y + 5);
		Vector3 tempPos = transform.position;
		tempPos.y = newPosY;
		transform.position = tempPos;
		
		while (true) {
		yield return new WaitForSeconds(0.03333f);
		
		  int x = UnityEngine.Random.Range(-8,8);
		 // Range(-8,8) gives -8 to 7, so about one step in 16 reverses the turn.
		 if (x == 0) dir = -dir;
		 
		 force = force + residual;
		 
		 // The force starts at 0.01 and grows by 0.0001 a step, so it passes 0.29 after 2800
		 // steps, about 93 s. At that point the bug picker is released once, and above 0.3 the
		 // body also grows on every step.
		 if (!(force <= 0.29f)) {
		 
		 if (!(droppedBool)) {
			 droppedBool = true;
			
		 bugPicker.transform.parent = null;
		 bugPicker.active = true;
		 }
		 
		 if (!(force <= 0.3f)) transform.localScale = transform.localScale * (1 + (force * 0.01f));
		 
		}		
		
			float newAngY = transform.localEulerAngles.y+ dir;
			Vector3 tempAngles = transform.localEulerAngles;
			tempAngles.y = newAngY;
			transform.localEulerAngles = tempAngles;
			transform.Translate(Vector3.forward * force);


		}
		}
	}
	
	 public virtual void Main ()
	{
	}
}
