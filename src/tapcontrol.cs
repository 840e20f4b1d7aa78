/*
 * Drives a touch-controlled character and its pickups, score and health display. Each frame Update
 * starts a CharacterControl coroutine, which raycasts a single touch to glide onto or off
 * platforms, pick up "special" items or set a walk target, then moves the CharacterController.
 * Multi-taps fire alternating laser beams and drop carried items, and collisions with treats and
 * shifter objects award score, food, health and ninja or catnip modes after a short delay.
 * Overlapping coroutines share heldItem, carryingItem, ninjaBool, soft, hitObject and diff:
 * SpinCycle writes diff while an item is held, and DropItems throws along it. Score text must
 * parse as an integer, and food and vic text must be one prefix character followed by an integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class tapcontrol : MonoBehaviour {
	/// <summary>
	/// Added together with 5000 to the score when the key is picked up.
	/// </summary>
	public int gemBonus;
	/// <summary>
	/// Set by an "LB"-tagged ninjaShifter and cleared by CatTransform; while true, a multi-tap that
	/// begins starts ShootIt.
	/// </summary>
	public bool laserBool;
	/// <summary>
	/// Tag of the last raycast hit, shared by every running CharacterControl copy; "outOfBounds"
	/// cancels glides and stops character.Move until another tap hits something else.
	/// </summary>
	public string hitObject;
	public GameObject nStar1;
	public GameObject nStar2;
	public GameObject nStar3;
	public TextMesh food;
	public TextMesh vic;
	public AudioClip healthBlip;
	public AudioClip eatBlip;
	public AudioClip ninjaBlip;
	public AudioClip leafBlip;
	public Transform eyeTarget;
	public Transform eyeTarget2;
	public GameObject laserBeam;
	/// <summary>
	/// Counts shots so they alternate: 1 fires from eyeTarget, 2 fires from eyeTarget2 and resets
	/// it to 0.
	/// </summary>
	public int ip=0;
	/// <summary>
	/// Blocks ShootIt for 0.11 s after a shot; Update also clears it on every single tap.
	/// </summary>
	public bool shot=false;
	public GameObject sleepShot;
	public TextMesh score;
	public TextMesh scoreF;
	public GameObject hurtP;
	public GameObject healthInd;
	public GameObject cameraObject;
	public Transform cameraPivot;
	public GUITexture jumpButton;
	public float speed;
	public float jumpSpeed;
	/// <summary>
	/// Horizontal walk speed is multiplied by this while airborne, e.g. speed 4 becomes 1.
	/// </summary>
	public float inAirMultiplier = 0.25f;
	public float minimumDistanceToMove = 1.0f;
	public float minimumTimeUntilMove = 0.25f;
	public bool zoomEnabled;
	public float zoomEpsilon;
	public float zoomRate;
	public bool rotateEnabled;
	public float rotateEpsilon = 1;
	/// <summary>
	/// One-shot flag from SoftDrop: the next DropItems releases items without the "puck" tag or a
	/// throwing force, then clears it.
	/// </summary>
	public bool soft=false;
	private ZoomCamera zoomCamera;
	private Camera cam;
	private Transform thisTransform;
	private CharacterController character;
	public Vector3 targetLocation;
	private bool moving;
	private float rotationTarget;
	private float rotationVelocity;
	/// <summary>
	/// Only y changes, gaining gravity while airborne; it is zeroed whenever the controller is
	/// grounded.
	/// </summary>
	public Vector3 velocity;
	public GameObject[] shifters;
	public Psychadelic leafScript;
	public bool carryingItem;
	public GameObject heldItem;
	/// <summary>
	/// Normalized old-minus-new position of the held item over about 1/60 s, computed by SpinCycle;
	/// DropItems pushes along its negated x and z.
	/// </summary>
	public Vector3 diff;
	public bool ninjaBool;
	public GameObject goalReached;
	public GameObject oldKey;
	public GameObject bullet;
	public bool goalBool;
	public TextMesh goal;
	public int goalAmount = 0;
	/// <summary>
	/// Extra height added to a carried item's local y offset.
	/// </summary>
	public float lRaise = 0;
	public bool laserAch;
	public bool ninjaAch;
	public bool catnipAch;
	/// <summary>
	/// Platform the character is parented to; null while on the ground.
	/// </summary>
	public GameObject currentPlatform;
	public NewBehaviourScript NewBehaviourScript;

	/// <summary>
	/// Declared as IEnumerator, so Unity runs each contact as its own coroutine. Each pickup waits
	/// 0.433 s and pays only if the object is still active, so several contacts with one object pay
	/// once, since the first to finish deactivates it.
	/// </summary>
	public IEnumerator OnControllerColliderHit(ControllerColliderHit hit) {
		var item = hit.gameObject.name;
		// A projectile starts its zap180fast Go once; bullet records it so repeated contacts with
		// the same projectile do not restart it, and a "puck"-tagged character ignores
		// projectiles.
		if (hit.gameObject.tag == "projectile" && hit.gameObject != bullet && gameObject.tag != "puck")
		{
			(hit.gameObject.GetComponent("zap180fast") as zap180fast).StartCoroutine((hit.gameObject.GetComponent("zap180fast") as zap180fast).Go());
            bullet = hit.gameObject;
		}
		var hitten = hit.gameObject;
        if (item == "ninjaShifter")
        {
			if (hit.gameObject.tag == "LB")
				laserBool = true;
            hitten.SetActiveRecursively(true);
            yield return new WaitForSeconds(0.433f);
            if (hitten != null && hitten.active)
            {
           		hitten.SetActiveRecursively(false);
               	int npoints = 1000;
               	// The ninja transformation happens only while an object named "Jump" exists; the
               	// score is paid either way.
               	if (GameObject.Find("Jump") != null)
                   	StartCoroutine(NinjaTransform());
               	audio.clip = ninjaBlip;
               	audio.Play();
               	// int.Parse throws if the score text is not a plain integer.
               	var scoreNowN = int.Parse(score.text) + npoints;
               	score.text = scoreNowN.ToString();
               	scoreF.text = scoreNowN.ToString();
            }
        }
        if (item == "leafShifter")
        {
           	hitten.SetActiveRecursively(true);
           	yield return new WaitForSeconds(0.433f);
			if (hitten != null && hitten.active)
			{
				hitten.SetActiveRecursively(false);
				int lpoints = 1000;
				if (GameObject.Find("Jump") != null)
					leafScript.StartCoroutine(leafScript.Catnip());
				audio.clip = leafBlip;
				audio.Play();
				var scoreNowL = int.Parse(score.text) + lpoints;
				score.text = scoreNowL.ToString();
				scoreF.text = scoreNowL.ToString();
			}
        }
		if (item == "dryXTreat" || item == "dryHTreat" || item == "foodBug" || item == "baconTreat" || item == "chickenTreat" || item == "shrimpTreat" || item == "fishTreat")
		{
			if (!audio.isPlaying)
			{
				audio.clip = eatBlip;
				audio.Play();
			}
			// Removing the rigidbody takes the treat out of physics during the 0.433 s delay.
			if (hitten.active)
			{
				hitten.SetActiveRecursively(true);
				if (hitten.rigidbody != null)
					Destroy(hitten.rigidbody);
			}
			yield return new WaitForSeconds(0.433f);
			if (hitten != null && hitten.active)
			{
				hitten.SetActiveRecursively(false);
				var points = 0;
				// Meat treats add 0.0625 to the health bar width when it is below 1, worth 20
				// points.
				if (item == "baconTreat" || item == "chickenTreat" || item == "shrimpTreat" || item == "fishTreat")
				{
					if (healthInd.transform.localScale.x < 1.0f)
					{
						var scale = healthInd.transform.localScale;
						scale.x += 0.0625f;
						healthInd.transform.localScale = scale;
					}
					points = 20;
				}
				if (item == "foodBug")
				{
				// Substring(1, ...) skips the prefix, so "x3" becomes "x4".
				var vicNow1 = int.Parse(vic.text.Substring(1, vic.text.Length - 1));
				vicNow1++;
				vic.text = "x" + vicNow1.ToString();
							// With a goal active, each bug raises the goal counter; with
							// goalAmount 5, the fifth bug activates oldKey, and goalAmount 0 never
							// does.
							if (goalBool)
							{
							var goalNow1 = int.Parse(goal.text);
							goalNow1++;
							goal.text = goalNow1.ToString();
							if (goalAmount != 0 && goalNow1 >= goalAmount)
									oldKey.active = true;
							}
					// A bug adds 0.1875 health, worth 50 points.
					if (healthInd.transform.localScale.x < 1.0f)
					{
						var scale = healthInd.transform.localScale;
						scale.x += 0.1875f;
						healthInd.transform.localScale = scale;
					}
					points = 50;
				}
				// Dry treats add only 0.01 health, worth 10 points.
				if (item == "dryXTreat" || item == "dryHTreat")
				{
					if (healthInd.transform.localScale.x < 1.0f)
					{
						var scale = healthInd.transform.localScale;
						scale.x += 0.01f;
						healthInd.transform.localScale = scale;
					}
					points = 10;
				}
				// Lets the eat clip finish so the health blip does not cut it off.
				if (audio.isPlaying)
				{
					yield return new WaitForSeconds(audio.clip.length);
				}
				audio.clip = healthBlip;
				audio.Play();
						var scoreNow1 = int.Parse(score.text) + points;
						score.text = scoreNow1.ToString();
						scoreF.text = scoreNow1.ToString();
				var foodNow1 = int.Parse(food.text.Substring(1, food.text.Length - 1));
				foodNow1++;
				food.text = "x" + foodNow1.ToString();
				// At half health or more, a yaw of 160 or less is snapped to 180 and the z angle
				// to 0.
				if (healthInd.transform.localScale.x >= 0.5f)
				{
					if (healthInd.transform.localEulerAngles.y <= 160)
					{
						var angles = healthInd.transform.localEulerAngles;
						angles.y = 180;
						healthInd.transform.localEulerAngles = angles;
						angles = healthInd.transform.localEulerAngles;
						angles.z = 0;
						healthInd.transform.localEulerAngles = angles;
					}
				}
				// Increases are applied whenever the width is below 1, so one can overshoot: 0.95
				// + 0.0625 = 1.0125, clamped back to 1.
				if (healthInd.transform.localScale.x >= 1)
				{
					var fullScale = healthInd.transform.localScale;
					fullScale.x = 1;
					healthInd.transform.localScale = fullScale;
				}
			}
		}

	}

	// Initializes character's components and places it at the spawn point
	public void Start()
	{
		thisTransform = transform;
		zoomCamera = (ZoomCamera) cameraObject.GetComponent("ZoomCamera");
		cam = cameraObject.camera;
		character = (CharacterController) GetComponent("CharacterController");
		
		// Without a "PlayerSpawn" object the character stays where it was placed.
		GameObject spawnPoint = GameObject.Find("PlayerSpawn");
		
		if(spawnPoint){
			thisTransform.position = spawnPoint.transform.position;
		}
	}
	
	// Disables the control script when a game ending event occurs 
	// so that no more user input is accepted
	public void OnEndGame()
	{
		this.enabled = false;
	}
	
	/// <summary>
	/// Started from Update every frame, so several copies can run at once; the glide loops yield
	/// and can overlap later taps.
	/// </summary>
	IEnumerator CharacterControl()
	{
		int count = Input.touchCount;
		if( count == 1 ) {
			Touch touch = Input.GetTouch( 0 );
			// Acts on moved or held single-tap touches, not on the frame the touch begins.
			if( touch.phase != TouchPhase.Began && touch.tapCount == 1 ) {
				
				Ray ray = cam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y));
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit))
				{
					hitObject = hit.collider.gameObject.tag;
					// Distance from the character to the touched point decides the glide and
					// pickup ranges below.
					var touchDist = (transform.position - hit.point).magnitude;
					// While on a platform, taps 5 or more units away or on "outOfBounds" are
					// ignored completely, including walking.
					if (currentPlatform != null)
					{
						if (touchDist >= 5)
							yield break;
						if (hitObject == "outOfBounds")
							yield break;
						if (hitObject == "ground" && touchDist <= 5 && touch.deltaTime <= 0.01f && touch.deltaTime <= 0.07f)
						{
							transform.parent = null;
							var startG = transform.position;
							var endG = new Vector3 (hit.point.x, 0.630005f, hit.point.z);
							var tG = 0.0f;
							while (tG < 1.0f && transform.parent == null)
							{
								yield return new WaitForSeconds (0.02f);
								// hitObject can be changed here by another CharacterControl copy
								// started by a later tap.
								if (hitObject == "outOfBounds")
								{
									print ("???");
									tG = 1.0f;
									currentPlatform = null;
									yield break;
								}
								tG += 0.1f;
								transform.position = Vector3.Lerp (startG, endG, tG);
							}
							// Clearing currentPlatform means the next platform tap counts as a new
							// hop.
							currentPlatform = null;
						}
					}
					if (hitObject == "platform" && touch.deltaTime <= 0.01f && touch.deltaTime <= 0.07f && touchDist <= 5)
					{
						// Items are released softly before hopping, so nothing is thrown.
						if (carryingItem)
						{
							SoftDrop ();
							StartCoroutine(DropItems());
						}
						var hitTrans = hit.collider.gameObject.transform;
						// The parent is set before the check below, so the glide runs only when
						// the platform differs from currentPlatform.
						transform.parent = hitTrans;

						var start = transform.position;
						// Glide target is the platform's x, height 3.630005 and z plus 0.5; a
						// ground glide that unparents the character stops this loop.
						var end = new Vector3 (hitTrans.position.x, 3.630005f, hitTrans.position.z + 0.5f);
						var t = 0.0f;
						if (transform.parent == null || hit.collider.gameObject != currentPlatform)
						{
							currentPlatform = hit.collider.gameObject;
							NewBehaviourScript.platformBool = true;
							while (t < 1.0f && transform.parent != null)
							{
								yield return new WaitForSeconds (0.02f);
								if (hitObject == "outOfBounds")
								{
									print ("!!!");
									t = 1.0f;
									yield break;
								}
								t += 0.1f;
								transform.position = Vector3.Lerp (start, end, t);
							}
						}
					}
					// Tapping a ninjaStar while holding one clears carryingItem so the pickup
					// below can run.
					if (hitObject == "special" && hit.collider.gameObject.name == "ninjaStar" && heldItem != null && heldItem.name == "ninjaStar")
					{
						carryingItem = false;
					}
					// Pickups need a "special" tag, under 3 units and empty hands.
					if (hitObject == "special" && touchDist < 3 && !carryingItem)
					{
						if (hit.collider.gameObject == oldKey)
						{
							// The key stops walking, drops other items, shows goalReached and
							// pays, e.g. score 1200 with gemBonus 300 becomes 6500.
							speed = 0;
							StartCoroutine(DropItems());
							goalReached.active = true;
							oldKey.SetActiveRecursively(true);
							oldKey.transform.parent = transform;
							oldKey.transform.eulerAngles = new Vector3(0,0,0);
							var KeyScore1 = int.Parse(score.text) + gemBonus + 5000;
							score.text = KeyScore1.ToString();
							scoreF.text = KeyScore1.ToString();
						}
						carryingItem = true;
						// In ninja mode a held star is kept unless the held item is not a star;
						// SpinCycle starts only when nothing was held, since a running one already
						// follows heldItem.
						if (ninjaBool)
						{
							if (heldItem != null && heldItem.name != "ninjaStar")
								heldItem = hit.collider.gameObject;
							if (heldItem == null && hit.collider.gameObject != oldKey)
							{
							heldItem = hit.collider.gameObject;		
							StartCoroutine(SpinCycle());
							}
						}
						if (!ninjaBool && hit.collider.gameObject != oldKey)
						{
						heldItem = hit.collider.gameObject;
						StartCoroutine(SpinCycle());
						}
					if (hit.collider.gameObject == oldKey)
						oldKey.transform.position = transform.position + new Vector3(0,.1f,.75f);
					if (hit.collider.gameObject.name == "ninjaStar")
						hit.collider.gameObject.transform.localEulerAngles = new Vector3(90,0,0);
					
						// Retagging to "carrying" keeps the item from being picked up again;
						// kinematic trigger colliders let it ride along without physical contact.
						hit.collider.gameObject.tag = "carrying";
						hit.collider.gameObject.transform.parent = transform;
						hit.collider.gameObject.rigidbody.isKinematic = true;
						foreach (Collider itemCollider in hit.collider.gameObject.GetComponents<Collider>())
						{		
							itemCollider.isTrigger = true;
						}
						foreach (Transform child in hit.collider.gameObject.transform)
						{
							if (child.collider != null)
							{
								child.collider.isTrigger = true;
							}
						}
						hit.collider.gameObject.transform.localPosition = new Vector3 (0, 0.1f + lRaise, 0.75f);
					}
					// Taps within minimumDistanceToMove keep the previous target but still restart
					// walking.
					if (touchDist > minimumDistanceToMove)
						targetLocation = hit.point;
					
					moving = true;

				}
			}
		}
		
		Vector3 movement = Vector3.zero;
		if (moving)
		{
			movement = targetLocation - thisTransform.position;
			
			movement.y = 0;
			var dist = movement.magnitude;
			// The walk ends with the step that reaches the target.
			if (dist <= speed * Time.deltaTime)
				moving = false;
			movement = movement.normalized * speed;
		}
		
		
		if(!character.isGrounded)
		{
			velocity.y += Physics.gravity.y * Time.deltaTime;
			movement.x *= inAirMultiplier;
			movement.z *= inAirMultiplier;
		}
		
		// Gravity is added every frame on top of the accumulated velocity, then the sum is scaled
		// by the frame time.
		movement += velocity;
		movement += Physics.gravity;
		movement *= Time.deltaTime;
		if (hitObject != "outOfBounds")
			character.Move(movement);
		
		if (character.isGrounded)
			velocity = Vector3.zero;
	}
	
	// Handles taps: moves the character, fires lasers and drops carried items
	public void Update()
	{
		int count = Input.touchCount;
		Touch touchMine = new Touch();
		var touches = Input.touches;
		var i = 0;
		// A new copy starts every frame; copies without a glide finish within this frame, while
		// gliding copies resume later.
		StartCoroutine(CharacterControl());
		while (i < count) {
			touchMine = touches[i];
			if (touchMine.tapCount == 1)
			{
				shot = false;
			}
			// A multi-tap that begins fires a laser when enabled, and drops items unless the key
			// has a parent.
			if (touchMine.tapCount > 1)
			{
				if (laserBool && touchMine.phase == TouchPhase.Began)
					StartCoroutine(ShootIt());
				if (oldKey.transform.parent == null)
					StartCoroutine(DropItems());
			}
			++i;
		}
	}
	
	//Shoot crap
	IEnumerator ShootIt()
	{
		// No shot while one is cooling down or sleepShot's renderer is enabled.
		if (shot || sleepShot.renderer.enabled)
			yield break;
		shot = true;
		var fingerPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		ip++;
		if (ip == 1)
		{
			// The beam spawns 1 unit above the eye and faces the touch's world x and z at that
			// same height.
			var fV = new Vector3(fingerPos.x, eyeTarget.position.y + 1, fingerPos.z);
			var beam = (GameObject) Instantiate(laserBeam, eyeTarget.position + new Vector3(0,1,0), Quaternion.identity);
			beam.transform.LookAt(fV);
		}
		if (ip == 2)
		{
			var fV2 = new Vector3(fingerPos.x, eyeTarget2.position.y + 1, fingerPos.z);
			var beam2 = (GameObject) Instantiate(laserBeam, eyeTarget2.position + new Vector3(0,1,0), Quaternion.identity);
			beam2.transform.LookAt(fV2);
			ip = 0;
		}
		yield return new WaitForSeconds(0.11f);
		shot = false;
	}
	
	
  	IEnumerator NinjaTransform()
	{
	
		// A held non-star item is dropped first, with 0.2 s for the drop to run before the stars
		// attach.
		if (heldItem != null && heldItem.name != "ninjaStar")
	{
	StartCoroutine(DropItems());
		yield return new WaitForSeconds(0.2f);
	}
	
	ninjaBool = true;
					var tr = transform.position;
					var noSpin = 0;
					// Each star not already a child is placed 1 unit ahead in z and parented;
					// nStar1 becomes heldItem only when nothing is held.
					if (nStar1.transform.parent != transform)
					{
					nStar1.transform.position = tr + new Vector3(0,.1f,1);
					nStar1.transform.parent = transform;
					}
					if (nStar2.transform.parent != transform)
					{
					nStar2.transform.position = tr + new Vector3(0,.1f,1);
					nStar2.transform.parent = transform;
					}
					if (nStar3.transform.parent != transform)
					{
					nStar3.transform.position = tr + new Vector3(0,.1f,1);
					nStar3.transform.parent = transform;
					}
					carryingItem = true;
						if (heldItem == null)
						{
						heldItem = nStar1;
						StartCoroutine(SpinCycle());
						}
				foreach (GameObject shifter in shifters)
				{
				(shifter.GetComponent("uvShift") as uvShift).Ninja();
				}
				}

	
	
	public void CatTransform()
	{
	laserBool = false;
	ninjaBool = false;
	// Achievement flags are reset only if the goal has not been reached.
	if (goalReached.active == false)
	{
		laserAch = false;
		ninjaAch = false;
		catnipAch = false;
	}
	// Unless nStar1 is named "Empty", all three stars become free "special" physics objects moved
	// 7000 units along z from the character.
	if (nStar1.name != "Empty")
	{
	nStar1.transform.parent = null;
	nStar2.transform.parent = null;
	nStar3.transform.parent = null;
	nStar1.rigidbody.isKinematic = false;
	nStar1.collider.isTrigger = false;
	nStar2.rigidbody.isKinematic = false;
	nStar2.collider.isTrigger = false;
	nStar3.rigidbody.isKinematic = false;
	nStar3.collider.isTrigger = false;
	nStar1.tag = "special";
	nStar2.tag = "special";
	nStar3.tag = "special";
    var tr7 = transform.position + new Vector3(0, 0, 7000);
	nStar1.transform.position = tr7;
	nStar2.transform.position = tr7;
	nStar3.transform.position = tr7;
	}
	
				foreach (GameObject shifter in shifters)
				{
				(shifter.GetComponent("uvShift") as uvShift).WCat();
				}
	}


/// <summary>
/// Takes over heldItem and clears it, which ends SpinCycle; the item stays unpickable for 0.25 s,
/// or 0.5 s for a star in ninja mode, before its "special" tag returns.
/// </summary>
IEnumerator SuperviseItem()
{
	var releasedItem = heldItem;
	heldItem = null;
	yield return new WaitForSeconds(0.25f);
	if (ninjaBool && releasedItem.name == "ninjaStar")
		yield return new WaitForSeconds(0.25f);
	releasedItem.tag = "special";
}

public void SoftDrop()
{
	soft = true;
}

	// Drops everything the character is holding.
public IEnumerator DropItems()
{
	carryingItem = false;
	
	// With nothing in heldItem, every rigidbody child is released; in ninja mode the stars stay
	// attached.
	if (heldItem == null && ninjaBool == false)
	{
		foreach (Transform childTransform in transform.Cast<Transform>().ToArray())
		{
			if (childTransform.gameObject.rigidbody != null)
			{
				childTransform.parent = null;
				childTransform.gameObject.collider.isTrigger = false;
				childTransform.gameObject.rigidbody.isKinematic = false;
				childTransform.gameObject.tag = "special";
			}
		}
	}
	if (heldItem == null && ninjaBool)
	{
		foreach (Transform childTransform in transform.Cast<Transform>().ToArray())
		{
			if (childTransform.gameObject.rigidbody != null && childTransform.gameObject.name != "ninjaStar")
			{
				childTransform.parent = null;
				childTransform.gameObject.collider.isTrigger = false;
				childTransform.gameObject.rigidbody.isKinematic = false;
				childTransform.gameObject.tag = "special";
			}
		}
	}
	if (heldItem != null)
	{
		heldItem.transform.parent = null;
		heldItem.rigidbody.isKinematic = false;
		foreach (Collider itemCollider in heldItem.GetComponents<Collider>())
		{		
			itemCollider.isTrigger = false;
		}
		foreach (Transform child in heldItem.collider.gameObject.transform)
		{
			if (child.collider != null)
			{
				child.collider.isTrigger = false;
			}
		}	
		if (!soft)
		heldItem.tag = "puck";
		// Unless soft, the item becomes a "puck" pushed along -diff with force 1200, or 2400 for a
		// ninja star, e.g. diff (0.6,0,0.8) gives (-720,0,-960).
		var extra = 1;
		if (ninjaBool && heldItem.name == "ninjaStar")
			extra = 2;
		if (!soft)
		heldItem.rigidbody.AddForce(new Vector3(-diff.x,0,-diff.z) * 1200*extra);
		StartCoroutine(SuperviseItem());
		heldItem = null;
	}
	// In ninja mode each star still attached is thrown 0.2 s apart at force 2400.
	if (ninjaBool)
	{
		if (nStar1.transform.parent == transform)
		{
			nStar1.transform.parent = null;
			nStar1.rigidbody.isKinematic = false;
			nStar1.collider.isTrigger = false;	
		if (!soft)
		{			
			nStar1.tag = "puck";
		nStar1.rigidbody.AddForce(new Vector3(-diff.x,0,-diff.z) * 2400);
		}
			// Assigning heldItem first lets SuperviseItem capture this star.
			heldItem = nStar1;
			StartCoroutine(SuperviseItem());
			yield return new WaitForSeconds(.2f);
		}
		if (nStar2.transform.parent == transform)
		{
			nStar2.transform.parent = null;
			nStar2.rigidbody.isKinematic = false;
			nStar2.collider.isTrigger = false;			
		if (!soft)
		{			
			nStar2.tag = "puck";
		nStar2.rigidbody.AddForce(new Vector3(-diff.x,0,-diff.z) * 2400);
		}
			heldItem = nStar2;
			StartCoroutine(SuperviseItem());
			yield return new WaitForSeconds(.2f);
		}
		if (nStar3.transform.parent == transform)
		{
			nStar3.transform.parent = null;
			nStar3.rigidbody.isKinematic = false;
			nStar3.collider.isTrigger = false;	
		if (!soft)
		{			
			nStar3.tag = "puck";
		nStar3.rigidbody.AddForce(new Vector3(-diff.x,0,-diff.z) * 2400);
		}
			heldItem = nStar3;
			StartCoroutine(SuperviseItem());
		}
		soft = false;
	}
	soft = false;
}


/// <summary>
/// Samples the held item's world position about 60 times a second until heldItem is null. When it
/// moves and either horizontal part of diff is at least 0.5, the item (and any other attached
/// stars) is moved to local offset -diff, ahead in the direction of travel.
/// </summary>
IEnumerator SpinCycle()
{
	while (heldItem != null)
	{
	var trans = heldItem.transform.position;
	yield return new WaitForSeconds (0.01666f);
	if (heldItem != null)
	{
	var trans1 = heldItem.transform.position;
	if (trans != trans1)
	{
	diff = (trans-trans1).normalized;
	if (heldItem.transform.parent != null)
		if ((Mathf.Abs(diff.x) >= 0.5f || Mathf.Abs(diff.z) >= 0.5f))
		{
			var opposite = new Vector3 (-diff.x, 0.1f + lRaise, -diff.z);
			heldItem.transform.localPosition = opposite;
			if (ninjaBool)
			{
				if (heldItem != nStar1 && nStar1.transform.parent == transform)
					nStar1.transform.localPosition = opposite;
				if (heldItem != nStar2 && nStar2.transform.parent == transform)
					nStar2.transform.localPosition = opposite;
				if (heldItem != nStar3 && nStar3.transform.parent == transform)
					nStar3.transform.localPosition = opposite;
			}
		}
	}
	}
	}
}

/// <summary>
/// Each named object must exist, since GetComponent is called on the result of GameObject.Find.
/// </summary>
public void Main() {
	score = (TextMesh)GameObject.Find("score").GetComponent("TextMesh");
	scoreF = (TextMesh)GameObject.Find("scoreF").GetComponent("TextMesh");
	leafScript = (Psychadelic)GameObject.Find("Jump").GetComponent("Psychadelic");
}
}
