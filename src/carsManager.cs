/*
 * When the player enters this trigger, each flagged group runs in turn. It turns on the listed
 * shooter objects, switches off every vehicle already spawned by the turnOffs shooters, and
 * switches back on those spawned by the turnOns shooters. Null entries left by destroyed vehicles
 * are skipped.
 */
using UnityEngine;
using System;


[Serializable]
public class carsManager : MonoBehaviour {
	
	public bool newShooters;
	public GameObject[] shooters;
	
	public bool turnOffSome;
	public carShooter[] turnOffs;
	public bool turnOnSome;
	public carShooter[] turnOns;
	
 public virtual void OnTriggerEnter (Collider other)
	{
	
	if (other.gameObject.name == "Player") {
	
		
	if (newShooters) {
		
		foreach (GameObject t in shooters) {
			t.active = true;
		}
		
	}
	
	if (turnOffSome) {
	
	foreach (carShooter n in turnOffs) {
		foreach (GameObject z in n.cars) {
			if (z != null)z.active = false;
		}
	}
	}
	
	if (turnOnSome) {
	
	foreach (carShooter n in turnOns) {
		foreach (GameObject z in n.cars) {
			if (z != null)z.active = true;
		}
	}
	}
		
	}
		
		
	}
	
	 public virtual void Main ()
	{
	}
}
