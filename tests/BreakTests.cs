/*
 * Each test resets the engine, builds a small scene with Scene helpers, attaches one or more game
 * scripts and sets their public fields, then drives it with Engine.Step, Engine.Run,
 * Engine.Contact and Engine.Separate. The checks fall on the shared score texts, goal counts,
 * which objects are active, parenting and colliders. xUnit makes a new instance for each test, so
 * the constructor's scene is fresh every time. Break is the shared check that a non-puck contact
 * scores nothing and that two puck contacts score once. SeedFor fixes the outcome of the next
 * Random draw by searching for a seed.
 */
using UnityEngine;
using Func = System.Func<int>;
using Xunit;

/// <summary>Things the puck breaks: each scores once, and only for a puck.</summary>
public class BreakTests
{
	/// <summary>
	/// score and scoreF start at "100", so each expected text is 100 plus the points won. complete
	/// holds "2", and the goal tests expect goalReached to turn on when goal reaches 2.
	/// </summary>
	readonly TextMesh score, scoreF, goal, complete;
	readonly GameObject goalReached, stone;

	public BreakTests()
	{
		// GameObject's constructor registers each new object with Engine, so Reset has to come
		// before any object is made here.
		Engine.Reset();
		score = Scene.Text("score", "100");
		scoreF = Scene.Text("scoreF", "100");
		goal = Scene.Text("goal", "0");
		complete = Scene.Text("complete", "2");
		goalReached = Scene.Make("goalReached", Vector3.zero);
		// Starts hidden so the goal tests can see it switch on.
		goalReached.active = false;
		// A body tagged "special" at z = -3, used as the contact that must not score in Break and
		// in the car test.
		stone = Scene.Body("stone", "special", new Vector3(0, 0, -3));
	}

	// A puck and a stone meet it, then the puck again: only the first puck scores.
	void Break(GameObject target, string expected)
	{
		// The stone comes first, so a score that changed here would come from a non-puck contact.
		Engine.Contact(stone, target);
		Assert.Equal("100", score.text);
		// The puck is placed one unit toward -z from the target, and its second contact checks
		// that the target does not score twice.
		var puck = Scene.Puck(target.transform.position + new Vector3(0, 0, -1));
		Engine.Contact(puck, target);
		Engine.Contact(puck, target);
		Assert.Equal(expected, score.text);
		Assert.Equal(expected, scoreF.text);
		// Resets both texts so a second Break in the same test again starts from 100. For example,
		// block and wheat each expect "110", which means 10 points apiece.
		score.text = scoreF.text = "100";
	}

	GameObject Part(string name, GameObject parent, bool shown = true)
	{
		// The part is made at its parent's position as a child. Trays are passed shown = false so
		// the tests can see them appear.
		var part = Scene.Make(name, parent.transform.position, parent.transform);
		part.active = shown;
		return part;
	}

	[Fact]
	public void BlockAndWheatDropTheirTraysAndShrinkAway()
	{
		var block = Scene.Thing("block", "Untagged", new Vector3(2, 0, 0));
		var b = block.AddComponent<blockScript>();
		b.door = Part("door", block); b.itemTray = Part("tray", block, false); b.xOffSet = 1;
		var wheat = Scene.Thing("wheat", "Untagged", new Vector3(-2, 0, 0));
		var w = wheat.AddComponent<wheatScript>();
		w.score = score; w.scoreF = scoreF; w.door = Part("door", wheat); w.itemTray = Part("tray", wheat, false);
		Engine.Step();
		// After the breaks, both trays are active and unparented. The block's door sits lower and
		// to one side, near xOffSet = 1, but is still a child of the block.
		Break(block, "110");
		Break(wheat, "110");
		Assert.True(b.itemTray.active && w.itemTray.active);
		Assert.Null(b.itemTray.transform.parent);
		Assert.Null(w.itemTray.transform.parent);
		Assert.InRange(b.door.transform.localPosition.y, -0.4f, -0.1f);
		Assert.InRange(b.door.transform.localPosition.x, 0.85f, 1.15f);
		Assert.Same(block.transform, b.door.transform.parent);
		// At 0.26 s both doors are unparented. The wheat's collider is already a trigger, while
		// the block's becomes one only by 1.51 s. By 2.51 s the block, its door and the wheat are
		// all inactive.
		Engine.Run(0.26f);
		Assert.Null(b.door.transform.parent);
		Assert.Null(w.door.transform.parent);
		Assert.True(wheat.collider.isTrigger);
		Assert.False(block.collider.isTrigger);
		Engine.Run(1.25f);
		Assert.True(block.collider.isTrigger);
		Engine.Run(1);
		Assert.False(block.active || b.door.active || wheat.active);
	}

