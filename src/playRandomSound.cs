using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a random clip, then waits 10 to 30 seconds by default before the next one.
/// </summary>
[System.Serializable]
public class playRandomSound : MonoBehaviour {
    public int maxWait;
    public int minWait;
    public AudioClip[] sounds;

    public playRandomSound() {
        maxWait = 30;
        minWait = 10;
    }

    public virtual IEnumerator Main() {
        // A clip that lasts past the wait plays out; the next one comes after a later wait.
        while (true) {
            if (!audio.isPlaying) {
                // The int Range leaves out its max, so every clip in sounds can be picked.
                audio.clip = sounds[Random.Range(0, sounds.Length)];
                audio.Play();
            }
            // The int Range leaves out maxWait, so the longest wait is maxWait minus 1.
            yield return new WaitForSeconds(Random.Range(minWait, maxWait));
        }
    }
}
