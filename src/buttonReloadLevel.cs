/*
 * Touch button that follows a world target and either opens an external page or plays an
 * end-of-level sequence before loading a level. LateUpdate tracks the target and starts SeeAbout
 * when a touch is released over the button. SeeAbout sets done first, which stops LateUpdate from
 * tracking and reacting. In link mode, linkOnce blocks a second open until AllowRepeats or a
 * resume seen by OnApplicationPause clears both flags. Otherwise SeeAbout runs a timed sequence:
 * it shifts the player and camera, shows result objects and text, then reloads the current level
 * or loads levelName.
 */
using UnityEngine;

using System;

[Serializable]
public class ButtonReloadLevel : UnityEngine.MonoBehaviour
{
    public bool done;

    public UnityEngine.Transform target;

    public string myText;

    public bool loadElse;

    public string levelName;

    public bool twitter;

    private UnityEngine.GUITexture gui;

    private UnityEngine.Rect defaultRect;

    private UnityEngine.Vector2 guiTouchOffset;

    public UnityEngine.GameObject[] actives;

    public UnityEngine.GameObject[] inactives;

    public UnityEngine.GameObject player;

    public UnityEngine.GameObject kamera;

    public UnityEngine.GameObject jump;

    public UnityEngine.AudioClip meow;

    public UnityEngine.Material game2;

    public bool mapBool;

    public bool linkBool;

    public UnityEngine.GameObject fallback;

    public bool linkOnce;

    public bool saveMapPos;

    public UnityEngine.GameObject mapCat;

    public UnityEngine.GameObject workAnim;

    public ButtonReloadLevel()
    {
    }

    public virtual void Start()
    {
        UnityEngine.Time.timeScale = 1;
        this.gui = (UnityEngine.GUITexture) GetComponent(typeof(UnityEngine.GUITexture));
        this.defaultRect = this.gui.pixelInset;
        // The camera is found by the name "Camera"; SeeAbout depends on it, and GameObject.Find
        // returns only active objects.
        kamera = UnityEngine.GameObject.Find("Camera");
    }

    /// <summary>
    /// Clears linkOnce and done after 2.5 s so the link button can be pressed again.
    /// </summary>
    public virtual System.Collections.IEnumerator AllowRepeats()
    {
        // WaitForSeconds counts scaled time, so time scale is forced to 1; if the game were
        // frozen, the button would never re-arm.
        UnityEngine.Time.timeScale = 1;
        yield return new UnityEngine.WaitForSeconds(2.5f);
        linkOnce = false;
        done = false;
    }

    public virtual void OnApplicationPause(bool pauseStatus)
    {
        // Returning from pause re-arms a link button at once, without waiting for AllowRepeats.
        // Pausing itself changes nothing.
        if (linkBool)
        {
            if (pauseStatus)
            {
                return;
            }
            done = false;
            linkOnce = false;
        }
    }

