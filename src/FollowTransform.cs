using UnityEngine;

[System.Serializable]
public class FollowTransform : MonoBehaviour 
{
	public	 Transform			targetTransform;
	public	 bool				faceForward = false;
	private	 Transform			thisTransform;

	public	void	Start ()
	{
		thisTransform = transform;
	}

		public	void	Update ()
		{

			// targetTransform must be set before the first Update, and position is copied exactly
			// with no offset or smoothing.
			thisTransform.position = targetTransform.position;
			// Set the forward of this transform to face the forward of the target
			//  This will rotate the object so it is facing the same direction as target
			if (faceForward)
				thisTransform.forward = targetTransform.forward;
		}

}
