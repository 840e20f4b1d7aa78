/*
 * Keeps the camera on a target. While lerping, it moves at most one unit per frame toward a key
 * object. On reaching the key it waits one second, then heads for the target, and arriving there
 * ends the lerp.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SimpleCam : MonoBehaviour 
{
	public	 bool				lerping;
	public	 bool				lerpCheck;
	public	 bool				lerpDestroy;
	public	 Transform			targetTransform;
	public	 bool				dialog;
	private	 Transform			thisTransform;
	public	 GameObject			key;
	public	void	Start ()
	{
		thisTransform = transform;
	}
	
	public	IEnumerator	StyledWait()
	{
		
		if(lerpCheck)
		{
			lerpCheck = false;
			yield return	new WaitForSeconds(1);
			key 	= targetTransform.gameObject;
		}
	}
	
	public	void	LateUpdate ()
	{
		
		if(lerping == false)
			thisTransform.position = targetTransform.position;
			
	
			
		if(lerping)
		if (lerpDestroy)
		{
			lerping = false;
			return;
		}


			
		if(lerping && !lerpDestroy)
		{
			if(transform.position == key.transform.position)
			{				
				if(key == targetTransform.gameObject)
				{
					lerping = false;	
					lerpDestroy = true;
				}
					
				lerpCheck = true;
			}
			if(!lerpCheck)
				transform.position = Vector3.MoveTowards(transform.position, key.transform.position, 1);
				
			if(lerpCheck)
				StartCoroutine(StyledWait());
		}

	}	

}
