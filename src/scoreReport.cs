/*
 * Shows a level preview while another collider sits in this trigger. After a one-second wait on
 * enter, it turns on GUImap1, writes the stored score for the entering object's name into this
 * object's TextMesh, and copies a child transform's name into both title meshes. OnTriggerExit
 * clears all of it. In demo mode, OnTriggerExit also puts the titles back at the heights that Main
 * records from the scene objects named levelTitle and levelTitleO.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class scoreReport : MonoBehaviour
{
	public GameObject GUImap1;
	public string PPlast;
	public TextMesh lTitle;
	public TextMesh lTitleO;
	public GameObject map;
	public bool demo;
	public GameObject demoText;
	public GameObject linkButton;
	public float or1;
	public float or2;

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
	    string n = other.gameObject.name;
	    
	    // A demo object named "2" takes this branch and returns early, so it gets a title and demo
	    // extras but no score.
	    if (demo && n == "2")
	    {
		    yield return new WaitForSeconds(1);
		    GUImap1.active = true;
			string newNameD = null;
			Component[] transformsD = other.gameObject.GetComponentsInChildren(typeof(Transform));
			// Every transform that has a parent overwrites newNameD, so the name kept is the last
			// such one in GetComponentsInChildren order; if none has a parent, the title becomes
			// null.
			for (var a=0; a < transformsD.Length; a++) if (((Transform) transformsD[a]).parent != null) newNameD = ((Transform) transformsD[a]).name;
		    demoText.SetActiveRecursively(true);
		    linkButton.SetActiveRecursively(true);
		    lTitle.text = newNameD;
		    lTitleO.text = newNameD;

		    yield break;
	    }	
	    
	    // An object named "0" shows nothing on enter.
	    if (n != "0")
	    {
		    yield return new WaitForSeconds(1);
		    GUImap1.SetActiveRecursively(true);
		    // The key is the name, a space, then PPlast; for example, name "3" with PPlast "best"
		    // reads "3 best", and a missing key shows 0.
		    string gotScore = PlayerPrefs.GetInt(n+" "+PPlast).ToString();
		    ((TextMesh) gameObject.GetComponent(typeof(TextMesh))).text = gotScore;
		
		    string newName = null;
		    Component[] transforms = other.gameObject.GetComponentsInChildren(typeof(Transform));
		    for (var aa=0; aa < transforms.Length; aa++) if (((Transform) transforms[aa]).parent != null) newName = ((Transform) transforms[aa]).name;
		    lTitle.text = newName;
		    // These two tests are complementary: the credits entry gets SEE CREDITS and any other
		    // title gets PLAY LEVEL.
		    if (lTitle.text == "CHECK OUT\nTHE CREDITS?") ((TextMesh) map.GetComponent(typeof(TextMesh))).text = "SEE CREDITS"; 
		    if (lTitle.text != "CHECK OUT\nTHE CREDITS?") ((TextMesh) map.GetComponent(typeof(TextMesh))).text = "PLAY LEVEL";   
		    lTitleO.text = newName;		
	    }
	}

	public virtual void OnTriggerExit(Collider other)
	{
		((TextMesh) gameObject.GetComponent(typeof(TextMesh))).text = string.Empty;
		GUImap1.SetActiveRecursively(false);
		lTitle.text = string.Empty;
		lTitleO.text = string.Empty;	
		// Demo mode restores the saved title heights, resets GUImap1's scale to 1 and hides the
		// extras that the demo enter branch turned on.
		if (demo)
		{	
			Vector3 position = lTitle.transform.localPosition;
			position.y = or1;
			lTitle.transform.localPosition = position;
			position = lTitleO.transform.localPosition;
			position.y = or2;
			lTitleO.transform.localPosition = position;
			GUImap1.transform.localScale = new Vector3(1,1,1);
			linkButton.SetActiveRecursively(false);
			demoText.SetActiveRecursively(false);
		}
	}

	public virtual void Main()
	{
		lTitle = (TextMesh) GameObject.Find("levelTitle").GetComponent(typeof(TextMesh));
		lTitleO = (TextMesh) GameObject.Find("levelTitleO").GetComponent(typeof(TextMesh));
		or1 = lTitle.transform.localPosition.y;
		or2 = lTitleO.transform.localPosition.y;
	}
}
