/*
 * Walks this companion toward the player every 0.02 s while speed is nonzero, with random purrs up
 * close and meows at middle range. An enemy or projectile entering its trigger shrinks healthInd's
 * x scale. At scale 0 that shows gameOver and destroys the companion. The trigger and the loop
 * share one AudioSource: the walking loop starts a random clip only when nothing is playing.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class follow : MonoBehaviour {

public bool following = true;
public CharacterController controller;
public Transform player;
public CharacterController pController;


public GameObject hurt;

public AudioClip meow1;
public AudioClip meow2;
public AudioClip meow3;

public AudioClip purr;
public AudioClip meowHurt;

public GameObject healthInd;

/// <summary>
/// From an x scale of 1, the default 0.0625 reaches 0.5 on the eighth hurt and 0 on the sixteenth.
/// </summary>
public float damage = .0625f;

public GameObject gameOver;

public float speed;

public virtual void OnTriggerEnter(Collider col){
	if((col.gameObject.name == "enemy")|| (col.gameObject.tag == "projectile")){
			
			Vector3 h = hurt.transform.localPosition;
			h.y = 0;
			hurt.transform.localPosition = h;
	
			audio.loop = false;

			// Stopping a purr frees the source, so the check below can let the hurt through.
			if(audio.clip == purr)
				audio.Stop();
			
			// Damage applies only while nothing plays, so hits landing during a meow cost no
			// health.
			if(audio.isPlaying == false){
			audio.clip = meowHurt;
			audio.Play();
			Handheld.Vibrate();
			
			if (healthInd.transform.localScale.x > 0)
			{
			float h2 = healthInd.transform.localScale.x - damage ;
			healthInd.transform.localScale = new Vector3(h2, healthInd.transform.localScale.y, healthInd.transform.localScale.z);
			}
			
			if (healthInd.transform.localScale.x <= 0.5f){
				if(healthInd.transform.localEulerAngles.x <= 160){
					healthInd.transform.localEulerAngles = new Vector3(180, healthInd.transform.localEulerAngles.y, healthInd.transform.localEulerAngles.z);
					healthInd.transform.localEulerAngles = new Vector3(healthInd.transform.localEulerAngles.x, healthInd.transform.localEulerAngles.y, 180);
					healthInd.transform.localEulerAngles = new Vector3(healthInd.transform.localEulerAngles.x, 0, healthInd.transform.localEulerAngles.z);
				}	
			}

			
			
			
			// Scale is clamped to 0 because a step can overshoot, e.g. 0.05 minus 0.0625 gives
			// -0.0125.
			if (healthInd.transform.localScale.x <= 0 ){
			healthInd.transform.localScale = new Vector3(0, healthInd.transform.localScale.y, healthInd.transform.localScale.z);
			gameOver.active = true;
			Destroy(gameObject);
			}

	}
	}	
	}
	


public virtual IEnumerator Main () {
	// Main caches both controllers before looping, so player must be assigned.
	controller = GetComponent<CharacterController>();
	pController = player.GetComponent<CharacterController>();
	

while(true){ 
	
			yield return new WaitForSeconds(.02f);
			
			// While speed is 0 the companion is only held at height 0.630005 and does not move.
			if (speed == 0){
			float starY = 0.630005f;
			Vector3 position = transform.position;
				position.y = starY;
			transform.position = position;
			}
			
			
			if (speed != 0){
			
			Vector3 heading = player.position;
			
			Vector3 moveDirection = heading - transform.position;
			
			// y is overwritten with 0.630005, so the y < 1 test below is met on every tick.
			moveDirection.y = 0.630005f;
			
			
			float length = moveDirection.magnitude;
			
			
			// Within 1.6 units there is no movement, and each tick has a 1 in 100 chance to start
			// a looping purr and a 1 in 100 chance to end its loop.
			if (length < 1.6f){

			int purrz = Random.Range(0,100);
			
			if (purrz == 1 && audio.isPlaying == false){
				audio.clip = purr;
				audio.loop = true;
				audio.Play();			
				}
				
			if (purrz == 2 && audio.isPlaying)
				audio.loop = false;
	
	}
			
			if ((length > 1.6f) && (length < 9) && (moveDirection.y  < 1)){

			audio.loop = false;

			// Each of the three meows has a 1 in 150 chance per tick and starts only on a silent
			// source.
			int nya = Random.Range(0,150);
			
			if (nya == 1 && audio.isPlaying == false){
				audio.clip = meow1;
				audio.Play();			
				}
			
			if (nya == 2 && audio.isPlaying == false){
				audio.clip = meow2;
				audio.Play();			
				}
				
			if (nya == 3 && audio.isPlaying == false){
				audio.clip = meow3;
				audio.Play();			
				}
			
			// SimpleMove takes speed in units per second and adds gravity, so pace does not depend
			// on distance; at 9 units or more the companion stands still.
			controller.SimpleMove(moveDirection.normalized * speed);						
			}
			
			}
}

}
}
