/*
 * Tests the cat level's hazards: wandering and patrolling enemies, the bath, spikes, water, the
 * follower, zap shots and hit-counting ships. Each test builds its objects in the scene, steps or
 * runs the engine, sends Engine.Contact events and asserts on health, positions, active flags and
 * score. xUnit creates a new instance for each fact, so every test gets its own CatLevel and a
 * hidden gameOver object. The constructor sets the health bar's x scale to 1, so Health reads as
 * the fraction of a full bar left. Most tests call Engine.Step once before any contact so that
 * start-up code has run.
 */
using UnityEngine;
using Xunit;

/// <summary>Hazards and health: the cat's level with a full bar and a hidden game over.</summary>
public class HazardTests
{
	/// <summary>
	/// The amount one ordinary hit is expected to remove: from a full bar of 1, a single hit leaves
	/// 1 - 1/16 = 0.9375.
	/// </summary>
	const float Hit = 1 / 16f;
	readonly CatLevel level = new CatLevel();
	readonly GameObject gameOver = Scene.Make("gameOver", Vector3.zero);

	public HazardTests()
	{
		// Every health assertion is relative to this full bar of exactly 1.
		level.healthInd.transform.localScale = Vector3.one;
		// Starts inactive so that a game over shows up as this object becoming active.
		gameOver.active = false;
	}

	float Health => level.healthInd.transform.localScale.x;

	/// <summary>
	/// Untagged object with a trigger collider and an AudioSource; the caller adds the hazard
	/// component to it.
	/// </summary>
	static GameObject Trigger(string name, Vector3 at)
	{
		var g = Scene.Thing(name, "Untagged", at);
		g.collider.isTrigger = true;
		g.AddComponent<AudioSource>();
		return g;
	}

	static GameObject Prefab(string name)
	{
		// Registered through Engine.Asset; the tests later find its copies under the name
		// "name(Clone)".
		var g = Scene.Make(name, Vector3.zero);
		Engine.Asset(g);
		return g;
	}

	static WanderAI Enemy(Vector3 at)
	{
		// Created as "bug"; after start-up the object is expected to be renamed "enemy".
		var enemy = Scene.Body("bug", "Untagged", at);
		enemy.AddComponent<AudioSource>();
		var ai = enemy.AddComponent<WanderAI>();
		// min and max are both 0.2, which matches the 0.2 windows the wandering test runs.
		ai.min = ai.max = 0.2f;
		return ai;
	}

	[Fact]
	public void EnemyWandersChasesAndFacesItsWay()
	{
		// A fixed seed makes the wandering directions repeatable, which the changed-direction
		// assertion relies on.
		Random.seed = 3;
		var wanderer = Enemy(new Vector3(-3, 0, 3));
		wanderer.x = 60;
		var chaser = Enemy(new Vector3(-3, 0, -3));
		chaser.x = 60; chaser.agroBool = true; chaser.agroTune = 2; chaser.directionDetect = true;
		chaser.baseToRotate = Scene.Make("base", chaser.transform.position, chaser.transform);
		Engine.Step();
		Assert.Equal("enemy", wanderer.name);
		var p0 = wanderer.transform.position;
		Engine.Run(0.2f);
		var p1 = wanderer.transform.position;
		Engine.Run(0.2f);
		// The moves over two back-to-back 0.2 windows must differ, so the wanderer changed its
		// heading in between.
		Assert.NotEqual(p1 - p0, wanderer.transform.position - p1);
		// With aggro on, the chaser is expected to leave its start at (-3, 0, -3) toward larger x
		// and z.
		Assert.True(chaser.transform.position.x > -3 && chaser.transform.position.z > -3);
		// directionDetect is expected to turn baseToRotate to 180 on y.
		Assert.Equal(180, chaser.baseToRotate.transform.localEulerAngles.y);

		var still = Enemy(Vector3.zero);
		// With its Rigidbody removed, this enemy is expected to flag itself dead within 0.5 s.
		Object.Destroy(still.GetComponent<Rigidbody>());
		Engine.Run(0.5f);
		Assert.True(still.dead);
		Assert.NotEqual(chaser.transform.position.x, chaser.transform.position.z); // a tune of 2 wanders half the time
	}

