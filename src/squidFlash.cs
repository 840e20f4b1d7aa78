/*
 * Swaps the MeshFilter's mesh in 0.2 s steps through D, W, D, W and D, then leaves meshN in place
 * at the one-second mark. Each step looks the MeshFilter up again, so the object needs one for the
 * whole run.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class squidFlash : MonoBehaviour
{
	public Mesh meshN;
	public Mesh meshD;
	public Mesh meshW;

	public virtual IEnumerator Main()
	{
		((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh = meshD;
		yield return new WaitForSeconds(0.200f);
		((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh = meshW;
		yield return new WaitForSeconds(0.200f);
		((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh = meshD;
		yield return new WaitForSeconds(0.200f);
		((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh = meshW;
		yield return new WaitForSeconds(0.200f);
		((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh = meshD;
		yield return new WaitForSeconds(0.200f);
		((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh = meshN;
	}
}
