/*
 * Drives the cat level through the test engine. Each test builds a CatLevel, adds scene objects,
 * then steps or runs frames while feeding touches, taps or contacts. It then asserts on
 * transforms, tags, texts and pose renderers. Timings are pinned by running just short of and just
 * past a threshold, such as 0.4 and then 0.5 seconds for eating. Shifter builds a skin mesh with a
 * uvShift for the tests that read texture offsets.
 */
using UnityEngine;
using Xunit;

/// <summary>The cat's jobs.</summary>
public class CatTests
{
	/// <summary>
	/// Walk positions below are -4 plus whole Steps: one frame of walking gives -4 + 0.0833 =
	/// -3.9167, and three give -3.75.
	/// </summary>
	const float Step = 5 / 60f; // the cat's walk in one frame at speed 5

	/// <summary>
	/// The cast to Vector3 sets z to 0, so only u and v are compared, within 1e-5 to absorb
	/// rounding of values such as 0.25005.
	/// </summary>
	static void Near(Vector2 expected, Vector2 actual) => Assert.True(((Vector3)expected - actual).magnitude < 1e-5f, $"{expected} != {actual}");

	/// <summary>
	/// Measures horizontal distance only, so a cat standing at a different height from the target
	/// point still counts as arrived.
	/// </summary>
	static float Flat(GameObject g, Vector3 p) => new Vector3(g.transform.position.x - p.x, 0, g.transform.position.z - p.z).magnitude;

	[Fact]
	public void TapOnFloorWalksCatThereFromTheTouchsSecondFrame()
	{
		var level = new CatLevel();
		level.cat.transform.position = new Vector3(-4, 0.630005f, 0);
		Engine.Step();
		var spot = new Vector3(0, Scene.Floor, 0);
		// The Began frame leaves the cat at x -4; it first moves on the Stationary frame, which
		// the test name calls the touch's second frame.
		level.Touch(spot, TouchPhase.Began);
		Assert.Equal(-4, level.cat.transform.position.x, 4);
		level.Touch(spot, TouchPhase.Stationary);
		Assert.Equal(Step - 4, level.cat.transform.position.x, 3);
		Engine.SetTouches();
		Engine.Step();
		Assert.Equal(2 * Step - 4, level.cat.transform.position.x, 3); // on after the finger lifts
		// Two stationary fingers still move the cat one Step in that frame, not two.
		var finger = new Touch { phase = TouchPhase.Stationary, tapCount = 1 };
		Engine.SetTouches(finger, finger);
		Engine.Step();
		Assert.Equal(3 * Step - 4, level.cat.transform.position.x, 3); // one step a frame with two fingers
		Engine.SetTouches();
		// Raising the cat one unit before the one-second run checks two things: that it keeps
		// walking to the spot, ending within one Step of it horizontally, and that it drops back
		// to y 0.630005.
		level.cat.transform.position += Vector3.up;
		Engine.Run(1);
		Assert.True(Flat(level.cat, spot) <= Step + 1e-3f);
		Assert.Equal(0.630005f, level.cat.transform.position.y, 4); // it fell back to the floor
		// A further frame with no touches must leave the cat where it stopped.
		var stop = level.cat.transform.position;
		Engine.Step();
		Assert.Equal(stop, level.cat.transform.position);
	}

	[Fact]
	public void WalkRules_OutOfBoundsSpawnAndEndGame()
	{
		var level = new CatLevel();
		Scene.Thing("wall", "outOfBounds", new Vector3(4, 0, 0));
		// After the first frame the cat stands at the PlayerSpawn position.
		Scene.Make("PlayerSpawn", new Vector3(-2, 0.630005f, 1));
		Engine.Step();
		Assert.Equal(new Vector3(-2, 0.630005f, 1), level.cat.transform.position);

		// Half a second of walking toward the outOfBounds wall at x 4 ends with the cat back at
		// the spawn point.
		level.Walk(new Vector3(4, 0, 0), 0.5f);
		Assert.Equal(new Vector3(-2, 0.630005f, 1), level.cat.transform.position);

		level.tap.OnEndGame();
		Assert.False(level.tap.enabled);
	}

