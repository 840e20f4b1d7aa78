using UnityEngine;

/// <summary>Builds the pieces that a level holds, the way the tests need them.</summary>
static class Scene
{
	public static TextMesh Text(string name, string text)
	{
		var t = new GameObject(name).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static GameObject Puck(Vector3 at)
	{
		var puck = new GameObject("ball") { tag = "puck" };
		puck.transform.position = at;
		puck.AddComponent<BoxCollider>();
		puck.AddComponent<Rigidbody>();
		return puck;
	}
}
