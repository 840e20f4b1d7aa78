/*
 * Tests for components that spawn copies of prefabs, pick or destroy objects at random, break
 * meshes and text into pieces, and play timed effects. Each test builds objects with Scene,
 * advances time with Engine.Step or Engine.Run and fires collisions with Engine.Contact. It then
 * checks names, transforms, activity and Time.timeScale. Random outcomes are fixed with SeedFor,
 * and spawned clones are found through their "(Clone)" names with Count or GameObject.Find.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Spawning, choosing, shattering, text and effects.</summary>
public class SpawnTests
{
	/// <summary>
	/// xUnit makes a new instance for each Fact, so this reset runs before every test.
	/// </summary>
	public SpawnTests() => Engine.Reset();

	/// <summary>
	/// When prefab is given, name is ignored, which is why callers pass null; otherwise an empty
	/// object with that name is made.
	/// </summary>
	static GameObject Prefab(string name, GameObject prefab = null)
	{
		prefab = prefab ?? Scene.Make(name, Vector3.zero);
		Engine.Asset(prefab);
		return prefab;
	}

	// How many live objects have that name; they are renamed as they are counted.
	static int Count(string name)
	{
		// Renaming each found object makes the next Find return a different one, and the loop ends
		// when none is left. A second Count of the same name therefore returns 0.
		int n = 0;
		for (GameObject g; (g = GameObject.Find(name)) != null; n++) g.name = "counted " + name;
		return n;
	}

	/// <summary>
	/// Tries seeds 0, 1, 2 and so on until rolls returns true; if no seed ever succeeds, it never
	/// returns. For example, with rolls = Random.Range(0,5) == 3 it stops at the first seed whose
	/// first draw is 3.
	/// </summary>
	static void SeedFor(System.Func<bool> rolls)
	{
		for (int seed = 0; ; seed++)
		{
			Random.seed = seed;
			// rolls has already used up the draws, so the seed is set again so that the component
			// under test replays the same sequence.
			if (rolls()) { Random.seed = seed; return; }
		}
	}

	[Fact]
	public void HubAndRepeaterCopyTheirPrefabs()
	{
		var hub = Scene.Make("hub", new Vector3(5, 0, 0)).AddComponent<InstantiateHub>();
		hub.speed = 1; hub.w1 = Prefab("w1"); hub.w2 = Prefab("w2");
		var repeater = Scene.Make("repeater", new Vector3(3, 0, 3)).AddComponent<InstantiateRepeat>();
		repeater.transform.eulerAngles = new Vector3(0, 45, 0);
		repeater.randTime = 0.2f; repeater.whatt = Prefab("bubble");
		Engine.Step();
		// After the first frame the hub has logged exactly one line.
		Assert.Equal(new[] { "rezzing new hub!" }, Engine.Lines);
		// The w1 copy appears at the origin, not at the hub's position (5,0,0).
		Assert.Equal(Vector3.zero, GameObject.Find("w1(Clone)").transform.position);
		// After one more second there are two log lines, and each prefab has two copies.
		Engine.Run(1);
		Assert.Equal(2, Engine.Lines.Count);
		Assert.Equal(2, Count("w1(Clone)"));
		Assert.Equal(2, Count("w2(Clone)"));
		var bubble = GameObject.Find("bubble(Clone)");
		// Each bubble takes the repeater's position and 45° yaw. With randTime 0.2, one second
		// yields at least five bubbles.
		Assert.Equal(new Vector3(3, 0, 3), bubble.transform.position);
		Assert.Equal(45, bubble.transform.eulerAngles.y, 3);
		Assert.True(Count("bubble(Clone)") >= 5);
	}

	[Fact]
	public void ZapShootersFireTurnedShotsAndAimTheirForce()
	{
		// Each shooter gets its own shot prefab carrying a ConstantForce, plus a gap of 0.5.
		zapShooter Zap(string name)
		{
			var zap = Scene.Make(name, Vector3.zero).AddComponent<zapShooter>();
			zap.prefab = Scene.Make(name + "Shot", Vector3.zero);
			zap.prefab.AddComponent<ConstantForce>();
			Prefab(null, zap.prefab);
			zap.gap = 0.5f;
			return zap;
		}
		var plain = Zap("plain");
		var scan = Zap("scan");
		scan.scanBool = scan.randomize = true; scan.noFire = 2; scan.optPlayer = Scene.Make("Player", new Vector3(0, 0, 5));
		var squid = Zap("squid");
		squid.squidBool = true;
		squid.transform.eulerAngles = new Vector3(270, 0, 0);
		Engine.Step();
		// With randomize set, the first frame replaces the gap with a value from 0.5 to 4.5.
		Assert.InRange(scan.gap, 0.5f, 4.5f);
		Engine.Run(0.5f);
		// The shot is pitched 90°. The force is written on the prefab itself: -Z for the plain
		// shooter, and -X for the shooter pitched 270 with squidBool.
		Assert.Equal(new Vector3(90, 0, 0), GameObject.Find("plainShot(Clone)").transform.eulerAngles);
		Assert.Equal(new Vector3(0, 0, -0.0001f), plain.prefab.constantForce.force);
		Assert.Equal(new Vector3(-0.0001f, 0, 0), squid.prefab.constantForce.force);
		// The scanning shooter has not fired at 0.5 s; it fires after its own randomized gap.
		Assert.Null(GameObject.Find("scanShot(Clone)"));
		Engine.Run(scan.gap);
		// The scan force points +Z, the direction of optPlayer at (0,0,5).
		Assert.Equal(new Vector3(0, 0, 0.0001f), scan.prefab.constantForce.force);
		Assert.NotNull(GameObject.Find("scanShot(Clone)"));
	}

	[Fact]
	public void SpawnerMakesOneEnemyPerRingWhileItLives()
	{
		// The enemy prefab has a child with a Rigidbody, at y 2.
		var enemy = Scene.Make("squid", new Vector3(0, 2, 0));
		Scene.Make("body", new Vector3(0, 2, 0), enemy.transform).AddComponent<Rigidbody>();
		Prefab(null, enemy);
		EnemySpawnScript Spawner(Vector3 at)
		{
			// Each spawner is a trigger box holding a reference to the enemy prefab.
			var spawner = Scene.Thing("spawner", "Untagged", at);
			spawner.collider.isTrigger = true;
			var s = spawner.AddComponent<EnemySpawnScript>();
			s.spawn = enemy;
			return s;
		}
		var ring = Scene.Thing("spawnRing", "Untagged", Vector3.zero);
		EnemySpawnScript first = Spawner(new Vector3(4, 0, 4)), timed = Spawner(new Vector3(-4, 1, 4)), once = Spawner(new Vector3(4, 1, -4));
		timed.timedRelease = true;
		once.onlyOne = once.optTransform = true;
		Engine.Step();
		// Two contacts from the ring still give one squid while the first is alive.
		Engine.Contact(ring, first.gameObject);
		Engine.Contact(ring, first.gameObject);
		Assert.Equal(1, Count("squid(Clone)"));
		// The clone takes the spawner's X and Z, keeps the prefab's Y of 2, and is pitched 90°.
		Assert.Equal(new Vector3(4, 2, 4), first.unique.transform.position);
		Assert.Equal(new Vector3(90, 0, 0), first.unique.transform.eulerAngles);
		// The body child is detached before the clone is destroyed.
		first.unique.transform.GetChild(0).parent = null;
		Object.Destroy(first.unique);
		Engine.Step();
		// With the clone gone, a contact still spawns nothing while uniqueDead is active. Once it
		// is deactivated, the next contact spawns again.
		Engine.Contact(ring, first.gameObject);
		Assert.False(first.unique);
		first.uniqueDead.active = false;
		Engine.Contact(ring, first.gameObject);
		Assert.NotNull(first.unique);

		Engine.Contact(ring, timed.gameObject);
		Object.Destroy(timed.unique);
		// With timedRelease, 24 seconds after the kill are not enough to respawn, but 25.1 seconds
		// are.
		Engine.Run(24);
		Engine.Contact(ring, timed.gameObject);
		Assert.False(timed.unique);
		Engine.Run(1.1f);
		Engine.Contact(ring, timed.gameObject);
		Assert.NotNull(timed.unique);

		// With optTransform the clone uses the spawner's own position, Y of 1 included. With
		// onlyOne the spawner is destroyed by the next frame.
		Engine.Contact(ring, once.gameObject);
		Assert.Equal(new Vector3(4, 1, -4), once.unique.transform.position);
		Engine.Step();
		Assert.False(once);
	}

	static activateOne Chooser(string name)
	{
		// The three picks are hidden, inactive solids parented to the chooser.
		var chooser = Scene.Make(name, Vector3.zero).AddComponent<activateOne>();
		chooser.picks = Enumerable.Range(0, 3).Select(i => Scene.Thing(name + i, "Untagged", Vector3.zero, chooser.transform)).ToArray();
		foreach (var pick in chooser.picks) { pick.renderer.enabled = false; pick.active = false; }
		return chooser;
	}

	[Fact]
	public void ActivateOneKeepsOnePickWhenAsked()
	{
		activateOne plain = Chooser("plain"), roulette = Chooser("roulette"), freed = Chooser("freed"), timed = Chooser("timed");
		roulette.roulette = freed.deParent = timed.dieInTen = true;
		Engine.Run(0.5f);
		// Without doIt, nothing is chosen.
		Assert.Null(plain.chosen);
		plain.doIt = freed.doIt = true;
		Engine.Run(0.15f);
		// With doIt set, 0.15 s later one pick is active and visible and the other two are
		// destroyed.
		Assert.True(plain.chosen.active && plain.chosen.renderer.enabled);
		Assert.Single(plain.picks, p => p);
		// With deParent, the chosen pick is unparented and pitched 90°, and the chooser itself is
		// destroyed.
		Assert.Null(freed.chosen.transform.parent);
		Assert.Equal(new Vector3(90, 0, 0), freed.chosen.transform.eulerAngles);
		Assert.False(freed);
		// The predicate replays an index draw followed by a 0..9 draw; a result above 1 leaves the
		// roulette with no pick at all.
		SeedFor(() => { Random.Range(0, 3); return Random.Range(0, 10) > 1; });
		roulette.doIt = true;
		Engine.Run(0.15f);
		Assert.DoesNotContain(roulette.picks, p => p);
		// With dieInTen, the chooser is gone within ten seconds.
		Engine.Run(10);
		Assert.False(timed);

		// A first 0..4 draw of 3 leaves the chooser's AudioSource enabled; any other draw disables
		// it.
		SeedFor(() => Random.Range(0, 5) == 3);
		var lucky = Chooser("lucky").gameObject.AddComponent<AudioSource>();
		Engine.Step();
		SeedFor(() => Random.Range(0, 5) != 3);
		var quiet = Chooser("quiet").gameObject.AddComponent<AudioSource>();
		Engine.Step();
		Assert.True(lucky.enabled);
		Assert.False(quiet.enabled);
	}

	[Fact]
	public void RandomChoosersKeepOneOrNone()
	{
		itemSelecter Selector(string name)
		{
			var s = Scene.Make(name, Vector3.zero).AddComponent<itemSelecter>();
			s.items = new[] { Scene.Make(name + "i0", Vector3.zero), Scene.Make(name + "i1", Vector3.zero) };
			s.rItems = new[] { Scene.Make(name + "r0", Vector3.zero) };
			foreach (var g in s.items.Concat(s.rItems)) g.active = false;
			// The Step runs inside the helper, so each selector draws with the seed set just
			// before it.
			Engine.Step();
			return s;
		}
		// A first draw of 0 of 2 followed by a nonzero draw of 5 keeps one plain item. Both 0
		// keeps the rare item, and a nonzero first draw keeps nothing.
		SeedFor(() => Random.Range(0, 2) == 0 && Random.Range(0, 5) > 0);
		var item = Selector("item");
		SeedFor(() => Random.Range(0, 2) == 0 && Random.Range(0, 5) == 0);
		var rare = Selector("rare");
		SeedFor(() => Random.Range(0, 2) != 0);
		var none = Selector("none");
		Assert.True(Assert.Single(item.items, g => g).active);
		Assert.False(item.rItems[0]);
		Assert.True(rare.rItems[0].active);
		Assert.DoesNotContain(rare.items, g => g);
		Assert.DoesNotContain(none.items.Concat(none.rItems), g => g);

		var kept = Scene.Make("kept", Vector3.zero).AddComponent<ChanceDestroys>();
		// With chance 7 the object survives the frame; with the default chance it is destroyed.
		kept.chance = 7;
		var gone = Scene.Make("gone", Vector3.zero).AddComponent<ChanceDestroys>();
		var flower = Scene.Make("flower", Vector3.zero);
		flower.AddComponent<MeshFilter>();
		// The flower's mesh ends up as one of the two quads.
		var meshes = flower.AddComponent<beRandomFlower>().flowerMeshes = new[] { Scene.Quad(), Scene.Quad() };
		Engine.Step();
		Assert.True(kept);
		Assert.False(gone);
		Assert.Contains(flower.GetComponent<MeshFilter>().mesh, meshes);
	}

	// A quad of two parts, one triangle each: glass, then frame.
	static GameObject Glass(string name, Material material)
	{
		// The object sits at (2,0,1). Submesh 0 takes triangle 0-1-2 with the given material, and
		// submesh 1 takes 2-1-3 with "frame".
		var g = Scene.Make(name, new Vector3(2, 0, 1));
		var mesh = g.AddComponent<MeshFilter>().mesh = Scene.Quad();
		mesh.subMeshCount = 2;
		mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
		mesh.SetTriangles(new[] { 2, 1, 3 }, 1);
		g.AddComponent<MeshRenderer>().materials = new[] { material, new Material { name = "frame" } };
		return g;
	}

	// Each part's triangle is "Triangle 0", with its part's material.
	static GameObject Triangle(string source, Material material)
	{
		// Finds the two pieces in order, glass then frame, renaming each so the next Find moves
		// on. It checks that the glass piece is within 0.5 of the source, that the frame piece
		// holds submesh 1's corners, that the source renderer is hidden, and that no third piece
		// exists.
		var t = GameObject.Find("Triangle 0");
		t.name = "glass piece";
		var frame = GameObject.Find("Triangle 0");
		frame.name = "frame piece";
		Assert.InRange((t.transform.position - new Vector3(2, 0, 1)).magnitude, 0, 0.5f);
		Assert.Equal(material.name, t.renderer.material.name);
		Assert.Equal("frame", frame.renderer.material.name);
		Assert.Equal(new[] { new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0) }, frame.GetComponent<MeshFilter>().mesh.vertices);
		Assert.False(GameObject.Find(source).renderer.enabled);
		Assert.Null(GameObject.Find("Triangle 0"));
		return t;
	}

	[Fact]
	public void ShattersMakeOnePieceATriangle()
	{
		var glass = new Material { name = "glass" };
		var tri = Glass("tri", glass);
		tri.AddComponent<breakIntoTriangles>();
		Engine.Step();
		var piece = Triangle("tri", glass);
		// Pieces are 0.2-unit trigger boxes, and the shatter slows time to 0.2.
		Assert.True(piece.collider.isTrigger);
		Assert.Equal(new Vector3(0.2f, 0.2f, 0.2f), piece.GetComponent<BoxCollider>().size);
		Assert.Equal(0.2f, Time.timeScale);
		var at = piece.transform.position;
		Engine.Step();
		Assert.NotEqual(at, piece.transform.position);
		// The source survives 3.9 s and is gone by 4.1 s, with time back at 1. The pieces are gone
		// within ten more seconds.
		Engine.Run(3.9f);
		Assert.True(tri);
		Engine.Run(0.2f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(tri);
		Engine.Run(10);
		Assert.False(piece);

		var car = Glass("carDoor", glass);
		var breaker = car.AddComponent<justBreak>();
		Engine.Step();
		// justBreak waits until its Break coroutine is started. One second later the pieces exist,
		// and after another second the door is gone.
		breaker.StartCoroutine(breaker.Break());
		Engine.Run(1);
		piece = Triangle("carDoor", glass);
		Engine.Run(1);
		Assert.False(car);
		Assert.Equal(1, Time.timeScale);

		var split = Glass("split", glass);
		split.transform.eulerAngles = new Vector3(0, 30, 0);
		split.AddComponent<splitter>();
		Engine.Step();
		piece = Triangle("split", glass);
		// Splitter pieces are solid rather than triggers and keep the source's 30° yaw.
		Assert.False(piece.collider.isTrigger);
		Assert.Equal(30, piece.transform.eulerAngles.y, 3);
		Assert.Equal(0.2f, Time.timeScale);
		Engine.Run(4.1f);
		Assert.False(split);
	}

	[Fact]
	public void TextBreaksIntoLetters()
	{
		// "AB C" gives three letters: the space makes no letter but still pushes C further along
		// X.
		var word = Scene.Text("word", "AB C");
		var breaker = word.gameObject.AddComponent<TextBreak>();
		breaker.fudgeX = 0.1f;
		var outline = Scene.Text("outline", "O");
		outline.transform.position = new Vector3(0, 0, 3);
		outline.gameObject.AddComponent<TextBreak>().outline = true;
		var ball = Scene.Body("ball", "special", new Vector3(0, 0, 4));
		Engine.Step();
		Assert.False(word);
		// The clones are taken in Find order, each renamed so the next Find returns another.
		var letters = Enumerable.Range(0, 3).Select(i => { var l = GameObject.Find("word(Clone)"); l.name = "letter"; return l; }).ToArray();
		Assert.Null(GameObject.Find("word(Clone)"));
		Assert.Equal(new[] { "A", "B", "C" }, letters.Select(l => l.GetComponent<TextMesh>().text));
		Assert.Equal(new[] { 0, 1, 2.2f }, letters.Select(l => l.transform.position.x));
		var box = letters[1].GetComponent<BoxCollider>();
		Assert.Equal(new Vector3(0.8f, 0.8f, 1), box.size);
		Assert.Equal(new Vector3(0.1f, -0.2f, 0), box.center);
		// Letters can turn only about Y.
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, letters[2].rigidbody.constraints);

		var o = GameObject.Find("outline(Clone)");
		// The outline letter is a trigger with no Rigidbody. Touching the ball parents it to the
		// ball and removes its collider.
		Assert.True(o.collider.isTrigger);
		Assert.Null(o.rigidbody);
		Engine.Contact(o, ball);
		Engine.Step();
		Assert.Same(ball.transform, o.transform.parent);
		Assert.Null(o.collider);
	}

	[Fact]
	public void EffectsRunTheirSequences()
	{
		var point = Scene.Thing("points", "Untagged", Vector3.zero, Scene.Make("car", Vector3.zero).transform);
		// The point starts as a child of car and is unparented on the first frame. It then fades,
		// drifts along Z, grows, and is destroyed within about two seconds.
		point.AddComponent<pointEffect>();
		point.renderer.material.color = Color.white;
		// burst is shown first and swapped for burst2 at 0.2 s; the component is gone by 0.45 s.
		var burst = Scene.Make("burst", Vector3.zero).AddComponent<miniBurst>();
		burst.burst = Scene.Make("b1", Vector3.zero); burst.burst2 = Scene.Make("b2", Vector3.zero);
		var squid = Scene.Make("squid", Vector3.zero).AddComponent<squidFlash>();
		squid.gameObject.AddComponent<MeshFilter>();
		// squidFlash shows meshD first, meshW at 0.2 s, and meshN again by about 1 s.
		Mesh n = squid.meshN = Scene.Quad(), d = squid.meshD = Scene.Quad(), w = squid.meshW = Scene.Quad();
		Engine.Step();
		Assert.Null(point.transform.parent);
		Assert.True(burst.burst.active);
		Assert.False(burst.burst2.active);
		Assert.Same(d, squid.GetComponent<MeshFilter>().mesh);
		Engine.Run(0.2f);
		Assert.True(burst.burst2.active);
		Assert.False(burst.burst.active);
		Assert.Same(w, squid.GetComponent<MeshFilter>().mesh);
		Engine.Run(0.25f);
		Assert.Equal(0.95f, point.renderer.material.color.a, 3);
		Assert.Equal(0.1f, point.transform.position.z, 3);
		Assert.Equal(1.02f, point.transform.localScale.x, 3);
		Assert.False(burst);
		Engine.Run(0.6f);
		Assert.Same(n, squid.GetComponent<MeshFilter>().mesh);
		Engine.Run(1);
		Assert.False(point);
	}

	[Fact]
	public void LaserShotsBurstOnAnyHit()
	{
		GameObject Laser(bool bursts)
		{
			// Each laser is a rigid body with a force, a sound, and two inactive burst children.
			var laser = Scene.Body("laser", "Untagged", Vector3.zero);
			laser.AddComponent<ConstantForce>();
			laser.AddComponent<AudioSource>();
			var style = laser.AddComponent<laserStyle>();
			style.hitSound = Scene.Clip(1); style.burstBool = bursts;
			style.laserBurst = Scene.Make("lb", Vector3.zero, laser.transform); style.laserBurst2 = Scene.Make("lb2", Vector3.zero, laser.transform);
			return laser;
		}
		GameObject plain = Laser(false), bursting = Laser(true), wall = Scene.Thing("wall", "Untagged", Vector3.zero);
		var style2 = bursting.GetComponent<laserStyle>();
		Engine.Step();
		Assert.False(style2.laserBurst.active);
		// The plain laser is destroyed on the next frame. The bursting one plays its sound, hides,
		// shows the first burst, drops its Rigidbody and ConstantForce, shows the second burst at
		// 0.2 s, and is destroyed by 0.4 s.
		Engine.Contact(plain, wall);
		Engine.Contact(bursting, wall);
		Assert.True(bursting.audio.isPlaying);
		Assert.False(bursting.collider.enabled || bursting.renderer.enabled);
		Assert.True(style2.laserBurst.active);
		Engine.Step();
		Assert.False(plain);
		Assert.Null(bursting.rigidbody);
		Assert.Null(bursting.constantForce);
		Engine.Run(0.2f);
		Assert.True(style2.laserBurst2.active);
		Engine.Run(0.2f);
		Assert.False(bursting);
	}

	[Fact]
	public void PuckSparksAtItsHitsAndSinkItHidesAStillSpark()
	{
		// The spark is never referenced by puckControl here, only created with the name spark1.
		var spark = Scene.Make("spark1", new Vector3(9, 9, 9));
		var cat = Scene.Make("Player", Vector3.zero);
		var puck = Scene.Body("puck", "Untagged", new Vector3(0, 0, 2));
		puck.AddComponent<AudioSource>();
		var control = puck.AddComponent<puckControl>();
		control.soundA = Scene.Clip(1); control.soundB = Scene.Clip(1); control.soundC = Scene.Clip(1);
		var dead = Scene.Body("EnemyDead", "Untagged", Vector3.zero);
		dead.AddComponent<puckControl>();
		var wall = Scene.Thing("wall", "Untagged", new Vector3(0, 0, 4));
		var gate = Scene.Thing("gate", "Untagged", new Vector3(0, 0, 6));
		gate.collider.isTrigger = true;
		Engine.Step();
		// The first frame retags the puck as "special" and deactivates the object named EnemyDead.
		Assert.Equal("special", puck.tag);
		Assert.False(dead.active);
		// While the puck is tagged special, a hit leaves the spark where it is. As "puck", a hit
		// puts it at (0,0,3), between the puck at Z 2 and the wall at Z 4, and it then rises and
		// grows before hiding.
		Engine.Contact(puck, wall);
		Assert.Equal(new Vector3(9, 9, 9), spark.transform.position);
		puck.tag = "puck";
		Engine.Contact(puck, wall);
		Assert.True(spark.active);
		Assert.Equal(new Vector3(0, 0, 3), spark.transform.position);
		Engine.Run(0.12f);
		Assert.Equal(new Vector3(0, 1, 3), spark.transform.position);
		Assert.Equal(Vector3.one * 0.1f, spark.transform.localScale);
		Engine.Run(0.22f);
		Assert.Equal(Vector3.one * 0.6f, spark.transform.localScale);
		Engine.Run(0.5f);
		Assert.False(spark.active);
		puck.audio.clip = null;
		// A trigger contact sets the puck's clip to soundA or soundB.
		Engine.Contact(puck, gate);
		Assert.True(puck.audio.clip == control.soundA || puck.audio.clip == control.soundB);

		spark.active = true;
		// The spark stays active after moving at 0.5 s, and is hidden once it has stayed still for
		// about a second.
		var sink = Scene.Make("sink", Vector3.zero).AddComponent<sinkIt>();
		Engine.Run(0.5f);
		spark.transform.position += Vector3.up;
		Engine.Run(0.3f);
		Assert.True(spark.active);
		Engine.Run(0.7f);
		Assert.False(spark.active);
	}
}
