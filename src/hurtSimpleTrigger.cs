/*
 * Handles player and puck contacts for a hazard. A "Player" contact while gameOver is inactive
 * calls Go. If rootAudio isn't already playing, Go vibrates, starts MovePlayer, plays the audio,
 * zeroes hurtP's local y and lowers healthInd's x scale by damage, activating gameOver and
 * destroying this object at zero. With isWater set, a puck contact spawns a splash at a random
 * yaw. A water player hit also swaps two meshes for two seconds through TempBlue, and Go detaches
 * the player from its parent and splashes at its position.
 */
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
	  
	public virtual void OnTriggerEnter( Collider collision )
	{
		string whatIs = collision.gameObject.name;
		// Pucks only get a splash here; the tag test below keeps them off the damage path.
		if(isWater && collision.gameObject.tag == "puck"){
			Instantiate(splash,collision.transform.position,Quaternion.Euler(0,Random.Range(0,360),0));
		}
		if(collision.gameObject.name == "Player" && collision.gameObject.tag != "puck"){
			m = collision.gameObject;
			if(!gameOver.active){
				if(isWater){
					// TempBlue starts before Go, so the meshes swap even when Go returns early
					// because rootAudio is still playing.
					StartCoroutine( TempBlue() );
				}
				Go();
			}
		}
	}
	  
	/// <summary>
	/// After two seconds it restores hurt1 and hurt2, not whatever meshes the filters held before
	/// the swap.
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
	if(!rootAudio.audio.isPlaying){
	Handheld.Vibrate();
	StartCoroutine( MovePlayer() );
	rootAudio.audio.Play();
	var hurtPos = hurtP.transform.localPosition;
	hurtPos.y = 0;
	hurtP.transform.localPosition = hurtPos;
		if(isWater){
		if(m!=null){
			// Once unparented, later moves of the old parent no longer carry the player.
			if(m.transform.parent != null){
				m.transform.parent = null;
			}
			Instantiate(splash,m.transform.position,Quaternion.Euler(0,Random.Range(0,360),0));
		}
		}
		// Damage applies only while the scale is positive; for example, from 0.0625 one more hit
		// gives 0 and triggers the game-over step below.
		if(healthInd.transform.localScale.x > 0){
			var scale = healthInd.transform.localScale;
			scale.x = healthInd.transform.localScale.x - damage;
			healthInd.transform.localScale = scale;
		}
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
