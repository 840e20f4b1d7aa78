/*
 * Tests for camera components, dialog triggers and GUI windows. Each test resets the engine,
 * either directly or through CatLevel, places objects with Scene, steps time, and checks
 * transforms, activity, GUI values and Engine.Lines. The Dialog helper builds a CatLevel plus the
 * pieces that makeDialog and complainIfShot are wired to. Its Shown method checks the state both
 * components are expected to leave once a dialog is up.
 */
using UnityEngine;
using Xunit;

/// <summary>Camera, dialogs and windows.</summary>
public class ViewTests
{
	[Fact]
	public void KeyCamLerpsToTheKeyWaitsThenSettlesOnTheTarget()
	{
		Engine.Reset();
		var stand = Scene.Make("CamStand", Vector3.zero);
		var cam = stand.AddComponent<SimpleCam>();
		cam.targetTransform = Scene.Make("target", new Vector3(0, 0, 3)).transform;
		cam.key = Scene.Make("key", new Vector3(5, 0, 0));
		var roof = Scene.Make("roof", Vector3.zero);
		var keyCam = Scene.Make("keyCam", Vector3.zero).AddComponent<KeyCam>();
		keyCam.CamStand = stand; keyCam.roofBool = true; keyCam.roofOption = roof;
		var follower = Scene.Make("follower", Vector3.zero).AddComponent<FollowTransform>();
		follower.targetTransform = stand.transform;
		follower.faceForward = true;
		// The 90° yaw makes the stand's forward +X, which the follower copies.
		stand.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.Step();
		Assert.True(cam.lerping);
		Assert.False(roof.active);
		// The first frame moves the stand from the origin to (1,0,0), on its way to the key at X
		// 5, and hides the roof.
		Assert.Equal(new Vector3(1, 0, 0), stand.transform.position);
		Engine.Step();
		Assert.Equal(new Vector3(1, 0, 0), follower.transform.position); // copied in Update, before the camera moves
		Assert.Equal(new Vector3(1, 0, 0), follower.transform.forward);
		// The stand reaches the key after about a second and holds there. By 1.5 s it has reached
		// the target at (0,0,3), and the roof is shown again two seconds later.
		Engine.Run(0.9f);
		Assert.Equal(new Vector3(5, 0, 0), stand.transform.position);
		Engine.Run(0.3f);
		Assert.NotEqual(new Vector3(5, 0, 0), stand.transform.position);
		Engine.Run(0.2f);
		Assert.Equal(new Vector3(0, 0, 3), stand.transform.position);
		Assert.False(cam.lerping);
		Engine.Run(2);
		Assert.True(roof.active);

		// With lerpDestroy off, the stand follows the target directly on each frame.
		cam.lerpDestroy = false;
		cam.targetTransform.position = new Vector3(2, 2, 2);
		Engine.Step();
		Assert.Equal(new Vector3(2, 2, 2), stand.transform.position);
	}

	class Dialog
	{
		/// <summary>
		/// Field initializers run in textual order, so the level's Engine.Reset happens before the
		/// fields below are made.
		/// </summary>
		public readonly CatLevel level = new CatLevel();
		public readonly GameObject stand = Scene.Make("CamStand", Vector3.zero), okElement = Scene.Make("okElement", Vector3.zero);
		public readonly GameObject okGUI = Scene.Make("okGUI", Vector3.zero), menu = Scene.Make("menu", Vector3.zero);
		public readonly GameObject menuGUI = Scene.Make("menuGUI", Vector3.zero), menuText = Scene.Make("menuText", Vector3.zero);
		public readonly GameObject squid = Scene.Make("squid", Vector3.zero), spot = Scene.Make("targetMe", new Vector3(0, 5, 4));
		public readonly TextMesh okText = Scene.Text("okText", "");

		public Dialog()
		{
			// The camera initially targets the cat.
			stand.AddComponent<SimpleCam>().targetTransform = level.cat.transform;
			okElement.AddComponent<MeshFilter>();
			okGUI.AddComponent<GUITexture>();
			var ok = okGUI.AddComponent<ButtonBasic>();
			ok.target = spot.transform; ok.home = squid;
			// The OK pieces stay hidden until a dialog shows.
			okElement.active = okGUI.active = false;
		}

		public void Shown(string text)
		{
			Assert.Equal(text, okText.text);
			Assert.True(okElement.active && okGUI.active);
			Assert.False(menu.active || menuGUI.active || menuText.active);
			Assert.False(squid);
			// Once a dialog is up, the camera target has moved to the spot at (0,5,4).
			Assert.Equal(spot.transform.position, stand.GetComponent<SimpleCam>().targetTransform.position);
		}
	}