	[Fact]
	public void PatrolsTurnAtTheirBounds()
	{
		var onX = Enemy(new Vector3(4, 0, 0));
		onX.patrolX = true; onX.step = 0.4f; onX.dist = 1; onX.homeSpeed = 6;
		var onZ = Enemy(new Vector3(-4, 0, 0));
		onZ.patrolY = true; onZ.step = 0.4f; onZ.dist = 1;
		Engine.Step();
		// Each update subtracts step along the patrol axis: 4 - 0.4 = 3.6 on x. patrolY moves
		// along z, 0 - 0.4 = -0.4.
		Assert.Equal(3.6f, onX.transform.position.x, 3);
		Assert.Equal(-0.4f, onZ.transform.position.z, 3);
		Engine.Run(0.41f);
		// 4 → 3.6 → 3.2 → 2.8 passes the bound home - dist = 3, so both steps are expected to have
		// flipped to -0.4.
		Assert.Equal(2.8f, onX.transform.position.x, 3);
		Assert.Equal(-0.4f, onX.step);
		Assert.Equal(-0.4f, onZ.step);
		float turned = onX.transform.position.x;
		Engine.Run(1.5f);
		// After the turn, onX must head back toward +x, ending more than one step beyond the turn
		// point.
		Assert.True(onX.transform.position.x > turned + 0.4f);
	}

	[Fact]
	public void FoodBugHidesItsChildrenAndShowsItsBase()
	{
		var food = Enemy(Vector3.zero);
		food.selfIsFood = true;
		var child = Scene.Make("wing", Vector3.zero, food.transform);
		food.foodBase = Scene.Make("foodBase", Vector3.zero);
		food.foodBase.active = false;
		Engine.Step();
		// selfIsFood renames the enemy "foodBug", hides its children and activates foodBase.
		Assert.Equal("foodBug", food.name);
		Assert.False(child.active);
		Assert.True(food.foodBase.active);
	}

	[Fact]
	public void PuckKillsEnemyForPointsAndTheGoal()
	{
		var ai = Enemy(new Vector3(3, 0, 0));
		ai.enemyAlive = Scene.Make("alive", ai.transform.position, ai.transform);
		ai.enemyDead = Scene.Make("dead", ai.transform.position, ai.transform);
		ai.enemyDead.active = false;
		ai.vic = Scene.Text("vic3", "x3");
		ai.enemyValue = 100; ai.goalBool = true;
		ai.goal = level.goal; ai.complete = Scene.Text("complete", "1"); ai.oldKey = level.key;
		// The key is hidden first so that the kill can be seen to reactivate it.
		level.key.active = false;
		var eater = Enemy(new Vector3(-3, 0, 0));
		eater.eatSound = Scene.Clip(1);
		var food = Scene.Body("crumb", "food", new Vector3(-3, 0, 1));
		var picky = Enemy(new Vector3(-3, 0, -3));
		picky.noEating = true;
		Engine.Step();
		Engine.Contact(picky.gameObject, food);
		Engine.Step();
		// A UnityEngine.Object converts to false once destroyed: the noEating enemy left the crumb
		// alone.
		Assert.True(food);
		Engine.Contact(eater.gameObject, food);
		Engine.Contact(Scene.Puck(new Vector3(2, 0, 0)), ai.gameObject);
		Engine.Step();
		// The normal enemy ate the crumb and started its eat sound.
		Assert.False(food);
		Assert.True(eater.audio.isPlaying);
		// The puck kill bumps the vic counter from "x3" to "x4" and adds enemyValue 100 to the
		// score.
		Assert.Equal("x4", ai.vic.text);
		Assert.Equal("100", level.score.text);
		Assert.True(ai.enemyDead.active);
		// The dead model is shown and unparented, so it outlives the enemy, whose alive part and
		// AI are destroyed.
		Assert.Null(ai.enemyDead.transform.parent);
		Assert.False(ai.enemyAlive);
		Assert.False(ai);
		// With goalBool set, the goal text takes complete's "1" and the stored key reappears.
		Assert.Equal("1", level.goal.text);
		Assert.True(level.key.active);
	}