	[Fact]
	public void DoorHidesAfterItsBreak()
	{
		var door = Scene.Thing("door", "Untagged", Vector3.zero);
		door.AddComponent<doorScript>();
		Engine.Step();
		// "1100" means 1000 points. The door is still active at 1.4 s and inactive by 1.6 s.
		Break(door, "1100");
		Engine.Run(1.4f);
		Assert.True(door.active);
		Engine.Run(0.2f);
		Assert.False(door.active);
		Assert.True(door.collider.isTrigger);
	}

	WindowScript Window(Vector3 at)
	{
		var window = Scene.Thing("window", "Untagged", at);
		var w = window.AddComponent<WindowScript>();
		w.goal = goal; w.complete = complete; w.goalReached = goalReached;
		// Each window gets two door parts, a hidden tray and the shared goal texts.
		w.doors = new[] { Part("left", window), Part("right", window) };
		w.itemTray = Part("tray", window, false);
		return w;
	}

	[Fact]
	public void WindowsScoreAndCountTowardTheGoal()
	{
		WindowScript first = Window(new Vector3(2, 0, 0)), second = Window(new Vector3(-2, 0, 0)), extra = Window(new Vector3(0, 0, 2));
		extra.notGoal = true;
		Engine.Step();
		// Each window break gives 3000 points, hides the renderer, shows the tray and lowers both
		// doors.
		Break(first.gameObject, "3100");
		Assert.True(first.itemTray.active);
		Assert.False(first.renderer.enabled);
		foreach (var door in first.doors) Assert.InRange(door.transform.localPosition.y, -0.4f, -0.1f);
		// The collider is gone by 1.51 s, and the goal count rises only then, to 1, which is still
		// short of complete.
		Engine.Run(1.51f);
		Assert.Null(first.collider);
		Assert.Equal("1", goal.text);
		Assert.False(goalReached.active);
		// extra has notGoal set. After extra and second both break, goal reads "2", not "3", so
		// only second counted. goalReached then turns on.
		Break(extra.gameObject, "3100");
		Break(second.gameObject, "3100");
		Engine.Run(1.51f);
		Assert.Equal("2", goal.text);
		Assert.True(goalReached.active);
	}

	[Fact]
	public void TargetsAndLettersCountTowardTheGoal()
	{
		var target = Scene.Thing("target", "Untagged", new Vector3(2, 0, 0));
		var t = target.AddComponent<targetHit>();
		t.goal = goal; t.complete = complete; t.goalReached = goalReached;
		var letter = Scene.Body("A", "Untagged", new Vector3(-2, 0, 0));
		var l = letter.AddComponent<LettersScript>();
		l.score = score; l.scoreF = scoreF; l.goal = goal; l.complete = complete; l.goalReached = goalReached; l.amount = 40;
		Engine.Step();
		// The letter gives 40 points ("140") and counts toward the goal at once. It is frozen and
		// turned into a trigger.
		Break(letter, "140");
		Assert.Equal("1", goal.text);
		Assert.Equal(RigidbodyConstraints.FreezeAll, letter.rigidbody.constraints);
		Assert.True(letter.collider.isTrigger);
		// The target gives 100 points ("200") and hides its renderer, but it counts only later:
		// goal is still 1 here and reaches 2 by 1.56 s.
		Break(target, "200");
		Assert.False(target.renderer.enabled);
		Assert.Equal("1", goal.text);
		Engine.Run(1.56f);
		Assert.Equal("2", goal.text);
		Assert.True(goalReached.active);
		Assert.Null(target.collider);
		// By then the letter has shrunk and turned about y. It is inactive 0.5 s later.
		Assert.True(letter.transform.localScale.x < 1);
		Assert.NotEqual(0, letter.transform.eulerAngles.y);
		Engine.Run(0.5f);
		Assert.False(letter.active);
	}

