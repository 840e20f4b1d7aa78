/*
 * Activates this object and a, b and c with all their children, then deactivates d through g; all
 * seven references must be assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class setactiveonstart : MonoBehaviour
{
	public GameObject a;
	public GameObject b;
	public GameObject c;
	public GameObject d;
	public GameObject e;
	public GameObject f;
	public GameObject g;

	public virtual void Main()
	{
		gameObject.SetActiveRecursively(true);
		a.SetActiveRecursively(true);
		b.SetActiveRecursively(true);
		c.SetActiveRecursively(true);
		d.active = false;
		e.active = false;
		f.active = false;
		g.active = false;
	}
}
