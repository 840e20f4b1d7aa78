/*
 * Lowers the local z angle by 2 degrees every 0.033 s without end, which is about 60 degrees per
 * second.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class slowlyRotate : MonoBehaviour
{
	public virtual IEnumerator Main()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.033f);
			float newZ = transform.localEulerAngles.z - 2;
			Vector3 angles = transform.localEulerAngles;
			angles.z = newZ;
			transform.localEulerAngles = angles;
		}
	}
}
