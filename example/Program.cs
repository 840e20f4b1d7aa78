// Plays one short level through the game's own scripts: the engine's part only (the scene, the touches,
// the contacts and the frames), printing what the scripts changed after each step.
using System;
using UnityEngine;

static class Program
{
	/// <summary>
	/// The cat's controller box is 2 tall around its centre, and a downward Move sets the centre to
	/// a collider top plus 1.
	/// </summary>
	const float Floor = -0.369995f; // the top of the floor; the cat stands 1 above it

	/// <summary>
	/// The parent is set before the position, so the position given is a world position even for a
	/// child.
	/// </summary>
	static GameObject Make(string name, Vector3 at, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = at;
		return g;
	}

	static TextMesh Text(string name, string text)
	{
		var t = Make(name, Vector3.zero).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Neither a MeshFilter nor a TextMesh is present when the BoxCollider is added, so FitToObject
	/// leaves it at the default 1-unit cube.
	/// </summary>
	static GameObject Thing(string name, string tag, Vector3 at)
	{
		var g = Make(name, at);
		g.tag = tag;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<BoxCollider>();
		return g;
	}

	/// <summary>
	/// At 16000 samples per second, 0.2 seconds gives 3200 samples, so the clip's length reads back
	/// as 0.2.
	/// </summary>
	static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 16000), 1, 16000, false, false);

	static GameObject cat, key, goalReached, healthInd;
	static TextMesh score, food, goal;

	static void Main()
	{
		// Screen is set to 480 by 320 here, which the pixel positions in Touch are measured
		// against.
		Engine.Reset();
		score = Text("score", "0");
		Text("scoreF", "0");
		food = Text("food", "x0");
		var vic = Text("vic", "x0");
		goal = Text("goal", "0");
		var complete = Text("complete", "1");
		healthInd = Make("healthInd", Vector3.zero);
		healthInd.transform.localScale = new Vector3(0.5f, 1, 1);
		var heroHurt = Make("HeroHurt", Vector3.zero);
		heroHurt.transform.localPosition = new Vector3(0, 10000, 0);

		// The box is 1 tall, centred at Floor - 0.5 = -0.869995, so its top lies exactly at Floor.
		var floor = Make("floor", new Vector3(0, Floor - 0.5f, 0));
		floor.tag = "ground";
		floor.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);

		goalReached = Make("!GoalReached", Vector3.zero);
		// It starts inactive; Report prints this flag after every step.
		goalReached.active = false;
		key = Thing("oldKey", "special", new Vector3(-4, 0.3f, 6));
		// A kinematic body has its forces cleared each frame and moves only through MovePosition.
		key.AddComponent<Rigidbody>().isKinematic = true;

		// The cat: its controller, its sprite with the poses, and the "Jump" that turns it psychedelic.
		cat = Make("Player", new Vector3(0, Floor + 1, 0));
		var audio = cat.AddComponent<AudioSource>();
		cat.AddComponent<CharacterController>();
		var tap = cat.AddComponent<tapcontrol>();
		var sprite = Make("sprite", cat.transform.position, cat.transform);
		var poses = sprite.AddComponent<NewBehaviourScript>();
		GameObject Pose(string name) { var p = Make(name, sprite.transform.position, sprite.transform); p.AddComponent<MeshRenderer>(); return p; }
		poses.stand = Pose("stand"); poses.standB = Pose("standB"); poses.step1 = Pose("step1"); poses.step1B = Pose("step1B");
		poses.step2 = Pose("step2"); poses.step2B = Pose("step2B"); poses.sit = Pose("sit"); poses.sitB = Pose("sitB");
		poses.sleep = Pose("sleep"); poses.jump = Pose("jumpPose");
		var jump = Pose("Jump");
		jump.AddComponent<Psychadelic>().player = cat;

		var stand = Make("CamStand", cat.transform.position);
		stand.AddComponent<SimpleCam>().targetTransform = cat.transform;
		// Rotating 90 degrees about x turns the camera's forward from +z to straight down, so it
		// looks at the cat from 10 above. The MainCamera tag lets Camera.main, and so Touch, find
		// it.
		var camera = Make("Camera", cat.transform.position + new Vector3(0, 10, 0), stand.transform);
		camera.tag = "MainCamera";
		camera.transform.localEulerAngles = new Vector3(90, 0, 0);
		camera.AddComponent<Camera>();

		GameObject Star() { var s = Thing("ninjaStar", "special", new Vector3(10, 0, 10)); s.AddComponent<Rigidbody>(); return s; }
		tap.speed = 5;
		tap.cameraObject = camera;
		tap.food = food; tap.vic = vic; tap.goal = goal;
		tap.healthInd = healthInd; tap.hurtP = heroHurt;
		tap.oldKey = key; tap.goalReached = goalReached;
		tap.nStar1 = Star(); tap.nStar2 = Star(); tap.nStar3 = Star();
		tap.shifters = new GameObject[0];
		tap.NewBehaviourScript = poses;
		tap.eatBlip = Clip("eat", 0.2f); tap.healthBlip = Clip("health", 0.2f);

		var treat = Thing("fishTreat", "Untagged", new Vector3(3, 0, 0));
		var ball = Thing("ball", "special", new Vector3(4, 0, 0));
		ball.AddComponent<Rigidbody>();

		var window = Thing("window", "Untagged", new Vector3(8, 0.5f, 0));
		var glass = window.AddComponent<WindowScript>();
		glass.goal = goal; glass.complete = complete; glass.goalReached = goalReached;
		glass.doors = new[] { Make("windowDoor", window.transform.position, window.transform) };
		glass.itemTray = Make("itemTray", window.transform.position);
		glass.itemTray.active = false;

		// Scripts added outside a frame wait for this Step; in it they get Awake, Main, OnEnable
		// and Start, and then their first Update.
		Engine.Step();
		Report("level loaded");

		Walk(new Vector3(3, Floor, 0));
		Report("tap on the floor: the cat walks there");

		// Neither side is a trigger and only the cat has a CharacterController, so the cat's
		// scripts get OnControllerColliderHit with the treat as gameObject. Run(1) then plays 60
		// frames of 1/60 second.
		Engine.Contact(cat, treat);
		Engine.Run(1);
		Report("the cat meets the fishTreat and eats it");

		Tap(ball.transform.position, 1);
		Report($"a tap on the ball: it is {ball.tag}, carried by {ball.transform.parent?.name}");

		Walk(new Vector3(5, Floor, 0));
		Tap(cat.transform.position, 2);
		Report($"a double tap throws it: it is a {ball.tag}");

		// This runs at most 60 frames (one second). It stops early once the ball is within 1 unit
		// of the window at (8, 0.5, 0).
		for (int i = 0; i < 60 && (ball.transform.position - window.transform.position).magnitude > 1; i++) Engine.Step();
		// Neither object has a CharacterController and neither is a trigger, so both get
		// OnCollisionEnter, each naming the other.
		Engine.Contact(ball, window);
		Engine.Run(2);
		Report("the ball meets the window");

		Walk(new Vector3(-3, Floor, 5));
		Tap(key.transform.position, 1);
		Report($"a tap on the key ends the level: speed {tap.speed}");
	}

	// A finger on the screen over a point: one-tap touches, the first frame Began.
	static void Touch(Vector3 world, int taps, TouchPhase phase)
	{
		Vector3 v = Camera.main.WorldToViewportPoint(world);
		// The touch takes effect only from the next Step, which runs at once below.
		Engine.SetTouches(new Touch { position = new Vector2(v.x * Screen.width, v.y * Screen.height), tapCount = taps, phase = phase });
		Engine.Step();
	}

	static void Tap(Vector3 world, int taps)
	{
		Touch(world, taps, TouchPhase.Began);
		// A single tap also holds a Stationary frame, while a double tap is a Began frame and then
		// a release.
		if (taps == 1) Touch(world, taps, TouchPhase.Stationary);
		// The empty frame after it is the release.
		Engine.SetTouches();
		Engine.Step();
	}

	// The finger stays on the spot while the view follows the cat.
	static void Walk(Vector3 spot)
	{
		Touch(spot, 1, TouchPhase.Began);
		// This runs at most 600 frames, ten seconds at 60 per second, and stops when the cat is
		// within 0.1 of the spot on x and z. Height is left out, since the cat's centre stays 1
		// above the floor.
		for (int i = 0; i < 600 && new Vector3(cat.transform.position.x - spot.x, 0, cat.transform.position.z - spot.z).magnitude > 0.1f; i++)
			Touch(spot, 1, TouchPhase.Stationary);
		Engine.SetTouches();
		Engine.Step();
	}

	static void Report(string step)
	{
		// Health is shown as the indicator's x scale to four decimals; it starts at 0.5.
		Console.WriteLine($"{step}\n    cat at {cat.transform.position}, score {score.text}, health {healthInd.transform.localScale.x:0.0000}, " +
			$"food {food.text}, goal {goal.text}, goal reached {goalReached.active}");
	}
}
