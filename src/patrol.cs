/*
 * Walks the object back and forth along x every 0.2 seconds until playerHit is set, turning around
 * once it passes dist either side of its start. Main also looks up a TextMesh on an object named
 * score, which must exist.
 */
using UnityEngine;
using System.Collections;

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
        maxR = transform.position.x + dist;
        maxL = transform.position.x - dist;
        score = (TextMesh)GameObject.Find("score").GetComponent(typeof(TextMesh));
        while (!playerHit) {
            float newX = transform.position.x - step;
            Vector3 position = transform.position;
            position.x = newX;
            transform.position = position;
            // The bound is checked after moving, so the turn happens one step past it: with start
            // 0, dist 2 and step 0.5, x reaches -2.5 before reversing.
            if (transform.position.x > maxR || transform.position.x < maxL) {
                float newY = Mathf.Round(transform.localEulerAngles.y + 180);
                Vector3 angles = transform.localEulerAngles;
                angles.y = newY;
                transform.localEulerAngles = angles;
                // Negating the pitch mirrors the tilt for the return leg.
                float newTilt = -transform.localEulerAngles.x;
                angles = transform.localEulerAngles;
                angles.x = newTilt;
                transform.localEulerAngles = angles;
                step = -step;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
}
