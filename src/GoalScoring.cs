using UnityEngine;
using System.Collections;

[System.Serializable]
public class GoalScoring : MonoBehaviour 
{
	public bool catRescue;
	public bool updated;
	
	public string PPsetLast;
	public string PPsetHigh;
	
	public Material game2mat;
	
	public GameObject[] inactives;
	public GameObject player;
	public GameObject kamera;
	public GameObject jump;
		
	public AudioClip meow;
	public AudioClip highS;
	public GameObject[] actives;
	
	public string myText;//for win screens, the levelsT string
	public float sh=0;
	public GameObject jumpee;
	public bool redBlack=false;
	public GameObject ringPrefab;
	public Color ccc;
	
	public tapcontrol otherScript;
	
	public GameObject l;
	public GameObject lO;
	
	
	
	public GameObject score;
	public GameObject scoreF;
	public TextMesh scoreText;
	
	public GameObject numFood;
	public GameObject numVic;
	
	public TextMesh scoreFText;
	public GameObject highScoreD;
	public GameObject musicBox;
	
	public int totalscore;
	public int totalVic;
	public int totalFood;
	
	public Vector3 vvv;//save the jumpchar position before disappearing
	
	public IEnumerator Buttons()
	{
		//first save the player score, even if less than highscore
		yield return new WaitForSeconds(1);
		// Throws if the score text is not a plain integer.
		var last=int.Parse(scoreText.text);
		PlayerPrefs.SetInt(PPsetLast, last);//set the player last score
		//now if player highscore is lower, update their highscore..
		int high;
		// GetInt returns 0 for a missing key, so any positive first score becomes the high score.
		high = PlayerPrefs.GetInt(PPsetHigh);
		if(last>high)
		{
			// Polls every 0.1 seconds until the meow started in Main has finished, so the high
			// score jingle never cuts it off.
			while(audio.isPlaying)//wait until over before jingling the high score
				yield return new WaitForSeconds(.1f);
			
			PlayerPrefs.SetInt(PPsetHigh, last);//update the playerpref
			highScoreD.active=true;//show the highscore light
			audio.clip=highS;
			audio.Play();
		}
		//wait 2sec and then reveal continue and also
		yield return new WaitForSeconds(2);
			// Revealed about 3 seconds after Buttons starts, longer if it waited for the audio.
			// The level-open labels are left out because Main already shows them.
			for(var a=0; a<actives.Length; a++)
			{
				if(actives[a]!=null)
				{
					if(actives[a].name!="levelOpenO"&&actives[a].name!="levelOpen")//for game2 rejump, has 1sec..
					actives[a].SetActiveRecursively(true);
				}
			}
	}
	public IEnumerator Main () 
	{
		// The score objects are looked up by name after this delay. Find returns null for inactive
		// or missing objects, and the next lines would then throw.
		yield return new WaitForSeconds(2);
		score=GameObject.Find("score");
		scoreF=GameObject.Find("scoreF");
		scoreText=score.GetComponent<TextMesh>();
		scoreFText=scoreF.GetComponent<TextMesh>();
		//veteran of text..anchor back the score text
		scoreText.anchor=TextAnchor.UpperCenter;
		scoreFText.anchor=TextAnchor.UpperCenter;
		scoreText.characterSize=.3f;//reset back ontop of new mesh
		scoreFText.characterSize=.3f;
		
		// The player must have a parent carrying tapcontrol, and it is read before the player is
		// moved and hidden.
		otherScript=player.transform.parent.gameObject.GetComponent<tapcontrol>();
		otherScript.CatTransform();
		
		for(var a=0; a<inactives.Length; a++)
		{
			if(inactives[a]!=null)
				inactives[a].SetActiveRecursively(false);	
		}
		
		
		musicBox.audio.Pause();
		audio.clip=meow;
		audio.Play();
		kamera.GetComponent<SimpleCam>().enabled=false;
		float f = player.transform.position.z; 
		Vector3 v3 = player.transform.position; 
		f = f + 10000;
		v3.z = f; 
		player.transform.position = v3;
		float f2 = kamera.transform.position.z; 
		Vector3 v32 = kamera.transform.position; 
		f2 = f2 + 10000;
		v32.z = f2; 
		kamera.transform.position = v32;
		
		// The score texts are centred on the camera's new x, then set to local y of -1.05.
		float f3=kamera.transform.position.x;
		Vector3 v33=score.transform.position;
		v33.x=f3;
		score.transform.position = v33;
		float f4=kamera.transform.position.x;
		Vector3 v34 = scoreF.transform.position;
		v34.x=f4;
		scoreF.transform.position=v34;
		
		//set the less score to a Y of 1/2 height
		v33 = score.transform.localPosition;
		v33.y=-1.05f;
		score.transform.localPosition = v33;
		v34 = scoreF.transform.localPosition;
		v34.y=-1.05f;
		scoreF.transform.localPosition = v34;
		
		for(var a=0; a<actives.Length; a++)
		{
			if(actives[a]!=null)
				if(actives[a].name=="levelOpenO"||actives[a].name=="levelOpen")
				{	
				// lO and l are only assigned here. The fling loop uses both, so both names must be
				// present in actives.
				if(actives[a].name=="levelOpenO")
				lO=actives[a];
				if(actives[a].name=="levelOpen")
				l=actives[a];
				(actives[a].GetComponent<TextMesh>()).text=myText;
				
				actives[a].SetActiveRecursively(true);
				}
				
		}
		
		
		jumpee.active=false;
		jump.active=true;//for 1sec the indicator pad, then the jumper disappears and the jumped shows
		
		player.SetActiveRecursively(false);//hide the viewer over the floor by hiding those 2 components
		
		StartCoroutine(Buttons());
		
		while(jumpee.transform.parent!=null){//while still being flung
		if(!redBlack)
		sh=sh+.1f;//static var or self counter, whatever, 10x .1 sec wait = 1sec counter..
		// At each end of the 0 to 1 sweep the loop holds for a random 1 to 3
		// seconds before turning back, which stretches the colour cycle.
		if(redBlack)
		sh=sh-.1f;
		
		
		
		if(sh>=1)
		{
		yield return new WaitForSeconds(Random.Range(1f,3f));
		redBlack=true;
		}
		if(sh<=0)
        {
		yield return new WaitForSeconds(Random.Range(1f,3f));
		redBlack=false;
        }
		
		
		if(jumpee.transform.parent!=null)
		{
		Instantiate(ringPrefab,jump.transform.position+new Vector3(.2f,-.5f,.5f),Quaternion.Euler(90,sh*60,0));
		// The open label takes the previous frame's background, so it trails the camera colour by
		// one step.
		lO.renderer.material.SetColor("_Color",Camera.main.backgroundColor);
		ccc=new Color(Random.Range(.1f,.95f),Random.Range(.1f,.95f),Random.Range(.1f,.95f));
		// ccc channels stay in 0.1 to 0.95. At sh 0 the background is white, and at sh 1 it is
		// fully ccc.
		Camera.main.backgroundColor=Color.Lerp(Color.white,ccc,sh);
		yield return new WaitForSeconds(.15f);
		Instantiate(ringPrefab,jump.transform.position+new Vector3(.2f,-.5f,.5f),Quaternion.Euler(90,sh*60,0));
		yield return new WaitForSeconds(.15f);
		}
		l.renderer.material.SetColor("_Color",ccc);
		// sharedMaterial changes the material asset itself, so every renderer using it changes
		// too. It is reset to white at the end.
		renderer.sharedMaterial.SetColor("_Color",Camera.main.backgroundColor);
		}
		
		
		vvv=jump.transform.position +new Vector3(.4f,0,0);//save the vvv var pos
		jumpee.active=true;//show the jumper artwork again
		jumpee.transform.position =vvv ;
		jumpee.renderer.enabled=true;//show the jumper
		
		
		jump.active=false;//remove the indicator disk
		jumpee.renderer.material=game2mat;
		renderer.sharedMaterial.SetColor("_Color", Color.white);
	}
}
