/*
 * Swaps the mesh between three UV layouts: the base set, a ninja set shifted by (xOffset,
 * yOffset), and a copilot set shifted by (xCopilot, yCopilot). Start builds all three sets from
 * the mesh and applies the copilot set when copilotBool is set. Ninja and WCat switch between the
 * other two sets, and the flags track which set is currently shown.
 */
using UnityEngine;

public class  uvShift : MonoBehaviour {

	public bool ninBool;
	public bool wBool;
	public bool copilotBool;
	public bool notPlayerBool;
	public Vector2[] uvs;
	public Vector2[] ninUvs;
	public Vector2[] copUvs;
	public float xOffset;
	public float yOffset=-0.3f;
	public float xCopilot;
	public float yCopilot=-0.6f;
	
	public virtual void  Start (){
		uvs = new Vector2[ ((MeshFilter) GetComponent(typeof(MeshFilter))).mesh.vertices.Length ];
		uvs = ((MeshFilter) GetComponent(typeof(MeshFilter))).mesh.uv;
		for (int i=0; i < uvs.Length; i++){ 	// Iterate through uvs array 
			uvs[i] = new Vector2(uvs[i].x+0.00005f, uvs[i].y);
		}
		((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh.uv = uvs; // Assign array to object
		
		// This read happens after the nudged base UVs are assigned, so both offset sets build on
		// the shifted coordinates. Mesh.uv returns a copy, which keeps each array separate.
		ninUvs = ((MeshFilter) GetComponent(typeof(MeshFilter))).mesh.uv;
		for (int i2=0; i2 < ninUvs.Length; i2++){
			ninUvs[i2] = new Vector2(ninUvs[i2].x+xOffset, ninUvs[i2].y+yOffset);
		}

		copUvs = ((MeshFilter) GetComponent(typeof(MeshFilter))).mesh.uv;
		for (int i3=0; i3 < copUvs.Length; i3++){
			copUvs[i3] = new Vector2(copUvs[i3].x+xCopilot, copUvs[i3].y+yCopilot);
		}
		if (copilotBool) IsCopilot();
	}

	public virtual void  Ninja (){
		// A repeated call skips the mesh write because the flag says this set is already shown.
		if (!ninBool){
			((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh.uv = ninUvs; // Assign array to object
			ninBool=true;
			wBool=false; 
		}

	}
	public virtual void  WCat (){
		if (!wBool){
			((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh.uv = uvs; // Assign array to object
			wBool=true;
			ninBool=false;
		}
		
	}

	/// <summary>
	/// Clearing wBool lets a later WCat call restore the base set.
	/// </summary>
	public virtual void  IsCopilot (){wBool=false;
		((MeshFilter) gameObject.GetComponent(typeof(MeshFilter))).mesh.uv = copUvs; // Assign array to object
		
	}
	public virtual void  Main (){
		if (!notPlayerBool)wBool=true;

	}
}
