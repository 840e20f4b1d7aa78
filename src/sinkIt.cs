/*
 * Finds spark1 and, until go is set, samples its position 0.7 s apart, deactivating it once two
 * samples match.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class sinkIt : MonoBehaviour
{
	public bool go;
	public Vector3 a;
	public Vector3 b;
	public GameObject spark;

	public virtual IEnumerator Main()
	{
		spark = GameObject.Find("spark1");
	
		while (!go)
		{
			a = spark.transform.position;
			yield return new WaitForSeconds(0.7f);
			b = spark.transform.position;
			if (a == b) spark.active = false;
		}
	}
}
