/*
 * Tests level endings, buttons and the map screen against the test engine. Each test gets a fresh
 * CatLevel plus shared objects from the field initialisers and the constructor: a hud, a jump pad
 * with a jumper under a flinger, a music box, a ring asset, a camera stand with SimpleCam, a
 * continue object and two hidden labels. Helpers wire GoalScoring, GameOverFinish,
 * ButtonReloadLevel and ButtonBasic to those objects. Button places a named spot in the level, and
 * Press touches the screen point the main camera sees for that spot, then releases it on the next
 * frame.
 */
using UnityEngine;
using Xunit;

/// <summary>Level end, buttons and the map.</summary>
public class EndTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test gets its own level and objects
	/// from these initialisers.
	/// </summary>
	readonly CatLevel level = new CatLevel();
	readonly GameObject hud = Scene.Make("hud", Vector3.zero), pad = Scene.Thing("pad", "Untagged", new Vector3(3, 0, 3));
	/// <summary>
	/// The jumper starts as a child of flinger; tests unparent it before checking where the end
	/// script puts it.
	/// </summary>
	readonly GameObject jumper = Scene.Thing("jumper", "Untagged", new Vector3(3, 1, 3), Scene.Make("flinger", Vector3.zero).transform);
	readonly GameObject music = Scene.Make("music", Vector3.zero), ring = Scene.Make("ring", Vector3.zero);
	readonly GameObject stand = Scene.Make("CamStand", Vector3.zero);
	readonly GameObject proceed = Scene.Make("continue", Vector3.zero);
	readonly TextMesh label = Label("levelOpen"), labelO = Label("levelOpenO");

	public EndTests()
	{
		// The level camera is a child of the stand, and LeftTheLevel checks the camera's z.
		stand.AddComponent<SimpleCam>().targetTransform = Scene.Make("view", Vector3.zero).transform;
		level.camera.transform.parent = stand.transform;
		// The 60 s music clip outlasts every run, so isPlaying being false means a script stopped
		// it.
		music.AddComponent<AudioSource>().clip = Scene.Clip(60);
		Engine.Asset(ring);
		// continue and both labels start hidden so the tests can see the end scripts show them.
		proceed.active = label.gameObject.active = labelO.gameObject.active = false;
	}

	static TextMesh Label(string name) => Scene.Text(name, "");

	/// <summary>
	/// Builds a hidden object with a renderer and an audio source; activating it later is what
	/// starts the end script attached to it.
	/// </summary>
	static GameObject Holder(string name)
	{
		var g = Scene.Make(name, Vector3.zero);
		g.AddComponent<MeshRenderer>();
		g.AddComponent<AudioSource>();
		g.active = false;
		return g;
	}

	// The end screen: the level hidden, player and camera 10000 along z, the label up, rings by the pad.
	void LeftTheLevel(GameObject player, string text)
	{
		Assert.False(hud.active || player.active);
		Assert.Equal(10000, player.transform.position.z, 2);
		Assert.Equal(10000, level.camera.transform.position.z, 2);
		Assert.Equal(text, label.text);
		Assert.True(label.gameObject.active);
		// A ring clone shows that the ring prefab was spawned.
		Assert.NotNull(GameObject.Find("ring(Clone)"));
	}

	/// <summary>
	/// Sets up GoalScoring with a 0.5 s meow, a 1 s highS clip and a score text of 4200, which it
	/// saves under the '1 last' and '1 high score' keys.
	/// </summary>
	GoalScoring Win()
	{
		var win = Holder("win").AddComponent<GoalScoring>();
		win.player = level.poses.gameObject; win.kamera = stand; win.jump = pad; win.jumpee = jumper;
		win.meow = Scene.Clip(0.5f); win.highS = Scene.Clip(1); win.ringPrefab = ring; win.musicBox = music;
		win.inactives = new[] { hud }; win.actives = new[] { label.gameObject, labelO.gameObject, proceed };
		win.myText = "WELL DONE"; win.PPsetLast = "1 last"; win.PPsetHigh = "1 high score";
		win.highScoreD = Scene.Make("highLight", Vector3.zero);
		win.highScoreD.active = false;
		win.game2mat = new Material();
		level.score.text = "4200";
		return win;
	}

	[Fact]
	public void GoalScoringSavesTheScoreAndShowsTheWinScreen()
	{
		var win = Win();
		level.tap.ninjaBool = true;
		// Counted from activation: the hud is still up at 1.9 s. By 2.1 s the music and ninja are
		// off and the end screen is shown. By 3.1 s the score is saved, with the highlight on and
		// highS set. continue appears between 3.1 and 5.2 s.
		Engine.Step();
		music.audio.Play();
		win.gameObject.active = true;
		Engine.Run(1.9f);
		Assert.True(hud.active);
		Engine.Run(0.2f);
		Assert.False(music.audio.isPlaying || level.tap.ninjaBool);
		LeftTheLevel(level.poses.gameObject, "WELL DONE");
		Assert.Equal("WELL DONE", labelO.text);
		Engine.Run(1);
		Assert.Equal(4200, PlayerPrefs.GetInt("1 last"));
		Assert.Equal(4200, PlayerPrefs.GetInt("1 high score"));
		Assert.True(win.highScoreD.active);
		Assert.Same(win.highS, win.audio.clip);
		Assert.False(proceed.active);
		Engine.Run(2.1f);
		Assert.True(proceed.active);
		// A non-default background colour shows that the camera was recoloured.
		Assert.NotEqual(new Color(), Camera.main.backgroundColor);

		// Once freed from the flinger, the jumper sits 0.4 in x beside the pad within 4 s, visible
		// and using game2mat, and the pad is hidden.
		jumper.transform.parent = null;
		Engine.Run(4);
		Assert.Equal(pad.transform.position + new Vector3(0.4f, 0, 0), jumper.transform.position);
		Assert.True(jumper.active && jumper.renderer.enabled);
		Assert.Same(win.game2mat, jumper.renderer.material);
		Assert.False(pad.active);
	}

	[Fact]
	public void LowerScoreLeavesTheHighScore()
	{
		var win = Win();
		// A stored 9999 beats 4200, so only the last score is written and the highlight stays
		// hidden.
		PlayerPrefs.SetInt("1 high score", 9999);
		Engine.Step();
		win.gameObject.active = true;
		Engine.Run(3.1f);
		Assert.Equal(4200, PlayerPrefs.GetInt("1 last"));
		Assert.Equal(9999, PlayerPrefs.GetInt("1 high score"));
		Assert.False(win.highScoreD.active);
	}

	[Fact]
	public void GameOverShowsItsScreenAndLetsTheJumperBack()
	{
		var lose = Holder("lose").AddComponent<GameOverFinish>();
		lose.player = level.cat; lose.kamera = stand; lose.jump = pad; lose.jumpee = jumper;
		lose.meow = Scene.Clip(0.5f); lose.ringPrefab = ring; lose.inactives = new[] { hud };
		lose.actives = new[] { label.gameObject, proceed }; lose.myText = "TRY AGAIN";
		Engine.Step();
		lose.gameObject.active = true;
		// GameOverFinish plays its sound and shows the end screen in the same frame it is
		// activated.
		Assert.True(lose.audio.isPlaying);
		LeftTheLevel(level.cat, "TRY AGAIN");
		// continue is still hidden at 2.9 s and shown by 3.1 s.
		Engine.Run(2.9f);
		Assert.False(proceed.active);
		Engine.Run(0.2f);
		Assert.True(proceed.active);
		jumper.transform.parent = null;
		Engine.Run(0.4f);
		Assert.Equal(pad.transform.position + new Vector3(0.4f, 0, 0), jumper.transform.position);
		// Assert.False on a UnityEngine.Object uses its bool conversion, so the pad must have been
		// destroyed rather than only made inactive.
		Assert.False(pad);
	}

	// A button over a point of the level, as its script places it each frame.
	static GameObject Button(string name, Vector3 over)
	{
		var button = Scene.Make(name, Vector3.zero);
		// A 40 by 40 pixel inset centred on the button's position; the spot object holds the level
		// point that the button's target follows.
		button.AddComponent<GUITexture>().pixelInset = new Rect(-20, -20, 40, 40);
		button.AddComponent<AudioSource>().clip = Scene.Clip(0.2f);
		Scene.Make(name + " spot", over);
		return button;
	}

	static void Press(GameObject button, TouchPhase phase)
	{
		// Maps the spot through the main camera to viewport coordinates and then to pixels. It
		// touches there for one frame and releases on the next, so each Press takes two frames.
		Vector3 v = Camera.main.WorldToViewportPoint(GameObject.Find(button.name + " spot").transform.position);
		Engine.SetTouches(new Touch { position = new Vector2(v.x * Screen.width, v.y * Screen.height), phase = phase, tapCount = 1 });
		Engine.Step();
		Engine.SetTouches();
		Engine.Step();
	}

	/// <summary>
	/// Builds a reload button over a level point that ends with the AGAIN! label.
	/// </summary>
	ButtonReloadLevel Reload(string name, Vector3 over)
	{
		var reload = Button(name, over).AddComponent<ButtonReloadLevel>();
		reload.target = GameObject.Find(name + " spot").transform;
		reload.player = level.cat; reload.jump = pad; reload.inactives = new[] { hud };
		reload.actives = new[] { label.gameObject }; reload.myText = "AGAIN!";
		return reload;
	}

	[Fact]
	public void ReloadButtonPlaysTheEndAndAsksForTheLevel()
	{
		var reload = Reload("reload", new Vector3(2, 0, 1));
		// saveMapPos with the cat as mapCat stores its y of 0.630005 under mapPosY when pressed.
		reload.saveMapPos = true; reload.mapCat = level.cat;
		level.goalReached.active = true;
		Engine.LoadedLevel = 4;
		var winJump = Scene.Make("!!winJump", new Vector3(-1, 0, 2));
		Engine.Step();
		// Began does nothing; the hud is gone only after the Ended presses.
		Press(reload.gameObject, TouchPhase.Began);
		Assert.True(hud.active);
		Press(reload.gameObject, TouchPhase.Ended);
		Press(reload.gameObject, TouchPhase.Ended);
		Assert.False(hud.active);
		Assert.Equal(0.630005f, PlayerPrefs.GetFloat("mapPosY"));
		// After the press, the camera is at z 10000 by 2 s. By 3 s the score is hidden, and the
		// pad stands 0.4 in x beside !!winJump, with both that object and the cat hidden. Level 4,
		// taken from LoadedLevel, is requested between 3 and 4.6 s.
		Engine.Run(2);
		Assert.Equal(10000, level.camera.transform.position.z, 2);
		Engine.Run(1);
		Assert.False(level.score.renderer.enabled);
		Assert.Equal("AGAIN!", label.text);
		Assert.Equal(winJump.transform.position + new Vector3(0.4f, 0, 0), pad.transform.position);
		Assert.False(winJump.active || level.cat.active);
		Assert.Empty(Engine.Levels);
		Engine.Run(1.6f);
		Assert.Equal(new[] { "4" }, Engine.Levels);
	}

	[Fact]
	public void ReloadRules_OtherLevelShortNameAndLinks()
	{
		// other loads Level3 and broken names Lv3; store and social open links.
		var other = Reload("other", new Vector3(2, 0, 1));
		other.loadElse = true; other.levelName = "Level3";
		var broken = Reload("broken", new Vector3(-2, 0, 1));
		broken.loadElse = true; broken.levelName = "Lv3";
		var store = Reload("store", new Vector3(2, 0, -1));
		store.linkBool = true;
		var social = Reload("social", new Vector3(-2, 0, -1));
		social.linkBool = social.twitter = true;
		Engine.Step();
		// Each button is pressed once, then store again at once, which yields only two URLs,
		// Google Play then Twitter. So an immediate repeat opens nothing. After 2.5 s store opens
		// a third, and a pause and resume allows a fourth without waiting.
		foreach (var b in new[] { other, broken, store, social }) Press(b.gameObject, TouchPhase.Ended);
		Press(store.gameObject, TouchPhase.Ended);
		Assert.Equal(2, Engine.Urls.Count);
		Assert.Contains("play.google.com", Engine.Urls[0]);
		Assert.Contains("twitter.com", Engine.Urls[1]);
		Engine.Run(2.5f);
		Press(store.gameObject, TouchPhase.Ended);
		Assert.Equal(3, Engine.Urls.Count);
		Engine.Pause(true);
		Engine.Pause(false);
		Press(store.gameObject, TouchPhase.Ended);
		Assert.Equal(4, Engine.Urls.Count);
		Engine.Run(2);
		// Only Level3 is loaded; the Lv3 button adds no level.
		Assert.Equal(new[] { "Level3" }, Engine.Levels);
	}

	/// <summary>
	/// Builds a basic button with a hidden home object and the music box.
	/// </summary>
	ButtonBasic Basic(string name, Vector3 over)
	{
		var basic = Button(name, over).AddComponent<ButtonBasic>();
		basic.target = GameObject.Find(name + " spot").transform;
		basic.home = Scene.Make(name + " home", Vector3.zero);
		basic.home.active = false;
		basic.musicBox = music;
		return basic;
	}

	[Fact]
	public void MenuButtonPausesAndResumeButtonResumes()
	{
		var menu = Basic("!GUImenu", new Vector3(2, 0, 1));
		menu.pInactive = true; menu.actives = new[] { proceed }; menu.inactives = new[] { hud };
		var resume = Basic("resume", new Vector3(-2, 0, 1));
		resume.pActive = true; resume.actives = new[] { hud }; resume.effectPSpeed = true;
		var locked = Basic("locked", new Vector3(0, 0, -2));
		// locked has its home shown and does nothing when pressed, leaving the key active.
		locked.home.active = true; locked.inactives = new[] { level.key };
		Engine.Step();
		music.audio.Play();
		Press(locked.gameObject, TouchPhase.Began);
		Assert.True(level.key.active);
		// The menu acts on Began, not Ended: it shows continue, hides the hud, stops the music and
		// sets timeScale to 0.
		Press(menu.gameObject, TouchPhase.Ended);
		Assert.True(hud.active);
		Press(menu.gameObject, TouchPhase.Began);
		Assert.True(proceed.active);
		Assert.False(hud.active || music.audio.isPlaying);
		Assert.Equal(0, Time.timeScale);
		level.tap.speed = 0;
		// Resume with effectPSpeed brings timeScale back to 1 and raises the cat's speed from 0 to
		// 6.
		Press(resume.gameObject, TouchPhase.Began);
		Assert.True(hud.active);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(6, level.tap.speed);

		hud.active = true;
		// An application pause hides the hud and stops the music; resuming starts the music again.
		Engine.Pause(true);
		Assert.False(hud.active || music.audio.isPlaying);
		Engine.Pause(false);
		Assert.True(music.audio.isPlaying);
	}

	[Fact]
	public void DialogOkButtonHandsTheCatBackToThePlayer()
	{
		var ok = Basic("ok", new Vector3(2, 0, 1));
		var map = Scene.Make("!GUImap", Vector3.zero);
		map.active = false;
		// !GUImap is in actives yet stays hidden, while continue is shown.
		ok.dialogBool = ok.pActive = ok.laserLevel = true; ok.actives = new[] { map, proceed };
		ok.optPlayer = level.cat.transform; ok.optCam = stand;
		level.tap.ninjaBool = true;
		// The camera targets another object first, so the ok press must point it back at the cat.
		stand.GetComponent<SimpleCam>().targetTransform = Scene.Make("elsewhere", Vector3.zero).transform;
		Engine.Step();
		Press(ok.gameObject, TouchPhase.Began);
		Assert.Equal(6, level.tap.speed);
		Assert.Same(level.cat.transform, stand.GetComponent<SimpleCam>().targetTransform);
		Assert.True(level.tap.laserBool);
		Assert.True(proceed.active);
		Assert.False(map.active);
	}

	[Fact]
	public void MapCatWalksWhereTappedAndLevelNodeDrawsItToItsCentre()
	{
		// The level cat is hidden so the PlayerMap is the only walker. The node at (3, 0, -3) has
		// a 1 s sound and sends Level3 to the play button.
		level.cat.active = false;
		var mapCat = Scene.Thing("PlayerMap", "Untagged", new Vector3(1, 0.5f, -1));
		var tapper = mapCat.AddComponent<MapTap>();
		var node = Scene.Thing("node", "Untagged", new Vector3(3, 0, -3));
		node.collider.isTrigger = true;
		node.AddComponent<AudioSource>().clip = Scene.Clip(1);
		var center = node.AddComponent<centerPlayer>();
		var play = Reload("play", new Vector3(-2, 0, -2));
		play.loadElse = play.saveMapPos = true; play.mapCat = mapCat;
		center.player = mapCat; center.smooth = 0.25f; center.levelName = "Level3"; center.levelButton = play.gameObject;
		var other = Scene.Thing("node2", "Untagged", new Vector3(-3, 0, 3));
		other.collider.isTrigger = true;
		var center2 = other.AddComponent<centerPlayer>();
		center2.player = mapCat; center2.smooth = 0.25f;
		Engine.Step();
		// After the first frame the map cat's x is 1.002.
		Assert.Equal(1.002f, mapCat.transform.position.x, 4);
		// A Began touch alone sets no check. After a full tap and 0.2 s, the check is the node and
		// the cat walks diagonally toward it, with x equal to -z and y staying 0.5.
		level.Touch(node.transform.position, TouchPhase.Began);
		Assert.Null(tapper.check);
		level.Tap(node.transform.position);
		Engine.Run(0.2f);
		Assert.Same(node, tapper.check);
		Assert.InRange(mapCat.transform.position.x, 1.7f, 2.2f);
		Assert.Equal(mapCat.transform.position.x, -mapCat.transform.position.z, 2);
		Assert.Equal(0.5f, mapCat.transform.position.y);

		// Touching the node stops the cat, clears the check and sets play's level name. Taps are
		// ignored while the node draws the cat to (3, 0.5, -3) within 0.15 s. By 1.15 s the speed
		// is back to 5, the earlier tap at (0, -3) has been walked to, and the node's sound is
		// playing.
		Engine.Contact(mapCat, node);
		Assert.Equal(0, tapper.speed);
		Assert.Null(tapper.check);
		Assert.Equal("Level3", play.levelName);
		var held = mapCat.transform.position;
		level.Touch(new Vector3(0, Scene.Floor, -3), TouchPhase.Began);
		level.Touch(new Vector3(0, Scene.Floor, -3), TouchPhase.Stationary);
		Engine.SetTouches();
		Assert.Equal(held, mapCat.transform.position);
		Engine.Run(0.15f);
		Assert.Equal(new Vector3(3, 0.5f, -3), mapCat.transform.position);
		Engine.Run(1);
		Assert.Equal(5, tapper.speed);
		Assert.Equal(new Vector3(0, 0.5f, -3), mapCat.transform.position);
		Assert.Null(tapper.check);
		Assert.True(node.audio.isPlaying);

		// Passing through a node with no level leaves the speed at 5 and the walk going; by then
		// the first node's sound has stopped.
		Engine.Contact(mapCat, other);
		Engine.Separate(mapCat, other);
		Engine.Run(0.25f);
		Assert.Equal(5, tapper.speed);
		Assert.True(mapCat.transform.position.x > -1);
		Assert.False(node.audio.isPlaying);

		// The play press saves the position with y 0.5, and a new PlayerMap starts its first frame
		// there.
		Press(play.gameObject, TouchPhase.Ended);
		var saved = new Vector3(PlayerPrefs.GetFloat("mapPosX"), PlayerPrefs.GetFloat("mapPosY"), PlayerPrefs.GetFloat("mapPosZ"));
		Assert.Equal(0.5f, saved.y);
		var next = Scene.Make("PlayerMap", Vector3.zero).AddComponent<MapTap>();
		Engine.Step();
		Assert.Equal(saved, next.transform.position);
	}

	[Fact]
	public void ScoreReportShowsTheNodesBestScoreAndTitle()
	{
		// Title text objects for the report, which it exposes as lTitle and lTitleO.
		Scene.Text("levelTitle", "");
		Scene.Text("levelTitleO", "");
		var report = Scene.Thing("report", "Untagged", Vector3.zero);
		report.collider.isTrigger = true;
		report.AddComponent<TextMesh>();
		var panel = report.AddComponent<scoreReport>();
		panel.GUImap1 = Scene.Make("panel", Vector3.zero);
		panel.GUImap1.active = false;
		panel.map = Scene.Text("mapButton", "").gameObject;
		panel.PPlast = "last";
		PlayerPrefs.SetInt("Level3 last", 1234);
		// A map node is named after its level, and its child's name is the title.
		GameObject Node(string name, string title)
		{
			var n = Scene.Thing(name, "Untagged", Vector3.zero);
			Scene.Make(title, Vector3.zero, n.transform);
			return n;
		}
		var node = Node("Level3", "THE CAVE");
		var credits = Node("Level9", "CHECK OUT\nTHE CREDITS?");
		var locked = Node("0", "LOCKED");
		Engine.Step();
		// The panel opens between 0.9 and 1.1 s of contact, showing the 1234 saved under 'Level3
		// last', the title and PLAY LEVEL. Separating closes it and clears the title.
		Engine.Contact(node, report);
		Engine.Run(0.9f);
		Assert.False(panel.GUImap1.active);
		Engine.Run(0.2f);
		Assert.True(panel.GUImap1.active);
		Assert.Equal("1234", report.GetComponent<TextMesh>().text);
		Assert.Equal("THE CAVE", panel.lTitleO.text);
		Assert.Equal("PLAY LEVEL", panel.map.GetComponent<TextMesh>().text);
		Engine.Separate(node, report);
		Assert.False(panel.GUImap1.active);
		Assert.Equal("", panel.lTitle.text);

		// Level9, with no saved score, shows 0 and SEE CREDITS; node '0', titled LOCKED, never
		// opens the panel.
		Engine.Contact(credits, report);
		Engine.Run(1.1f);
		Assert.Equal("0", report.GetComponent<TextMesh>().text);
		Assert.Equal("SEE CREDITS", panel.map.GetComponent<TextMesh>().text);
		Engine.Separate(credits, report);
		Engine.Contact(locked, report);
		Engine.Run(1.1f);
		Assert.False(panel.GUImap1.active);

		// In demo mode, node 2 also shows the demo text and the link button.
		panel.demo = true;
		panel.demoText = Scene.Make("demo", Vector3.zero);
		panel.linkButton = Scene.Make("link", Vector3.zero);
		panel.demoText.active = panel.linkButton.active = false;
		Engine.Contact(Node("2", "DEMO LEVEL"), report);
		Engine.Run(1.1f);
		Assert.True(panel.demoText.active && panel.linkButton.active);
		Assert.Equal("DEMO LEVEL", panel.lTitle.text);
	}

	[Fact]
	public void SavedHighScoreUnlocksTheNextNode()
	{
		// Only a positive saved high score unlocks a node: 800 does, while 0 and a missing key
		// leave the node locked.
		unlockNext Lock(string name)
		{
			var next = Scene.Make(name, Vector3.zero).AddComponent<unlockNext>();
			next.actives = new[] { Scene.Make(name + " open", Vector3.zero) };
			next.inactives = new[] { Scene.Make(name + " lock", Vector3.zero) };
			next.actives[0].active = false;
			return next;
		}
		unlockNext won = Lock("Level2"), zero = Lock("Level3"), unsaved = Lock("Level4");
		PlayerPrefs.SetInt("Level2 high score", 800);
		PlayerPrefs.SetInt("Level3 high score", 0);
		Engine.Step();
		Assert.True(won.actives[0].active);
		Assert.False(won.inactives[0].active);
		Assert.False(zero.actives[0].active || unsaved.actives[0].active);
		Assert.True(zero.inactives[0].active && unsaved.inactives[0].active);
	}

	[Fact]
	public void MapCatPosesFollowItsMoves()
	{
		// The sprite is not linked to PlayerMap in the test, yet its poses follow that object's
		// moves.
		var mapCat = Scene.Make("PlayerMap", new Vector3(1, 0, 1));
		var sprite = Scene.Make("sprite", Vector3.zero);
		var ao = sprite.AddComponent<SimpleAO>();
		ao.stand = Scene.Make("stand", Vector3.zero, sprite.transform);
		ao.step1 = Scene.Make("step1", Vector3.zero, sprite.transform);
		ao.step2 = Scene.Make("step2", Vector3.zero, sprite.transform);
		Engine.Step();
		void Move(float dx, int frames)
		{
			for (int i = 0; i < frames; i++) { mapCat.transform.position += new Vector3(dx, 0, 0); Engine.Step(); }
		}
		// Moving +x by 0.05 a frame turns the sprite to (90, 0, 0), hides stand and shows one step
		// pose. Twelve more frames swap the steps, and moving -x turns it to (270, 180, 0).
		Move(0.05f, 13);
		Assert.Equal(new Vector3(90, 0, 0), sprite.transform.localEulerAngles);
		Assert.False(ao.stand.active);
		bool first = ao.step1.active;
		Assert.NotEqual(first, ao.step2.active);
		Move(0.05f, 12);
		Assert.NotEqual(first, ao.step1.active);
		Move(-0.05f, 12);
		Assert.Equal(new Vector3(270, 180, 0), sprite.transform.localEulerAngles);
		// Half a second without moving shows stand alone, and alwaysOn hides stand even then.
		Engine.Run(0.5f);
		Assert.True(ao.stand.active);
		Assert.False(ao.step1.active || ao.step2.active);
		ao.alwaysOn = true;
		Engine.Run(0.5f);
		Assert.False(ao.stand.active);
	}
}
