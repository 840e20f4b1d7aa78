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
			float a;
			// Turns 2 degrees about z every 0.033 s, about 60 degrees per second.
			float b = a = transform.localEulerAngles.z - 2;
			Vector3 e;
			Vector3 c = e = transform.localEulerAngles;
			float f;
			c.z = f = b;
			Vector3 g;
			transform.localEulerAngles = g = c;
		}
	}
}
