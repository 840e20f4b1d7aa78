/*
 * On Start, shatters the object's mesh. Each triangle of every submesh becomes its own GameObject
 * with copied vertices, normals and UVs, that submesh's material, a box collider and a rigidbody
 * pushed by an explosion at this object's position; each piece is destroyed after 5 to 10 seconds.
 * The original renderer is then hidden, time slows to a fifth, and the original object is
 * destroyed.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class splitter : MonoBehaviour
{
	public virtual IEnumerator SplitMesh()
	{
		MeshFilter MF = (MeshFilter) GetComponent(typeof(MeshFilter));
		MeshRenderer MR = (MeshRenderer) GetComponent(typeof(MeshRenderer));
		Mesh M = MF.mesh;

		Vector3[] verts = M.vertices;
		Vector3[] normals = M.normals;
		// The normals and uv arrays must be as long as vertices, because each index reads all
		// three arrays.
		Vector2[] uvs = M.uv;

		int submesh = 0;
		while (submesh < M.subMeshCount)
		{
			int[] indices = M.GetTriangles(submesh);

			for (int i = 0; i < indices.Length ; i+= 3)
			{
				Vector3[] newVerts = new Vector3[3];
				Vector3[] newNormals = new Vector3[3];
				Vector2[] newUvs = new Vector2[3];

				for (int n = 0; n < 3; n++)
				{
					int index = indices[i + n];
					newVerts[n] = verts[index];
					newUvs[n] = uvs[index];
					newNormals[n] = normals[index];
				}

				Mesh mesh = new Mesh();
				mesh.vertices = newVerts;
				mesh.normals = newNormals;
				mesh.uv = newUvs;

				// The triangle is listed in both windings so it renders from either side.
				mesh.triangles = new int[]{0, 1, 2, 2, 1, 0};
				// Since i restarts for each submesh, piece names can repeat across submeshes.
				GameObject GO = new GameObject("Triangle " + (i/3));
				GO.transform.position = transform.position;
				GO.transform.rotation = transform.rotation;
				((MeshRenderer) GO.AddComponent(typeof(MeshRenderer))).material = MR.materials[submesh];
				((MeshFilter) GO.AddComponent(typeof(MeshFilter))).mesh = mesh;
				GO.AddComponent(typeof(BoxCollider));
				((Rigidbody) GO.AddComponent(typeof(Rigidbody))).AddExplosionForce(100, transform.position, 30);
				Destroy(GO, 5 + UnityEngine.Random.Range(0f, 5f));
			}
			submesh++;
		}

		MR.enabled = false;
		Time.timeScale = 0.200f;
		// WaitForSeconds uses scaled time, so 0.8 s at a time scale of 0.2 lasts about 4 real
		// seconds.
		yield return new WaitForSeconds(0.800f);
		Time.timeScale = 1;
		Destroy(gameObject);
	}

	public virtual void Start()
	{
		StartCoroutine(SplitMesh());
	}

	public virtual void Main()
	{
	}
}
