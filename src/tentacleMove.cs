/*
 * Rocks the object back and forth about its local z axis or y axis. Every 0.05 seconds it steps
 * the angle by amount and reverses direction at plus or minus swing degrees.
 */
using UnityEngine;
using System.Collections;

public class  tentacleMove : MonoBehaviour {

    public float swing = 17.5f;
    public float antiSwing;
    public float amount=1;
    public bool switchDir;
    public bool zBool;
    public bool yBool;
    public float tt;


	public virtual IEnumerator  Main (){
        // Euler angles read back in the range 0 to 360, so the negative limit is written as 360
        // minus swing. With swing 17.5 the lower bound is 342.5.
        antiSwing = 360 - swing;

        while (true)
        {
            yield return new WaitForSeconds(0.05f);
            if (zBool) tt = transform.localEulerAngles.z;
            if (yBool) tt = transform.localEulerAngles.y;

            if (zBool) { 
            if (switchDir == false)
            { Vector3 le = transform.localEulerAngles; le.z = tt + amount; transform.localEulerAngles = le; }
            if (switchDir)
            { Vector3 le = transform.localEulerAngles; le.z = tt - amount; transform.localEulerAngles = le; }
            }
            if (yBool)
            {
                if (switchDir == false)
                { Vector3 le = transform.localEulerAngles; le.y = tt + amount; transform.localEulerAngles = le; }
                if (switchDir)
                { Vector3 le = transform.localEulerAngles; le.y = tt - amount; transform.localEulerAngles = le; }
            }

            // Reversal tests the angle read before this step, so the angle can overshoot the limit
            // by up to amount. The 180 split tells the positive side from the wrapped negative
            // side.
            if (tt > swing && tt < 180) switchDir = true;
            if (tt < antiSwing && tt > 180) switchDir = false;
        }
	}
}
