using UnityEngine;
using System.Collections;

[System.Serializable]
public class GutterScript : MonoBehaviour 
{
	private CharacterController character;
	public bool deparentBool;
	public GameObject t;//wl who..
	public void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.name=="Player")
		{
			// With deparentBool off, the player is unparented and snapped to the floor height in
			// Dump.
			if(!deparentBool)//if deparent false, pass it onto stagecontrol
			other.gameObject.transform.parent=null;
			
			t=other.gameObject;
			
			// The controller is cached from the first player to enter, and nothing is done if it
			// has none.
			if(deparentBool&&!character)
			{
				character=other.gameObject.GetComponent<CharacterController>();
				if (!character) return;
			}//-------wait until down completely first then do this..bottom floor 0.630005
			StartCoroutine(Dump());
		}
    }
    public IEnumerator Dump () 
    {
       if(deparentBool)
    	while(character.transform.position.y>=.64f)
    	{
			yield return new WaitForSeconds (.02f);//speed of the push down..
			character.Move(new Vector3(0, -0.2f, 0));
		}
		if(!deparentBool)
		t.transform.position=new Vector3(t.transform.position.x,.630005f,t.transform.position.z);
    }
    public void Main () 
    {
    }
}
