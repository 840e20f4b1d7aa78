/*
 * If a nonzero high score is stored under n followed by " high score", turns on every object in
 * actives and turns off every object in inactives.
 */
using UnityEngine;

public class  unlockNext : MonoBehaviour {
	public GameObject[] actives;
	public GameObject[] inactives;
	public string n;
	public virtual void  Start (){
		var high=PlayerPrefs.GetInt(n + " high score");
		if (high!=0){
			foreach (var go in actives){go.SetActiveRecursively(true);}
			foreach (var go in inactives){go.SetActiveRecursively(false);}
		}
	}
	public virtual void  Main (){
		n=gameObject.name;
	
	}
}
