/*
 * Shatters this object's mesh one second after Break starts: every triangle of every submesh
 * becomes its own short-lived GameObject flung outward, while the source renderer is hidden and
 * the object is destroyed a second later. Break must be started as a coroutine; nothing in this
 * class starts it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class justBreak : MonoBehaviour {

    public justBreak() {
    }

    public virtual IEnumerator Break() {
        yield return new WaitForSeconds(1);
        MeshFilter mF = (MeshFilter)GetComponent(typeof(MeshFilter));
        MeshRenderer mR = (MeshRenderer)GetComponent(typeof(MeshRenderer));
        Mesh m = mF.mesh;
        Vector3[] verts = m.vertices;
        Vector3[] normals = m.normals;
        Vector2[] uvs = m.uv;
        int e = 0;
        // Assumes uv and normals are as long as the vertex array and that mR.materials has an
        // entry per submesh; otherwise the indexing below throws.
        while (e < m.subMeshCount) {
            int[] indices = m.GetTriangles(e);
            int z = 0;
            while (z < indices.Length) {
                Vector3[] newVerts = new Vector3[3];
                Vector3[] newNormals = new Vector3[3];
                Vector2[] newUvs = new Vector2[3];
                int t = 0;
                while (t < 3) {
                    int index = indices[z + t];
                    newVerts[t] = verts[index];
                    newUvs[t] = uvs[index];
                    newNormals[t] = normals[index];
                    t++;
                }
                Mesh mesh = new Mesh();
                mesh.vertices = newVerts;
                mesh.normals = newNormals;
                mesh.uv = newUvs;
                // Listing the three corners in both windings makes each shard visible from either
                // side.
                mesh.triangles = new int[] {0, 1, 2, 2, 1, 0};
                // z / 3 counts triangles within the current submesh, so names restart at 0 for
                // each submesh.
                GameObject GO = new GameObject("Triangle " + (z / 3));
                GO.transform.position = transform.position;
                ((MeshRenderer)GO.AddComponent(typeof(MeshRenderer))).material = mR.materials[e];
                ((MeshFilter)GO.AddComponent(typeof(MeshFilter))).mesh = mesh;
                GO.AddComponent(typeof(BoxCollider));
                GO.collider.isTrigger = true;
                ((BoxCollider)GO.GetComponent(typeof(BoxCollider))).size = new Vector3(0.2f, 0.2f, 0.2f);
                GO.transform.eulerAngles = new Vector3(90, Random.Range(-180, 180), 0);
                ((Rigidbody)GO.AddComponent(typeof(Rigidbody))).AddExplosionForce(Random.Range(500, 2000), transform.position, 40);
                // Freezing Y position and X/Z rotation keeps each shard sliding flat and spinning
                // only about Y.
                GO.rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezePositionY;
                Destroy(GO, Random.Range(3f, 4f));
                z += 3;
            }
            e++;
        }
        mR.enabled = false;
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }

    public virtual void Main() {
    }
}
