/*
 * Reacts to damage on an enemy by comparing hit with maxHit. Start saves the ship's position,
 * finds the "score" and "scoreF" text meshes and gathers child Renderers, destroying the object if
 * "score" is missing. HitEffect flashes those renderers red, scores the kill once and restores the
 * tint after 0.2 seconds; TapIt breaks a defeated enemy apart.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class HitCounter : MonoBehaviour{
	public int hit;
	public int maxHit;
	public Component[] children;
	public Color myColor;
	public Color xtraColor;
	public bool addScore;
	public TextMesh score;
	public TextMesh scoreF;
	public int enemyValue;

 	public bool preColor;
 	public bool finalDamage;
 	public bool shake;
 	public Vector3 shaky;
	public Transform ship;
	public GameObject stubborn;
	
	public bool tentacles;
	
	public bool midSection;
	public GameObject midPoints;
	public GameObject midAppear;
	public Transform midDummy1;
	public Transform midDummy2;
	public GameObject pilot;
	
	public GameObject pointsE;
	
	public GameObject scoreG;
 
 
 /// <summary>
 /// Jitters the ship sideways by up to 0.06, waits 0.06 to 0.2 seconds, then puts it back at the
 /// position saved in Start, repeating until hit reaches maxHit.
 /// </summary>
 public IEnumerator ShakeIt(){
 	while(hit < maxHit){
		ship.localPosition= new Vector3(ship.localPosition.x + Random.Range(-0.06f,0.06f), 
		ship.localPosition.y, 
		ship.localPosition.z);
		yield return new WaitForSeconds(Random.Range(0.06f,0.2f));
		ship.position = shaky;
 	}
 
 }
 
 
	public IEnumerator TapIt() {
				
		if(hit >= maxHit && midSection){
			if(midPoints != null){
				midPoints.transform.parent = null;
				midPoints.transform.eulerAngles = new Vector3(90,-180, 0);
				
				midPoints.SetActiveRecursively(true);
			}
			
			if(midAppear != null){
				midAppear.SetActiveRecursively(true);
			}
			
			if(midDummy2 != null){
				// Pilots land a random 0.5 to 1.5 units off each dummy, to the right of midDummy2
				// and the left of midDummy1, at the pilot prefab's own height.
				Instantiate(pilot, new Vector3(midDummy2.position.x + Random.Range(0.5f,1.5f), 
				pilot.transform.position.y, 
				midDummy2.position.z - Random.Range(0.5f,1.5f)),
				
				pilot.transform.rotation
				);
				
				Destroy (midDummy2.gameObject);
			}
			
			if(midDummy1 != null){
				Instantiate(pilot, new Vector3(midDummy1.position.x - Random.Range(0.5f,1.5f), 
				pilot.transform.position.y, 
				midDummy1.position.z - Random.Range(0.5f,1.5f)),
				
				pilot.transform.rotation
				);
				
				Destroy (midDummy1.gameObject);
			}
			
			Destroy(this.gameObject);
		}
		
		if(hit >= maxHit && tentacles){
			
			if(pointsE != null){
				pointsE.transform.parent = null;
			pointsE.transform.eulerAngles = new Vector3(90,-180, 0);
			
			pointsE.SetActiveRecursively(true);
			}
			
			Component[] allChildren = this.gameObject.GetComponentsInChildren(typeof(Transform));
			foreach (Transform child in allChildren) {
			
				if(child){
				
			child.parent = null;
				
					// Pieces are handled one after another: each becomes solid for 0.3 seconds,
					// then turns back into a trigger and is destroyed 3 seconds later.
					if(child.collider){
						child.collider.isTrigger = false;
						yield return new WaitForSeconds(0.3f);
						
						child.collider.isTrigger = true;
						Destroy(child.gameObject, 3);
					}
				}
				
			}
			
			
		}
	}
 
public IEnumerator HitEffect(){

		foreach(Component c in children){
			if(c != null)
				((Renderer)c).material.SetColor("_TintColor", new Color(0.37f,0,0,0.50f) );	
				
			if(finalDamage && shake != true){
				StartCoroutine( ShakeIt() );
				if(stubborn != null)
					stubborn.renderer.material.SetColor("_TintColor", new Color(0.37f,0,0,0.50f) );
			}
			
		}
		
		
		// addScore makes the kill count only once; for example "120" plus an enemyValue of 30
		// writes "150" to both texts.
		if(hit >= maxHit && addScore != true){
		
			addScore = true;
			int scoreNow = UnityBuiltins.parseInt(score.text);
				scoreNow +=  enemyValue;
				score.text = scoreNow.ToString();
				scoreF.text = scoreNow.ToString();
				
				// Mid sections are not timed out here; TapIt destroys them instead.
				if(midSection != true)
					Destroy(this.gameObject, 5);
		}
		
		if(hit < maxHit && finalDamage != true)
		{
		
			yield return new WaitForSeconds (0.2f);
		
			foreach(Component c in children){
			
			if(c != null && preColor != true){
				((Renderer)c).material.SetColor("_TintColor", myColor);
				}
			
		
			
			if(c != null && preColor == true)
			{
				// With preColor on, the object named "!!squidShipFinal" returns to xtraColor and
				// every other renderer to myColor.
				if(c.gameObject.name == "!!squidShipFinal")
				{
					((Renderer)c).material.SetColor("_TintColor", xtraColor);
				}
				
				if(c.gameObject.name != "!!squidShipFinal")
				{
					((Renderer)c).material.SetColor("_TintColor", myColor);
				}
				
			}
			
			}
		}
		
}

void Start(){

if(ship != null){
	shaky =  ship.position;
	}

scoreG = GameObject.Find("score");
if(scoreG == null){
		Destroy(this.gameObject);
}else{
	score = (TextMesh)scoreG.GetComponent(typeof(TextMesh));
	scoreF = (TextMesh)GameObject.Find("scoreF").GetComponent(typeof(TextMesh));
	children = GetComponentsInChildren(typeof(Renderer));
	
	// myColor is read from this object's own tint only when preColor is off, and it is the color
	// restored after each flash.
	if(preColor != true)
		if(this.renderer != null)
			myColor = this.renderer.material.GetColor ("_TintColor");
}
}

}
