/*
 * Draws a titled window with a text label, an icon and two buttons that only print messages. Main
 * centres the window horizontally and, while animate is true, swaps the icon between image and
 * image2 every 0.5 s; DoMyWindow draws whichever texture imageM holds at that moment.
 */
using UnityEngine;
using System.Collections;

public class PopupScript : MonoBehaviour
{
	public GUISkin customGUISkin;
	public string texts;
	public string title;
	public bool animate;
	public Rect windowRect = new Rect (20, 20, 120, 50);
	public Texture2D image;
	public Texture2D image2;
	public bool t;
	public Texture2D imageM;

	public void  OnGUI (){
		GUI.skin = customGUISkin;
		windowRect = GUI.Window(0, windowRect,DoMyWindow, title);
		
	}
	
	public void  DoMyWindow (int windowID)
	{
		GUI.Label(new Rect (70, 53, 260, 120), texts);
		GUI.DrawTexture(new Rect(50,113, 64, 64), imageM, ScaleMode.ScaleAndCrop, true, 0);
		if (GUI.Button(new Rect(windowRect.width * 0.5f,107,145,40), "start play"))
			print("begin!");
		if (GUI.Button(new Rect(windowRect.width * 0.5f,143,145,40), "go to map"))
			print("go to map");
	}
	
	public IEnumerator Main (){
		// Uses the width set before Main runs, 120 by default, so on an 800-wide screen x becomes
		// 340.
		windowRect.x = (Screen.width / 2) - (windowRect.width / 2);
		imageM = image;
		while (animate == true )
		{
			imageM = image;
			yield return new WaitForSeconds (0.5f);
			imageM = image2;
			yield return new WaitForSeconds (0.5f);
		}
	}
}
