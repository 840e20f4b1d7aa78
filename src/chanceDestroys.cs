/*
 * Keeps its GameObject with odds of chance in 7: Main rolls a whole number from 1 to 7 and
 * destroys the object when the roll exceeds chance.
 */
using UnityEngine;

using System;

[Serializable]
public class ChanceDestroys : UnityEngine.MonoBehaviour
{
    public int e;

    public int chance;

    public ChanceDestroys()
    {
    }

    public virtual void Main()
    {
        this.e = UnityEngine.Random.Range(1, 8);
        if (e > chance)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
