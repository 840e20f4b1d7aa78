using UnityEngine;
using System.Collections;

/// <summary>
/// Shows two burst frames for 0.2 seconds each at random headings, then removes itself.
/// </summary>
[System.Serializable]
public class miniBurst : MonoBehaviour {
    public GameObject burst;
    public GameObject burst2;

    public miniBurst() {
    }

    /// <summary>
    /// Both frames start hidden so only one shows at a time.
    /// </summary>
    public virtual void Awake() {
        burst.active = false;
        burst2.active = false;
    }

    public virtual IEnumerator Main() {
        int i;
        int i2 = i = Random.Range(0, 360);
        Vector3 v;
        Vector3 v2 = v = transform.eulerAngles;
        v2.y = v.y = i2;
        Vector3 v3;
        transform.eulerAngles = v3 = v2;
        burst.active = true;
        yield return new WaitForSeconds(0.2f);
        int i3;
        int i4 = i3 = Random.Range(0, 360);
        Vector3 v4;
        Vector3 v5 = v4 = transform.eulerAngles;
        v5.y = v4.y = i4;
        Vector3 v6;
        transform.eulerAngles = v6 = v5;
        burst2.active = true;
        burst.active = false;
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }
}
