/*
 * Shakes the object sideways without end: each pass nudges x by up to 0.03, waits 0.06 to 0.2
 * seconds, then snaps back to the start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShakyCat : MonoBehaviour 
{
	public	 Vector3							homeP;

	public	IEnumerator	Main ()
	{
		homeP 	= transform.position;
		
		while(true)
		{
			transform.position = new Vector3(transform.position.x + Random.Range(-0.03f, 0.03f), transform.position.y, transform.position.z);
				
			yield return	new WaitForSeconds(Random.Range(0.06f, 0.2f));
			
			transform.position = homeP;
		}

	}

}
