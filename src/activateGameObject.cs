/*
 * Waits delay seconds, then activates the object assigned to that.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class activateGameObject : MonoBehaviour 
{
	public float delay;
	public GameObject that;

	public IEnumerator Main () 
	{
		yield return new WaitForSeconds(delay);
		that.active=true;
	}
}
