/*
 * Handles trigger contacts in two ways. A laser clone or a "puck"-tagged object spawns makeHit,
 * briefly stops a puck's rigidbody with infinite drag, and adds one to the shared HitCounter. The
 * first time the count reaches maxHit, smoke emission stops, pointsE is detached and shown, and
 * rootAudio's children are detached and destroyed after a delay. A "Player" contact instead calls
 * Go, but only while hits are below maxHit and gameOver is inactive. Go vibrates, starts
 * MovePlayer, plays rootAudio's audio and shrinks healthInd's x scale by damage; at zero it
 * activates gameOver and destroys this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class hurtPlayerOnTrigger : MonoBehaviour
{
	public GameObject m;
	public GameObject hurtP;
	public GameObject healthInd;
	/// <summary>
	/// If healthInd starts at x scale 1.0, this default of 1/16 empties it after 16 damaging
	/// contacts, and the eighth contact reaches 0.5.
	/// </summary>
	public float damage = 1.0f/16.0f;
	public AudioClip meowSound;
	public GameObject rootAudio;
	public GameObject gameOver;
	public GameObject makeHit;
	/// <summary>
	/// Set before the teardown starts, so later hits past maxHit do not repeat the smoke, points
	/// and detach steps.
	/// </summary>
	public bool done;
	public HitCounter HitCounter;
	public GameObject optSmoke;
	public GameObject pointsE;
	  
	/// <summary>
	/// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine, which is what lets the
	/// waits below pause without stalling the frame.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter( Collider collision )
	{
		string whatIs = collision.gameObject.name;
		if(whatIs == "!laser(Clone)" || collision.gameObject.tag == "puck"){
			Instantiate(makeHit,collision.transform.position,Quaternion.identity);
			if(whatIs != "!laser(Clone)"){
				if(collision.gameObject.rigidbody !=null){
					// Infinite drag holds the puck still for 0.1 s; drag is then set to 0 rather
					// than back to whatever it was before.
					collision.gameObject.rigidbody.drag = Mathf.Infinity;
					yield return new WaitForSeconds(0.1f);
					collision.gameObject.rigidbody.drag =0f;
				}
			}
			HitCounter.hit = HitCounter.hit + 1;
			HitCounter.StartCoroutine(HitCounter.HitEffect());
			if(HitCounter.hit >= HitCounter.maxHit && !done){
				done = true;
				if(optSmoke != null){
					((ParticleSystem)optSmoke.GetComponent(typeof(ParticleSystem))).enableEmission = false;
					Destroy(optSmoke,10f);
				}
				if(pointsE != null){
					pointsE.transform.parent = null;
					pointsE.transform.eulerAngles = new Vector3(90f,-180f,0f);
					pointsE.SetActiveRecursively(true);
				}
				Component[] allChildren = rootAudio.GetComponentsInChildren( typeof(Transform) );
				foreach (Transform t in allChildren) {
					if(t){
						t.parent = null;
						if(t.collider){
							t.collider.isTrigger = false;
							// The wait sits inside the loop, so each child with a collider adds
							// 0.3 s before the next child is handled; for example, four such
							// children take 1.2 s.
							yield return new WaitForSeconds(0.3f);
							t.collider.isTrigger = true;
							Destroy(t.gameObject,3f);
						}
					}
				}
			}
		}else{
			if(collision.gameObject.name == "Player" && collision.gameObject.tag != "puck"){
				m = collision.gameObject;
				if(HitCounter.hit < HitCounter.maxHit){
					if(!gameOver.active){
						Go();
					}
				}
			}
		}
	}
	  
	/// <summary>
	/// Waits one second, lifts the player to y = 10 (it falls from there), a second later puts them
	/// back 0.001 above their old height.
	/// </summary>
	public virtual IEnumerator MovePlayer()
	{
		yield return new WaitForSeconds(1.0f);
		if(m != null){
			float oldY = m.transform.position.y;
			var position = m.transform.position;
			position.y = 10;
			m.transform.position = position;
			yield return new WaitForSeconds(1.0f);	
			position = m.transform.position;
			position.y = oldY;
			m.transform.position = position;
			position = m.transform.position;
			position.y = oldY + 0.001f;
			m.transform.position = position;
		}
	}
	  
	public virtual void Go()
	{
	// While rootAudio is still playing, Go does nothing, so repeated player contacts during the
	// sound deal no extra damage.
	if(!rootAudio.audio.isPlaying){
	Handheld.Vibrate();
	StartCoroutine( MovePlayer() );
	rootAudio.audio.Play();
	var hurtPos = hurtP.transform.localPosition;
	hurtPos.y = 0;
	hurtP.transform.localPosition = hurtPos;
		if(healthInd.transform.localScale.x > 0){
			var scale = healthInd.transform.localScale;
			scale.x = healthInd.transform.localScale.x - damage;
			healthInd.transform.localScale = scale;
		}
		 // At half health or less the bar is turned to x 180, y 0, z 180, but only while its
		 // current x angle reads 160 or less.
		 if(healthInd.transform.localScale.x <= 0.5f){
			 if(healthInd.transform.localEulerAngles.x <= 160){
				var angles = healthInd.transform.localEulerAngles;
				angles.x = 180.0f;
				healthInd.transform.localEulerAngles = angles;
				angles = healthInd.transform.localEulerAngles;
				angles.z = 180;
				healthInd.transform.localEulerAngles = angles;
				angles = healthInd.transform.localEulerAngles;
				angles.y = 0;
				healthInd.transform.localEulerAngles = angles;
			 }
		 }
		 if(healthInd.transform.localScale.x <= 0){
			var scale = healthInd.transform.localScale;
			scale.x = 0;
			healthInd.transform.localScale = scale;
			gameOver.active = true;
			Destroy(gameObject);
		 }
		}
	}
	  
	public virtual void Main()
	{
	}
}
