using UnityEngine;
using System.Collections;

/// <summary>
/// Nudges the player 0.001 along x and straight back, one second after it collides with this
/// object.
/// </summary>
[System.Serializable]
public class jigglePlayerIfStep : MonoBehaviour {
    public GameObject player;

    public jigglePlayerIfStep() {
    }

    /// <summary>
    /// The two writes happen in the same frame, so the net move is zero apart from float rounding.
    /// </summary>
    public virtual IEnumerator MoveIt() {
        print("!!");
        yield return new WaitForSeconds(1);
        float f2;
        float f1 = f2 = player.transform.position.x + 0.001f;
        Vector3 v1;
        Vector3 v2 = v1 = player.transform.position;
        v2.x = v1.x = f1;
        Vector3 v3;
        player.transform.position = v3 = v2;
        float f3;
        float f4 = f3 = player.transform.position.x - 0.001f;
        Vector3 v4;
        Vector3 v5 = v4 = player.transform.position;
        v5.x = v4.x = f4;
        Vector3 v6;
        player.transform.position = v6 = v5;
    }

    public virtual void OnCollisionEnter(Collision collision) {
        print("debug");
        if (collision.gameObject == player) {
            // Each new collision with the player starts another independent nudge.
            StartCoroutine_Auto(MoveIt());
        }
    }

    public virtual void Main() {
    }
}
