/*
 * Shows a fixed-size GUI window centred near the top of the screen while playing the attached
 * audio. Each window draw starts a PlayClose coroutine, which waits for the clip length and
 * deactivates the object; Main sets hiRez for screens wider than 500 and schedules destruction
 * after 7 s.
 */
using UnityEngine;
using System.Collections;

public class PopNew : MonoBehaviour
{
	public string texts;
	public Font myFont;
	public Rect windowRect = new Rect (20, 20, 120, 50);
	public bool hiRez;
	public bool animate;
	public bool alt1;
	public string altText1;
	
	public void  OnGUI (){
		if(hiRez == false)
		GUI.skin.font = myFont;
		windowRect.y = 130;
		windowRect.width = 560;
		windowRect.height = 240;
		if(!audio.isPlaying)
		audio.Play();
		// Example: on an 800-wide screen x = 400 - 280 = 120.
		windowRect.x = (Screen.width / 2)-(windowRect.width / 2);
		  windowRect = GUI.Window(-1, windowRect,DoMyWindow, altText1);
	}
	
	public IEnumerator PlayClose () {
		if(!audio.isPlaying)
		audio.Play();
        yield return new WaitForSeconds(audio.clip.length);
		gameObject.active = false;
	}
	public void  DoMyWindow (int windowID)
	{
		StartCoroutine_Auto(PlayClose());
	}
	public void  Main (){
		if(Screen.width > 500)
			hiRez = true;
		Destroy(gameObject, 7);
	}
}
