/*
 * Sets this object's rotation to ninety degrees about the X axis.
 */
using UnityEngine;

[System.Serializable]
public class Wait1SecThanRotate : MonoBehaviour 
{
	public void Main() 
	{
		transform.rotation=Quaternion.Euler(90,0,0);
	}
}
