/*
 * On Awake turns on lerping in CamStand's SimpleCam, and when roofBool is set hides roofOption for
 * 3 seconds before showing it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KeyCam : MonoBehaviour{
	public bool roofBool;
	public GameObject CamStand;
	public GameObject roofOption;




void Awake() {
		((SimpleCam)CamStand.GetComponent(typeof(SimpleCam))).lerping = true;
		
		if(roofBool)
			StartCoroutine( RoofHideAndShow() );
			
}

public IEnumerator RoofHideAndShow() {
		roofOption.SetActiveRecursively(false);
		yield return new WaitForSeconds(3);
		roofOption.SetActiveRecursively(true);

}
}