	[Fact]
	public void PlayerEnteringADialogSpotWalksThereAndTheDialogShows()
	{
		var d = new Dialog();
		var spot = Scene.Thing("dialogSpot", "Untagged", new Vector3(3, 0, 0));
		spot.collider.isTrigger = true;
		spot.AddComponent<AudioSource>();
		var talk = spot.AddComponent<makeDialog>();
		talk.CamStand = d.stand; talk.targetMe = d.spot.transform; talk.okElement = d.okElement; talk.okGUI = d.okGUI;
		talk.okText = d.okText; talk.optionSquid = d.squid; talk.menu = d.menu; talk.menuGUI = d.menuGUI; talk.menuText = d.menuText;
		talk.dialogString = "HELLO CAT"; talk.item = Scene.Make("gift", Vector3.zero); talk.whiteMesh = Scene.Quad();
		talk.item.active = false;
		Engine.Step();
		Engine.Contact(d.level.cat, spot);
		// Contact stops the cat's own control by setting its speed to 0.
		Assert.Equal(0, d.level.tap.speed);
		var start = d.level.cat.transform.position;
		Engine.Run(0.17f);
		// In 0.17 s the cat moves one unit toward the spot, and it ends at the spot's X, at
		// standing height, 0.25 along Z.
		Assert.Equal(1, (d.level.cat.transform.position - start).magnitude, 4);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(3, 0.630005f, 0.25f), d.level.cat.transform.position);
		Engine.Run(1.5f);
		d.Shown("HELLO CAT");
		Assert.True(d.okGUI.GetComponent<ButtonBasic>().dialogBool);
		Assert.Same(talk.whiteMesh, d.okElement.GetComponent<MeshFilter>().mesh);
		Assert.True(talk.item.active);
		d.okText.text = "";
		// A second contact does not show the dialog again.
		Engine.Contact(d.level.cat, spot);
		Engine.Run(2);
		Assert.Equal("", d.okText.text);
	}

	[Fact]
	public void ShootingTheBarOwnerWalksTheCatOverAndComplains()
	{
		var d = new Dialog();
		var owner = Scene.Thing("owner", "Untagged", new Vector3(-3, 0, 3));
		owner.AddComponent<AudioSource>();
		var complain = owner.AddComponent<complainIfShot>();
		complain.CamStand = d.stand; complain.targetMe = d.spot.transform; complain.okElement = d.okElement; complain.okGUI = d.okGUI;
		complain.okText = d.okText; complain.optionSquid = d.squid; complain.menu = d.menu; complain.menuGUI = d.menuGUI;
		complain.menuText = d.menuText; complain.dialogString = "HEY!"; complain.player = d.level.cat;
		complain.bar = Scene.Make("bar", new Vector3(-2, 0, 1));
		d.level.tap.laserBool = true;
		Engine.Step();
		// A plain stone hitting the owner changes nothing; only the "!laser(Clone)" body sets off
		// the complaint while laserBool is set.
		Engine.Contact(Scene.Body("stone", "Untagged", new Vector3(-3, 0, 2)), owner);
		Engine.Run(1);
		Assert.Equal(5, d.level.tap.speed);
		Engine.Contact(Scene.Body("!laser(Clone)", "Untagged", new Vector3(-3, 0, 2)), owner);
		Assert.Equal(0, d.level.tap.speed);
		// The complaint clears laserBool and walks the cat to the bar at (-2,0,1), offset 0.25
		// along Z.
		Assert.False(d.level.tap.laserBool);
		Engine.Run(3);
		Assert.Equal(new Vector3(-2, 0.630005f, 1.25f), d.level.cat.transform.position);
		d.Shown("HEY!");
	}

	[Fact]
	public void ObliqueNearPutsTheNearPlaneOnThePlane()
	{
		Engine.Reset();
		var cam = Scene.Make("Camera", new Vector3(0, 10, 0));
		cam.transform.eulerAngles = new Vector3(60, 0, 0);
		var camera = cam.AddComponent<Camera>();
		var near = cam.AddComponent<ObliqueNear>();
		near.plane = Scene.Make("water", new Vector3(0, 2, 0)).transform;
		Matrix4x4 plain = camera.projectionMatrix;
		Vector4 Clip(Matrix4x4 p, Vector3 w) { var v = camera.worldToCameraMatrix.MultiplyPoint(w); return p * new Vector4(v.x, v.y, v.z, 1); }
		var onPlane = new Vector3(1, 2, 6);
		// (1,2,6) lies on the water plane at Y 2. Under the plain projection its clip-space z is
		// not -w, so it is not on the near plane.
		Assert.NotEqual(-Clip(plain, onPlane).w, Clip(plain, onPlane).z, 2);
		near.enabled = false;
		Engine.Step();
		// While disabled, ObliqueNear leaves the projection unchanged.
		Assert.Equal(plain[2, 2], camera.projectionMatrix[2, 2]);
		near.enabled = true;
		Engine.Step();
		var oblique = camera.projectionMatrix;
		// Only row 2 may differ. With it, the plane point gets z = -w, which is the near plane in
		// OpenGL-style clip space.
		foreach (int row in new[] { 0, 1, 3 })
			for (int col = 0; col < 4; col++) Assert.Equal(plain[row, col], oblique[row, col], 5);
		var clip = Clip(oblique, onPlane);
		Assert.Equal(-clip.w, clip.z, 3);
	}

	[Fact]
	public void PopupCentresItsWindowAnimatesAndAnswersClicks()
	{
		Engine.Reset();
		Screen.SetResolution(800, 600, false);
		var popup = Scene.Make("popup", Vector3.zero).AddComponent<PopupScript>();
		popup.animate = true; popup.image = new Texture2D(); popup.image2 = new Texture2D();
		// Centring a 300-wide window on an 800-wide screen gives X = (800 - 300) / 2 = 250.
		popup.windowRect = new Rect(0, 20, 300, 200);
		Engine.Step();
		Assert.Equal(250, popup.windowRect.x);
		Assert.Same(popup.image, popup.imageM);
		// After 0.5 s the displayed image switches to image2.
		Engine.Run(0.5f);
		Assert.Same(popup.image2, popup.imageM);
		// The first two clicks are 160 to the right of the window's left edge, at two heights, and
		// each logs one line. The click at X 10 is left of the window, which starts at 250, and
		// logs nothing.
		Engine.Click(new Vector2(250 + 160, 600 - 130));
		Engine.Step();
		Engine.Click(new Vector2(250 + 160, 600 - 170));
		Engine.Step();
		Engine.Click(new Vector2(10, 10));
		Engine.Step();
		Assert.Equal(new[] { "begin!", "go to map" }, Engine.Lines);
	}

	[Fact]
	public void PopNewShowsItsWindowUntilItsClipEnds()
	{
		Engine.Reset();
		Scene.Make("popup", Vector3.zero).AddComponent<PopupScript>();
		var pop = Scene.Make("pop", Vector3.zero);
		pop.AddComponent<AudioSource>().clip = Scene.Clip(1);
		var news = pop.AddComponent<PopNew>();
		news.myFont = new Font();
		Engine.Step();
		Assert.Equal(new Rect(-40, 130, 560, 240), news.windowRect);
		Assert.Same(news.myFont, GUI.skin.font);
		// The window stays up while the one-second clip plays and is hidden just after it ends.
		// The object is destroyed within six more seconds.
		Engine.Run(0.9f);
		Assert.True(pop.active);
		Engine.Run(0.2f);
		Assert.False(pop.active);
		Assert.False(pop.audio.isPlaying); // played through once
		Engine.Run(6);
		Assert.False(pop);

		GUI.skin.font = null;
		// At 960×640, PopNew leaves the cleared skin font unset.
		Screen.SetResolution(960, 640, false);
		var wide = Scene.Make("wide", Vector3.zero);
		wide.AddComponent<AudioSource>().clip = Scene.Clip(1);
		wide.AddComponent<PopNew>().myFont = new Font();
		Engine.Step();
		Assert.Null(GUI.skin.font);
	}

	[Fact]
	public void SmallWindowHelpers()
	{
		Engine.Reset();
		Time.timeScale = 0;
		var quit = Scene.Make("quit", Vector3.zero).AddComponent<androidQuit>();
		Scene.Make("depth", Vector3.zero).AddComponent<depthSort>().test = -3;
		var small = Scene.Make("small", Vector3.zero);
		small.AddComponent<GUITexture>().pixelInset = new Rect(10, 10, 50, 50);
		small.AddComponent<DoubleSizeIfHiRez>();
		Engine.Step();
		// androidQuit restores timeScale from 0 to 1, depthSort copies its test value into
		// GUI.depth, and the inset stays unscaled at this screen size.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(-3, GUI.depth);
		Assert.Equal(new Rect(10, 10, 50, 50), small.guiTexture.pixelInset);
		Assert.False(Engine.QuitAsked);
		// Escape makes androidQuit ask to quit.
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Assert.True(Engine.QuitAsked);

		Time.timeScale = 0;
		Screen.SetResolution(1024, 768, false);
		var big = Scene.Make("big", Vector3.zero);
		big.AddComponent<GUITexture>().pixelInset = new Rect(10, 10, 50, 50);
		big.AddComponent<DoubleSizeIfHiRez>();
		Scene.Make("paused", Vector3.zero).AddComponent<androidQuit>().timeIO = true;
		Engine.Step();
		// At 1024×768 the inset is doubled, and with timeIO set, timeScale stays at 0.
		Assert.Equal(new Rect(20, 20, 100, 100), big.guiTexture.pixelInset);
		Assert.Equal(0, Time.timeScale);
	}
}
