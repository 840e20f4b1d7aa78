/*
 * Bobs this object up and down forever as a coroutine started from Main. Main records the starting
 * local y as spot. It then moves y down in 0.025 steps to spot − 0.2 and back up again, waiting s
 * seconds between steps. Each step rereads localPosition, so x and z keep any outside changes
 * while y is driven from spot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class indArrowUpDownDie : MonoBehaviour
{
	public float spot;
	/// <summary>
	/// With 0.03333, each of the 16 steps in a cycle lasts about 1/30 s, so one full down-and-up
	/// cycle takes about 0.53 s.
	/// </summary>
	public float s = 0.03333f;
	  
	public virtual IEnumerator Main()
	{
		renderer.enabled = false;renderer.enabled = true;
		// spot is read once, so any outside change to local y is overwritten on the next step.
		spot = transform.localPosition.y;
		// The loop has no exit; the motion stops only when the coroutine is stopped or the object
		// is deactivated or destroyed.
		for(;;){
			Vector3 position = transform.localPosition;
			position.y = spot;
			transform.localPosition = position;			
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.025f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.05f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.075f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.1f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.125f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.15f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.175f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			// This is the lowest point. The climb back ends at spot − 0.025, and the loop restarts
			// at spot, so the top and the bottom are each held for a single step.
			position.y = spot - 0.2f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.175f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.15f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.125f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.1f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.075f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.05f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
			position = transform.localPosition;
			position.y = spot - 0.025f;
			transform.localPosition = position;
			yield return new WaitForSeconds(s);
		}
	}
}
