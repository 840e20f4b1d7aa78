/*
 * Waits delay seconds, then activates that and its children; it does nothing if that is unset.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class setRecursiveOther : MonoBehaviour
{
	public float delay;
	public GameObject that;

	public virtual IEnumerator Main()
	{
		yield return new WaitForSeconds(delay);
		if (that != null) that.SetActiveRecursively(true);
	}
}
