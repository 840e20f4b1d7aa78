using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameOverFinish : MonoBehaviour 
{
	public GameObject[] inactives;
	public GameObject player;
	public GameObject kamera;
	public GameObject jump;
		
	public AudioClip meow;
	public GameObject[] actives;
	
	public string myText;//for win screens, the levelsT string
	public float sh=0;
	public GameObject jumpee;
	public bool redBlack=false;
	public GameObject ringPrefab;
	
	public IEnumerator Buttons()
	{
			//now wait 3 seconds before activating these, to sync with boop readyJump
			yield return new WaitForSeconds(3);
			for(var a=0; a<actives.Length; a++)
			{
				if(actives[a]!=null)
				{
					if(actives[a].name!="levelOpenO"&&actives[a].name!="levelOpen")//for game2 rejump, has 1sec..
					actives[a].SetActiveRecursively(true);//3 sec wait to give jump in alien ship time to happen first..
				}
			}
	}
	public IEnumerator Main () 
	{
		for(var a=0; a<inactives.Length; a++)
		{
			if(inactives[a]!=null)
				inactives[a].SetActiveRecursively(false);	
		}
		audio.clip=meow;
		audio.Play();
		kamera.GetComponent<SimpleCam>().enabled=false;
		float f = player.transform.position.z; 
		Vector3 v3 = player.transform.position; 
		// Moving player and camera 10000 units along z takes both out of the level scene without
		// destroying them. The camera script is disabled first so it does not pull the camera
		// back.
		f = f + 10000;
		v3.z = f; 
		player.transform.position = v3;
		float f2 = kamera.transform.position.z; 
		Vector3 v32 = kamera.transform.position; 
		f2 = f2 + 10000;
		v32.z = f2; 
		kamera.transform.position = v32;
		
		// Only the level-open labels appear at once, carrying myText. Buttons shows everything
		// else after its 3 second wait.
		for(var a=0; a<actives.Length; a++)
		{
			if(actives[a]!=null)
				if(actives[a].name=="levelOpenO"||actives[a].name=="levelOpen")
				{	
				(actives[a].GetComponent<TextMesh>()).text=myText;
				
				actives[a].SetActiveRecursively(true);
				}
				
		}
		
		
		jumpee.active=false;
		jump.active=true;//for 1sec the indicator pad, then the jumper disappears and the jumped shows
		
		player.SetActiveRecursively(false);//hide the viewer over the floor by hiding those 2 components
		
		StartCoroutine(Buttons());
		
		// Loop ends only once the jumper is unparented. Each pass waits 0.3 seconds and spawns two
		// rings, so the loop runs until the fling code elsewhere detaches it.
		while(jumpee.transform.parent!=null){//while still being flung
		if(!redBlack)
		sh=sh+.1f;//static var or self counter, whatever, 10x .1 sec wait = 1sec counter..
		// With the line above, sh climbs by 0.1 per pass to 1, then falls back to 0, swinging the
		// background between black and cyan.
		if(redBlack)
		sh=sh-.1f;
		if(sh>=1)
		{
		redBlack=true;
		}
		if(sh<=0)
        {
		redBlack=false;
        }
		// The parent is checked again so no rings are spawned after the jumper has been released
		// during this pass.
		if(jumpee.transform.parent!=null)
		{
		// Rings spawn 10 to 11 units ahead of the pad in z, at half a unit below it, each with a
		// random spin about y.
		Instantiate(ringPrefab,jump.transform.position+new Vector3(0,-.5f,Random.Range(10,11)),Quaternion.Euler(90, Random.Range(0, 360), 0));
		Camera.main.backgroundColor=Color.Lerp(Color.black,Color.cyan,sh);
		yield return new WaitForSeconds(.15f);
		Instantiate(ringPrefab,jump.transform.position+new Vector3(0,-.5f,Random.Range(10,11)),Quaternion.Euler(90, Random.Range(0, 360), 0));
		yield return new WaitForSeconds(.15f);
		}
		}
		jumpee.active=true;//show the jumper artwork again
		(jumpee.GetComponent<MeshRenderer>()).enabled=true;//show the jumper
		renderer.sharedMaterial.SetColor("_Color", Color.white);
		jumpee.transform.position =jump.transform.position +new Vector3(.4f,0,0);
		// The pad is destroyed last, after the jumper has been placed beside it using its
		// position.
		Destroy(jump);//remove the pad used for jumping on and returning toplayer
	}
}
