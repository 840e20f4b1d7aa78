using UnityEngine;
using System.Collections;

/// <summary>
/// Fades, grows and drifts a point number or burst, then destroys it killTime after freezeTime.
/// </summary>
[System.Serializable]
public class pointEffect : MonoBehaviour {
    public float myAlpha;
    public float myScale;
    public bool myScaleRand;
    public float killTime;
    public float freezeTime;
    public bool myParent;
    public float myMoveX;
    public float myMove;

    public pointEffect() {
        myAlpha = 0.95f;
        myScale = 1.02f;
        killTime = 1.5f;
        freezeTime = 0.333f;
        myMove = 0.1f;
    }

    public virtual IEnumerator Main() {
        // Unparented effects stay at their world spot instead of following the parent.
        if (myParent == false) {
            transform.parent = null;
        }
        // Holds still for freezeTime before fading starts; the destroy timer starts only after
        // that.
        yield return new WaitForSeconds(freezeTime);
        Destroy(gameObject, killTime);
        if (myScaleRand) {
            // Adds up to 0.2 to the growth per tick, so 1.02 can become as much as 1.22.
            myScale = myScale + Random.Range(0, 0.2f);
        }
        for(;;) {
            yield return new WaitForSeconds(0.1f);
            float f20;
            // Alpha is multiplied by 0.95 each 0.1 seconds; after 1.5 seconds about 46 percent
            // remains.
            float f17 = f20 = renderer.material.color.a * myAlpha;
            Color c5;
            Color color10 = c5 = renderer.material.color;
            color10.a = c5.a = f17;
            Color color11;
            renderer.material.color = color11 = color10;
            // Unparented effects drift along z, parented ones along y and x.
            if (myParent == false) {
                float f21;
                float f18 = f21 = transform.localPosition.z + myMove;
                Vector3 v5;
                Vector3 v6 = v5 = transform.localPosition;
                v6.z = v5.z = f18;
                Vector3 v7;
                transform.localPosition = v7 = v6;
            }
            if (myParent) {
                float f22;
                float f19 = f22 = transform.localPosition.y + myMove;
                Vector3 v8;
                Vector3 v9 = v8 = transform.localPosition;
                v9.y = v8.y = f19;
                Vector3 v10;
                transform.localPosition = v10 = v9;
                float f23;
                float f24 = f23 = transform.localPosition.x + myMoveX;
                Vector3 v11;
                Vector3 v12 = v11 = transform.localPosition;
                v12.x = v11.x = f24;
                Vector3 v13;
                transform.localPosition = v13 = v12;
            }
            // Scale grows by a factor each tick; 1.02 over 15 ticks gives about 1.35.
            transform.localScale = transform.localScale * myScale;
        }
    }
}