	[Fact]
	public void TapPicksUpBallAndDoubleTapThrowsIt()
	{
		var level = new CatLevel();
		// A special-tagged ball two units away is within pickup reach. Once carried, it is
		// parented to the cat at local (0, 0.3, 0.75), kinematic, and a trigger.
		level.tap.lRaise = 0.2f;
		var ball = Scene.Body("ball", "special", new Vector3(2, 0, 0));
		Engine.Step();
		level.Touch(ball.transform.position, TouchPhase.Began);
		level.Touch(ball.transform.position, TouchPhase.Stationary);
		Assert.Equal("carrying", ball.tag);
		Assert.Same(level.cat.transform, ball.transform.parent);
		Assert.True(ball.rigidbody.isKinematic);
		Assert.True(ball.collider.isTrigger);
		Assert.Equal(new Vector3(0, 0.3f, 0.75f), ball.transform.localPosition);

		level.Walk(new Vector3(6, Scene.Floor, 0), 0.5f);
		// A double tap (tap count 2) at the cat's own spot throws the ball: it is unparented,
		// dynamic and tagged puck.
		level.Tap(level.cat.transform.position, 2);
		Assert.Null(ball.transform.parent);
		Assert.False(ball.rigidbody.isKinematic);
		Assert.Equal("puck", ball.tag);
		// The ball's lead over the cat must grow by more than 2 units within 0.2 s, and by 0.3 s
		// its tag has gone back to special.
		float ahead = ball.transform.position.x - level.cat.transform.position.x;
		Engine.Run(0.2f);
		Assert.True(ball.transform.position.x - level.cat.transform.position.x > ahead + 2);
		Engine.Run(0.1f);
		Assert.Equal("special", ball.tag);
	}

	[Fact]
	public void CarryRules_TooFarToPickUpAndNoDropWhileTheKeyIsHeld()
	{
		var level = new CatLevel();
		// At x 4 the ball is too far for a tap to pick it up, so it stays special and unparented.
		var ball = Scene.Body("ball", "special", new Vector3(4, 0, 0));
		level.key.transform.position = new Vector3(-2, 0, 0);
		Engine.Step();
		level.Tap(ball.transform.position);
		Assert.Equal("special", ball.tag);
		Assert.Null(ball.transform.parent);

		// While the key is carried, a double tap does not drop it.
		level.Tap(level.key.transform.position);
		level.Tap(level.cat.transform.position, 2);
		Assert.Same(level.cat.transform, level.key.transform.parent);
	}

	[Fact]
	public void ShortTapBoardsPlatformAndStepsOffToTheGround()
	{
		var level = new CatLevel();
		// The cat boards with a tap at y 2.630005 on the platform. After ten 0.02 s steps it
		// stands one unit above that tap point, at (3, 3.630005, 0.5).
		var platform = Scene.Thing("platform", "platform", new Vector3(3, 1.630005f, 0));
		platform.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		var ball = Scene.Body("ball", "special", new Vector3(1.5f, 0, 0));
		Engine.Step();
		// Carrying the ball first shows that boarding releases it without throwing it, since its
		// tag is not puck.
		level.Tap(ball.transform.position);
		level.Tap(new Vector3(3, 2.630005f, 0.5f));
		Assert.Same(platform.transform, level.cat.transform.parent);
		Assert.True(level.poses.platformBool);
		Assert.Null(ball.transform.parent);
		Assert.NotEqual("puck", ball.tag);
		for (int i = 0; i < 10; i++) Engine.Step(0.02f);
		Assert.Equal(new Vector3(3, 3.630005f, 0.5f), level.cat.transform.position);

		// A floor tap at x 8.5 does not take the cat off the platform. The later tap at (5, 2)
		// does, and the cat lands there at y 0.630005.
		level.Tap(new Vector3(8.5f, Scene.Floor, 0));
		Engine.Run(0.3f);
		Assert.Equal(new Vector3(3, 3.630005f, 0.5f), level.cat.transform.position);

		level.Tap(new Vector3(5, Scene.Floor, 2));
		Assert.Null(level.cat.transform.parent);
		for (int i = 0; i < 10; i++) Engine.Step(0.02f);
		Assert.Equal(new Vector3(5, 0.630005f, 2), level.cat.transform.position);
	}

