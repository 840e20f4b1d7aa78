using UnityEngine;
using System.Collections;

[System.Serializable]
public class activateOne : MonoBehaviour 
{


	public GameObject[] picks;
	public bool doIt;
	public bool deParent;
	public GameObject chosen;
	public bool roulette;
	public bool dieInTen;
	public int rouletteTen= 10;
	
	public void Awake()
	{
	
		if(audio!=null)
		{
			
		
		// Range is 0 to 4, so audio stays on about one time in five.
		int t = Random.Range(0, 5);
		
		if(t!=3)
		audio.enabled=false;
		
		}
	
	}

	public IEnumerator Main () 
	{

	// With dieInTen the whole object is destroyed after ten seconds wherever the loop is.
	if(dieInTen)Destroy(gameObject, 10);

	// Polls every tenth of a second until doIt is set from elsewhere.
	while(!doIt)
	{
	yield return new WaitForSeconds(0.1f);
	}
	int i = Random.Range(0, picks.Length);
	chosen=picks[i];
	
	foreach(GameObject go in picks)
	{
			if(go!=chosen)Destroy(go);
		
		if(go==chosen)
		{
			if(roulette==true)
			{
			
				// num runs 0 to rouletteTen-1 and only 0 or 1 keep the item: 2 in 10 by default.
				int num = Random.Range(0,rouletteTen);
				if(num>1)Destroy(chosen);
			}
			if(deParent==true)
			{
		//unparent the thing to keep its own timer
				if(!dieInTen)
				if(chosen!=null)chosen.active=false;
				
				if(chosen!=null)
				{
				chosen.transform.parent=null;
				
				chosen.transform.rotation=Quaternion.Euler(90, 0, 0);
				}
		//destroy the starter that holds the item button audio .. take	 the clip length out fo the destroy timer
				
				if(audio!=null)yield return new WaitForSeconds(audio.clip.length);

				Destroy(gameObject);
			}
		
		if(chosen!=null)
		{
			
		chosen.active=true;
		
		if(chosen.renderer!=null)
		chosen.renderer.enabled=true;
			
		}
		
		
		}
	}
	//for anything else that might want to use doit as a trigger for activation
	
	doIt=true;
	}
}