	[Fact]
	public void EnemyTouchHurtsThePlayerFlipsTheBarAndEndsTheGame()
	{
		var ai = Enemy(new Vector3(1, 0, 0));
		ai.damage = 0.3f; ai.gameOver = gameOver; ai.goalReached = level.goalReached;
		var food = Enemy(new Vector3(-1, 0, 0));
		food.selfIsFood = true;
		Engine.Step();
		Engine.Contact(ai.gameObject, level.cat);
		// damage 0.3 per touch: the first contact takes 1 to 0.7 and triggers one vibration.
		Assert.Equal(0, level.heroHurt.transform.localPosition.y);
		Assert.Equal(0.7f, Health, 4);
		Assert.Equal(1, Engine.Vibrations);
		Engine.Contact(ai.gameObject, level.cat);
		// The second touch, at 0.4, is expected to flip the bar to (180, 0, 180) euler angles.
		Assert.Equal(new Vector3(180, 0, 180), level.healthInd.transform.localEulerAngles);
		Engine.Contact(ai.gameObject, level.cat);
		// The third touch leaves 0.1, which is still no game over.
		Assert.False(gameOver.active);
		Engine.Contact(ai.gameObject, level.cat);
		// The fourth touch (0.1 - 0.3) is expected to clamp at 0 rather than go negative, and it
		// shows gameOver.
		Assert.Equal(0, Health);
		Assert.True(gameOver.active);

		// A food enemy touching an object named "!!barrier" is destroyed by the next step.
		Engine.Contact(food.gameObject, Scene.Thing("!!barrier", "Untagged", Vector3.zero));
		Engine.Step();
		Assert.False(food);
	}

	[Fact]
	public void BusterEnemyBustsTheCat()
	{
		var ai = Enemy(new Vector3(1, 0, 0));
		ai.bustedBool = true; ai.gameOver = gameOver;
		ai.levelOpen = Scene.Text("levelOpen", "");
		ai.levelOpenO = Scene.Text("levelOpenO", "");
		ai.levelOpen.gameObject.active = ai.levelOpenO.gameObject.active = false;
		Engine.Step();
		Engine.Contact(ai.gameObject, level.cat);
		// Both level-open texts read "BUSTED!", and the outline one is shown.
		Assert.Equal("BUSTED!", ai.levelOpen.text);
		Assert.Equal("BUSTED!", ai.levelOpenO.text);
		Assert.True(ai.levelOpenO.gameObject.active);
		// The tap speed is dropped to 0.0001 on contact.
		Assert.Equal(0.0001f, level.tap.speed);
		// Game over must appear between 1.9 s and 2.1 s after the bust, with health never touched.
		Engine.Run(1.9f);
		Assert.False(gameOver.active);
		Engine.Run(0.2f);
		Assert.True(gameOver.active);
		Assert.Equal(1, Health);
	}

	[Fact]
	public void BathLiftsAndHurtsOnlyThePlayer()
	{
		var bath = Trigger("bath", new Vector3(1, 0, 0));
		var tub = bath.AddComponent<bathTrigger>();
		tub.gameOver = gameOver; tub.goalReached = level.goalReached;
		var ball = Scene.Puck(new Vector3(2, 0, 0));
		Engine.Step();
		// A puck in the bath costs no health.
		Engine.Contact(ball, bath);
		Assert.Equal(1, Health);
		Engine.Contact(level.cat, bath);
		// The cat is lifted to y 2.630005 and loses one hit.
		Assert.Equal(2.630005f, level.cat.transform.position.y, 4);
		Assert.Equal(1 - Hit, Health);
		// After the cat is retagged "puck", another contact leaves health unchanged.
		level.cat.tag = "puck";
		Engine.Contact(level.cat, bath);
		Assert.Equal(1 - Hit, Health);
	}

	// A hurting trigger whose root sound lasts that long.
	hurtSimpleTrigger Spike(string name, float sound)
	{
		var root = Scene.Make(name + " root", Vector3.zero);
		root.AddComponent<AudioSource>().clip = Scene.Clip(sound);
		var spike = Trigger(name, new Vector3(1, 0, 0)).AddComponent<hurtSimpleTrigger>();
		// rootAudio carries the clip whose length is the sound argument; the next test expects a
		// second contact inside that time not to hurt.
		spike.hurtP = level.heroHurt; spike.healthInd = level.healthInd; spike.gameOver = gameOver; spike.rootAudio = root;
		return spike;
	}

