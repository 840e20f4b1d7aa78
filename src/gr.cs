/*
 * Pulses the object's uniform scale with the frame counter i: Update calls Go and then increments
 * i, so values below 30 give the smaller size, values above 30 the larger one, and i past 60
 * restarts at 0.
 */
using System;
using UnityEngine;

[Serializable]
public class gr : MonoBehaviour
{
	public int i;
	public bool bigBounce;
	public bool reversi;

	public virtual void Go()
	{

		if (!bigBounce)
		{
			if (i > 30 && transform.localScale != new Vector3(1.1f,1.1f,1.1f))
					transform.localScale = new Vector3(1.1f,1.1f,1.1f);

			if (i < 30 && transform.localScale != new Vector3(1,1,1))
					transform.localScale = new Vector3(1,1,1);

			if (i > 60) i = 0;

		}

		if (bigBounce)
		{
			if (i > 30 && transform.localScale != new Vector3(1.9f,1.9f,1.9f))
					transform.localScale = new Vector3(1.9f,1.9f,1.9f);

			if (i < 30 && transform.localScale != new Vector3(1.7f,1.7f,1.7f))
					transform.localScale = new Vector3(1.7f,1.7f,1.7f);

			if (i > 60) i = 0;

		}
	}

	public virtual void Update()
	{
		Go();
		i++;
	}

	public virtual void Main()
	{
		// Starting at 30 shifts the cycle so the larger size comes first.
		if (reversi) i = 30;
	}
}
