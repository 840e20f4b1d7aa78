/*
 * Sets the material to myColor, or when randomized to an opaque colour with random RGB values from
 * 0 to 1.
 */
using UnityEngine;
using System;


[Serializable]
public class changeColorTextMesh : MonoBehaviour {
	
	public bool randomized;
	public Color myColor;
	
 public virtual void Main ()
	{
		
		if (randomized == false) renderer.material.color = myColor;
		
		if (randomized) renderer.material.color = new Color(UnityEngine.Random.Range(0,1.0f), UnityEngine.Random.Range(0,1.0f), UnityEngine.Random.Range(0,1.0f));
		
	}
}
