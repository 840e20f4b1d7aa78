/*
 * Defines a component whose only method, Main, is empty.
 */
using UnityEngine;

[System.Serializable]
public class ifIOSAdjustTitle : MonoBehaviour
{
	  
	public virtual void Main()
	{
	}
}
