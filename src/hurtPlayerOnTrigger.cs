using UnityEngine;
using System.Collections;

[System.Serializable]
public class hurtPlayerOnTrigger : MonoBehaviour
{
	public GameObject m;
	public GameObject hurtP;
	public GameObject healthInd;
	public float damage = 1.0f/16.0f;
	public AudioClip meowSound;
	public GameObject rootAudio;
	public GameObject gameOver;
	public GameObject makeHit;
	public bool done;
	public HitCounter HitCounter;
	public GameObject optSmoke;
	public GameObject pointsE;
	  
	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the waits below pause only this
	/// handler, and a later trigger can start another run before this one finishes.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter( Collider collision )
	{
		string whatIs = collision.gameObject.name;
		// Both a laser clone and anything tagged "puck" count as a hit on the target; any other
		// object is only checked as the player below.
		if(whatIs == "!laser(Clone)" || collision.gameObject.tag == "puck"){
			Instantiate(makeHit,collision.transform.position,Quaternion.identity);
			if(whatIs != "!laser(Clone)"){
				if(collision.gameObject.rigidbody !=null){
					// Infinite drag holds the puck in place for 0.1 seconds, then drag goes back
					// to zero, not to whatever value it had before.
					collision.gameObject.rigidbody.drag = Mathf.Infinity;
					yield return new WaitForSeconds(0.1f);
					collision.gameObject.rigidbody.drag =0f;
				}
			}
			HitCounter.hit = HitCounter.hit + 1;
			HitCounter.StartCoroutine(HitCounter.HitEffect());
			// The done flag keeps the break-apart sequence to one run even when hits go past
			// maxHit.
			if(HitCounter.hit >= HitCounter.maxHit && !done){
				done = true;
				if(optSmoke != null){
					((ParticleSystem)optSmoke.GetComponent(typeof(ParticleSystem))).enableEmission = false;
					Destroy(optSmoke,10f);
				}
				if(pointsE != null){
					// Unparenting pointsE first lets it stay in the scene after its parent pieces
					// scatter.
					pointsE.transform.parent = null as Transform;
					pointsE.transform.eulerAngles = new Vector3(90f,-180f,0f);
					pointsE.SetActiveRecursively(true);
				}
				// GetComponentsInChildren includes rootAudio's own Transform, so the root is
				// unparented too.
				Component[] allChildren = rootAudio.GetComponentsInChildren( typeof(Transform) );
				var _enumerator0 = allChildren.GetEnumerator();
				while (_enumerator0.MoveNext()) {
					var t = ( ( Transform )_enumerator0.Current );
					if(t){
						t.parent = null as Transform;
						if(t.collider){
							t.collider.isTrigger = false;
							// Each collider piece turns solid for 0.3 seconds before the next one,
							// so the pieces break off one after another, not all at once.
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
				// Once the target has broken, touching it no longer hurts the player.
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
			float eee = m.transform.position.y;
			var _tmp0 = m.transform.position;
			int _tmp1 = 10;
			_tmp0.y = _tmp1;
			m.transform.position = _tmp0;
			yield return new WaitForSeconds(1.0f);	
			var _tmp2 = m.transform.position;
			float _tmp3 = eee;
			_tmp2.y = _tmp3;
			m.transform.position = _tmp2;
			var _tmp4 = m.transform.position;
			float _tmp5 = eee + 0.001f;
			_tmp4.y = _tmp5;
			m.transform.position = _tmp4;
		}
	}
	  
	public virtual void Go()
	{
	// While the hurt sound is still playing, repeated touches do no damage, so that clip's length
	// acts as the cooldown.
	if(!rootAudio.audio.isPlaying){
	Handheld.Vibrate();
	StartCoroutine( MovePlayer() );
	rootAudio.audio.Play();
	var _tmp0 = hurtP.transform.localPosition;
	int _tmp1 = 0;
	_tmp0.y = _tmp1;
	hurtP.transform.localPosition = _tmp0;
		// With damage 1/16, a full bar at scale 1 empties after 16 hits.
		if(healthInd.transform.localScale.x > 0){
			var _tmp2 = healthInd.transform.localScale;
			float _tmp3 = healthInd.transform.localScale.x - damage;
			_tmp2.x = _tmp3;
			healthInd.transform.localScale = _tmp2;
		}
		 // At half health or less the bar is turned to 180 degrees once; the 160 check stops it
		 // from being turned again.
		 if(healthInd.transform.localScale.x <= 0.5f){
			 if(healthInd.transform.localEulerAngles.x <= 160){
				var _tmp4 = healthInd.transform.localEulerAngles;
				float _tmp5 = 180.0f;
				_tmp4.x = _tmp5;
				healthInd.transform.localEulerAngles = _tmp4;
				var _tmp6 = healthInd.transform.localEulerAngles;
				float _tmp7 = 180;
				_tmp6.z = _tmp7;
				healthInd.transform.localEulerAngles = _tmp6;
				var _tmp8 = healthInd.transform.localEulerAngles;
				int _tmp9 = 0;
				_tmp8.y = _tmp9;
				healthInd.transform.localEulerAngles = _tmp8;
			 }
		 }
		 if(healthInd.transform.localScale.x <= 0){
			var _tmp10 = healthInd.transform.localScale;
			int _tmp11 = 0;
			_tmp10.x = _tmp11;
			healthInd.transform.localScale = _tmp10;
			// The game-over object is switched on before this hazard destroys itself, and that
			// flag blocks any later damage.
			gameOver.active = true;
			Destroy(gameObject);
		 }
		}
	}
	  
	public virtual void Main()
	{
	}
}
