/*
 * Makes the player glow in cycling random colors for a number of 0.3-second cycles, while shedding
 * stars as it moves. Main must run first: it sets the base color to white and takes trails from
 * player, which Catnip then uses. Catnip tags the player "puck" and shows the trail. Each cycle it
 * recolors both shared materials and waits. At the end it clears the tag on this object's
 * grandparent, restores myColor and hides the trail.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Psychadelic : MonoBehaviour {
	public Color LowColor;
	public Color HighColor;
	public Color myColor;
	public Color pColor;
	public int furious;
	public GameObject player;
	public int CycleIndex;
	public TrailRenderer trails;
	public GameObject starPrefab;
	
	public IEnumerator Catnip() {
		player.tag = "puck";
		trails.enabled = true;
		CycleIndex = 0;
		while (CycleIndex < furious) {
			// With furious = 10 the cut is 8. Cycles 0 to 7 get the wider low-color range and
			// cycle 9 the bright range. At cycle 8 neither branch runs, so the previous color
			// stays.
			if (!(CycleIndex >= furious * 0.8f)) {
				LowColor = new Color(Random.Range(0.1f, 0.95f), Random.Range(0.1f, 0.95f), Random.Range(0.1f, 0.95f));
				this.renderer.sharedMaterial.SetColor("_Color", LowColor);
				trails.sharedMaterial.SetColor("_Color", LowColor);
			}
			if (!(CycleIndex <= furious * 0.8f)) {
				HighColor = new Color(Random.Range(0.73f, 1f), Random.Range(0.73f, 1f), Random.Range(0.73f, 1f));
				this.renderer.sharedMaterial.SetColor("_Color", HighColor);
				trails.sharedMaterial.SetColor("_Color", HighColor);
			}
			// Z is sampled before and after the wait, so stars appear only in cycles where the
			// object moved more than 0.1 along Z.
			float startZ = this.transform.position.z;
			yield return new WaitForSeconds(0.3f);
			float endZ = this.transform.position.z;
			if (!(Mathf.Abs(startZ - endZ) <= 0.1f)) {
				Instantiate(starPrefab, new Vector3(this.transform.position.x + Random.Range(-0.5f, 0.5f), this.transform.position.y, this.transform.position.z + Random.Range(-0.5f, 0.5f)), Quaternion.Euler(90, 0, 0));
				Instantiate(starPrefab, new Vector3(this.transform.position.x + Random.Range(-0.5f, 0.5f), this.transform.position.y, this.transform.position.z + Random.Range(-0.5f, 0.5f)), Quaternion.Euler(90, 0, 0));
			}
			CycleIndex += 1;
		}
		this.transform.parent.parent.gameObject.tag = "Untagged";
		this.renderer.sharedMaterial.color = myColor;
		trails.enabled = false;
	}
	
	public void Main() {
		myColor = Color.white;
		this.renderer.sharedMaterial.color = myColor;
		trails = (TrailRenderer)player.GetComponent(typeof(TrailRenderer));
	}
	
}
