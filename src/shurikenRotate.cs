/*
 * Spins the object about z by speed degrees per 0.033 s step.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class shurikenRotate : MonoBehaviour
{
	public float speed;
	public shurikenRotate()
	{
		speed = 20f;
	}

	public virtual IEnumerator Main()
	{
		while (true)
		{
			float oldX = transform.localPosition.x;
			yield return new WaitForSeconds(0.033f);
			float newX = transform.localPosition.x;

			// The spin happens only while the object has no parent and its local x moved more than
			// 0.1 during that step.
			if (transform.parent == null && !(Mathf.Abs(oldX - newX) <= 0.1f))
			{
				float newZ = transform.localEulerAngles.z - speed;
				Vector3 angles = transform.localEulerAngles;
				angles.z = newZ;
				transform.localEulerAngles = angles;
			}
		}
	}
}