	[Fact]
	public void SimpleHurtLiftsThePlayerAndItsSoundIsTheCooldown()
	{
		var spike = Spike("spike", 2.5f);
		Engine.Step();
		Engine.Contact(level.cat, spike.gameObject);
		Assert.Equal(1 - Hit, Health);
		// Steps until the lift shows as y ≥ 1, capped at 70 frames so a missing lift fails the
		// assertion instead of looping forever.
		for (int i = 0; i < 70 && level.cat.transform.position.y < 1; i++) Engine.Step();
		Assert.Equal(10, level.cat.transform.position.y); // lifted, then it falls
		// This is within the 2.5 s root sound, so the second contact does no damage.
		Engine.Contact(level.cat, spike.gameObject);
		Assert.Equal(1 - Hit, Health);
		Engine.Run(1);
		// One second later the cat has fallen back to about 0.631005.
		Assert.Equal(0.631005f, level.cat.transform.position.y, 5);
	}

	[Fact]
	public void WaterSplashesAndTurnsTheHurtMeshesBlue()
	{
		var water = Spike("water", 0.5f);
		water.isWater = true;
		water.splash = Prefab("splash");
		Mesh hurt1 = Scene.Quad(), hurt2 = Scene.Quad();
		water.hurt1 = hurt1; water.hurt2 = hurt2; water.waterFX1 = Scene.Quad(); water.waterFX2 = Scene.Quad();
		water.hurt1g = Scene.Make("h1", Vector3.zero).AddComponent<MeshFilter>();
		water.hurt2g = Scene.Make("h2", Vector3.zero).AddComponent<MeshFilter>();
		level.cat.transform.parent = Scene.Make("raft", Vector3.zero).transform;
		Engine.Step();
		Engine.Contact(Scene.Puck(new Vector3(2, 0, 0)), water.gameObject);
		Assert.Equal(1, Health);
		// Renames the splash from the puck's contact, so the later Find can only match the cat's
		// splash.
		GameObject.Find("splash(Clone)").name = "puck splash";
		Engine.Contact(level.cat, water.gameObject);
		Assert.Equal(1 - Hit, Health);
		// The water contact unparents the cat from the raft.
		Assert.Null(level.cat.transform.parent);
		Assert.NotNull(GameObject.Find("splash(Clone)"));
		// While hurt, the mesh filters show the water FX meshes; 2.01 s later they are back to
		// hurt1 and hurt2.
		Assert.Same(water.waterFX1, water.hurt1g.mesh);
		Assert.Same(water.waterFX2, water.hurt2g.mesh);
		Engine.Run(2.01f);
		Assert.Same(hurt1, water.hurt1g.mesh);
		Assert.Same(hurt2, water.hurt2g.mesh);
	}

	[Fact]
	public void FollowerIsHurtOnlyBetweenItsMeows()
	{
		var follower = Scene.Make("follower", new Vector3(2, 0.630005f, 0));
		follower.AddComponent<CharacterController>();
		var audio = follower.AddComponent<AudioSource>();
		var cat = follower.AddComponent<follow>();
		cat.player = level.cat.transform; cat.hurt = level.heroHurt; cat.healthInd = level.healthInd; cat.gameOver = gameOver;
		cat.purr = Scene.Clip(1); cat.meowHurt = Scene.Clip(0.5f);
		var enemy = Trigger("enemy", new Vector3(3, 0, 0));
		var shot = Trigger("shot", new Vector3(3, 0, 1));
		shot.tag = "projectile";
		// Two hits from empty: 2/16. The first hurt leaves Hit and the second leaves 0.
		level.healthInd.transform.localScale = new Vector3(2 * Hit, 1, 1);
		Engine.Step();
		audio.clip = cat.purr; audio.loop = true; audio.Play();
		Engine.Contact(follower, enemy);
		Assert.Equal(Hit, Health);
		// The hurt swaps the looping purr for meowHurt, and a shot during that 0.5 s clip does no
		// damage.
		Assert.Same(cat.meowHurt, audio.clip);
		Engine.Contact(follower, shot);
		Assert.Equal(Hit, Health);
		// After 0.6 s the meow has ended, so the shot lands, empties the bar and ends the game.
		Engine.Run(0.6f);
		Engine.Contact(follower, shot);
		Assert.Equal(0, Health);
		Assert.True(gameOver.active);
		Engine.Step();
		Assert.False(follower);
	}

