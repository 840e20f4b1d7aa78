using UnityEngine;

// It's helpful to store values like this as a serializable class to combine them.
// This makes it easier to pass Boundary as an  variable in other functions, too.
[System.Serializable]
public class Boundary 
{
	/// <summary>
	/// Both corners default to zero, so an unset boundary is a single point.
	/// </summary>
	public	 Vector2				min 	= Vector2.zero;
	public	 Vector2				max 	= Vector2.zero;
}