	[Fact]
	public void CatEatsFishTreat()
	{
		var level = new CatLevel();
		var treat = Scene.Thing("fishTreat", "Untagged", new Vector3(1, 0, 0));
		Engine.Step();
		// Eating waits: the treat is still active after 0.4 s and gone by 0.5 s.
		Engine.Contact(level.cat, treat);
		Engine.Run(0.4f);
		Assert.True(treat.active);
		Engine.Run(0.1f);
		Assert.False(treat.active);
		Assert.Equal("20", level.score.text);
		Assert.Equal(0.5625f, level.healthInd.transform.localScale.x);
		Assert.Equal("x1", level.food.text);
		Assert.Equal(180, level.healthInd.transform.localEulerAngles.y);
	}

	[Fact]
	public void EatRules_BugsCountTowardTheKeyHealthStopsAtOneAndAHiddenTreatGivesNothing()
	{
		var level = new CatLevel();
		// A goal of one item with the key hidden lets a single bug reveal the key and set the goal
		// text to 1.
		level.tap.goalBool = true;
		level.tap.goalAmount = 1;
		level.key.active = false;
		level.healthInd.transform.localScale = new Vector3(0.9f, 1, 1);
		// A 1 s eatBlip delays the score: it is still 0 at 0.5 s and 50 by 1.5 s.
		level.tap.eatBlip = Scene.Clip(1);
		var bug = Scene.Thing("foodBug", "Untagged", new Vector3(1, 0, 0));
		var dry = Scene.Thing("dryXTreat", "Untagged", new Vector3(-1, 0, 0));
		var hidden = Scene.Thing("fishTreat", "Untagged", new Vector3(0, 0, 1));
		Engine.Step();
		Engine.Contact(level.cat, bug);
		Engine.Run(0.5f);
		Assert.False(bug.active);
		Assert.Equal("0", level.score.text); // the eat sound plays out first
		Engine.Run(1);
		Assert.Equal("50", level.score.text);
		Assert.Equal("x3", level.vic.text);
		// Health set to 0.9 before eating stops at 1 instead of going past it.
		Assert.Equal(1, level.healthInd.transform.localScale.x);
		Assert.Equal("1", level.goal.text);
		Assert.True(level.key.active);

		// From 0.4 health, a dryXTreat with a 0.1 s blip adds 0.01 health and 10 points, taking
		// the score from 50 to 60.
		level.healthInd.transform.localScale = new Vector3(0.4f, 1, 1);
		level.tap.eatBlip = Scene.Clip(0.1f);
		Engine.Contact(level.cat, dry);
		Engine.Run(0.5f);
		Assert.Equal("60", level.score.text);
		Assert.Equal(0.41f, level.healthInd.transform.localScale.x, 4);

		// The hidden treat is touched and stepped once, then deactivated before the eat delay
		// ends, so the score stays at 60.
		Engine.Contact(level.cat, hidden);
		Engine.Step();
		hidden.active = false;
		Engine.Run(0.5f);
		Assert.Equal("60", level.score.text);
		Assert.Equal("x2", level.food.text);
	}

	/// <summary>
	/// Builds a quad with a uvShift at xOffset 0.25 and makes it the level's only shifter, so a
	/// skin change can be read from the mesh's uv[2].
	/// </summary>
	static (GameObject shifter, Mesh mesh) Shifter(CatLevel level)
	{
		var shifter = Scene.Make("shifterSkin", Vector3.zero);
		var mesh = Scene.Quad();
		shifter.AddComponent<MeshFilter>().mesh = mesh;
		shifter.AddComponent<uvShift>().xOffset = 0.25f;
		level.tap.shifters = new[] { shifter };
		return (shifter, mesh);
	}

