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
	
 /// <summary>
 /// Reacts only to the object named "Player"; each flag enables its group of shooters or toggles
 /// the vehicles they fired.
 /// </summary>
 public virtual void OnTriggerEnter (Collider other)
	{
	
	 GameObject t = null;
		
		carShooter n = null;
		
	  GameObject z = null;
	
	n = null;
	
	if (other.gameObject.name == "Player") {
	
		
	if (newShooters) {
		
		foreach ( var t_iter in shooters) { t = ( t_iter as GameObject);
			t.active = true;
		}
		
	}
	
	if (turnOffSome) {
	
	foreach ( var n_iter in turnOffs) { n = ( n_iter as carShooter);
		foreach ( var z_iter in n.cars) { z = ( z_iter as GameObject);
			// Null entries are skipped so removed vehicles do not break the loop.
			if (z != null)z.active = false;
		}
	}
	}
	
	if (turnOnSome) {
	
	foreach ( var n_iter_0 in turnOns) { n = ( n_iter_0 as carShooter);
		foreach ( var z_iter_0 in n.cars) { z = ( z_iter_0 as GameObject);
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