    public virtual System.Collections.IEnumerator SeeAbout()
    {
        // Set before any check, so even an aborted run leaves done true and LateUpdate stops
        // responding until something clears it.
        done = true;
        // With loadElse, a levelName shorter than 4 characters counts as unset; for example, a
        // 3-character name ends the run here.
        if (loadElse && levelName.Length < 4)
        {
            yield break;
        }
        if (linkBool && !linkOnce)
        {
            linkOnce = true;
            // The beep plays only while the clip is named "retroBeep". Clearing the clip
            // afterwards makes it play at most once per component. Polling every 0.1 s with time
            // scale held at 1 lets the wait finish.
            if (audio.clip != null && audio.clip.name == "retroBeep" && !audio.isPlaying)
            {
                audio.Play();
                while (audio.isPlaying)
                {
                    UnityEngine.Time.timeScale = 1;
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                }
                audio.clip = null;
            }
            // twitter chooses which of the two fixed URLs opens; exactly one branch runs.
            if (!this.twitter)
            {
                UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
            }
            if (this.twitter)
            {
                UnityEngine.Application.OpenURL("https://twitter.com/intent/user?screen_name=ExampleStudio");
            }
            // Re-arms the link after 2.5 s, independently of OnApplicationPause.
            StartCoroutine_Auto(AllowRepeats());
        }
        if (!linkBool)
        {
            // Map buttons show jump right away; every button shows it again later.
            if (mapBool)
            {
                jump.active = true;
            }
            UnityEngine.Time.timeScale = 1;
            if (audio.clip != null && audio.clip.name == "retroBeep" && !audio.isPlaying)
            {
                audio.Play();
                while (audio.isPlaying)
                {
                    UnityEngine.Time.timeScale = 1;
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                }
                audio.clip = null;
            }
            for (int i = 0; i < inactives.Length; i++)
            {
                if (inactives[i] != null)
                {
                    inactives[i].SetActiveRecursively(false);
                }
            }
            // Stores the map cat's world position as three PlayerPrefs floats under mapPosX,
            // mapPosY and mapPosZ.
            if (saveMapPos)
            {
                UnityEngine.PlayerPrefs.SetFloat("mapPosX", mapCat.transform.position.x);
                UnityEngine.PlayerPrefs.SetFloat("mapPosY", mapCat.transform.position.y);
                UnityEngine.PlayerPrefs.SetFloat("mapPosZ", mapCat.transform.position.z);
            }
            UnityEngine.Time.timeScale = 1;
            yield return new UnityEngine.WaitForSeconds(2f);
            // Shifts player and camera 10000 units along z, unless the camera is already shifted.
            // For example, a camera at z = -10 moves to 9990; a second run sees 9990 >= 9900 and
            // skips the shift.
            if (kamera.transform.position.z < 9900)
            {
                float playerZ = player.transform.position.z + 10000;
                UnityEngine.Vector3 playerPos = player.transform.position;
                playerPos.z = playerZ;
                player.transform.position = playerPos;
                float cameraZ = kamera.transform.position.z + 10000;
                UnityEngine.Vector3 cameraPos = kamera.transform.position;
                cameraPos.z = cameraZ;
                kamera.transform.position = cameraPos;
            }
            UnityEngine.Time.timeScale = 1;
            yield return new UnityEngine.WaitForSeconds(1f);
            // GameObject.Find returns null for missing or inactive objects, so each score display
            // is hidden only if it is found.
            UnityEngine.GameObject myScore = UnityEngine.GameObject.Find("score");
            if (myScore != null)
            {
                myScore.renderer.enabled = false;
            }
            UnityEngine.GameObject myScoreF = UnityEngine.GameObject.Find("scoreF");
            if (myScoreF != null)
            {
                myScoreF.renderer.enabled = false;
            }
            for (int j = 0; j < actives.Length; j++)
            {
                // Each non-null active needs a TextMesh, because its text is set to myText without
                // a null check. When workAnim is set, jump loses its mesh and workAnim is shown.
                if (actives[j] != null)
                {
                    ((UnityEngine.TextMesh) actives[j].GetComponent(typeof(UnityEngine.TextMesh))).text = myText;
                    if (workAnim != null)
                    {
                        ((UnityEngine.MeshFilter) jump.GetComponent(typeof(UnityEngine.MeshFilter))).mesh = null;
                        workAnim.active = true;
                    }
                    actives[j].SetActiveRecursively(true);
                }
            }
            audio.clip = meow;
            audio.Play();
            jump.transform.parent = null;
            jump.active = true;
            // When a goal has been reached, jump takes the game2 material and replaces the win
            // object, placed 0.4 units to its right on x. The win object is "!!winJump", or
            // fallback when that is not found.
            if (UnityEngine.GameObject.Find("!GoalReached") != null)
            {
                jump.renderer.material = game2;
                UnityEngine.GameObject winObj = UnityEngine.GameObject.Find("!!winJump");
                if (winObj == null)
                {
                    winObj = fallback;
                }
                winObj.active = false;
                jump.transform.position = winObj.transform.position + new UnityEngine.Vector3(0.4f, 0, 0);
            }
            // jump's renderer is enabled unless an active "!GameOver" object exists.
            if (UnityEngine.GameObject.Find("!GameOver") == null)
            {
                ((UnityEngine.MeshRenderer) jump.GetComponent(typeof(UnityEngine.MeshRenderer))).enabled = true;
            }
            player.SetActiveRecursively(false);
            UnityEngine.Time.timeScale = 1;
            yield return new UnityEngine.WaitForSeconds(1.5f);
            // After 1.5 s, loads asynchronously the current level index, or levelName when
            // loadElse is set.
            if (!loadElse)
            {
                UnityEngine.Application.LoadLevelAsync(UnityEngine.Application.loadedLevel);
            }
            if (loadElse)
            {
                UnityEngine.Application.LoadLevelAsync(levelName);
            }
        }
    }

    public virtual void LateUpdate()
    {
        if (!done)
        {
            UnityEngine.Vector3 viewportPos = UnityEngine.Camera.main.WorldToViewportPoint(this.target.position);
            gameObject.transform.position = viewportPos;
            int touchCount = UnityEngine.Input.touchCount;
            for (int touchIndex = 0; touchIndex < touchCount; ++touchIndex)
            {
                UnityEngine.Touch thisTouch = UnityEngine.Input.GetTouch(touchIndex);
                if (this.gui.HitTest(thisTouch.position))
                {
                    // Fires on Ended, so the press happens when the finger lifts over the button.
                    if (thisTouch.phase == UnityEngine.TouchPhase.Ended)
                    {
                        StartCoroutine_Auto(SeeAbout());
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
