/*
 * Animates a floating point popup: after freezeTime it starts a killTime self-destruct and every
 * 0.1 seconds fades, grows and drifts. When myParent is false it detaches and moves along local z;
 * otherwise it stays parented and moves along local y and x.
 */
using UnityEngine;
using System.Collections;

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
        if (myParent == false) {
            transform.parent = null;
        }
        yield return new WaitForSeconds(freezeTime);
        // With the defaults it lives 0.333 + 1.5 seconds, about 15 ticks, ending near 0.95^15 ≈
        // 0.46 of its starting alpha and 1.02^15 ≈ 1.35 times its scale.
        Destroy(gameObject, killTime);
        if (myScaleRand) {
            // Adds up to 0.2 to the per-tick growth factor, so some popups swell faster.
            myScale = myScale + Random.Range(0, 0.2f);
        }
        for(;;) {
            yield return new WaitForSeconds(0.1f);
            float newAlpha = renderer.material.color.a * myAlpha;
            Color color = renderer.material.color;
            color.a = newAlpha;
            renderer.material.color = color;
            if (myParent == false) {
                float newZ = transform.localPosition.z + myMove;
                Vector3 position = transform.localPosition;
                position.z = newZ;
                transform.localPosition = position;
            }
            if (myParent) {
                float newY = transform.localPosition.y + myMove;
                Vector3 position = transform.localPosition;
                position.y = newY;
                transform.localPosition = position;
                float newX = transform.localPosition.x + myMoveX;
                position = transform.localPosition;
                position.x = newX;
                transform.localPosition = position;
            }
            transform.localScale = transform.localScale * myScale;
        }
    }
}
