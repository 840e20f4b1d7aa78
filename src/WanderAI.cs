/*
 * Drives an enemy or food creature. Main looks up the player, the health indicator and the score
 * meshes, records the start position as home, then loops at random intervals between min and max
 * seconds. Each pass either pushes the body with random or chasing forces, or steps it back and
 * forth along X or Z within dist of home. OnCollisionEnter handles eating food, puck kills that
 * swap in the dead version and add score, and player contact that shrinks the shared health bar or
 * shows BUSTED. Food objects are removed at the barrier. Main sets the patrol bounds, so
 * patrolling depends on Main having run.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WanderAI : MonoBehaviour
{
	
	/// <summary>
	/// Set true when a patrol step leaves the bounds and step is reversed; while true no step is
	/// taken and the body is pulled toward home, until it is strictly back inside.
	/// </summary>
	public bool outBounds;
	public float homeSpeed;
	public AudioClip eatSound;
	public AudioClip meowSound;
	public AudioClip bustedSound;
	public GameObject gameOver;
	public GameObject goalReached;
	public GameObject oldKey;	
	/// <summary>
	/// X bounds for patrolX, overwritten in Main as start x plus and minus dist: start x 4 with
	/// dist 2 gives 6 and 2.
	/// </summary>
	public float maxR; //right
	public float maxL; //left


	/// <summary>
	/// Z bounds for patrolY, computed in Main the same way from the start z.
	/// </summary>
	public float maxRz; //right
	public float maxLz; //left


	public float dist;
	/// <summary>
	/// Subtracted from the patrol coordinate each pass, so a positive step moves toward lower x or
	/// z; its sign flips each time the bounds are first left.
	/// </summary>
	public float step;
	/// <summary>
	/// Read as one prefix character followed by an integer; only the part after the first character
	/// is parsed.
	/// </summary>
	public TextMesh vic;
	public bool agroBool;
	/// <summary>
	/// With agroBool, each pass draws 1 to agroTune and chases only on a 1, so 2 gives a one-in-two
	/// chance and 1 always chases.
	/// </summary>
	public int agroTune;
	public Transform otherT;

	public bool goalBool;

	/// <summary>
	/// goal holds the current count and complete the target; both must be plain integers for
	/// parsing.
	/// </summary>
	public TextMesh goal;
	public TextMesh complete;

	public TextMesh score;
	public TextMesh scoreF;


	public GameObject enemyDead;
	public GameObject enemyAlive;
	public bool directionDetect;
	public GameObject baseToRotate;
	/// <summary>
	/// Wander force components are drawn from minus x to x; a chase applies x times the unit
	/// direction to the player.
	/// </summary>
	public float x;
	public float min =1;
	public float max =5;


	public GameObject other;
	public GameObject hurtP;
	public GameObject healthInd;
	/// <summary>
	/// From a scale of 1 the bar is flipped after 8 hits, at 0.5, and reaches 0 after 16 hits,
	/// which triggers game over.
	/// </summary>
	public float damage =0.0625f;//1/16 hits till death
	public bool selfIsFood;
	public GameObject foodBase;
	public bool dead;
	public bool noEating;

	public Vector3 freeze;
	public bool patrolX;
	public bool patrolY;

	/// <summary>
	/// bustedBool makes one player contact show BUSTED instead of dealing damage; buster then stays
	/// true, and later puck hits no longer count as kills.
	/// </summary>
	public bool bustedBool;
	public bool buster;

	public TextMesh levelOpen;
	public TextMesh levelOpenO;

	/// <summary>
	/// Added to the score on each puck kill.
	/// </summary>
	public int enemyValue;
	public int chainValue;


	public Vector3 home;

	/// <summary>
	/// Names the object enemy or foodBug; food also deactivates each direct child.
	/// </summary>
	public void Awake ()
	{
		if(!selfIsFood)gameObject.name="enemy";
		
		if(selfIsFood==true)
		{
			
			gameObject.name="foodBug";
			
			for(int i=0; i<transform.childCount; i++)
			{
				
				transform.GetChild(i).gameObject.active=false;
				
			}
			
		}
		
	}


public void Start()
{
	if(foodBase!=null)foodBase.active=true;
	
}


	/// <summary>
	/// Runs as a coroutine so the busted branch can wait two seconds. The checks run in sequence,
	/// and that branch's yield break skips the rest for this contact.
	/// </summary>
	public IEnumerator OnCollisionEnter(Collision collision) 
	{
		if(!noEating)
		{
		if (collision.gameObject.tag == "food") 
		{
			audio.clip = eatSound;
			audio.Play ();
			Destroy(collision.gameObject);
		}
		}
		
		//ENEMY BUSTS IN BUSTED BOOL
		if (collision.gameObject.tag == "puck" && enemyDead !=null && !dead && buster==false) 
		{
			
			//when a puck hits an enemy it changes the enemy to this one
			int vicNow = System.Int32.Parse (vic.text.Substring (1, vic.text.Length-1));
			
			// With vic showing x3, the text after the first character parses to 3, and the text
			// becomes x4.
			vicNow = vicNow+1;
			
			vic.text = "x" + vicNow;

			// score must hold only an integer, or Parse throws and the rest of the handler does
			// not run.
			int scoreNow = System.Int32.Parse (score.text);
			
			scoreNow=scoreNow+enemyValue;

			score.text = scoreNow + "";
			
			scoreF.text = scoreNow + "";
			enemyDead.SetActiveRecursively(true);
			enemyAlive.SetActiveRecursively(false);
			
			// Detaches the dead version first, because destroying enemyAlive's parent also
			// destroys that parent's children.
			enemyDead.transform.parent=null;
			  
			Destroy(enemyAlive.transform.parent.gameObject);
			
			if(goalBool==true)
			{

				int goalNow = System.Int32.Parse (goal.text);
				
				goalNow=goalNow+1;
				
				goal.text = goalNow + "";


				int completeNow = System.Int32.Parse (complete.text);

				// For example, goal going from 4 to 5 with complete at 5 activates oldKey.
				if(goalNow>=completeNow)oldKey.active=true;

			}
		}


		
		if(collision.gameObject==other && collision.gameObject.tag!="puck")
		{
		
		//create BUSTED
			if(bustedBool==true)
			{
				
					audio.clip =bustedSound;
					if(audio.enabled==true)audio.Play();
			
				buster=true;
				
				levelOpen.gameObject.active=true;
				
				levelOpenO.gameObject.active=true;
				
				levelOpenO.text="BUSTED!";
				
				levelOpen.text="BUSTED!";
				
				(other.GetComponent(typeof(tapcontrol)) as tapcontrol).speed=0.0001f;
				
				// BUSTED stays on screen for two seconds before gameOver is activated.
				yield return new WaitForSeconds(2);
				
				gameOver.active=true;
				
				bustedBool=false;
				// Clearing bustedBool means the next player contact deals normal damage.
				yield break;
			}
			
		if(selfIsFood==false)
		{
		// GAME OVER MAN!		
				
				if(gameOver.active==true ||  goalReached.active==true)Destroy(gameObject);
		
	// other stuff

			Vector3 localpos;
			localpos=hurtP.transform.localPosition;
			localpos.y = 0;
			hurtP.transform.localPosition = localpos;
			
			// Damage is applied only while the bar is positive.
			if (healthInd.transform.localScale.x > 0) 
			{
				float newdamage =healthInd.transform.localScale.x -damage;
				Vector3 localScale;
				localScale =healthInd.transform.localScale;
				localScale.x = newdamage;
				healthInd.transform.localScale = localScale;

			}
			
			audio.clip =meowSound;
			if(audio.enabled==true)audio.Play();
			Handheld.Vibrate();

			// At half health, the indicator's Euler angles are rewritten to x 180, z 180 and y 0,
			// but only when its x angle reads 160 or less.
			if(healthInd.transform.localScale.x<=0.5f)
			{
					if(healthInd.transform.localEulerAngles.x<=160)
					{
						Vector3 angles=healthInd.transform.localEulerAngles;
						angles.x= 180f;
						healthInd.transform.localEulerAngles= angles;
							angles=healthInd.transform.localEulerAngles;
							angles.z= 180f;
							healthInd.transform.localEulerAngles= angles;

							angles=healthInd.transform.localEulerAngles;
							angles.y= 0;
							healthInd.transform.localEulerAngles= angles;


					}
			}
		
				// Clamps a bar that went to or below zero at exactly zero, then activates
				// gameOver.
				if (healthInd.transform.localScale.x<=0) 
				{
					Vector3 locZ;
					locZ =healthInd.transform.localScale;
					locZ.x = 0;
					healthInd.transform.localScale = locZ;
					gameOver.active=true;
				}
		}
		}
		
		//foods get destroyed
		if(selfIsFood==true && collision.gameObject.name=="!!barrier")
		{
			
		Destroy(gameObject);
				
		}
		
	}

	/// <summary>
	/// Loops without end, resetting the position to freeze about every 0.033 seconds, so it ends
	/// only when the coroutine is stopped or its object is disabled or destroyed.
	/// </summary>
	public IEnumerator Freeze()
	{
	
		while(true)
		{
		
		transform.position=freeze;
		
		yield return new WaitForSeconds(0.0333f);
		
		}
	
	}



	public IEnumerator Main() 
	{


		other = GameObject.Find("Player");
		
		if(agroBool==true)
		otherT=other.transform;

		
		hurtP=GameObject.Find("HeroHurt");
		//healthInd
		healthInd=GameObject.Find("healthInd");
		
		// Start (4, 0, -1) with dist 2 gives X bounds 2 to 6 and Z bounds -3 to 1.
		home = transform.position;
		maxR=transform.position.x+dist;
		maxL=transform.position.x-dist;


		maxRz=transform.position.z+dist;
		maxLz=transform.position.z-dist;

		score = GameObject.Find("score").GetComponent(typeof(TextMesh)) as TextMesh;
		scoreF = GameObject.Find("scoreF").GetComponent(typeof(TextMesh)) as TextMesh;

		while (dead==false) 
		{
		
		// With no rigidbody left, the creature is marked dead and the loop ends.
		if(rigidbody==null)
		{
		
		dead=true;
		yield break;
			
		}
		
		// When neither patrol flag is set, the creature wanders or chases by force instead.
		if(patrolY==false && patrolX==false)
		{
		//keep track of the x so to correctly set sprite rotation
		float oldX = 0;
		
		//detect the value
		if(directionDetect==true)oldX=transform.position.x;
		
		if(agroBool==false)rigidbody.AddForce (new Vector3 (Random.Range (-x, x), 0, Random.Range (-x, x)));
		
		if(agroBool==true)
		{
		
		//agroTune is 2 and makes us move 1/2
		int agroT=Random.Range(1, agroTune + 1);
		
		if(agroT==1)
		{
				
		// The waypoint keeps this object's own y, so the chase force stays horizontal.
		Vector3 waypoint= new Vector3 (otherT.position.x, transform.position.y, otherT.position.z);
				
		Vector3 move= waypoint-transform.position;
		
		rigidbody.AddForce(new Vector3(x*move.normalized.x, 0,x*move.normalized.z));
			
		}
		if(agroT!=1)
		{
		
		rigidbody.AddForce (new Vector3 (Random.Range (-x, x), 0, Random.Range (-x, x)));
		
		}
		
		}
		
		//if we are accounting for left/right
		if(directionDetect==true)
		{
			
		//hold up for physics to be done
		yield return new WaitForSeconds(0.03f);
		
		//detect the diff
		float newX = transform.position.x;
		
		float yy = baseToRotate.transform.localEulerAngles.y;
		
		// Moving toward lower x sets y to 0, and toward higher x sets 180; the yy checks skip
		// writes that are already in place. The patrol branches below use the opposite mapping.
		if(oldX>newX && yy!=0)
		{
		
		baseToRotate.transform.localEulerAngles=new Vector3(baseToRotate.transform.localEulerAngles.x, 0, baseToRotate.transform.localEulerAngles.z);
			
		}
		
		if(oldX<newX && yy!=180)
		{
		baseToRotate.transform.localEulerAngles=new Vector3(baseToRotate.transform.localEulerAngles.x,180, baseToRotate.transform.localEulerAngles.z);
		
		}
		
		}
		
		}
		
		
		if(patrolY==true)
		{
		
		//keep track of the x so to correctly set sprite rotation
		float oldX = 0;
				
		//detect the value
		if(directionDetect==true)oldX=transform.position.x;
		
		if(outBounds==false)transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - step);
		
		// Being strictly back inside the Z bounds clears outBounds, so stepping resumes.
		if((transform.position.z<maxRz && transform.position.z>maxLz))outBounds = false;
		
		if ((transform.position.z> maxRz) || (transform.position.z<maxLz)) 
		{
				
				
				if (outBounds == true) 
				{
					
					// The pull toward home is flattened to X and Z. It moves homeSpeed times the
					// last frame's deltaTime per pass: homeSpeed 5 at 0.02 gives 0.1 units.
					Vector3 dirA = home - transform.position;
					
					dirA = dirA.normalized;
					
					if (rigidbody != null)rigidbody.MovePosition (rigidbody.position + new Vector3 (dirA.x, 0, dirA.z) * homeSpeed * Time.deltaTime);
					
				}
				
				if (outBounds == false) 
				{
					// A step of 0.1 that carried z below maxLz becomes -0.1, so later steps raise
					// z.
					step=-step;
					outBounds = true;
				}
				
	
		//if we are accounting for left/right
		if(directionDetect==true)
		{
			
		//detect the diff
		float newX = transform.position.x;
		
		// This block sits inside the out-of-bounds check, so facing changes only on passes that
		// leave or stay outside the bounds.
		float yy = baseToRotate.transform.localEulerAngles.y;
		
		if(oldX<newX && yy!=0)
		{
		
		baseToRotate.transform.localEulerAngles=new Vector3(baseToRotate.transform.localEulerAngles.x, 0, baseToRotate.transform.localEulerAngles.z);
			
		}
		
		if(oldX>newX && yy!=180)
		{
		baseToRotate.transform.localEulerAngles=new Vector3(baseToRotate.transform.localEulerAngles.x,180, baseToRotate.transform.localEulerAngles.z);
		
		}
		
		}
				
				}
		}
		
		if(patrolX==true)
		{
		
		//keep track of the x so to correctly set sprite rotation
		float oldX = 0;
				
		//detect the value
		if(directionDetect==true)oldX=transform.position.x;
		
		// Along X the step is subtracted from x; the bounds logic mirrors the Z patrol.
		if(outBounds==false)transform.position = new Vector3 (transform.position.x - step , transform.position.y, transform.position.z );
		
		if((transform.position.x<maxR && transform.position.x>maxL))outBounds = false;


		if ((transform.position.x> maxR) || (transform.position.x<maxL)) 
		{
		
		
		if (outBounds == true) 
				{
					
					Vector3 dir = home - transform.position;
					
					dir = dir.normalized;
					
					if (rigidbody != null)rigidbody.MovePosition (rigidbody.position + new Vector3 (dir.x, 0, dir.z) * homeSpeed * Time.deltaTime);
					
				}
				
				if (outBounds == false) 
				{
					step=-step;
					outBounds = true;
				}
		
		//if we are accounting for left/right
		if(directionDetect==true)
		{
			
		//detect the diff
		float newX = transform.position.x;
		
		float yy = baseToRotate.transform.localEulerAngles.y;
		
		// As in the Z patrol, facing updates only while outside the X bounds.
		if(oldX<newX && yy!=0)
		{
		
		baseToRotate.transform.localEulerAngles=new Vector3(baseToRotate.transform.localEulerAngles.x, 0, baseToRotate.transform.localEulerAngles.z);
			
		}
		
		if(oldX>newX && yy!=180)
		{
		baseToRotate.transform.localEulerAngles=new Vector3(baseToRotate.transform.localEulerAngles.x,180, baseToRotate.transform.localEulerAngles.z);
		
		}
		
		}
		
		}
		}
		
		// Each pass waits a random time: with min 1 and max 5, anywhere from 1 to 5 seconds.
		yield return new WaitForSeconds (Random.Range (min, max));
		
		}
		
		
	}
}