	static int SeedFor(Func roll, int wanted)
	{
		// Tries seeds 0, 1, 2 and so on until roll returns wanted. It has no end if no seed gives
		// that value.
		for (int seed = 0; ; seed++)
		{
			Random.seed = seed;
			// roll used up a draw, so the seed is set again. The next draw of the same kind then
			// repeats the wanted value: after SeedFor(() => Random.Range(1, 5), 3), the next
			// Range(1, 5) gives 3.
			if (roll() == wanted) { Random.seed = seed; return seed; }
		}
	}

	static GameObject Vehicle(string name)
	{
		var car = Scene.Make(name, Vector3.zero);
		// The "body" child is child 0, which the defeat-all test destroys for each car.
		Scene.Make("body", Vector3.zero, car.transform);
		Engine.Asset(car);
		return car;
	}

	carShooter Shooter(Vector3 at, int skips = 5)
	{
		var shooter = Scene.Make("shooter", at).AddComponent<carShooter>();
		shooter.prefab = Vehicle("carProjectile"); shooter.prefabVanOpt = Vehicle("vanProjectile"); shooter.prefabTruckOpt = Vehicle("truckProjectile");
		// Each shooter gets three vehicle prefabs, a gap of 0.5 s and a destTime of 2 s. skips
		// defaults to 5.
		shooter.skips = skips; shooter.gap = 0.5f; shooter.destTime = 2;
		return shooter;
	}

	[Fact]
	public void ShooterFiresByItsRollUntilItsTimeIsUp()
	{
		// A roll of 3 on Range(1, 5) makes the first step fire a single van clone at the shooter's
		// own position.
		SeedFor(() => Random.Range(1, 5), 3);
		var van = Shooter(new Vector3(5, 0, 0));
		Engine.Step();
		Assert.Equal("vanProjectile(Clone)", Assert.Single(van.cars).name);
		// Assert.Equal on Vector3 goes through its Equals, so it accepts the near-equal tolerance
		// of ==.
		Assert.Equal(new Vector3(5, 0, 0), van.cars[0].transform.position);

		// With skips 10 and a roll of 7 on Range(1, 10), nothing fires on the first step, but cars
		// appear within 3 s.
		SeedFor(() => Random.Range(1, 10), 7);
		var late = Shooter(Vector3.zero, 10);
		late.destTime = 100;
		Engine.Step();
		Assert.Empty(late.cars);
		Engine.Run(3);
		Assert.NotEmpty(late.cars);

		// Five seconds have now passed, beyond the van shooter's destTime of 2, so a Fire started
		// by hand adds no car.
		Engine.Run(2);
		int fired = van.cars.Length;
		van.StartCoroutine(van.Fire());
		Assert.Equal(fired, van.cars.Length);
	}

	[Fact]
	public void DefeatingAllVehiclesGivesTheKey()
	{
		carShooter one = Shooter(Vector3.zero, 2), other = Shooter(new Vector3(3, 0, 0), 2);
		one.defeatAll = true; one.otherShooter = other;
		one.oldKey = Scene.Make("oldKey", Vector3.zero);
		one.oldKey.active = false;
		one.zero = Scene.Text("zero", "0");
		Engine.Step();
		// The key stays hidden while cars remain. Once every car's body child is destroyed, it
		// shows within 1.6 s and zero reads "1".
		Engine.Run(4);
		Assert.False(one.oldKey.active);
		foreach (var car in one.cars) Object.Destroy(car.transform.GetChild(0).gameObject);
		foreach (var car in other.cars) Object.Destroy(car.transform.GetChild(0).gameObject);
		Engine.Run(1.6f);
		Assert.True(one.oldKey.active);
		Assert.Equal("1", one.zero.text);
	}

