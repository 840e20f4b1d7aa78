/*
 * Randomly recolors a GlowEffect's tint on a timer. Main fetches the GlowEffect on the same
 * GameObject, then loops forever: it waits speed seconds and draws each RGB channel from min to
 * max, with alpha fixed at a.
 */
using UnityEngine;

using System;

[Serializable]
public class COLORassist : UnityEngine.MonoBehaviour
{
    public GlowEffect glowEffect;

    public float min;

    public float max;

    public float a;

    public float speed;

    public COLORassist()
    {
    }

    public virtual System.Collections.IEnumerator Main()
    {
        glowEffect = (GlowEffect) transform.gameObject.GetComponent(typeof(GlowEffect));
        while (true)
        {
            yield return new UnityEngine.WaitForSeconds(speed);
            glowEffect.glowTint = new UnityEngine.Color(UnityEngine.Random.Range(min, max), UnityEngine.Random.Range(min, max), UnityEngine.Random.Range(min, max), a);
        }
    }
}
