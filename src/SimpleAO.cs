/*
 * Animates a walking sprite by sampling the PlayerMap object's position 0.2 seconds apart. If the
 * object moved, the sprite faces left or right by the x change and steps from stand through step1
 * to step2, then alternates step1 and step2. If it stayed still, only stand is shown. The loop
 * runs while the found object is not null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SimpleAO : MonoBehaviour 
{
	public	 GameObject					player;
	public	 GameObject					stand;
	public	 GameObject					step1;
	public	 GameObject					step2;
	public	 bool						stepped;	
	public	 bool						alwaysOn;
	public	IEnumerator	Main ()
	{

		player 	= GameObject.Find("PlayerMap");
		while(player != null)
		{
			Vector3 pPos 	= player.transform.position;			
			yield return	new WaitForSeconds(0.2f);
			Vector3 pPos2 = player.transform.position;
			// With alwaysOn, the second sample is forced to the origin, so any first position away
			// from the origin counts as movement.
			if(alwaysOn)
				pPos2 = new Vector3(0,0,0);
								
			if(pPos != (pPos2))
			{
				stepped = false;
		
				
				//is character facing left or right.
				if (!(pPos.x - (pPos2.x) >= 0))
					transform.localEulerAngles = new Vector3(90,0,0);
					
				if (!(pPos.x - (pPos2.x) <= 0))
					transform.localEulerAngles = new Vector3(270,180,0);		
						

				
				if(stand.active)
				{
					stand.active = false;
					step1.active = true;
					step2.active = false;
				}					
				
				// A tick that starts on stand also passes this check, so it ends on step2.
				if(step1.active && !(stepped))
				{
					stand.active = false;
					step1.active = false;
					step2.active = true;
					stepped = true;
				}
				
				if(step2.active && !(stepped))
				{
					stand.active = false;
					step1.active = true;
					step2.active = false;
					stepped = true;
				}
			}
			if(pPos == (pPos2))
			{
					stand.active = true;
					step1.active = false;
					step2.active = false;
			}			
		}
	}
}