	CarDestroy Car(Vector3 at, int maxHit)
	{
		var car = Scene.Thing("car", "Untagged", at);
		car.collider.isTrigger = true;
		car.AddComponent<transformTranslate>().zz = 0.01f;
		var wreck = car.AddComponent<CarDestroy>();
		wreck.maxHit = maxHit; wreck.carValue = 250;
		wreck.makeHit = Vehicle("hitFX"); wreck.points = Vehicle("points"); wreck.enemy = Vehicle("carEnemy");
		// The shell is added before the door part, which makes the door child 1 for GetChild(1) in
		// the car test.
		wreck.optCar = Scene.Thing("shell", "Untagged", at, car.transform).transform;
		var part = Scene.Thing("door", "Untagged", at, car.transform);
		part.AddComponent<MeshFilter>().mesh = Scene.Quad();
		part.AddComponent<justBreak>();
		return wreck;
	}

	[Fact]
	public void CarsFlashShakeAndBreakForPoints()
	{
		var car = Car(new Vector3(2, 0, 0), 3);
		var lasered = Car(new Vector3(-2, 0, 0), 5);
		var decor = Car(new Vector3(0, 0, 3), 1);
		decor.notCar = true;
		Engine.Step();
		var shell = car.optCar.GetComponent<Renderer>();
		var door = car.transform.GetChild(1).gameObject;
		var puck = Scene.Puck(new Vector3(2, 0, -1));
		Engine.Contact(stone, car.gameObject);
		// The stone's contact leaves the hit count at 0. Only puck contacts count.
		Assert.Equal(0, car.hit);
		Engine.Contact(puck, car.gameObject);
		Assert.NotNull(GameObject.Find("hitFX(Clone)"));
		// Each puck hit spawns the hit effect and turns the shell red. The red is gone within 0.21
		// s, then returns after the next hit, and the shell has moved off its shaky position.
		Assert.Equal(Color.red, shell.material.color);
		Engine.Run(0.21f);
		Assert.NotEqual(Color.red, shell.material.color);
		Engine.Contact(puck, car.gameObject);
		Engine.Run(0.21f);
		Assert.Equal(Color.red, shell.material.color);
		Assert.NotEqual(car.shaky, car.optCar.localPosition);
		// The seed fixes a roll of 1 on Range(0, 3) ahead of the third hit, which reaches maxHit =
		// 3.
		SeedFor(() => Random.Range(0, 3), 1);
		Engine.Contact(puck, car.gameObject);
		Assert.False(car.GetComponent<transformTranslate>().on);
		Assert.Null(door.transform.parent);
		// 350 is the starting 100 plus carValue 250. The car is gone after the next step, and a
		// "Triangle 1" object exists 1.1 s later.
		Assert.Equal("350", score.text);
		Assert.NotNull(GameObject.Find("points(Clone)"));
		Assert.NotNull(GameObject.Find("carEnemy(Clone)"));
		Engine.Step();
		Assert.False(car);
		Engine.Run(1.1f);
		Assert.NotNull(GameObject.Find("Triangle 1"));

		var laser = Scene.Thing("superLaser", "Untagged", new Vector3(-2, 0, -1));
		Engine.Contact(laser, lasered.gameObject);
		Engine.Contact(Scene.Puck(new Vector3(0, 0, 2)), decor.gameObject);
		// The laser and the decor contact together add 250 more points. The lasered car (maxHit 5)
		// is gone after one contact, while the notCar decor stays.
		Assert.Equal("600", score.text);
		Engine.Step();
		Assert.False(lasered);
		Assert.True(decor);
	}