	[Fact]
	public void NinjaShifterGivesStarsNinjaSkinAndTheLaser()
	{
		var level = new CatLevel();
		var (shifter, mesh) = Shifter(level);
		var power = Scene.Thing("ninjaShifter", "LB", new Vector3(1, 0, 0));
		// Two eye points on the cat at x 0.2 and -0.2; each shot must start one unit above one of
		// them.
		level.tap.eyeTarget = Scene.Make("eye", new Vector3(0.2f, 0.8f, 0), level.cat.transform).transform;
		level.tap.eyeTarget2 = Scene.Make("eye2", new Vector3(-0.2f, 0.8f, 0), level.cat.transform).transform;
		// The laser is registered as an asset, so shots appear as !laser(Clone) objects.
		level.tap.laserBeam = Scene.Make("!laser", Vector3.zero);
		Engine.Asset(level.tap.laserBeam);
		level.tap.sleepShot = Scene.Thing("sleepShot", "Untagged", Vector3.zero);
		level.tap.sleepShot.renderer.enabled = false;
		Engine.Step();
		// The ninjaShifter adds 1000 points and puts uv[2] at (0.25005, 0.7). That is 0.25 in u
		// beyond the (0.00005, 1) that CatTransform restores later.
		Engine.Contact(level.cat, power);
		Engine.Run(0.5f);
		Assert.Equal("1000", level.score.text);
		Assert.True(level.tap.ninjaBool && level.tap.laserBool);
		foreach (var star in level.stars) Assert.Same(level.cat.transform, star.transform.parent);
		Near(new Vector2(0.25005f, 0.7f), shifter.GetComponent<MeshFilter>().mesh.uv[2]);

		var eyes = level.tap.eyeTarget.position + Vector3.up;
		level.Tap(new Vector3(3, Scene.Floor, 0), 2);
		var shot = GameObject.Find("!laser(Clone)");
		Assert.Equal(eyes, shot.transform.position);
		// Renaming each clone lets the next Find see only a new shot. The second shot, 0.15 s
		// later, comes from eyeTarget2, so the eyes take turns.
		shot.name = "first";
		Engine.Run(0.15f);
		level.Tap(new Vector3(3, Scene.Floor, 0), 2);
		Assert.Equal(level.tap.eyeTarget2.position + Vector3.up, GameObject.Find("!laser(Clone)").transform.position);

		GameObject.Find("!laser(Clone)").name = "second";
		// While the sleepShot renderer is visible, a double tap fires nothing.
		level.tap.sleepShot.renderer.enabled = true;
		Engine.Run(0.15f);
		level.Tap(new Vector3(3, Scene.Floor, 0), 2);
		Assert.Null(GameObject.Find("!laser(Clone)"));
		level.tap.sleepShot.renderer.enabled = false;
		Engine.SetTouches();
		Engine.Step();
		// Two Began double touches on consecutive frames make only one clone.
		level.Touch(new Vector3(3, Scene.Floor, 0), TouchPhase.Began, 2);
		GameObject.Find("!laser(Clone)").name = "third";
		level.Touch(new Vector3(3, Scene.Floor, 0), TouchPhase.Began, 2);
		Assert.Null(GameObject.Find("!laser(Clone)")); // not again within 0.11 s

		// CatTransform undoes the shifter. The flags go off, and the stars are freed, tagged
		// special and placed 7000 ahead of the cat in z. uv[2] goes back to (0.00005, 1).
		level.tap.CatTransform();
		Assert.False(level.tap.ninjaBool || level.tap.laserBool);
		foreach (var star in level.stars)
		{
			Assert.Null(star.transform.parent);
			Assert.Equal("special", star.tag);
			Assert.Equal(level.cat.transform.position.z + 7000, star.transform.position.z, 2);
		}
		Near(new Vector2(0.00005f, 1), shifter.GetComponent<MeshFilter>().mesh.uv[2]);
	}

