/*
 * On Start, keeps at most one object from two pools. With a 1-in-mtness chance (1 in 2 by
 * default), it draws fish from 0 to 4. Values 1 to 4 keep and activate a random object from items,
 * and 0 does the same from rItems; the other pool is destroyed. Otherwise both pools are
 * destroyed.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class itemSelecter : MonoBehaviour
{
	public GameObject[] items;
	public GameObject[] rItems;
	public int mtness = 2;
	public bool shutDown;
	  
	public virtual void Start()
	{
		int rand = Random.Range(0,mtness);
		if(rand == 0){
			int fish = Random.Range(0,5);
			if(Extensions.get_length(rItems) == 0){
				// An empty rItems forces the items branch, so the fish == 0 branch never indexes
				// an empty array.
				fish = 2;
			}
			if(fish > 0){
				foreach (GameObject item in rItems) {
					Destroy(item);
				}
				var pRand = Random.Range(0,Extensions.get_length(items));
				GameObject rItem = items[pRand];
				foreach (GameObject item in items) {
					if(item != rItem){
						Destroy(item);
					}
					if(item == rItem){
						item.active = true;
					}
				}
			}
			if(fish == 0){
				foreach (GameObject item in items) {
					Destroy(item);
				}
				var fRand = Random.Range(0,Extensions.get_length(rItems));
				GameObject fItem = rItems[fRand];
				foreach (GameObject item in rItems) {
					if(item != fItem){
						Destroy(item);
					}
					if(item == fItem){
						item.active = true;
					}
				}
			}
		}
		if(rand != 0){
			foreach (GameObject item in rItems) {
				Destroy(item);
			}
			foreach (GameObject item in items) {
				Destroy(item);
			}
		}
	}
	  
	public virtual void Main()
	{
	}
}