	[Fact]
	public void VehiclesLeavingRefireTheShooterUntilItsTimeIsUp()
	{
		var shooter = Shooter(Vector3.zero, 2);
		var platform = Scene.Thing("platform", "Untagged", new Vector3(2, 0, 0));
		platform.collider.isTrigger = true;
		platform.AddComponent<refirePlatform>().myShooter = shooter;
		var car = Car(new Vector3(-2, 0, 0), 3);
		car.myShooter = shooter;
		var leaving = Scene.Body("truck", "Untagged", Vector3.zero);
		leaving.layer = 9;
		Engine.Step();
		// The stone leaving the platform fires nothing, but the layer-9 body leaving the platform
		// and the car fires one vehicle each, for a total of 3.
		Engine.Separate(stone, platform);
		Assert.Single(shooter.cars);
		Engine.Separate(leaving, platform);
		Engine.Separate(leaving, car.gameObject);
		Assert.Equal(3, shooter.cars.Length);
		// Once aa is set, the same two separations clear myShooter on both the platform and the
		// car.
		shooter.aa = true;
		Engine.Separate(leaving, platform);
		Engine.Separate(leaving, car.gameObject);
		Assert.Null(platform.GetComponent<refirePlatform>().myShooter);
		Assert.Null(car.myShooter);
	}

	[Fact]
	public void CarsManagerSwitchesShootersForThePlayer()
	{
		carShooter off = Shooter(Vector3.zero, 2), on = Shooter(new Vector3(3, 0, 0), 2);
		var spare = Scene.Make("spare", Vector3.zero);
		spare.active = false;
		var gate = Scene.Thing("gate", "Untagged", Vector3.zero);
		gate.collider.isTrigger = true;
		var manager = gate.AddComponent<carsManager>();
		manager.newShooters = manager.turnOffSome = manager.turnOnSome = true;
		manager.shooters = new[] { spare };
		manager.turnOffs = new[] { off };
		manager.turnOns = new[] { on };
		Engine.Step();
		// The first car of on is switched off first, so the test can see the gate switch it back
		// on.
		on.cars[0].active = false;
		// An object named "Player" touching the gate shows spare, hides off's cars and shows on's
		// cars.
		Engine.Contact(Scene.Thing("Player", "Untagged", Vector3.zero), gate);
		Assert.True(spare.active);
		Assert.False(off.cars[0].active);
		Assert.True(on.cars[0].active);
	}

	[Fact]
	public void BlowAwayScoresOnceAndSpiralsUntilItDropsTheBugPicker()
	{
		var bug = Scene.Thing("bug", "Untagged", new Vector3(1, 0, 1));
		var wind = bug.AddComponent<blowAway>();
		wind.score = score; wind.scoreF = scoreF; wind.residual = 0.05f;
		wind.points = Part("points", bug, false); wind.pointsO = Part("pointsO", bug, false);
		wind.bugPicker = Part("bugPicker", bug, false);
		Engine.Step();
		wind.StartCoroutine(wind.WindSim());
		// Starting WindSim twice still scores 5 only once ("105").
		wind.StartCoroutine(wind.WindSim());
		// At once, the bug is renamed "EnemyDead" and raised to y = 5, its collider becomes a
		// trigger, and both point markers show. points is unparented, and pointsO is turned to
		// (90, 0, 0).
		Assert.Equal("105", score.text);
		Assert.Equal("EnemyDead", bug.name);
		Assert.True(wind.points.active && wind.pointsO.active);
		Assert.Null(wind.points.transform.parent);
		Assert.Equal(new Vector3(90, 0, 0), wind.pointsO.transform.eulerAngles);
		Assert.True(bug.collider.isTrigger);
		Assert.Equal(5, bug.transform.position.y);
		// After 0.1 s the bug has turned and moved in z, but the bug picker is still hidden. By
		// 0.3 s it shows and is unparented.
		Engine.Run(0.1f);
		Assert.NotEqual(0, bug.transform.eulerAngles.y);
		Assert.NotEqual(1, bug.transform.position.z);
		Assert.False(wind.bugPicker.active);
		Engine.Run(0.2f);
		Assert.True(wind.bugPicker.active);
		Assert.Null(wind.bugPicker.transform.parent);
	}
}
