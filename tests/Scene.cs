/*
 * Static helpers build bare game objects, text meshes, tagged solids with box colliders, rigid
 * bodies, short silent clips and a unit quad. CatLevel combines them into a level in which the
 * cat's tapcontrol is wired to every object it reads. Its constructor calls Engine.Reset before
 * making anything. Its Touch, Tap and Walk methods then drive the cat: each converts a world point
 * to screen pixels through the main camera and steps the engine once per touch frame.
 */
using UnityEngine;

/// <summary>Builds the pieces that a level holds, the way the tests need them.</summary>
static class Scene
{
	public const float Floor = -0.369995f; // the floor's top; a cat on it stands at 0.630005

	/// <summary>
	/// The parent is assigned before the position, so the position is a world position; a child
	/// made at its parent's position therefore sits at local zero.
	/// </summary>
	public static GameObject Make(string name, Vector3 at, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = at;
		return g;
	}

	public static TextMesh Text(string name, string text)
	{
		var g = Make(name, Vector3.zero);
		g.AddComponent<MeshRenderer>();
		var t = g.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>A visible solid thing with a box collider.</summary>
	public static GameObject Thing(string name, string tag, Vector3 at, Transform parent = null)
	{
		// The BoxCollider is added with no size set, so it keeps the component's default size.
		var g = Make(name, at, parent);
		g.tag = tag;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<BoxCollider>();
		return g;
	}

	public static GameObject Body(string name, string tag, Vector3 at)
	{
		// The body is never parented, so it moves on its own under the Rigidbody added here.
		var g = Thing(name, tag, at);
		g.AddComponent<Rigidbody>();
		return g;
	}

	public static GameObject Puck(Vector3 at) => Body("ball", "puck", at);

	/// <summary>
	/// The clip has one channel at 1000 samples per second, so it holds seconds × 1000 samples. For
	/// example, 0.2 gives 200 samples and 1 gives 1000. The int cast drops any fraction of a
	/// sample.
	/// </summary>
	public static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false, false);

	/// <summary>
	/// A unit square in the XY plane with corners 0..3 at (0,0), (1,0), (0,1) and (1,1), all with
	/// normals along +Z. Its two triangles, 0-1-2 and 2-1-3, are the ones SpawnTests.Glass splits
	/// into separate submeshes.
	/// </summary>
	public static Mesh Quad()
	{
		return new Mesh
		{
			vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) },
			normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward },
			uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) },
			triangles = new[] { 0, 1, 2, 2, 1, 3 }
		};
	}
}

/// <summary>A level around the cat: floor, a camera 10 above the origin looking down, the texts, the health
/// bar, the key, the stars, "Jump", and the cat with its controller, sprite and poses.</summary>
class CatLevel
{
	/// <summary>
	/// These fields are the objects handed to tapcontrol, kept so that tests can move or inspect
	/// them.
	/// </summary>
	public readonly GameObject cat, camera, key, goalReached, healthInd, jump, heroHurt;
	public readonly GameObject[] stars;
	public readonly tapcontrol tap;
	public readonly NewBehaviourScript poses;
	public readonly TextMesh score, food, vic, goal;

