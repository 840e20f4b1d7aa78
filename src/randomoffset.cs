using UnityEngine;

/// <summary>
/// Random heading, then a random offset within plus or minus xx on x and yy on y, then destroys
/// itself.
/// </summary>
[System.Serializable]
public class randomoffset : MonoBehaviour {
    public float xx;
    public float yy;

    public randomoffset() {
    }

    public virtual void Start() {
        int i;
        int i2 = i = Random.Range(0, 360);
        Vector3 v;
        Vector3 v2 = v = transform.gameObject.transform.eulerAngles;
        v2.y = v.y = i2;
        Vector3 v3;
        transform.gameObject.transform.eulerAngles = v3 = v2;
        // Float Range includes both ends, so xx 0.5 moves x anywhere from -0.5 to 0.5.
        transform.localPosition = new Vector3(transform.localPosition.x + Random.Range(-xx, xx), transform.localPosition.y, transform.localPosition.z);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Random.Range(-yy, yy), transform.localPosition.z);
        // The int Range leaves out 5, so the lifetime is 5 to 9 seconds.
        Destroy(transform.gameObject, 5 + Random.Range(0, 5));
    }

    public virtual void Main() {
    }
}
