using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class itemSelecter : MonoBehaviour
{
	public GameObject[] items;
	public GameObject[] rItems;
	public int mtness = 2;
	public bool shutDown;
	  
	/// <summary>
	/// With mtness 2, half the time nothing spawns; when something does, 4 times in 5 one item from
	/// items stays and 1 in 5 one from rItems.
	/// </summary>
	public virtual void Start()
	{
		int rand = Random.Range(0,mtness);
		if(rand == 0){
			int fish = Random.Range(0,5);
			// With no rItems to pick from, fish is forced above zero so the items branch runs.
			if(Extensions.get_length(rItems) == 0){
				fish = 2;
			}
			if(fish > 0){
				var _list0 = rItems;
				var _it0 = _list0.GetEnumerator();
				while (_it0.MoveNext()) {
					var item = ( ( GameObject )_it0.Current );
					Destroy(item);
				}
				// Random.Range with int arguments never returns the upper bound, so the index
				// stays inside the array.
				var pRand = Random.Range(0,Extensions.get_length(items));
				GameObject rItem = items[pRand];
				var _list1 = items;
				var _it1 = _list1.GetEnumerator();
				while (_it1.MoveNext()) {
					var item = ( ( GameObject )_it1.Current );
					if(item != rItem){
						Destroy(item);
					}
					// Only the picked item is switched on, and every other one in both lists is
					// destroyed.
					if(item == rItem){
						item.active = true;
					}
				}
			}
			if(fish == 0){
				var _list2 = items;
				var _it2 = _list2.GetEnumerator();
				while (_it2.MoveNext()) {
					var item = ( ( GameObject )_it2.Current );
					Destroy(item);
				}
				var fRand = Random.Range(0,Extensions.get_length(rItems));
				GameObject fItem = rItems[fRand];
				var _list3 = rItems;
				var _it3 = _list3.GetEnumerator();
				while (_it3.MoveNext()) {
					var item = ( ( GameObject )_it3.Current );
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
			var _list4 = rItems;
			var _it4 = _list4.GetEnumerator();
			while (_it4.MoveNext()) {
				var item = ( ( GameObject )_it4.Current );
				Destroy(item);
			}
			var _list5 = items;
			var _it5 = _list5.GetEnumerator();
			while (_it5.MoveNext()) {
				var item = ( ( GameObject )_it5.Current );
				Destroy(item);
			}
		}
	}
	  
	public virtual void Main()
	{
	}
}
