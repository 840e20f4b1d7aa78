using UnityEngine;

/* Moves the near plane of the camera onto the given plane transform by means of an oblique
	projection matrix. Much of the logic used here is based on the article
	"Oblique View Frustum Depth Projection and Clipping" in the Journal of Game Development,
	Vol. 1, Issue 2 (Summer 2004).
*/

[System.Serializable]
public class ObliqueNear : MonoBehaviour
{
	public	 Transform 	plane;
	
	//Function for calculating the shear and scale matrix used for the oblique view
	public	Matrix4x4	CalculateObliqueMatrix (Matrix4x4 projection, Vector4 clipPlane) 
	{
		// extended-vector3 direction from the camera frustum-corner in the direction of the plane nearest to the camera
			Vector4 q = projection.inverse * new Vector4 (Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1.0F, 1.0F);
		 	// c is scaled so its dot with q is 2. Making the third row (indices 2, 6, 10, 14,
		 	// column-major) c minus the fourth row puts q on the far plane.
		 	Vector4 c = clipPlane * (2.0F / (Vector4.Dot (clipPlane, q))); 
			// 3row - 4row
			projection[2] = c.x - projection[3];
			projection[6] = c.y - projection[7];
			projection[10] = c.z - projection[11];
			projection[14] = c.w - projection[15];
 
			return projection;
	}
	
	public	void	OnPreCull () 
	{
		Matrix4x4 camProj 	= camera.projectionMatrix;
		Matrix4x4 worldToCam 	= camera.worldToCameraMatrix;
		
		// transform the Transform from world to view-space
        Vector3 viewPosition = worldToCam.MultiplyPoint (plane.position);
        // The clip plane always faces world down, and only the plane's position is used, never its
        // rotation.
        Vector3 viewNormal = worldToCam.MultiplyVector (-Vector3.up);
        viewNormal.Normalize();
        // copy the normal in the view space, along with the Transform distance from world to camera-space
        Vector4 normalPlusDist = viewNormal;
           // w is minus the normal dotted with a point on the plane, so points on the plane give
           // zero.
           normalPlusDist.w =-Vector3.Dot (viewNormal, viewPosition);
 		
 		// Calculate the oblique projection matrix from the shear and frustum scaling matrix
		camera.projectionMatrix = CalculateObliqueMatrix (camProj, normalPlusDist);
    }	
}
