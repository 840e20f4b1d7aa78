/*
 * When an object named Player enters this trigger, sets the switches object and its children
 * inactive or active, depending on the flags.
 */
using UnityEngine;

[System.Serializable]
public class HideShowForPlayer : MonoBehaviour 
{
	public bool hide;
	public GameObject switches;
	public bool show;
	
	public void OnTriggerEnter (Collider other) 
	{
		if(other.gameObject.name=="Player")
		{
			// If both hide and show are set, switches ends up active, because the show check runs
			// last.
			if(hide==true)
				switches.SetActiveRecursively(false);
			if(show==true)
				switches.SetActiveRecursively(true);//back down
		}
	}
	public void Main () 
	{
	}
}
