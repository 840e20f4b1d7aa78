/*
 * Starts LerpIt on every listed Lerp2Other and sets otherCat's speed to 5 if it is set.
 */
using UnityEngine;

[System.Serializable]
public class LerpAll : MonoBehaviour{
	public Lerp2Other[] l;
	public follow otherCat;
	
	void Start(){
		foreach(Lerp2Other a in l){
			a.StartCoroutine( a.LerpIt() );
		}
		if(otherCat != null) otherCat.speed = 5;
	}
}
