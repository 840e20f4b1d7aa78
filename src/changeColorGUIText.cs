/*
 * Two and a half seconds after Main starts, turns this object's material red.
 */
using UnityEngine;
using System;


[Serializable]
public class changeColorGUIText : MonoBehaviour {
	
 
 public virtual System.Collections.IEnumerator  Main ()
	{
		yield return new WaitForSeconds(2.5f);
		renderer.material.color = Color.red;
	}
}
