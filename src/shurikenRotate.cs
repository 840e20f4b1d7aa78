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
			float xxx = transform.localPosition.x;
			yield return new WaitForSeconds(0.033f);
			float yyy = transform.localPosition.x;

			// Spins only while detached and while x moved more than 0.1 in 0.033 s, so a parked
			// shuriken stops turning.
			if (transform.parent == null && !(Mathf.Abs(xxx - yyy) <= 0.1f))
			{
				float f;
				float a = f = transform.localEulerAngles.z - speed;
				Vector3 l;
				Vector3 b = l = transform.localEulerAngles;
				float m;
				b.z = m = a;
				Vector3 n;
				transform.localEulerAngles = n = b;
			}
		}
	}
}
