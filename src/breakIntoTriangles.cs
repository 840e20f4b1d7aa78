/*
 * Shatters this object's mesh. Start tints the material red and runs Break. Break copies every
 * triangle of every submesh into its own GameObject, which gets that submesh's material, a small
 * trigger box and a rigidbody pushed outward by an explosion force. It then hides the source
 * renderer, slows time for the pause and destroys the source. Each fragment is destroyed after 10
 * s.
 */
using UnityEngine;
using System;


[Serializable]
public class breakIntoTriangles : MonoBehaviour {

 public virtual void Start ()
	{
		renderer.material.SetColor("_TintColor", new Color(0.37f, 0, 0));
		
		StartCoroutine(Break());
	}
	
 public virtual System.Collections.IEnumerator  Break ()
	{
		 MeshFilter MF = (MeshFilter)GetComponent(typeof(MeshFilter));
		 MeshRenderer MR = (MeshRenderer)GetComponent(typeof(MeshRenderer));
		
		 Mesh M = MF.mesh;
		
		 Vector3[] verts = M.vertices;
		 Vector3[] normals = M.normals;
		 Vector2[] uvs = M.uv;
		
		for (var submesh = 0; submesh<M.subMeshCount;submesh++) {
		
			 int[] indices = M.GetTriangles(submesh);
		
			for (var i = 0; i <indices.Length;i+=3) {
			
				Vector3[] newVerts = new Vector3[3];
				Vector3[] newNormals = new Vector3[3];
				Vector2[] newUvs = new Vector2[3];
				for (var n = 0; n <3;n++) {
					 int index = indices[i + n];
					newVerts[n] = verts[index];
					newUvs[n] = uvs[index];
					newNormals[n] = normals[index];
				}
				
				Mesh mesh  = new Mesh();
				mesh.vertices = newVerts;
				mesh.normals = newNormals;
				mesh.uv = newUvs;
				
				// The triangle is listed in both windings so it can be seen from either side.
				mesh.triangles = new int[] {0,1,2,2,1,0};
				
				GameObject GO = new GameObject("Triangle " + (i/3));
				GO.transform.position = transform.position;
				((MeshRenderer)GO.AddComponent(typeof(MeshRenderer))).material = MR.materials[submesh];
				((MeshFilter)GO.AddComponent(typeof(MeshFilter))).mesh = mesh;
				
				GO.AddComponent(typeof(BoxCollider));
				GO.collider.isTrigger = true;
				((BoxCollider)GO.GetComponent(typeof(BoxCollider))).size = new Vector3(0.2f,0.2f,0.2f);
				
				GO.transform.eulerAngles = new Vector3(90,UnityEngine.Random.Range(-180,180),0);			
				((Rigidbody)GO.AddComponent(typeof(Rigidbody))).AddExplosionForce(UnityEngine.Random.Range(250,1000), transform.position, 20);
				
				// Fragments can only slide in the horizontal plane and spin about y.
				GO.rigidbody.constraints = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ);
				
				Destroy(GO, 10);
			
			}
		}
		
		
		MR.enabled = false;
		
		// WaitForSeconds counts scaled time, so 0.8 s at a time scale of 0.2 lasts about 4 real
		// seconds before normal speed returns.
		Time.timeScale = 0.2f;
		
		yield return new WaitForSeconds(0.8f);
		
		Time.timeScale = 1;
		
		Destroy(gameObject);
		
	}

	
	
 public virtual void Main ()
	{
		
	}
}