	[Fact]
	public void LeafShifterMakesTheCatAPuckForItsCycles()
	{
		var level = new CatLevel();
		// With furious set to 2, the leaf makes the cat a puck with its trail on at 0.45 s, and
		// both are gone 0.6 s later.
		level.jump.GetComponent<Psychadelic>().furious = 2;
		var leaf = Scene.Thing("leafShifter", "Untagged", new Vector3(1, 0, 0));
		Engine.Step();
		Engine.Contact(level.cat, leaf);
		Engine.Run(0.45f);
		Assert.Equal("1000", level.score.text);
		Assert.Equal("puck", level.cat.tag);
		Assert.True(level.cat.GetComponent<TrailRenderer>().enabled);
		Engine.Run(0.6f);
		Assert.Equal("Untagged", level.cat.tag);
		Assert.False(level.cat.GetComponent<TrailRenderer>().enabled);
	}

	[Fact]
	public void TapOnKeyEndsTheLevel()
	{
		var level = new CatLevel();
		// With a gemBonus of 300, the tap on the key ends with a score of 5300, speed 0,
		// goalReached shown and the key carried.
		level.tap.gemBonus = 300;
		level.key.transform.position = new Vector3(-2, 0, 0);
		Engine.Step();
		level.Tap(level.key.transform.position);
		Assert.Equal(0, level.tap.speed);
		Assert.True(level.goalReached.active);
		Assert.Same(level.cat.transform, level.key.transform.parent);
		Assert.Equal("5300", level.score.text);
	}

	[Fact]
	public void CatPosesFollowItsWalk()
	{
		var level = new CatLevel();
		Engine.Step();
		bool step1 = false, step2 = false;
		// Fifty frames of walking toward x -6 must show both step renderers at some point and turn
		// the poses to 180 degrees. Walking back toward 0 turns them to 0.
		level.Touch(new Vector3(-6, Scene.Floor, 0), TouchPhase.Began);
		for (int i = 0; i < 50; i++)
		{
			level.Touch(new Vector3(-6, Scene.Floor, 0), TouchPhase.Stationary);
			step1 |= level.poses.step1M.enabled;
			step2 |= level.poses.step2M.enabled;
		}
		Assert.True(step1 && step2);
		Assert.Equal(180, level.poses.transform.localEulerAngles.y);
		level.Walk(new Vector3(0, Scene.Floor, 0), 0.5f);
		Assert.Equal(0, level.poses.transform.localEulerAngles.y);
	}

	[Fact]
	public void CatStandsSitsThenSleepsAndDropsItsItems()
	{
		var level = new CatLevel();
		var ball = Scene.Body("ball", "special", new Vector3(2, 0, 0));
		Engine.Step();
		// The ball is picked up first so the test can see it kept while the cat sits and dropped
		// when it sleeps.
		level.Tap(ball.transform.position);
		Engine.Run(0.5f);
		Assert.True(level.poses.standM.enabled || level.poses.standBM.enabled);
		// Steps until boring reaches 34, the count at which the cat is expected to sit; the
		// 1000-frame cap ends the loop if that never happens.
		for (int i = 0; i < 1000 && level.poses.boring < 34; i++) Engine.Step();
		Assert.True(level.poses.sitM.enabled || level.poses.sitBM.enabled);
		Assert.False(level.poses.standM.enabled);
		Assert.Same(level.cat.transform, ball.transform.parent);
		// Likewise, 101 is the count at which sleep is expected.
		for (int i = 0; i < 1000 && level.poses.boring < 101; i++) Engine.Step();
		Assert.True(level.poses.sleepM.enabled);
		Assert.Null(ball.transform.parent);
	}

	[Fact]
	public void PosesSampleOnceEveryTenthOfASecondEvenOnAPlatformWithNoPlayer()
	{
		var level = new CatLevel();
		// Even renamed to Hero and on a platform, boring rises between 5 and 10 times in one
		// second, so at most once per tenth of a second. Seed 5 fixes the random draws.
		level.cat.name = "Hero";
		level.poses.platformBool = true;
		Random.seed = 5;
		Engine.Run(1);
		Assert.InRange(level.poses.boring, 5, 10);
	}

