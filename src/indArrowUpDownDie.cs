using UnityEngine;
using System.Collections;

[System.Serializable]
public class indArrowUpDownDie : MonoBehaviour
{
	public float spot;
	public float s = 0.03333f;
	  
	/// <summary>
	/// Unity runs an IEnumerator Main as a start-up coroutine, so this bob loop begins by itself
	/// and loops forever.
	/// </summary>
	public virtual IEnumerator Main()
	{
		// The renderer is turned off and straight back on in the same frame, so it ends up
		// enabled.
		renderer.enabled = false;renderer.enabled = true;
		// The starting local y is kept as the top of the bob, and every step is measured from it.
		spot = transform.localPosition.y;
		// Each cycle goes down in 0.025 steps to 0.2 below the top and comes back up, 16 steps of
		// s seconds; at 0.03333 a cycle lasts about 0.53 seconds.
		for(;;){
			float _tmp0 = spot;
			var _tmp2 = transform.localPosition;
			_tmp2.y = _tmp0;
			transform.localPosition = _tmp2;			
			yield return new WaitForSeconds(s);
			float _tmp1 = spot - 0.025f;
			var _tmp3 = transform.localPosition;
			_tmp3.y = _tmp1;
			transform.localPosition = _tmp3;
			yield return new WaitForSeconds(s);
			float _tmp4 = spot - 0.05f;
			var _tmp6 = transform.localPosition;
			_tmp6.y = _tmp4;
			transform.localPosition = _tmp6;
			yield return new WaitForSeconds(s);
			float _tmp7 = spot - 0.075f;
			var _tmp9 = transform.localPosition;
			_tmp9.y = _tmp7;
			transform.localPosition = _tmp9;
			yield return new WaitForSeconds(s);
			float _tmp10 = spot - 0.1f;
			var _tmp12 = transform.localPosition;
			_tmp12.y = _tmp10;
			transform.localPosition = _tmp12;
			yield return new WaitForSeconds(s);
			float _tmp13 = spot - 0.125f;
			var _tmp15 = transform.localPosition;
			_tmp15.y = _tmp13;
			transform.localPosition = _tmp15;
			yield return new WaitForSeconds(s);
			float _tmp16 = spot - 0.15f;
			var _tmp18 = transform.localPosition;
			_tmp18.y = _tmp16;
			transform.localPosition = _tmp18;
			yield return new WaitForSeconds(s);
			float _tmp19 = spot - 0.175f;
			var _tmp21 = transform.localPosition;
			_tmp21.y = _tmp19;
			transform.localPosition = _tmp21;
			yield return new WaitForSeconds(s);
			float _tmp22 = spot - 0.2f;
			var _tmp24 = transform.localPosition;
			_tmp24.y = _tmp22;
			transform.localPosition = _tmp24;
			yield return new WaitForSeconds(s);
			float _tmp25 = spot - 0.175f;
			var _tmp27 = transform.localPosition;
			_tmp27.y = _tmp25;
			transform.localPosition = _tmp27;
			yield return new WaitForSeconds(s);
			float _tmp28 = spot - 0.15f;
			var _tmp30 = transform.localPosition;
			_tmp30.y = _tmp28;
			transform.localPosition = _tmp30;
			yield return new WaitForSeconds(s);
			float _tmp31 = spot - 0.125f;
			var _tmp33 = transform.localPosition;
			_tmp33.y = _tmp31;
			transform.localPosition = _tmp33;
			yield return new WaitForSeconds(s);
			float _tmp34 = spot - 0.1f;
			var _tmp36 = transform.localPosition;
			_tmp36.y = _tmp34;
			transform.localPosition = _tmp36;
			yield return new WaitForSeconds(s);
			float _tmp37 = spot - 0.075f;
			var _tmp39 = transform.localPosition;
			_tmp39.y = _tmp37;
			transform.localPosition = _tmp39;
			yield return new WaitForSeconds(s);
			float _tmp40 = spot - 0.05f;
			var _tmp42 = transform.localPosition;
			_tmp42.y = _tmp40;
			transform.localPosition = _tmp42;
			yield return new WaitForSeconds(s);
			float _tmp43 = spot - 0.025f;
			var _tmp45 = transform.localPosition;
			_tmp45.y = _tmp43;
			transform.localPosition = _tmp45;
			yield return new WaitForSeconds(s);
		}
	}
}
