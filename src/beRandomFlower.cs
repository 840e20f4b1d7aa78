/*
 * Gives this object's MeshFilter a random mesh from flowerMeshes, and Range's exclusive maximum
 * keeps the index valid.
 */
using UnityEngine;
using System;


[Serializable]
public class beRandomFlower : MonoBehaviour {
	
	public Mesh[] flowerMeshes;
	public int i;
	public Mesh m;

	 public virtual void Main ()
	{
		i = UnityEngine.Random.Range(0,flowerMeshes.Length);
		m = flowerMeshes[i];
		((MeshFilter)this.GetComponent(typeof(MeshFilter))).mesh = m;
	}
}
