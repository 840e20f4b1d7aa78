/*
 * Plays this object's audio after wait seconds, either at once or, with fade set, starting silent.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class delayAudioPlay : MonoBehaviour {

public float wait;
public bool fade;

public virtual IEnumerator Main () {	
	yield return new WaitForSeconds(wait);
	// The fade raises volume by 0.1 every 0.2 s, reaching 1 after ten steps, about 2 s after
	// playback starts.
	if (fade){
	audio.volume = 0;
	audio.Play();
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.1f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.2f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.3f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.4f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.5f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.6f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.7f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.8f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 0.9f;
	yield return new WaitForSeconds(.2f);
	audio.volume = 1;
	}
	// Without fade the clip plays at the source's current volume.
	if (fade == false)
		audio.Play();
	
	}
}