	public CatLevel()
	{
		// Every CatLevel resets the engine first, so a test should make its other objects
		// afterwards; ViewTests.Dialog does this by declaring its level field first.
		Engine.Reset();
		score = Scene.Text("score", "0");
		// scoreF is not stored in a field; it can only be reached through its name.
		Scene.Text("scoreF", "0");
		food = Scene.Text("food", "x0");
		vic = Scene.Text("vic", "x2");
		goal = Scene.Text("goal", "0");
		healthInd = Scene.Make("healthInd", Vector3.zero);
		healthInd.transform.localScale = new Vector3(0.5f, 1, 1);
		// The box is centred half a unit below Scene.Floor and is one unit tall, so its top face
		// lies exactly at Scene.Floor. It spans -20..20 in X and Z.
		var floor = Scene.Make("floor", new Vector3(0, Scene.Floor - 0.5f, 0));
		floor.tag = "ground";
		floor.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		camera = Scene.Make("Camera", new Vector3(0, 10, 0));
		camera.tag = "MainCamera";
		// A pitch of 90 points the camera straight down -Y, so Touch can map floor X/Z points to
		// the screen.
		camera.transform.localEulerAngles = new Vector3(90, 0, 0);
		camera.AddComponent<Camera>();
		goalReached = Scene.Make("!GoalReached", Vector3.zero);
		goalReached.active = false;
		key = Scene.Body("oldKey", "special", new Vector3(-5, 0, 3));
		// The key is made kinematic so it stays put at (-5,0,3) rather than falling under its
		// Rigidbody.
		key.rigidbody.isKinematic = true;
		stars = new GameObject[3];
		// All three stars are stacked at the same point, (8,0,-4).
		for (int i = 0; i < 3; i++) stars[i] = Scene.Body("ninjaStar", "special", new Vector3(8, 0, -4));

		// Scene.Floor + 1 puts the cat's origin one unit above the floor's top.
		cat = Scene.Make("Player", new Vector3(0, Scene.Floor + 1, 0));
		var audio = cat.AddComponent<AudioSource>();
		cat.AddComponent<CharacterController>();
		cat.AddComponent<TrailRenderer>().enabled = false;
		tap = cat.AddComponent<tapcontrol>();
		// The sprite is made at the cat's position under the cat, so its local position is zero.
		// Every pose below is a child of the sprite.
		var sprite = Scene.Make("sprite", cat.transform.position, cat.transform);
		poses = sprite.AddComponent<NewBehaviourScript>();
		poses.stand = Pose(sprite, "stand"); poses.standB = Pose(sprite, "standB");
		poses.step1 = Pose(sprite, "step1"); poses.step1B = Pose(sprite, "step1B");
		poses.step2 = Pose(sprite, "step2"); poses.step2B = Pose(sprite, "step2B");
		poses.sit = Pose(sprite, "sit"); poses.sitB = Pose(sprite, "sitB");
		poses.sleep = Pose(sprite, "sleep"); poses.jump = Pose(sprite, "jumpPose");
		// The "Jump" pose is kept in the jump field rather than in poses, and it alone carries
		// Psychadelic.
		jump = Pose(sprite, "Jump");
		var leaf = jump.AddComponent<Psychadelic>();
		leaf.player = cat;
		leaf.starPrefab = Scene.Make("star", Vector3.zero);
		// The star is passed through Engine.Asset, as SpawnTests.Prefab does with every prefab it
		// hands to a spawner.
		Engine.Asset(leaf.starPrefab);
		// HeroHurt is a child of the cat, so it keeps its 10000-unit height offset as the cat
		// moves.
		heroHurt = Scene.Make("HeroHurt", cat.transform.position + new Vector3(0, 10000, 0), cat.transform);

		tap.speed = 5;
		tap.cameraObject = camera;
		tap.food = food; tap.vic = vic; tap.goal = goal;
		tap.healthInd = healthInd; tap.hurtP = heroHurt;
		tap.oldKey = key; tap.goalReached = goalReached;
		tap.nStar1 = stars[0]; tap.nStar2 = stars[1]; tap.nStar3 = stars[2];
		// shifters is an empty array rather than null.
		tap.shifters = new GameObject[0];
		tap.NewBehaviourScript = poses;
		// All four sound fields share one 0.2-second clip.
		tap.eatBlip = tap.healthBlip = tap.ninjaBlip = tap.leafBlip = Scene.Clip(0.2f);
	}

	static GameObject Pose(GameObject sprite, string name)
	{
		var p = Scene.Make(name, sprite.transform.position, sprite.transform);
		p.AddComponent<MeshRenderer>();
		return p;
	}

	/// <summary>One frame with a finger over a world point, as the camera sees it.</summary>
	public void Touch(Vector3 world, TouchPhase phase, int taps = 1, float deltaTime = 0)
	{
		// Viewport coordinates run 0..1 and are scaled by the screen size into pixels. For
		// example, a point at viewport (0.5, 0.5) on an 800×600 screen becomes (400, 300).
		Vector3 v = Camera.main.WorldToViewportPoint(world);
		Engine.SetTouches(new Touch { position = new Vector2(v.x * Screen.width, v.y * Screen.height), phase = phase, tapCount = taps, deltaTime = deltaTime });
		Engine.Step();
	}

	/// <summary>A touch held for its first frame and one more, then lifted.</summary>
	public void Tap(Vector3 world, int taps = 1)
	{
		Touch(world, TouchPhase.Began, taps);
		// A single tap gets one Stationary frame after Began; a multi-tap goes straight from Began
		// to the lift.
		if (taps == 1) Touch(world, TouchPhase.Stationary);
		// Setting no touches and stepping once more lets the components see the finger lifted.
		Engine.SetTouches();
		Engine.Step();
	}

	/// <summary>A finger held on a floor point for that long, then lifted.</summary>
	public void Walk(Vector3 floorPoint, float seconds)
	{
		Touch(floorPoint, TouchPhase.Began);
		// Each loop pass adds 1/60, so a second of walking gives about 60 Stationary frames; float
		// rounding can add one more.
		for (float t = 0; t < seconds; t += 1 / 60f) Touch(floorPoint, TouchPhase.Stationary);
		Engine.SetTouches();
		Engine.Step();
	}
}
