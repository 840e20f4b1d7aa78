using UnityEngine;

/// <summary>
/// The map cat's tap controller; centerPlayer stops it while it centres the cat on a level node.
/// </summary>
[System.Serializable]
public class MapTap : MonoBehaviour
{
	public float speed = 5;
	public GameObject check;
	private Vector3 targetLocation;

	// Puts the cat where the map button last saved it.
	public void Start()
	{
		if (PlayerPrefs.HasKey("mapPosX"))
			transform.position = new Vector3(PlayerPrefs.GetFloat("mapPosX"), PlayerPrefs.GetFloat("mapPosY"), PlayerPrefs.GetFloat("mapPosZ"));
	}

	// A one-finger touch, past its first frame, picks the object and point hit; the cat walks there
	// on x and z at speed, keeping its height, until it arrives or check is cleared.
	public void Update()
	{
		if (Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase != TouchPhase.Began) {
				Ray ray = Camera.main.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y));
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit)) {
					check = hit.collider.gameObject;
					targetLocation = hit.point;
				}
			}
		}
		if (check != null) {
			Vector3 movement = targetLocation - transform.position;
			movement.y = 0;
			float step = speed * Time.deltaTime;
			if (movement.magnitude <= step) {
				transform.position += movement;
				check = null;
			}
			else transform.position += movement.normalized * step;
		}
	}
}
