using UnityEngine;

/// <summary>
/// The map cat's tap controller; centerPlayer stops it while it centres the cat on a level node.
/// </summary>
[System.Serializable]
public class MapTap : MonoBehaviour
{
	public float speed = 5;
	public GameObject check;
}
