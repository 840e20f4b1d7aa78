/*
 * Touch button drawn as a GUITexture that follows a world target on screen and, when pressed,
 * switches groups of GameObjects on and off. Start caches the GUITexture and flags the object
 * named "!GUImenu" as the menu button. Update repositions the button and starts SeeAbout on a new
 * touch inside it, and OnApplicationPause also runs SeeAbout for the menu button. SeeAbout works
 * in a fixed order: it plays a sound, optionally hands control back to the player, enables
 * actives, restarts music, then disables inactives, which may freeze game time.
 */
using UnityEngine;

using System;

[Serializable]
public class ButtonBasic : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;

    public bool pInactive;

    public bool pActive;

    private UnityEngine.GUITexture gui;

    private UnityEngine.Rect defaultRect;

    private UnityEngine.Vector2 guiTouchOffset;

    public UnityEngine.GameObject[] actives;

    public UnityEngine.GameObject[] inactives;

    public UnityEngine.GameObject home;

    public bool effectPSpeed;

    public bool okBool;

    public bool menuBool;

    public UnityEngine.GameObject musicBox;

    public bool musicOnBool;

    public bool dialogBool;

    public UnityEngine.Transform optPlayer;

    public UnityEngine.GameObject optCam;

    public bool laserLevel;

    public ButtonBasic()
    {
    }

    public virtual void OnApplicationPause(bool pauseStatus)
    {
        if (menuBool)
        {
            if (pauseStatus)
            {
                // Reuses the press logic, so backgrounding the app acts like tapping the menu
                // button; the music is then paused separately.
                StartCoroutine_Auto(SeeAbout());
                musicBox.audio.Pause();
            }
            else
            {
                musicBox.audio.Play();
            }
        }
    }

    public virtual void Start()
    {
        if (gameObject.name == "!GUImenu")
        {
            menuBool = true;
        }
        // Resets time scale, since a pInactive press can leave it at 0.
        UnityEngine.Time.timeScale = 1;
        this.gui = (UnityEngine.GUITexture) GetComponent(typeof(UnityEngine.GUITexture));
        this.defaultRect = this.gui.pixelInset;
    }

    public virtual System.Collections.IEnumerator SeeAbout()
    {
        // Presses do nothing while home is active.
        if (!home.active)
        {
            audio.Play();
            if (dialogBool)
            {
                // Dialog buttons put the player back to speed 6 and point the SimpleCam at
                // optPlayer; the laser is switched on only on laser levels where ninjaBool is
                // already set.
                tapcontrol pt = (tapcontrol) optPlayer.GetComponent(typeof(tapcontrol));
                pt.speed = 6;
                ((SimpleCam) optCam.GetComponent(typeof(SimpleCam))).targetTransform = optPlayer;
                if (laserLevel && pt.ninjaBool)
                {
                    pt.laserBool = true;
                }
            }
            // okBool buttons let their own sound finish before changing anything. This wait and
            // the later one use scaled time, so they come before the inactives loop, which can set
            // timeScale to 0.
            if (okBool && audio.isPlaying)
            {
                yield return new UnityEngine.WaitForSeconds(audio.clip.length);
            }
            for (int i = 0; i < actives.Length; i++)
            {
                if (actives[i] != null)
                {
                    // pActive switches on only the object itself and restores time scale; with
                    // dialogBool the "!GUImap" entry stays off. Otherwise the object and all its
                    // children are activated.
                    if (pActive)
                    {
                        if (!dialogBool)
                        {
                            actives[i].active = true;
                        }
                        if (dialogBool && actives[i].name != "!GUImap")
                        {
                            actives[i].active = true;
                        }
                        UnityEngine.Time.timeScale = 1;
                    }
                    if (!pActive)
                    {
                        actives[i].SetActiveRecursively(true);
                    }
                }
            }
            if (musicOnBool && !musicBox.audio.isPlaying)
            {
                musicBox.audio.Play();
            }
            if (effectPSpeed)
            {
                UnityEngine.GameObject playerObj = UnityEngine.GameObject.Find("Player");
                ((tapcontrol) playerObj.GetComponent(typeof(tapcontrol))).speed = 6;
                yield return new UnityEngine.WaitForSeconds(audio.clip.length);
            }
            for (int j = 0; j < inactives.Length; j++)
            {
                if (inactives[j] != null)
                {
                    // pInactive hides only the object and freezes game time, and on the menu
                    // button it also pauses the music. Otherwise the object and all its children
                    // are deactivated.
                    if (pInactive)
                    {
                        inactives[j].active = false;
                        UnityEngine.Time.timeScale = 0;
                        if (menuBool)
                        {
                            musicBox.audio.Pause();
                        }
                    }
                    if (!pInactive)
                    {
                        inactives[j].SetActiveRecursively(false);
                    }
                }
            }
        }
    }

    public virtual void Update()
    {
        // GUITexture objects are placed in viewport coordinates from 0 to 1, so the target's world
        // position is converted each frame to keep the button over it.
        UnityEngine.Vector3 viewportPos = UnityEngine.Camera.main.WorldToViewportPoint(this.target.position);
        gameObject.transform.position = viewportPos;
        int touchCount = UnityEngine.Input.touchCount;
        for (int touchIndex = 0; touchIndex < touchCount; ++touchIndex)
        {
            UnityEngine.Touch thisTouch = UnityEngine.Input.GetTouch(touchIndex);
            if (this.gui.HitTest(thisTouch.position))
            {
                // Only the Began phase triggers, so a held touch presses once. Each touch inside
                // the button starts its own SeeAbout coroutine.
                if (UnityEngine.Input.GetTouch(touchIndex).phase == UnityEngine.TouchPhase.Began)
                {
                    StartCoroutine_Auto(SeeAbout());
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
