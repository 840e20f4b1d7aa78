/*
 * Deactivates its own game object as soon as the component wakes.
 */
using UnityEngine;

[System.Serializable]
public class HideOnAwake : MonoBehaviour 
{
	public	void	Awake ()
	{
		this.gameObject.active = false;
	}

}