	[Fact]
	public void RisingCatShowsTheJumpPoseUntilItLands()
	{
		var level = new CatLevel();
		Engine.Run(0.5f);
		// Ten frames of 0.5-unit lifts raise the cat 5 units, which must show jumpM.
		for (int i = 0; i < 10; i++)
		{
			level.cat.transform.position += new Vector3(0, 0.5f, 0);
			Engine.Step();
		}
		Assert.True(level.poses.jumpM.enabled);
		Engine.Run(1.5f); // it falls back to the floor
		Assert.False(level.poses.jumpM.enabled);
		Assert.True(level.poses.standM.enabled || level.poses.standBM.enabled);
	}

	[Fact]
	public void HurtMarkerAtZeroFlashesAndDowngradesTheCat()
	{
		var level = new CatLevel();
		var sprite = level.poses.transform;
		// The hurt sprites are children of the pose transform, and hurt1 and hurt2 start hidden.
		var hurt = level.heroHurt.AddComponent<hurtAnim>();
		hurt.hurt1 = Scene.Make("hurt1", Vector3.zero, sprite);
		hurt.hurt2 = Scene.Make("hurt2", Vector3.zero, sprite);
		hurt.done = Scene.Make("done", Vector3.zero, sprite);
		hurt.hurt1.active = hurt.hurt2.active = false;
		var ball = Scene.Body("ball", "special", new Vector3(2, 0, 0));
		level.tap.ninjaBool = true;
		Engine.Step();
		level.Tap(ball.transform.position);
		// Moving heroHurt to local zero starts the hurt. Within 0.15 s, done is parked at y 10000,
		// one flash shows, the ball is dropped without being thrown and ninja ends. By 0.95 s the
		// flashes stop, done returns, and heroHurt is parked at y 10000.
		level.heroHurt.transform.localPosition = Vector3.zero;
		Engine.Run(0.15f);
		Assert.Equal(10000, hurt.done.transform.localPosition.y);
		Assert.True(hurt.hurt1.active ^ hurt.hurt2.active);
		Assert.Null(ball.transform.parent);
		Assert.NotEqual("puck", ball.tag);
		Assert.False(level.tap.ninjaBool);
		Engine.Run(0.8f);
		Assert.Equal(0, hurt.done.transform.localPosition.y);
		Assert.False(hurt.hurt1.active || hurt.hurt2.active);
		Assert.Equal(10000, level.heroHurt.transform.localPosition.y);
	}

	[Fact]
	public void UvShiftBuildsItsSkinsAtStartAndSwapsThem()
	{
		// Runs on a reset engine without a CatLevel. After the first frame, the cat's uv[3] is
		// (1.00005, 1) and the copilot's is (1.00005, 0.4).
		Engine.Reset();
		var cat = Scene.Make("cat", Vector3.zero);
		cat.AddComponent<MeshFilter>().mesh = Scene.Quad();
		var skins = cat.AddComponent<uvShift>();
		skins.xOffset = 0.25f;
		var copilot = Scene.Make("copilot", Vector3.zero);
		copilot.AddComponent<MeshFilter>().mesh = Scene.Quad();
		copilot.AddComponent<uvShift>().copilotBool = true;
		Engine.Step();
		var uv = cat.GetComponent<MeshFilter>().mesh;
		Near(new Vector2(1.00005f, 1), uv.uv[3]);
		Near(new Vector2(1.00005f, 0.4f), copilot.GetComponent<MeshFilter>().mesh.uv[3]);
		// WCat on the base skin changes nothing. Ninja adds the 0.25 xOffset to u and sets v to
		// 0.7, and WCat then restores (1.00005, 1).
		skins.WCat();
		Near(new Vector2(1.00005f, 1), uv.uv[3]);
		skins.Ninja();
		Near(new Vector2(1.25005f, 0.7f), uv.uv[3]);
		skins.WCat();
		Near(new Vector2(1.00005f, 1), uv.uv[3]);
	}
}
