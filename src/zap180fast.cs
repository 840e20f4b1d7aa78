/*
 * Runs a hazard that hurts the player on contact. Main detaches a parented hazard, waits 1.6
 * seconds and enables its collider. Unless ball is set, Main then flickers the hazard's heading
 * and size every 0.1 seconds until bb is set. On a Player hit, Go shrinks healthInd, shows
 * gameOver once health runs out, and plays the meow sound. For a non-ball hazard, any collision
 * sets bb, freezes the body and removes it.
 */
using UnityEngine;
using System.Collections;

public class  zap180fast : MonoBehaviour {
	public bool bb;

	public MeshRenderer myRenderer;
	public GameObject m;
	public GameObject hurtP;
	public GameObject healthInd;
	public float damage=0.0625f;
	public AudioClip meowSound;
	public GameObject gameOver;
	public bool ball;
	
	public virtual IEnumerator  OnCollisionEnter (Collision collision){
		if (collision.gameObject.name=="Player" && collision.gameObject.tag!="puck" && !bb){m=collision.gameObject;
			// StartCoroutine runs Go up to its first wait right away, so the sound is already
			// playing when the check below runs.
			if (!gameOver.active)StartCoroutine (Go());
		}
		if (!ball){	bb=true;
		rigidbody.constantForce.force =new Vector3 (0,0,0);
		rigidbody.constraints=RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezeRotation;
		transform.localScale=new Vector3 (3,3,3);
		yield return new WaitForSeconds (0.1f);
		// A hazard that hit the player keeps playing its sound, so it survives here and Go
		// destroys it after the clip ends.
		if (!audio.isPlaying) Destroy(gameObject);}
	}
	public virtual IEnumerator  Go (){
		Vector3 hp=hurtP.transform.localPosition; hp.y=0; hurtP.transform.localPosition=hp;
		// With damage 0.0625, a full bar of 1 reaches 0.5 after 8 hits and 0 after 16.
		if (healthInd.transform.localScale.x>0){Vector3 hs=healthInd.transform.localScale; hs.x=healthInd.transform.localScale.x-damage; healthInd.transform.localScale=hs;}
		// The 160-degree test lets the indicator flip only once, because after flipping its x
		// angle reads 180.
		if (healthInd.transform.localScale.x<=0.5f && healthInd.transform.localEulerAngles.x<=160){
			Vector3 he=healthInd.transform.localEulerAngles; he.x=180f; healthInd.transform.localEulerAngles=he;
			he=healthInd.transform.localEulerAngles; he.z=180f; healthInd.transform.localEulerAngles=he;
			he=healthInd.transform.localEulerAngles; he.y=0; healthInd.transform.localEulerAngles=he;
		}
		if (healthInd.transform.localScale.x<=0){Vector3 hz=healthInd.transform.localScale; hz.x=0; healthInd.transform.localScale=hz;
			gameOver.active=true;
			Destroy(gameObject);
		}
		Handheld.Vibrate();
		audio.clip=meowSound;
		if(audio.enabled){audio.Play();
			if (!ball){ transform.localScale=new Vector3 (3,3,3);
				yield return new WaitForSeconds (0.1f);
				myRenderer.enabled=false;
				yield return new WaitForSeconds (audio.clip.length);
				Destroy(gameObject);
			}
		}
	}
	public virtual IEnumerator  Main (){
		if (transform.parent!=null){transform.parent=null;
			yield return new WaitForSeconds (1.6f);
		gameObject.collider.enabled=true;}
		if (!ball) while (!bb){
			Vector3 le=transform.localEulerAngles; le.y=Random.Range(0, 360); transform.localEulerAngles=le;
			float size=Random.Range(0.5f, 1);
			transform.localScale = new Vector3 (size, size, size);
			yield return new WaitForSeconds (0.1f);
		}
	}
}
