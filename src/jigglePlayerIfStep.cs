/*
 * Waits one second after the assigned player touches this object, then shifts the player 0.001
 * along x and straight back, so it ends where it started. Every collision also prints a debug
 * line.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class jigglePlayerIfStep : MonoBehaviour {
    public GameObject player;

    public jigglePlayerIfStep() {
    }

    public virtual IEnumerator MoveIt() {
        print("!!");
        yield return new WaitForSeconds(1);
        Vector3 position = player.transform.position;
        position.x = player.transform.position.x + 0.001f;
        player.transform.position = position;
        // Both writes happen in the same frame after the wait, so no rendered frame shows the
        // shifted position.
        position = player.transform.position;
        position.x = player.transform.position.x - 0.001f;
        player.transform.position = position;
    }

    public virtual void OnCollisionEnter(Collision collision) {
        print("debug");
        if (collision.gameObject == player) {
            StartCoroutine_Auto(MoveIt());
        }
    }

    public virtual void Main() {
    }
}
