/*
 * Animates a character by switching which of several MeshRenderers is visible, based on how its
 * position changes. The Start coroutine samples position every 0.1 s: vertical motion hands
 * control to Jump, horizontal motion sets facing and starts Walk, and stillness advances the
 * boring counter through stand, sit and sleep poses. The shared walking and jumping flags tell
 * each coroutine whether to launch or keep running another, and Jump calls Restart to resume Start
 * once vertical motion stops. The renderer fields must be filled, as Main does from the GameObject
 * fields, before any coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class NewBehaviourScript : MonoBehaviour
{
	/// <summary>
	/// Counts still ticks since the last blink; reset to 0 whenever horizontal movement is seen or
	/// a blink ends.
	/// </summary>
	public int timer;
	/// <summary>
	/// Tick count after which the standing blink plays, drawn as 2 to 14 each time timer is 0.
	/// </summary>
	public int blink;
	public GameObject player;
	public GameObject stand;
	public GameObject standB;
	public GameObject step1;
	public GameObject step1B;
	public GameObject step2;
	public GameObject step2B;
	public GameObject sit;
	public GameObject sitB;
	public GameObject sleep;
	public GameObject jump;
	public bool walking;
	public bool jumping;
	/// <summary>
	/// Still ticks without movement: 33 switches to sitting, 34 to 99 allow sit blinks, 100 and
	/// above shows sleep.
	/// </summary>
	public int boring;
	public MeshRenderer standM;
	public MeshRenderer standBM;
	public MeshRenderer step1M;
	public MeshRenderer step1BM;
	public MeshRenderer step2M;
	public MeshRenderer step2BM;
	public MeshRenderer sitM;
	public MeshRenderer sitBM;
	public MeshRenderer sleepM;
	public MeshRenderer jumpM;
	/// <summary>
	/// When true, horizontal motion is read from the Player object's local x instead of this
	/// object's world x.
	/// </summary>
	public bool platformBool;
	
	public void  Awake (){
		walking = false;
		jumping = false;
		boring = 0;
		timer = 0;
	}
	/// <summary>
	/// One walk cycle: step1 for 0.2 s, then step2 for 0.2 s, each with a 1 in 7 chance
	/// (Random.Range(1, 8) returns 1 to 7) of first showing its blink frame for 0.1 s. Clearing
	/// walking at the end makes the loop run once, so Start launches Walk again on each tick that
	/// still shows horizontal motion.
	/// </summary>
	public IEnumerator Walk (){
		while(walking == true && jumping == false){
			timer = 0;
			step2M.enabled = false;
			step1M.enabled = true;
			int blinkrand1 = Random.Range(1, 8);
			if(blinkrand1 == 2){
				step1M.enabled = false;
				step1BM.enabled = true;
				yield return new WaitForSeconds (0.1f);
				step1BM.enabled = false;	
				step1M.enabled = true;
			}
			yield return new WaitForSeconds (0.2f);
			step1M.enabled = false;
			step2M.enabled = true;	
			int blinkrand2 = Random.Range(1, 8);
			if(blinkrand2 == 2){
				step2M.enabled = false;
				step2BM.enabled = true;
				yield return new WaitForSeconds (0.1f);
				step2BM.enabled = false;	
				step2M.enabled = true;
			}
			yield return new WaitForSeconds (0.2f);
			walking = false;
		}
	}
	/// <summary>
	/// Hides every other pose, shows the jump pose, then checks y every 0.1 s; when y moves less
	/// than 0.02 in one interval, e.g. 0.015, the jump counts as landed, jumping is cleared and
	/// Restart resumes the Start loop.
	/// </summary>
	public IEnumerator Jump (){
		walking = false;
		timer = 0;
		jumping = true;
		sitM.enabled = false;
		sitBM.enabled = false;
		sleepM.enabled = false;
		step1M.enabled = false;
		step2M.enabled = false;
		step1BM.enabled = false;
		step2BM.enabled = false;
		standM.enabled = false;
		standBM.enabled = false;
		while(jumping == true){
			jumpM.enabled = true;
			step1M.enabled = false;
			step2M.enabled = false;
			step1BM.enabled = false;
			step2BM.enabled = false;
			standM.enabled = false;
			standBM.enabled = false;
			float yJump = transform.position.y;
			yield return new WaitForSeconds (0.1f);
			float yJump2 = transform.position.y;
			float yChange = yJump2 - yJump;
			if(Mathf.Abs(yChange) <0.02f){
				jumping = false;
				Restart();
			}
		}
	}
	/// <summary>
	/// Needed because Start left its loop with break when the jump began.
	/// </summary>
	public void  Restart (){
		StartCoroutine_Auto(Start());
	}
	public IEnumerator Start (){
		while(jumping == false){
			float movex = transform.position.x;
			float movey = transform.position.y;
			// Without a platform, the wait between samples happens here, so both x values come
			// from this object.
			if(platformBool == false)
				yield return new WaitForSeconds (0.1f);
			var movex2 = transform.position.x;
			// On a platform, x is measured from the Player's local position across the same 0.1 s;
			// y is still read from this object.
			if(platformBool == true){
				if(player == null)
					player = GameObject.Find("Player"); 
				if(player != null){
					movex = player.transform.localPosition.x;
					yield return new WaitForSeconds (0.1f);
					movex2 = player.transform.localPosition.x;
				}
				else
					yield return new WaitForSeconds (0.1f);
			}
			float movey2 = transform.position.y;	
			if(movey != movey2)
				boring = 0;
			// Example: y going from 1.00 to 0.99 gives 0.01, above 0.005, so Jump takes over and
			// this loop ends; smaller drifts fall through to the horizontal checks.
			float move = movey - movey2;
			if(Mathf.Abs(move) > 0.005f){
				sitM.enabled = false;
				sitBM.enabled = false;
				sleepM.enabled = false;
				StartCoroutine_Auto(Jump());
				jumping = true;
				break;
			}
			if(jumping == false){
				jumpM.enabled = false;
				// x decreased: clear idle poses and counters, turn to y = 180 only when the move
				// is at least 0.12, and start a walk cycle if none is flagged as running.
				if(movex > movex2){
					sitM.enabled = false;
					sitBM.enabled = false;
					sleepM.enabled = false;
					boring = 0;
					timer = 0;
					if(Mathf.Abs(movex - movex2) >= 0.12f){
						if(transform.localEulerAngles.y != 180){
						Vector3 angles = transform.localEulerAngles;
						angles.x = -90;
						transform.localEulerAngles = angles;
						angles = transform.localEulerAngles;
						angles.y = 180;
						transform.localEulerAngles = angles;
					}
				}
					if(walking == false){
						standM.enabled = false;
						standBM.enabled = false;
						walking = true;
					StartCoroutine_Auto(Walk());
					}
			}
						
				// x increased: same handling, turning to y = 0 with x = 90 for moves of at least
				// 0.12.
				if(movex < movex2){
					sitM.enabled = false;
					sitBM.enabled = false;
					sleepM.enabled = false;
					boring = 0;
					timer = 0;
					if(Mathf.Abs(movex2 - movex) >= 0.12f){
						if(transform.localEulerAngles.y != 0){
						Vector3 angles = transform.localEulerAngles;
						angles.x = 90;
						transform.localEulerAngles = angles;
						angles = transform.localEulerAngles;
						angles.y = 0;
						transform.localEulerAngles = angles;
					}
				}
					if(walking == false){
						standM.enabled = false;
						standBM.enabled = false;
						walking = true;
					StartCoroutine_Auto(Walk());
					}
						}
				
				// No horizontal movement: before 33 ticks, show standing and blink once timer
				// passes blink; e.g. blink 5 shows the blink frame on the 6th still tick, then
				// timer restarts and a new blink value is drawn.
				if(movex == movex2){
				
					if(boring < 33){
						sleepM.enabled = false;
						sitM.enabled = false;
						sitBM.enabled = false;
						walking = false;
						standM.enabled = true;
						step1M.enabled = false;
						step2M.enabled = false;
						step1BM.enabled = false;
						step2BM.enabled = false;
						standM.enabled = true;
						if(timer == 0)
							blink = Random.Range(2, 15);
						timer = timer + 1;
					if(timer > blink){
						sitM.enabled = false;
						sitBM.enabled = false;
						standM.enabled = false;
						standBM.enabled = true;
						yield return new WaitForSeconds (0.1f);
						standBM.enabled = false;
						standM.enabled = true;
						timer = 0;
						
					}
				}
					// Every loop pass waits at least 0.1 s, so sitting starts after 33 still ticks
					// (at least 3.3 s) and sleep after 100.
					boring++;
					if(boring == 33){
						standM.enabled = false;
						standBM.enabled = false;
						sitM.enabled = true;
	
					}
					// While sitting, each tick has a 1 in 7 chance of showing the sitB pose for
					// 0.25 s.
					if(boring > 33 && boring < 100){
						standM.enabled = false;
						standBM.enabled = false;
						sleepM.enabled = false;
						int stretch = Random.Range(1, 8);
					if(stretch == 2)	{
						standM.enabled = false;
						standBM.enabled = false;
						sitM.enabled = false;
						sitBM.enabled = true;
						yield return new WaitForSeconds (0.25f);
						sitBM.enabled = false;
						sitM.enabled = true;
					}
					}
						if(boring >= 100){
						standM.enabled = false;
						standBM.enabled = false;
						sitM.enabled = false;
						sitBM.enabled = false;
						sleepM.enabled = true;
							// Only the tick where boring equals exactly 100 starts DropItems on
							// the Player's tapcontrol, so it runs once per still stretch.
							if(boring == 100 && player != null && player.active == true)
							((tapcontrol)player.GetComponent(typeof(tapcontrol))).StartCoroutine_Auto(((tapcontrol)player.GetComponent(typeof(tapcontrol))).DropItems());
						}
					
				}	
			}
		}
	}
	
	/// <summary>
	/// Fills the renderer fields that every coroutine toggles, so it must run before them.
	/// </summary>
	public void  Main (){
		player = GameObject.Find("Player");
		standM = (MeshRenderer)stand.GetComponent(typeof(MeshRenderer));
		standBM = (MeshRenderer)standB.GetComponent(typeof(MeshRenderer));
		step1M = (MeshRenderer)step1.GetComponent(typeof(MeshRenderer));
		step1BM = (MeshRenderer)step1B.GetComponent(typeof(MeshRenderer));
		step2M = (MeshRenderer)step2.GetComponent(typeof(MeshRenderer));
		step2BM = (MeshRenderer)step2B.GetComponent(typeof(MeshRenderer));
		sitM = (MeshRenderer)sit.GetComponent(typeof(MeshRenderer));
		sitBM = (MeshRenderer)sitB.GetComponent(typeof(MeshRenderer));
		sleepM = (MeshRenderer)sleep.GetComponent(typeof(MeshRenderer));
		jumpM = (MeshRenderer)jump.GetComponent(typeof(MeshRenderer));
	}
}
