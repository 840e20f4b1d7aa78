/*
 * Handles an enemy that takes hits and hurts the player. A laser named !laser(Clone) or an object
 * tagged puck counts as a hit: the hit goes to the tent1 and tent2 counters when those are set, or
 * to the own HitCounter when neither is. Once the own counter reaches maxHit, the enemy reveals
 * its effects, spawns pilots at the dummy spots and destroys itself. A touch by Player instead
 * runs Go, which vibrates the device, moves the player through MovePlayer, plays rootAudio and
 * shrinks the health bar until game over.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class squidShipDamage : MonoBehaviour
{
	public GameObject m;
	public GameObject hurtP;
	public GameObject healthInd;
	public float damage;
	public AudioClip meowSound;
	public GameObject rootAudio;
	public GameObject gameOver;
	public GameObject makeHit;
	public bool done;
	public HitCounter HitCounter;
	public GameObject optSmoke;
	public GameObject pointsE;
	public GameObject optAppear;
	public GameObject tent1;
	public GameObject tent2;
	public GameObject pilot;
	public Transform dummy1;
	public Transform dummy2;
	public HitCounter tent1HitCounter;
	public HitCounter tent2HitCounter;

	public squidShipDamage()
	{
		// This is the health bar x scale lost per hurt; from a scale of 1, 0.0625 empties the bar
		// after 16 hurts.
		damage = 0.062500f;
	}

	public virtual void Awake()
	{
		// The counters are cached once so each hit can update the tentacle counters directly.
		if (tent1 != null) tent1HitCounter = (HitCounter) tent1.GetComponent("HitCounter");
		if (tent2 != null) tent2HitCounter = (HitCounter) tent2.GetComponent("HitCounter");
	}

	public virtual IEnumerator OnTriggerEnter(Collider collision)
	{
		string whatIs = collision.gameObject.name;

		if (collision.gameObject.name == "!laser(Clone)" ||
			collision.gameObject.tag == "puck")
		{
			Instantiate(makeHit, collision.transform.position, Quaternion.identity);

			// A puck with a rigidbody is held by infinite drag for 0.1 s and then released;
			// because of this wait, its hit is counted 0.1 s after contact.
			if (whatIs != "!laser(Clone)" && collision.gameObject.rigidbody != null)
			{
				collision.gameObject.rigidbody.drag = float.PositiveInfinity;
				yield return new WaitForSeconds(0.100f);
				collision.gameObject.rigidbody.drag = 0;
			}

			// The own counter is incremented here only when both tentacle slots are empty.
			if (tent1 == null && tent2 == null)
			{
				this.HitCounter.hit = this.HitCounter.hit + 1;
				this.HitCounter.StartCoroutine(this.HitCounter.HitEffect());
			}


			if (tent1 != null) 
			{
				tent1HitCounter.hit = tent1HitCounter.hit + 1;
				tent1HitCounter.StartCoroutine(tent1HitCounter.TapIt());
				tent1HitCounter.StartCoroutine(tent1HitCounter.HitEffect());
			}

			// The tent2 != tent1 test stops one object assigned to both slots from being counted
			// twice per hit.
			if (tent2 != tent1 && tent2 != null) 
			{
				tent2HitCounter.hit = tent2HitCounter.hit + 1;
				tent2HitCounter.StartCoroutine(tent2HitCounter.TapIt());
				tent2HitCounter.StartCoroutine(tent2HitCounter.HitEffect());
			}


			// The done flag stops a later qualifying hit, arriving before destruction completes,
			// from repeating the spawns.
			if (this.HitCounter.hit >= this.HitCounter.maxHit && !done)
			{
				done = true;

				if (pointsE != null)
				{
					pointsE.transform.parent = null;
					pointsE.transform.eulerAngles = new Vector3(90,-180,0);
					pointsE.SetActiveRecursively(true);
				}
				if (optAppear != null) optAppear.SetActiveRecursively(true);
				if (dummy2 != null)
				{
					// Pilots appear 0.5 to 1.5 units to the right of dummy2 and to the left of
					// dummy1, each 0.5 to 1.5 units toward negative z, at the pilot prefab's own
					// height.
					Instantiate(pilot, new Vector3(dummy2.position.x + UnityEngine.Random.Range(0.500f, 1.500f), pilot.transform.position.y, dummy2.position.z - UnityEngine.Random.Range(0.500f, 1.500f)), pilot.transform.rotation);
					Destroy(dummy2.gameObject);
				}
				if (dummy1 != null)
				{
					Instantiate(pilot, new Vector3(dummy1.position.x - UnityEngine.Random.Range(0.500f, 1.500f), pilot.transform.position.y, dummy1.position.z - UnityEngine.Random.Range(0.500f, 1.500f)), pilot.transform.rotation);
					Destroy(dummy1.gameObject);
				}
	
				Destroy(gameObject);
	        }

			yield break;
		}

		// A player touch hurts only while the counter is below maxHit and game over is not
		// showing.
		if (collision.gameObject.name == "Player" && collision.gameObject.tag != "puck")
		{
			m = collision.gameObject;
			if (this.HitCounter.hit < this.HitCounter.maxHit && !gameOver.active) Go();
		}
	}

	/// <summary>
	/// Lifts the player to y = 10 (it falls from there), a second later returns it, finishing 0.001
	/// above the start height.
	/// </summary>
	public virtual IEnumerator MovePlayer()
	{
		yield return new WaitForSeconds(1);
		if (m != null)
		{
			float oldY = m.transform.position.y;
			Vector3 position = m.transform.position;
			position.y = 10;
			m.transform.position = position;
			yield return new WaitForSeconds(1);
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
		// A playing rootAudio clip acts as a cooldown: any touch during it does nothing.
		if (!rootAudio.audio.isPlaying)
		{
			Handheld.Vibrate();
			StartCoroutine(MovePlayer());
			rootAudio.audio.Play();
			Vector3 hurtPos = hurtP.transform.localPosition;
			hurtPos.y = 0;
			hurtP.transform.localPosition = hurtPos;
			// Damage is subtracted only while the bar is above 0; for example, 0.5 becomes 0.4375.
			if (healthInd.transform.localScale.x > 0)
			{
				float newX = healthInd.transform.localScale.x - damage;
				Vector3 scale = healthInd.transform.localScale;
				scale.x = newX;
				healthInd.transform.localScale = scale;
			}
			if (healthInd.transform.localScale.x <= 0.500f && healthInd.transform.localEulerAngles.x <= 160)
			{
				Vector3 angles = healthInd.transform.localEulerAngles;
				angles.x = 180f;
				healthInd.transform.localEulerAngles = angles;
				angles = healthInd.transform.localEulerAngles;
				angles.z = 180f;
				healthInd.transform.localEulerAngles = angles;
				angles = healthInd.transform.localEulerAngles;
				angles.y = 0;
				healthInd.transform.localEulerAngles = angles;
			}
			// Overshoot is clamped before game over; for example, 0.05 minus 0.0625 gives -0.0125,
			// which becomes 0, and then this enemy is destroyed.
			if (healthInd.transform.localScale.x <= 0)
			{
				Vector3 scale = healthInd.transform.localScale;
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
