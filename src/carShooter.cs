/*
 * Spawns vehicles at this spot and plays their sounds. Fire makes one draw: 1 to 4 instantiates a
 * car, van or truck and records it in cars, while 5 or more waits gap seconds and draws again,
 * until aa is set. BooleanTime sets aa after destTime. If defeatAll is on, it then polls this
 * shooter's and another shooter's vehicles until none is left, then shows oldKey and sets zero to
 * "1". RandSound plays a random clip that matches a random recorded vehicle.
 */
using UnityEngine;
using System;


[Serializable]
public class carShooter : MonoBehaviour {
	
	public float gap = 1;
	public GameObject prefab;
	
	public GameObject prefabVanOpt;
	public GameObject prefabTruckOpt;
	
	public int skips = 5;
	public float destTime = 10;
	
	public float optRandDelay = 0.01f;
	
	public float vanSpacer = 0.1f;
	public float truckSpacer = 0.5f;
	
	public bool aa;
	public GameObject[] cars;
	
	public AudioClip[] sounds;
	public AudioClip[] otherSounds;
	
	public int maxWait = 3;
	public int minWait= 10;
	
	
	public GameObject pick;
	
	public bool defeatAll;
	public bool goalBool;
	public GameObject[] otherCars;
	public carShooter otherShooter;
	public GameObject oldKey;
	public TextMesh zero;
	
	
	 public virtual void Awake ()
	{
		StartCoroutine(BooleanTime());
		StartCoroutine(Fire());
		
		StartCoroutine(RandSound());
	}
	
	
	 public virtual System.Collections.IEnumerator  RandSound ()
	{
		
		while (true) {
			yield return new WaitForSeconds(UnityEngine.Random.Range(minWait,maxWait));
		
		if (audio != null) {
		int x= UnityEngine.Random.Range(0,cars.Length);
		// A draw of index 0 removes the AudioSource and ends the loop, so the sounds stop after a
		// random number of rounds and cars[0] is never voiced.
		if (x == 0) {
			Destroy(audio);
			break;	
		}
		
		 GameObject car = cars[x];
			
		if (car != null && car.active == true) {
		
		if (car.name != ("truckProjectile(Clone)")) {
			
		audio.clip = sounds[UnityEngine.Random.Range(0,sounds.Length)];
		audio.Play();
				
		}
		
		if (car.name == ("truckProjectile(Clone)")) {
			
		audio.clip = otherSounds[UnityEngine.Random.Range(0,otherSounds.Length)];
		audio.Play();
				
		}
			
		}
		} 
		
		}
		
		
	}

	
	 public virtual System.Collections.IEnumerator  Fire ()
	{
		
	if (aa==false) {
		
		 int rand;
		// The integer Range excludes skips. With the default of 5 the draw is 1 to 4, so the first
		// call spawns a vehicle and the wait branch is never taken.
		rand = UnityEngine.Random.Range(1,skips);
		
	 	if (rand <= 2) {
		
		 GameObject newCar = (GameObject)Instantiate(prefab, transform.position, prefab.transform.rotation);
		addToArray(newCar.gameObject);
			
		}
		
		if (rand == 3) {
		 GameObject newVan = (GameObject)Instantiate(prefabVanOpt, transform.position, prefabVanOpt.transform.rotation);
		addToArray(newVan.gameObject);
			
		}
		
		if (rand == 4) {
		 GameObject newTruck = (GameObject)Instantiate(prefabTruckOpt, transform.position, prefabTruckOpt.transform.rotation);
		addToArray(newTruck.gameObject);
			
		}
		
		
		if (rand >= 5) {
		yield return new WaitForSeconds(gap);
			
		if (aa==false) ReFire();	
			
		}
		
		
	}		
		
	}
	
	 public virtual void ReFire ()
	{
		StartCoroutine(Fire());
	}
	
	
	 public virtual void addToArray (GameObject obj)
	{
		// Builds a new array one slot longer, so cars holds every vehicle spawned here. Destroyed
		// ones test equal to null, which is why the loops check for it.
		cars = ((GameObject[])(Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), (cars), (new GameObject[]{obj}))));
	}
	
	
	 public virtual System.Collections.IEnumerator  BooleanTime ()
	{
		
		yield return new WaitForSeconds(destTime);
		aa = true;
		
		
		if (defeatAll) {
			yield return new WaitForSeconds(0.5f);
			
			// addToArray replaces the other shooter's array, so this reference does not see
			// vehicles that shooter adds afterwards.
			otherCars = otherShooter.cars;
			
			// Every 1.5 s, any vehicle that still exists and has children keeps the goal from
			// being reached.
			while (goalBool==false) {
			yield return new WaitForSeconds(1.5f);
			
			  bool alive = false;
			
			foreach (GameObject t in cars) {
				if (t != null && t.transform.childCount > 0)alive = true;
			}
			foreach (GameObject t in otherCars) {
				if (t != null && t.transform.childCount > 0)alive = true;
			}
			
			// A vehicle counts as beaten once it has no child objects or is destroyed.
			if (alive==false) {
				oldKey.active = true;
				zero.text = "1";
				goalBool = true;
			}
			}
			
		}
		
		
	}

	
 public virtual void Main ()
	{	
	}
}
