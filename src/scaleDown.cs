using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class scaleDown : MonoBehaviour
{
	/// <summary>
	/// Detaches, waits 1.5 s, shrinks the x scale by a tenth every 0.03 s until it is 0.05 or less,
	/// then hides the object.
	/// </summary>
	public virtual IEnumerator Main()
	{
		// Detaching first keeps the parent's movement and destruction from affecting the shrink.
		transform.parent = null;
		yield return new WaitForSeconds(1.500f);

		while (gameObject.transform.localScale.x > 0.050f)
		{
			yield return new WaitForSeconds(0.030f);
			// Each 0.03 s step keeps 90% of the x scale, so from 1.0 it takes about 29 steps to
			// pass below 0.05.
			float newX = gameObject.transform.localScale.x * 0.900f;
			Vector3 scale = gameObject.transform.localScale;
			scale.x = newX;
			gameObject.transform.localScale = scale;
		}

		gameObject.active = false;

		yield break;
	}

}
