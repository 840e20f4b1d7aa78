using UnityEngine;
using System.Collections;

[System.Serializable]
public class hurtSimpleTrigger : MonoBehaviour
{
	public GameObject m;
	public GameObject hurtP;
	public GameObject healthInd;
	public float damage = 1.0f/16.0f;
	public AudioClip meowSound;
	public GameObject gameOver;
	public bool done;
	public GameObject rootAudio;
	public bool isWater;
	public GameObject splash;
	public Mesh waterFX1;
	public Mesh waterFX2;
	public Mesh hurt1;
	public Mesh hurt2;
	public MeshFilter hurt1g;
	public MeshFilter hurt2g;
	  
	/// <summary>
	/// A puck only splashes on water, while only the player takes damage.
	/// </summary>
	public virtual void OnTriggerEnter( Collider collision )
	{
		string whatIs = collision.gameObject.name;
		if(isWater && collision.gameObject.tag == "puck"){
			Instantiate(splash,collision.transform.position,Quaternion.Euler(0,Random.Range(0,360),0));
		}
		if(collision.gameObject.name == "Player" && collision.gameObject.tag != "puck"){
			m = collision.gameObject;
			if(!gameOver.active){
				if(isWater){
					StartCoroutine( TempBlue() );
				}
				Go();
			}
		}
	}
	  
	/// <summary>
	/// For two seconds the hurt meshes show the water effect, then they switch back to the meshes
	/// assigned to hurt1 and hurt2.
	/// </summary>
	public virtual IEnumerator TempBlue()
	{
		hurt1g.mesh = waterFX1;
		hurt2g.mesh = waterFX2;
		yield return new WaitForSeconds(2.0f);
		hurt1g.mesh = hurt1;
		hurt2g.mesh = hurt2;
	}
	  
	/// <summary>
	/// Lifts the player to y = 10 (it falls from there) and a second later puts them back 0.001
	/// above their old height.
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
	// The hurt sound playing on rootAudio acts as the cooldown between hits.
	if(!rootAudio.audio.isPlaying){
	Handheld.Vibrate();
	StartCoroutine( MovePlayer() );
	rootAudio.audio.Play();
	var _tmp0 = hurtP.transform.localPosition;
	int _tmp1 = 0;
	_tmp0.y = _tmp1;
	hurtP.transform.localPosition = _tmp0;
		if(isWater){
		if(m!=null){
			if(m.transform.parent != null){
				// On water the player is unparented before the splash, so they no longer move with
				// whatever they were attached to.
				m.transform.parent = null as Transform;
			}
			Instantiate(splash,m.transform.position,Quaternion.Euler(0,Random.Range(0,360),0));
		}
		}
		// Each hit takes damage off scale.x; the default 1/16 drains a full bar in 16 hits.
		if(healthInd.transform.localScale.x > 0){
			var _tmp2 = healthInd.transform.localScale;
			float _tmp3 = healthInd.transform.localScale.x - damage;
			_tmp2.x = _tmp3;
			healthInd.transform.localScale = _tmp2;
		}
		 if(healthInd.transform.localScale.x <= 0.5f){
			 // The bar turns over once at half health; the 160 check stops it from turning again.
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
		 // Scale is clamped to zero, the game-over object is switched on, and this hazard removes
		 // itself.
		 if(healthInd.transform.localScale.x <= 0){
			var _tmp10 = healthInd.transform.localScale;
			int _tmp11 = 0;
			_tmp10.x = _tmp11;
			healthInd.transform.localScale = _tmp10;
			gameOver.active = true;
			Destroy(gameObject);
		 }
		}
	}
	  
	public virtual void Main()
	{
	}
}
