/*
 * Waits a third of a second, then enables this object's collider.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaitActivateCollider : MonoBehaviour 
{
	public IEnumerator Main() 
	{
		yield return new WaitForSeconds(0.333f);
		collider.enabled=true;
	}
}
