/*
 * Restores normal time scale unless timeIO is set, and quits when Escape is pressed.
 */
using UnityEngine;
[System.Serializable]
public class androidQuit : MonoBehaviour 
{
	public bool timeIO;
	
	public void Awake()
	{
	if(timeIO==false)Time.timeScale=1;
	}
	
	public void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		Application.Quit(); 
	}
	
	public void Main ()
	{
	
	}
}
