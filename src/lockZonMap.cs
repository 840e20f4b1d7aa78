using UnityEngine;
using System.Collections;

/// <summary>
/// Every 0.1 seconds y is forced back to -1.87; x and z are left alone.
/// </summary>
[System.Serializable]
public class lockZonMap : MonoBehaviour {

    public lockZonMap() {
    }

    public virtual IEnumerator Main() {
        for(;;) {
            yield return new WaitForSeconds(0.1f);
            float f8;
            float f5 = f8 = -1.87f;
            Vector3 v6;
            Vector3 v7 = v6 = transform.position;
            v7.y = v6.y = f5;
            Vector3 v8;
            transform.position = v8 = v7;
        }
    }
}