	[Fact]
	public void ZapShotHurtsThePlayerAndFreezesUnlessABall()
	{
		GameObject Shot(bool ball)
		{
			var shot = Scene.Body("zap", "projectile", new Vector3(2, 0, 0));
			// A ConstantForce toward -z keeps each shot moving.
			shot.AddComponent<ConstantForce>().force = new Vector3(0, 0, -1);
			shot.AddComponent<AudioSource>();
			var zap = shot.AddComponent<zap180fast>();
			zap.ball = ball; zap.hurtP = level.heroHurt; zap.healthInd = level.healthInd; zap.gameOver = gameOver;
			zap.myRenderer = shot.GetComponent<MeshRenderer>(); zap.meowSound = Scene.Clip(0.05f);
			return shot;
		}
		GameObject zapShot = Shot(false), ball = Shot(true), wall = Scene.Thing("wall", "Untagged", new Vector3(3, 0, 0));
		Engine.Step();
		Engine.Contact(level.cat, zapShot);
		Assert.Equal(1 - Hit, Health);
		Engine.Contact(wall, zapShot);
		Engine.Contact(wall, ball);
		// A non-ball shot freezes all constraints and grows to scale 3 on hitting the wall; a ball
		// keeps its constraints free.
		Assert.Equal(RigidbodyConstraints.FreezeAll, zapShot.rigidbody.constraints);
		Assert.Equal(Vector3.one * 3, zapShot.transform.localScale);
		Assert.Equal(RigidbodyConstraints.None, ball.rigidbody.constraints);
		// Within 0.15 s the frozen shot is destroyed and the ball survives.
		Engine.Run(0.15f);
		Assert.False(zapShot);
		Assert.True(ball);
	}

	HitCounter Counter(GameObject ship, int maxHit)
	{
		var counter = ship.AddComponent<HitCounter>();
		// enemyValue 500 is the score expected once the ship breaks.
		counter.maxHit = maxHit; counter.enemyValue = 500;
		return counter;
	}

	[Fact]
	public void ShipCountsHitsThenBreaksApartOnce()
	{
		var ship = Trigger("ship", new Vector3(2, 0, 0));
		ship.renderer.material.SetColor("_TintColor", Color.white);
		var hurt = ship.AddComponent<hurtPlayerOnTrigger>();
		hurt.HitCounter = Counter(ship, 2);
		hurt.hurtP = level.heroHurt; hurt.healthInd = level.healthInd; hurt.gameOver = gameOver; hurt.makeHit = Prefab("boom");
		hurt.rootAudio = Scene.Make("pieces", ship.transform.position, ship.transform);
		hurt.rootAudio.AddComponent<AudioSource>().clip = Scene.Clip(0.1f);
		GameObject piece1 = Trigger("piece1", ship.transform.position), piece2 = Trigger("piece2", ship.transform.position);
		piece1.transform.parent = hurt.rootAudio.transform;
		piece2.transform.parent = hurt.rootAudio.transform;
		hurt.optSmoke = Scene.Make("smoke", Vector3.zero);
		var smoke = hurt.optSmoke.AddComponent<ParticleSystem>();
		hurt.pointsE = Scene.Make("points", ship.transform.position, ship.transform);
		hurt.pointsE.active = false;
		Engine.Step();
		var puck = Scene.Puck(new Vector3(1, 0, 0));
		Engine.Contact(puck, ship);
		Assert.NotNull(GameObject.Find("boom(Clone)"));
		// A puck hit spawns a boom copy and sets the puck's drag to infinity; the drag is back to
		// 0 after 0.11 s.
		Assert.True(float.IsInfinity(puck.rigidbody.drag));
		Engine.Run(0.11f);
		Assert.Equal(0, puck.rigidbody.drag);
		Assert.Equal(1, hurt.HitCounter.hit);
		// The hit tints the ship (0.37, 0, 0, 0.5), and it returns to white within 0.2 s.
		Assert.Equal(new Color(0.37f, 0, 0, 0.5f), ship.renderer.material.GetColor("_TintColor"));
		Engine.Run(0.2f);
		Assert.Equal(Color.white, ship.renderer.material.GetColor("_TintColor"));
		Engine.Contact(level.cat, ship);
		Assert.Equal(1 - Hit, Health);

		// Two more puck contacts, the last from a new puck, break the ship.
		Engine.Contact(puck, ship);
		Engine.Run(0.11f);
		Engine.Contact(Scene.Puck(Vector3.zero), ship);
		Engine.Run(0.3f);
		// Breaking stops smoke emission, shows and unparents the points object, and detaches
		// piece2 with a solid collider.
		Assert.False(smoke.enableEmission);
		Assert.True(hurt.pointsE.active);
		Assert.Null(hurt.pointsE.transform.parent);
		Assert.Null(piece2.transform.parent);
		Assert.True(piece1.collider.isTrigger);
		Assert.False(piece2.collider.isTrigger);
		Assert.Equal("500", level.score.text);
		// A broken ship no longer hurts the cat.
		Engine.Contact(level.cat, ship);
		Assert.Equal(1 - Hit, Health);
	}

