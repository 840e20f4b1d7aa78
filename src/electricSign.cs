/*
 * Cycles through three animation frames forever. Every 0.45 s one of anim1, anim2 and anim3 is
 * shown and the other two are hidden, so a full cycle takes 1.35 s.
 */
using System;

[Serializable]
public class ElectricSign : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject anim1;

    public UnityEngine.GameObject anim2;

    public UnityEngine.GameObject anim3;

    public ElectricSign()
    {
    }

    public virtual System.Collections.IEnumerator Main()
    {
        while (true)
        {
            // Until the first 0.45 s wait ends, the three objects keep their scene states.
            yield return new UnityEngine.WaitForSeconds(0.45f);
            anim1.active = true;
            anim2.active = false;
            anim3.active = false;
            yield return new UnityEngine.WaitForSeconds(0.45f);
            anim2.active = true;
            anim1.active = false;
            anim3.active = false;
            yield return new UnityEngine.WaitForSeconds(0.45f);
            anim3.active = true;
            anim1.active = false;
            anim2.active = false;
        }
    }
}
