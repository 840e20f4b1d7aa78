/*
 * Tests looping and one-shot level behaviours: frame swaps, pulses, motion loops, chasers, sound,
 * glow and trail loops, set-up scripts and contact helpers. Each test attaches components to
 * objects from Make and Add and advances the engine with Step or Run. It then asserts on
 * transforms, active flags, meshes, colors and Engine.Lines. The constructor calls Engine.Reset
 * before every fact. Most tests lay out many independent components together and rely on a first
 * Engine.Step to run their start-up code before any assertion or contact. Later checks then read
 * the state after cumulative run time, so each expectation depends on the total time run before
 * it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Loops, set-up scripts and contact helpers.</summary>
public class LoopTests
{
	public LoopTests() => Engine.Reset();

	/// <summary>
	/// Loose coordinates plus an optional parent; a null parent gives null through ?. and leaves
	/// the object at the root.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) =>
		Scene.Make(name, new Vector3(x, y, z), parent?.transform);

	/// <summary>
	/// Creates the object at x and returns the added component rather than the GameObject.
	/// </summary>
	static T Add<T>(string name, float x = 0) where T : Component => Make(name, x).AddComponent<T>();

	[Fact]
	public void FrameLoopsSwapOnTheirClock()
	{
		var enemy = Add<enemyScript>("enemy");
		enemy.e1 = Make("e1"); enemy.e2 = Make("e2");
		var flyer = Add<FlyingEnemyScript>("flyer");
		flyer.enemy = Make("flying"); flyer.e1 = Make("f1"); flyer.e2 = Make("f2");
		flyer.e1.AddComponent<MeshFilter>(); flyer.e2.AddComponent<MeshFilter>();
		flyer.FF1 = Scene.Quad(); flyer.FF2 = Scene.Quad(); flyer.EE1 = Scene.Quad(); flyer.EE2 = Scene.Quad();
		var sign = Add<ElectricSign>("sign");
		sign.anim1 = Make("a1"); sign.anim2 = Make("a2"); sign.anim3 = Make("a3");
		var water = Add<waterMap>("water");
		Engine.Step();
		// After the first step, each two-frame loop shows e2 and hides e1; by 0.5 s it has swapped
		// back.
		Assert.True(enemy.e2.active && flyer.e2.active);
		Assert.False(enemy.e1.active || flyer.e1.active);
		// Putting the flying enemy at z = 1 is expected to give the flyer its FF meshes, and z =
		// -1 later its EE ones.
		flyer.enemy.transform.position = new Vector3(0, 0, 1);
		Engine.Run(0.5f);
		Assert.True(enemy.e1.active && flyer.e1.active);
		// The sign shows anim1 alone at about 0.5 s and anim2 alone by 0.95 s.
		Assert.Equal(new[] { true, false, false }, new[] { sign.anim1, sign.anim2, sign.anim3 }.Select(a => a.active));
		Assert.Equal(0, water.transform.eulerAngles.z);
		Engine.Run(0.45f);
		Assert.Equal(new[] { false, true, false }, new[] { sign.anim1, sign.anim2, sign.anim3 }.Select(a => a.active));
		Engine.Run(0.1f);
		Assert.Same(flyer.FF1, flyer.e1.GetComponent<MeshFilter>().mesh);
		// The water map is at 0 on z at 0.5 s and at 180 by about 1.05 s.
		Assert.Equal(180, water.transform.eulerAngles.z);
		flyer.enemy.transform.position = new Vector3(0, 0, -1);
		Engine.Run(1);
		Assert.Same(flyer.EE2, flyer.e2.GetComponent<MeshFilter>().mesh);
	}

	[Fact]
	public void PulsesGrowEveryThirtyFrames()
	{
		var pulse = Add<gr>("pulse");
		var big = Add<gr>("big");
		big.bigBounce = big.reversi = true;
		var seen = new System.Collections.Generic.HashSet<(float, float)>();
		// Records the pair of x scales on each of 90 frames.
		for (int i = 0; i < 90; i++) { Engine.Step(); seen.Add((pulse.transform.localScale.x, big.transform.localScale.x)); }
		// The recorded pairs must include both listed pairs: plain at 1 with big at 1.9, and plain
		// at 1.1 with big at 1.7.
		Assert.Superset(new System.Collections.Generic.HashSet<(float, float)> { (1, 1.9f), (1.1f, 1.7f) }, seen);
	}

	[Fact]
	public void MotionLoopsMoveOnTheirClock()
	{
		var arrow = Add<indArrowUpDownDie>("arrow");
		arrow.gameObject.AddComponent<MeshRenderer>();
		// Starts at local y 1; over 120 frames it must dip to 0.8.
		arrow.transform.localPosition = new Vector3(0, 1, 0);
		var tentacle = Add<tentacleMove>("tentacle");
		tentacle.zBool = true; tentacle.amount = 5;
		var spinner = Add<slowlyRotate>("spinner");
		var star = Add<shurikenRotate>("star");
		var shaky = Add<ShakyCat>("shaky", 2);
		var hop = Add<jumpyCat>("hop", 4);
		var level = Add<keepLocalZero>("level");
		level.transform.parent = Make("turned").transform;
		// keepLocalZero must keep the world rotation at zero even under a parent turned 40 on y.
		level.transform.parent.eulerAngles = new Vector3(0, 40, 0);
		var map = Add<lockZonMap>("map");
		var rider = Add<keepLevel>("rider");
		// While pa has no parent, the rider stays at the origin.
		rider.pa = Make("pa", 3, 0, 2); rider.increase = 1; rider.additive = 0.1f;
		var shrink = Make("shrink", 0, 0, 0, Make("holder")).AddComponent<scaleDown>();
		var slide = Add<transformTranslate>("slide", 1);
		slide.xx = 0.5f; slide.dist = 2;
		var walker = Add<patrol>("walker", 10);
		Scene.Text("score", "0");
		walker.step = 1; walker.dist = 1.5f;
		walker.transform.localEulerAngles = new Vector3(30, 0, 0);
		var swing = Add<pendulum>("swing");
		// Starts at 200 on y, between min 100 and max 260; the test expects torque y to become
		// force 3.
		swing.force = 3; swing.min = 100; swing.max = 260;
		swing.rotator = Make("rotator");
		swing.rotator.AddComponent<ConstantForce>();
		swing.transform.eulerAngles = new Vector3(0, 200, 0);
		Engine.Step();
		float lowest = 1, tentacleMax = 0, tentacleMin = 360, hopped = 0, slid = 0;
		for (int i = 0; i < 120; i++)
		{
			// The star is moved 0.2 along x each frame; it is expected to spin while moving.
			star.transform.position += new Vector3(0.2f, 0, 0);
			Engine.Step();
			lowest = System.Math.Min(lowest, arrow.transform.localPosition.y);
			float z = tentacle.transform.localEulerAngles.z;
			if (z < 180) tentacleMax = System.Math.Max(tentacleMax, z); else tentacleMin = System.Math.Min(tentacleMin, z);
			// The shake must stay within 0.03 of its x of 2.
			Assert.InRange(shaky.transform.position.x, 1.97f, 2.03f);
			// The hop stays within z 0 to 0.3 and must reach at least 0.2.
			Assert.InRange(hop.transform.position.z, 0, 0.3f);
			hopped = System.Math.Max(hopped, hop.transform.position.z);
			slid = System.Math.Max(slid, slide.transform.position.x);
			// The walker at x 10 with step 1 is at 9 after the first loop step.
			if (i == 0) Assert.Equal(new Vector3(9, 0, 0), walker.transform.position);
			// By frame 15 it has turned: y is 180 and its tilt of 30 on x reads 330.
			if (i == 15) Assert.Equal(new Vector3(330, 180, 0), walker.transform.localEulerAngles);
		}
		Assert.Equal(0.8f, lowest, 4);
		Assert.InRange(tentacleMax, 17.5f, 27.5f); // turns once past swing
		Assert.InRange(tentacleMin, 332.5f, 342.5f);
		Assert.NotEqual(0, spinner.transform.localEulerAngles.z);
		Assert.NotEqual(0, star.transform.localEulerAngles.z);
		Assert.Equal(Vector3.zero, level.transform.rotation.eulerAngles);
		// lockZonMap puts the map at y -1.87.
		Assert.Equal(-1.87f, map.transform.position.y);
		Assert.Equal(Vector3.zero, rider.transform.position);
		// scaleDown detaches its object from the holder and later deactivates it.
		Assert.Null(shrink.transform.parent);
		Assert.True(hopped >= 0.2f);
		Assert.Equal(2.5f, slid, 4); // slides to home + dist, then back to home
		Assert.Equal(3, swing.rotator.constantForce.torque.y);
		// Once pa has a parent, the rider rises to y 5.9, moves past z 2, grows, and is destroyed
		// within another 0.3 s.
		rider.pa.transform.parent = Make("truck").transform;
		Engine.Run(0.17f);
		Assert.Equal(5.9f, rider.transform.position.y);
		Assert.True(rider.transform.position.z > 2);
		Assert.True(rider.transform.localScale.x > 1);
		Engine.Run(0.3f);
		Assert.False(rider);
		Assert.False(shrink.gameObject.active);
		// Parented under the motionless pa and no longer moved, the star must keep its angle.
		star.transform.parent = rider.pa.transform;
		float still = star.transform.localEulerAngles.z;
		Engine.Run(0.2f);
		Assert.Equal(still, star.transform.localEulerAngles.z);
	}

	[Fact]
	public void FollowersLerpersAndRollersChaseTheirTargets()
	{
		var cat = new CatLevel();
		var lerper = Add<Lerp2Other>("lerper", 4);
		lerper.target = Make("home", 0, 0, 4).transform;
		var follower = Add<follow>("follower", -5);
		follower.gameObject.AddComponent<CharacterController>();
		follower.gameObject.AddComponent<AudioSource>();
		follower.player = cat.cat.transform; follower.speed = 3;
		var all = Add<LerpAll>("all");
		all.l = new[] { lerper }; all.otherCat = follower;
		var ball = Add<RollABall>("ball", 6);
		ball.gameObject.AddComponent<BoxCollider>();
		ball.speed = 60;
		var pinned = Add<follow>("pinned", 7);
		pinned.gameObject.AddComponent<CharacterController>();
		pinned.player = cat.cat.transform;
		// The accelerometer tilts toward +x; the ball is expected to move toward +z and roll on x.
		Engine.Acceleration = new Vector3(1, 0, 0);
		Engine.Step();
		// After start-up, the follower's speed reads 5 instead of the 3 set above.
		Assert.Equal(5, follower.speed);
		Engine.Run(1);
		// The follower that has no explicit speed is expected to sit at y 0.630005 after a second.
		Assert.Equal(0.630005f, pinned.transform.position.y, 4);
		Assert.InRange(follower.transform.position.x, -4.5f, -1);
		Assert.True(ball.transform.position.z > 0);
		Assert.NotEqual(0, ball.transform.eulerAngles.x);
		Engine.Run(7);
		// After 8 s in total, the lerper is within 0.01 of home at z 4.
		Assert.True((lerper.transform.position - new Vector3(0, 0, 4)).magnitude < 0.01f);
	}

	[Fact]
	public void SoundGlowAndTrailLoops()
	{
		var trail = Make("trail").AddComponent<TrailRenderer>();
		trail.gameObject.AddComponent<managerString>();
		var glow = Make("glow");
		var tint = glow.AddComponent<GlowEffect>();
		var assist = glow.AddComponent<COLORassist>();
		assist.min = 0.2f; assist.max = 0.4f; assist.a = 0.5f; assist.speed = 0.1f;
		var fader = Add<delayAudioPlay>("fader");
		fader.gameObject.AddComponent<AudioSource>().clip = Scene.Clip(10);
		// With a 0.5 s wait and fade on, the clip is playing by 0.6 s at volume 0 and reaches
		// volume 1 by 2.7 s.
		fader.wait = 0.5f; fader.fade = true;
		var radio = Add<playRandomSound>("radio");
		radio.gameObject.AddComponent<AudioSource>();
		radio.sounds = new[] { Scene.Clip(1.5f), Scene.Clip(1.5f) };
		// Each of the two 1.5 s clips can outlast a 1 to 2 s wait.
		radio.minWait = 1; radio.maxWait = 2;
		Add<enemyMouth>("mouth");
		Engine.Step();
		Assert.Contains(radio.audio.clip, radio.sounds);
		Assert.True(radio.audio.isPlaying);
		Engine.Run(0.2f);
		// A still trail holds a time of 1000000; after moving one unit per frame for ten frames it
		// drops to 1 to 18.
		Assert.Equal(1000000, trail.time);
		// The glow's red stays within COLORassist's 0.2 to 0.4, and its alpha is fixed at a = 0.5.
		Assert.InRange(tint.glowTint.r, 0.2f, 0.4f);
		Assert.Equal(0.5f, tint.glowTint.a);
		Engine.Run(0.4f);
		Assert.True(fader.audio.isPlaying);
		Assert.Equal(0, fader.audio.volume);
		for (int i = 0; i < 10; i++) { trail.transform.position += Vector3.right; Engine.Step(); }
		Assert.InRange(trail.time, 1, 18);
		Engine.Run(2.1f);
		Assert.Equal(1, fader.audio.volume);
		Assert.True(radio.audio.isPlaying); // the next clip, after one that outlasted its wait
		// The first two logged lines are expected to be "shooter active!".
		Assert.Equal(new[] { "shooter active!", "shooter active!" }, Engine.Lines.Take(2));
	}

	[Fact]
	public void SetUpScriptsDoTheirOneChange()
	{
		// A child named "<parent> kid" at the parent's origin, used to check effects on
		// descendants.
		GameObject Kid(GameObject parent) => Make(parent.name + " kid", 0, 0, 0, parent);
		var hide = Add<HideOnAwake>("hide").gameObject;
		var close = Add<closeOnce>("close").gameObject;
		var closeKid = Kid(close);
		var deact = Add<deactivateOnAwake>("deact").gameObject;
		var other = Add<deactivateOther>("other");
		other.r = Make("r");
		var rKid = Kid(other.r);
		var later = Add<activateGameObject>("later");
		// The target starts hidden and must appear only after the 0.5 s delay.
		later.delay = 0.5f; later.that = Make("that"); later.that.active = false;
		var wake = Add<awake2>("wake");
		wake.a = Make("a"); wake.b = Make("b");
		var bKid = Kid(wake.b);
		// awake2 must activate a, b and b's child.
		wake.a.active = wake.b.active = bKid.active = false;
		var recursive = Add<setRecursiveOther>("recursive");
		recursive.delay = 0.2f; recursive.that = Make("that2");
		var thatKid = Kid(recursive.that);
		// setRecursiveOther must, after its 0.2 s delay, activate the target and its child.
		recursive.that.active = thatKid.active = false;
		var starter = Add<setactiveonstart>("starter");
		var shown = new[] { Make("sa"), Make("sb"), Make("sc") };
		starter.a = shown[0]; starter.b = shown[1]; starter.c = shown[2];
		foreach (var g in shown) g.active = false;
		// setactiveonstart shows a, b and c and hides d to g.
		starter.d = Make("sd"); starter.e = Make("se"); starter.f = Make("sf"); starter.g = Make("sg");
		// This object sits under a box at x 5; deParent must remove the parent, and the object is
		// inactive by 5.6 s.
		var loose = Make("loose", 1, 0, 0, Make("box", 5)).AddComponent<deParent>();
		var timer = Add<DestroyAtSetTime>("timer");
		// rip 1: the timer component is gone by 1.1 s.
		timer.rip = 1;
		var fence = Scene.Thing("fence", "Untagged", Vector3.zero);
		// The collider starts disabled; WaitActivateCollider re-enables it by 0.5 s.
		fence.collider.enabled = false;
		fence.AddComponent<WaitActivateCollider>();
		var flat = Add<Wait1SecThanRotate>("flat");
		var turns = new[] { Add<RandomRotateOnY>("ry").transform, Add<randomRotation>("rr").transform, Add<titleRotate>("tr").transform };
		// RandomRotateOnY must keep x 10 and z 20 and change only y, and every random y is
		// expected to be a whole number of degrees.
		turns[0].eulerAngles = new Vector3(10, 0, 20);
		var zero = Add<titleZeroRot>("zero");
		var offset = Add<randomoffset>("offset");
		// The offsets stay within ±0.5 on x and ±0.25 on y; the object is destroyed by 9.6 s.
		offset.xx = 0.5f; offset.yy = 0.25f;
		var painted = Scene.Thing("painted", "Untagged", Vector3.zero);
		painted.AddComponent<assignColor>().clr = Color.cyan;
		var tinted = Scene.Thing("tinted", "Untagged", Vector3.zero);
		tinted.AddComponent<changeColorTextMesh>().myColor = Color.black;
		var reddened = Scene.Thing("reddened", "Untagged", Vector3.zero);
		// The GUI text material turns red by 3.1 s.
		reddened.AddComponent<changeColorGUIText>();
		var settle = Scene.Body("settle", "Untagged", new Vector3(0, 3, 0));
		// fortyEightOnY puts the body at y 0.48 with all constraints frozen, and loosens them to
		// FreezeRotation by 0.5 s.
		settle.AddComponent<fortyEightOnY>();
		var lander = Scene.Body("lander", "Untagged", new Vector3(0, 3, 0));
		lander.AddComponent<LockYonContact>();
		Engine.Step();
		Assert.False(hide.active || close.active || closeKid.active || deact.active || other.r.active || rKid.active);
		Assert.True(wake.a.active && wake.b.active && bKid.active);
		Assert.True(shown.All(g => g.active));
		Assert.False(starter.d.active || starter.e.active || starter.f.active || starter.g.active);
		Assert.Null(loose.transform.parent);
		Assert.Equal(new Vector3(90, 0, 0), flat.transform.eulerAngles);
		Assert.Equal(new Vector3(10, turns[0].eulerAngles.y, 20), turns[0].eulerAngles);
		Assert.Equal(90, turns[2].eulerAngles.x);
		foreach (var t in turns) Assert.Equal(System.Math.Round(t.eulerAngles.y), t.eulerAngles.y, 4);
		Assert.Equal(new Vector3(90, 0, 0), zero.transform.eulerAngles);
		Assert.InRange(offset.transform.position.x, -0.5f, 0.5f);
		Assert.InRange(offset.transform.position.y, -0.25f, 0.25f);
		Assert.Equal(Color.cyan, painted.renderer.material.color);
		Assert.Equal(Color.black, tinted.renderer.material.color);
		Assert.Equal(0.48f, settle.transform.position.y);
		Assert.Equal(RigidbodyConstraints.FreezeAll, settle.rigidbody.constraints);
		// Plain wall and floor contacts leave the constraints free.
		Engine.Contact(lander, Scene.Thing("wall", "Untagged", Vector3.zero));
		Engine.Contact(lander, Scene.Thing("floor", "Untagged", Vector3.zero));
		Assert.Equal(RigidbodyConstraints.None, lander.rigidbody.constraints);
		// Once the lander's collider is a trigger, touching the floor removes LockYonContact and
		// sets some constraints.
		lander.collider.isTrigger = true;
		Engine.Contact(lander, GameObject.Find("floor"));
		Engine.Step();
		Assert.Null(lander.GetComponent<LockYonContact>());
		Assert.NotEqual(RigidbodyConstraints.None, lander.rigidbody.constraints);
		Assert.False(later.that.active || fence.collider.enabled || thatKid.active);
		Engine.Run(0.5f);
		Assert.True(later.that.active && fence.collider.enabled && thatKid.active);
		Assert.Equal(RigidbodyConstraints.FreezeRotation, settle.rigidbody.constraints);
		Engine.Run(0.6f);
		Assert.False(timer);
		Engine.Run(2);
		Assert.Equal(Color.red, reddened.renderer.material.color);
		Engine.Run(2.5f);
		Assert.False(loose.gameObject.active);
		Engine.Run(4);
		Assert.False(offset);
	}

	[Fact]
	public void ContactHelpersActOnThePlayer()
	{
		var cat = new CatLevel();
		cat.cat.AddComponent<Push>();
		var gutter = Scene.Thing("gutter", "Untagged", Vector3.zero);
		gutter.collider.isTrigger = true;
		gutter.AddComponent<GutterScript>();
		var crate = Scene.Body("crate", "Untagged", new Vector3(1, 0, 0));
		var sign = Scene.Thing("sign", "Untagged", Vector3.zero);
		sign.collider.isTrigger = true;
		var say = sign.AddComponent<sayScript>();
		say.a = "MIND THE GAP"; say.dest = true; say.g = Scene.Text("g", "").gameObject; say.g2 = Scene.Text("g2", "").gameObject;
		var switcher = Scene.Thing("switcher", "Untagged", Vector3.zero);
		switcher.collider.isTrigger = true;
		var hider = switcher.AddComponent<HideShowForPlayer>();
		hider.hide = true; hider.switches = Make("bridge");
		var killer = Scene.Thing("killer", "Untagged", Vector3.zero);
		killer.collider.isTrigger = true;
		killer.AddComponent<deleteEnemies>();
		var step = Scene.Thing("step", "Untagged", Vector3.zero);
		var stepper = Scene.Body("stepper", "Untagged", new Vector3(-2, 0, 0));
		step.AddComponent<jigglePlayerIfStep>().player = stepper;
		step.AddComponent<AttachToPlayer>();
		GameObject enemy = Scene.Body("enemy", "Untagged", Vector3.zero), dead = Scene.Body("EnemyDead", "Untagged", Vector3.zero);
		var raft = Make("raft");
		cat.cat.transform.parent = raft.transform;
		cat.cat.transform.position = new Vector3(0, 2, 0);
		Engine.Step();

		// The gutter unparents the cat from the raft and drops it from y 2 to 0.630005.
		Engine.Contact(cat.cat, gutter);
		Assert.Null(cat.cat.transform.parent);
		Assert.Equal(0.630005f, cat.cat.transform.position.y);
		cat.Walk(new Vector3(3, Scene.Floor, 0), 0.1f);
		// With Push on the cat, walking into the crate moves it past x 1.
		Engine.Contact(cat.cat, crate);
		Engine.Step();
		Assert.True(crate.transform.position.x > 1);
		var plank = Scene.Body("plank", "Untagged", new Vector3(2, 5, 0));
		cat.cat.transform.position = new Vector3(3, 6.5f, 0);
		// Moving the cat down onto the plank is expected to push the plank below y 5 and tilt it
		// on z.
		cat.cat.GetComponent<CharacterController>().Move(new Vector3(0, -1, 0));
		Engine.Contact(cat.cat, plank);
		Engine.Step();
		Assert.True(plank.transform.position.y < 5);
		Assert.NotEqual(0, plank.transform.eulerAngles.z);

		Engine.Contact(cat.cat, sign);
		// The sign writes its text into g2's TextMesh and shows g; 3.5 s later g is hidden and the
		// collider and sayScript are destroyed.
		Assert.Equal("MIND THE GAP", say.g2.GetComponent<TextMesh>().text);
		Assert.True(say.g.active);
		Engine.Contact(cat.cat, switcher);
		// With hide set, touching the switcher hides the bridge.
		Assert.False(hider.switches.active);
		Engine.Contact(enemy, killer);
		Engine.Contact(dead, killer);
		Engine.Contact(crate, killer);
		Engine.Contact(stepper, step);
		Engine.Contact(crate, step);
		Engine.Step();
		// The killer destroys the "enemy" and "EnemyDead" bodies and leaves the crate.
		Assert.False(enemy || dead);
		Assert.True(crate);
		// The contacts above must log exactly these five lines in this order.
		Assert.Equal(new[] { "debug", "!!", "okay", "debug", "okay" }, Engine.Lines);
		Engine.Run(3.5f);
		Assert.False(say.g.active);
		Assert.Null(sign.collider);
		Assert.False(say);

		var deep = gutter.GetComponent<GutterScript>();
		// With deparentBool on, a cat touching the gutter from y 3 is back at 0.630005 within 0.5
		// s.
		deep.deparentBool = true;
		cat.cat.transform.position = new Vector3(3, 3, 0);
		Engine.Contact(cat.cat, gutter);
		Engine.Run(0.5f);
		Assert.Equal(0.630005f, cat.cat.transform.position.y, 4);
	}
}
