using UnityEngine;
using System.Collections;

/// <summary>
/// Walks back and forth on x within dist of where it started, turning at each end.
/// </summary>
[System.Serializable]
public class patrol : MonoBehaviour {
    public TextMesh score;
    public float maxR;
    public float maxL;
    public float dist;
    public float step;
    public bool playerHit;
    public bool dead;
    public GameObject enemyDead;
    public GameObject enemyAlive;
    public int hitCount;
    public int maxHitCount;
    public int enemyValue;
    public int chainValue;

    public patrol() {
    }

    public virtual IEnumerator Main() {
        // Bounds come from the start position, so dist 3 at x 10 gives 7 to 13.
        maxR = transform.position.x + dist;
        maxL = transform.position.x - dist;
        score = (TextMesh)GameObject.Find("score").GetComponent(typeof(TextMesh));
        while (!playerHit) {
            float f3;
            // Moves by step every 0.2 seconds; the sign of step sets the direction.
            float f = f3 = transform.position.x - step;
            Vector3 v;
            Vector3 v4 = v = transform.position;
            v4.x = v.x = f;
            Vector3 v5;
            transform.position = v5 = v4;
            // The check comes after the move, so the walker can go up to one step past a bound
            // before it turns.
            if (transform.position.x > maxR || transform.position.x < maxL) {
                float f4;
                // A 180 degree turn, rounded, so repeated turns do not pile up float error.
                float f5 = f4 = Mathf.Round(transform.localEulerAngles.y + 180);
                Vector3 v6;
                Vector3 v7 = v6 = transform.localEulerAngles;
                v7.y = v6.y = f5;
                Vector3 v8;
                transform.localEulerAngles = v8 = v7;
                float f6;
                // The x tilt is mirrored to match the new facing.
                float f7 = f6 = -transform.localEulerAngles.x;
                Vector3 v9;
                Vector3 v10 = v9 = transform.localEulerAngles;
                v10.x = v9.x = f7;
                Vector3 v11;
                transform.localEulerAngles = v11 = v10;
                // Flipping step turns the motion around at the next move.
                step = -step;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
}