	[Fact]
	public void SquidShipsPassHitsToTheirTentaclesAndDropPilots()
	{
		GameObject Ship(string name, Vector3 at, out squidShipDamage squid)
		{
			var ship = Trigger(name, at);
			squid = ship.AddComponent<squidShipDamage>();
			squid.HitCounter = Counter(ship, 1);
			squid.makeHit = Prefab("boom");
			squid.pilot = Prefab("pilot");
			squid.dummy1 = Scene.Make("dummy1", at, ship.transform).transform;
			return ship;
		}
		var armed = Ship("armed", new Vector3(2, 0, 0), out var squidA);
		var tentacle = Scene.Make("tentacle", new Vector3(2, 0, 1), armed.transform);
		var arm = Counter(tentacle, 1);
		// The tentacle has its own one-hit counter, marked midSection and sharing the ship's pilot
		// prefab.
		arm.midSection = true; arm.pilot = squidA.pilot;
		arm.midDummy1 = Scene.Make("midDummy", new Vector3(2, 0, 1), tentacle.transform).transform;
		squidA.tent1 = squidA.tent2 = tentacle;
		var plain = Ship("plain", new Vector3(-2, 0, 0), out var squidB);
		squidB.pointsE = Scene.Make("pointsE", Vector3.zero, plain.transform);
		squidB.optAppear = Scene.Make("appear", Vector3.zero);
		squidB.pointsE.active = squidB.optAppear.active = false;
		Engine.Step();
		// With the score object inactive, a HitCounter added afterwards is expected to be
		// destroyed within a step.
		level.score.gameObject.active = false;
		var unscored = Scene.Make("unscored", Vector3.zero).AddComponent<HitCounter>();
		Engine.Step();
		Assert.False(unscored);

		Engine.Contact(Scene.Puck(new Vector3(2, 0, 2)), armed);
		Engine.Contact(Scene.Puck(new Vector3(-2, 0, 2)), plain);
		Engine.Run(0.11f);
		// The armed ship's hit goes to its tentacle: the arm counts 1, the ship's counter stays 0,
		// and the tentacle and its dummy are destroyed.
		Assert.Equal(1, arm.hit);
		Assert.Equal(0, squidA.HitCounter.hit);
		Assert.False(arm);
		Assert.False(arm.midDummy1);
		Assert.True(armed);
		// The plain ship breaks: points and appear are shown, points is unparented, and the ship
		// is destroyed.
		Assert.True(squidB.pointsE.active && squidB.optAppear.active);
		Assert.Null(squidB.pointsE.transform.parent);
		Assert.False(plain);
		var pilot = GameObject.Find("pilot(Clone)").transform.position;
		// The dropped pilot copy is expected within z -1.5 to 0.5.
		Assert.InRange(pilot.z, -1.5f, 0.5f);
	}
}
