/*
 * Tints this object's material with clr when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class assignColor : MonoBehaviour 
{

	public Color clr;
	
	public void Start ()
	{
	
		transform.renderer.material.color=clr;
	
	}
	
	public void Main ()
	{
	
	}
}
