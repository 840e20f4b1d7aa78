/*
 * On Awake, starts a coroutine that may wait delayOption seconds, then activates a and recursively
 * activates b, skipping either if null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class awake2 : MonoBehaviour 
{
	public GameObject a;
	public GameObject b;
	
	public float delayOption=0;

	public void Awake()
	{
	StartCoroutine(GoState());
	}
	
	public IEnumerator GoState()
	{
	// Delays under 0.01 seconds are skipped, so activation happens at once.
	if(delayOption>=0.01f)yield return new WaitForSeconds(delayOption);
		
		if(a!=null)a.active=true;
		if(b!=null)b.SetActiveRecursively(true);
		
	}
	
	public void Main ()
	{
	
		
	}
}
