/*
 * Tests for scene behaviour components. Each test builds objects with Make or ObjectAt, wires up
 * their public fields and marker objects, and then either advances the engine with
 * EngineHost.Step, RunFrames or RunSeconds or calls methods by name through SendMessage. It then
 * checks positions, animator controllers, sprites, counters and global or local variables. The
 * static helpers keep setup short. CountingCutscene returns the CountingAction it adds, so a test
 * can read how many times a component started that cutscene.
 */
using System.Linq;
using AC;
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
	/// <summary>
	/// Coordinates are compared against multiples of P, and a zero result from y % P means the
	/// value sits on the pixel grid.
	/// </summary>
	const float P = PixelTools.PIXEL_SIZE;
	static GameObject ObjectAt(string name, float x = 0, float y = 0) { var gameObject = new GameObject(name); gameObject.transform.position = new Vector3(x, y, 0); return gameObject; }
	/// <summary>
	/// The out parameter exposes the only action in the cutscene, so its count equals the number of
	/// times the cutscene was run.
	/// </summary>
	static Cutscene CountingCutscene(out CountingAction counter) { var cutscene = Make<Cutscene>("cs"); cutscene.actions.Add(counter = new CountingAction()); return cutscene; }
	/// <summary>
	/// Each call returns a separate instance, so Assert.Same can tell which controller a component
	/// assigned.
	/// </summary>
	static RuntimeAnimatorController NewAnimatorController() { return new RuntimeAnimatorController(); }
	static Vector3 Position(Component component) { return component.transform.position; }
	static Vector3 Position(GameObject gameObject) { return gameObject.transform.position; }
	static Vector3 Vector(float x, float y, float z = 0) { return new Vector3(x, y, z); }

	[Fact]
	public void FaceFollowsPlayerWithinMargins()
	{
		var p = Make<Player>("Player");
		var f = Make<AVRFaceFollowPlayer>("f");
		f.rightMargin = 5; f.leftPadding = 1;
		// With rightMargin 5, a player at x 9 puts the face at 9 - 5 = 4. Moving the player to x 2
		// puts the face at 2 - 1 = 1 through leftPadding.
		p.transform.position = Vector(9, 0);
		EngineHost.Step();
		Assert.Equal(4f, Position(f).x);
		p.transform.position = Vector(2, 0);
		EngineHost.Step();
		Assert.Equal(1f, Position(f).x);
	}

	[Fact]
	public void AvrObjectPulsesAlpha()
	{
		var o = Make<AvrObject>("a");
		var r = o.gameObject.AddComponent<SpriteRenderer>();
		// Setting the loop minimum and maximum to the same value fixes the pulse duration, so the
		// sampled alpha values are repeatable.
		o.fadeLoopMin = o.fadeLoopMax = 1f;
		// Alpha is sampled every 0.47 seconds and must rise above 0.5 and then fall below it,
		// within 0.05 of each expected value.
		foreach (float a in new[] { 0.5f, 0.73f, 0.5f, 0.27f })
		{
			EngineHost.RunSeconds(0.47f);
			Assert.InRange(r.color.a, a - 0.05f, a + 0.05f);
		}
	}

	[Fact]
	public void AnimatorSwitcherFollowsGlobal25()
	{
		var s = Make<AVRAnimatorSwitcher>("s");
		var an = s.gameObject.AddComponent<Animator>();
		s.AVRAnimator = NewAnimatorController(); s.NonAVRAnimator = NewAnimatorController();
		// Before global 25 is set the non-AVR controller is used; after setting it, the same call
		// switches to the AVR controller.
		s.SendMessage("SetAnimator");
		Assert.Same(s.NonAVRAnimator, an.runtimeAnimatorController);
		GlobalVariables.SetBooleanValue(25, true);
		s.SendMessage("SetAnimator");
		Assert.Same(s.AVRAnimator, an.runtimeAnimatorController);
	}

	[Fact]
	public void CloudsDriftWrapAndStartSlave()
	{
		// The left marker is at x -15.45 and the right marker at x 0, and both clouds share them.
		var l = ObjectAt("l", -15.45f); var r = ObjectAt("r");
		var sl = Make<BackgroundClouds>("s"); var m = Make<BackgroundClouds>("m");
		foreach (var c in new[] { sl, m }) { c.leftMarker = l; c.rightMarker = r; }
		m.SlaveCloud = sl.gameObject;
		// After one step the slave cloud has not moved from 0, while the master has been placed
		// somewhere inside the marker range.
		EngineHost.Step();
		Assert.Equal(0f, Position(sl).x);
		Assert.InRange(Position(m).x, -15.39f, 0f);
		// The master starts just right of the left marker. It passes the marker within about a
		// second, and on the next second it wraps to the right marker's x of 0. Only then does the
		// slave leave 0, by one pixel.
		m.transform.position = Vector(-15.375f, 0);
		m.SendMessage("StartMove");
		EngineHost.RunSeconds(1.01f);
		Assert.Equal(-15.4375f, Position(m).x);
		Assert.Equal(0f, Position(sl).x);
		EngineHost.RunSeconds(1f);
		Assert.Equal(0f, Position(m).x);
		Assert.Equal(-P, Position(sl).x);
	}

	[Fact]
	public void FishAndGarbageCrossAtRandomHeights()
	{
		// The top marker is at (-3, 2) and the bottom marker at (3, -2). The start and end x
		// values below come from these markers, and the y value comes from the range between them.
		var t = ObjectAt("t", -3, 2); var b = ObjectAt("b", 3, -2);
		var f = Make<FishRandomizer>("f");
		var g = Make<GarbageRandomizer>("g");
		var gr = g.gameObject.AddComponent<SpriteRenderer>();
		// The garbage randomizer must find this sprite under the garbage_sprites path; the later
		// assertion checks it by name.
		Resources.Register("garbage_sprites/a", new Sprite("a"));
		f.MarkerTop = g.MarkerTop = t; f.MarkerBottom = g.MarkerBottom = b;
		var s = new[] { ObjectAt("1"), ObjectAt("2"), ObjectAt("3"), ObjectAt("4") };
		f.FishStartMark = s[0]; f.FishEndMark = s[1]; g.GarbageStartMark = s[2]; g.GarbageEndMark = s[3];
		f.MoveFishCutscene = CountingCutscene(out var h); g.MoveGarbageCutscene = CountingCutscene(out var h2);
		// Within three frames each randomizer has run its cutscene exactly once, for a total of 2.
		EngineHost.RunFrames(3);
		Assert.Equal(2, h.count + h2.count);
		Assert.Equal("a", gr.sprite.name);
		// Each start/end pair is checked: the start gets x 3 and the end gets x -3, both share one
		// y inside [-2, 2], and that y is snapped to P.
		for (int i = 0; i < 4; i += 2)
		{
			Assert.Equal(Vector(3, -3), Vector(Position(s[i]).x, Position(s[i + 1]).x));
			float y = Position(s[i]).y;
			Assert.Equal(y, Position(s[i + 1]).y);
			Assert.InRange(y, -2, 2);
			Assert.Equal(0f, y % P);
		}
		// FinishedMoving makes each randomizer run its own cutscene a second time, and the start
		// marks move to x -3.
		f.SendMessage("FinishedMoving"); g.SendMessage("FinishedMoving");
		EngineHost.Step();
		Assert.Equal(2, h.count);
		Assert.Equal(2, h2.count);
		Assert.Equal(-3f, Position(s[0]).x);
		Assert.Equal(-3f, Position(s[2]).x);
	}

	[Fact]
	public void FlyingCarsTakeTurnsUpToLocal6()
	{
		// The cars move between x 0 and x 2, so a car strictly between them is mid-crossing.
		var l = ObjectAt("l"); var r = ObjectAt("r", 2);
		var ctl = Make<FlyingCarController>("c");
		ctl.animators = new[] { NewAnimatorController(), NewAnimatorController() };
		// Local 6 is set to 1, and local 7 is then sampled every step and must peak at exactly
		// that value while both cars still manage to cross.
		LocalVariables.SetIntegerValue(6, 1);
		var cars = new[] { Make<FlyingCar>("a"), Make<FlyingCar>("b") };
		foreach (var c in cars)
		{
			c.gameObject.AddComponent<Animator>();
			c.leftMarker = l; c.rightMarker = r; c.carsController = ctl; c.initialDelay = c.waitForMoveDelay = 0.2f;
		}
		int max = 0; var moved = new bool[2];
		for (int i = 0; i < 600; i++)
		{
			EngineHost.Step();
			max = System.Math.Max(max, LocalVariables.GetIntegerValue(7));
			foreach (var c in cars)
				if (Position(c).x > 0 && Position(c).x < 2)
				{
					moved[c.name == "a" ? 0 : 1] = true;
					// While mid-crossing, a car faces 0 degrees about y when moving left and 180
					// degrees when moving right.
					Assert.Equal(Quaternion.Euler(0, c.isMovingLeft ? 0 : 180, 0), c.transform.localRotation);
				}
		}
		Assert.Equal(1, max);
		Assert.True(moved[0] && moved[1]);
	}

	[Fact]
	public void DroneSetsGlobalsThenRunsTimerWithoutRepeats()
	{
		var d = Make<RandomizedDrone>("d");
		var an = Make<Animator>("s", d.gameObject);
		d.spriteChild = an.gameObject;
		// Ids 0 through 16 are excluded. The assertions show that id 17 selects d17Controller and
		// any other id selects d18Controller.
		d.excludedDronesId = Enumerable.Range(0, 17).ToArray();
		d.d17Controller = NewAnimatorController(); d.d18Controller = NewAnimatorController();
		// With delays 5 and 8, global 69 must lie in 5..7, so the assertion accepts 5 to 7 but not
		// 8.
		d.minDelay = 5; d.maxDelay = 8;
		int ran = -1, prev = -1;
		var t = Make<ActionList>("t");
		// The action records global 66 when the timer list runs, which proves the id is stored
		// before the list starts.
		t.actions.Add(new CountingAction { onRun = () => ran = GlobalVariables.GetIntegerValue(66) });
		d.StartTimerActionList = t;
		for (int i = 0; i < 4; i++)
		{
			d.SendMessage("GetRandomDrone");
			int id = GlobalVariables.GetIntegerValue(66);
			Assert.NotEqual(prev, id);
			Assert.Equal(id, ran);
			Assert.Same(id == 17 ? d.d17Controller : d.d18Controller, an.runtimeAnimatorController);
			Assert.InRange(GlobalVariables.GetIntegerValue(67), 0, 1);
			Assert.InRange(GlobalVariables.GetIntegerValue(69), 5, 7);
			prev = id;
		}
	}

	[Fact]
	public void NormieNeverRepeatsLocal8()
	{
		var n = Make<NormieRandomizer>("n");
		var an = n.gameObject.AddComponent<Animator>();
		n.animators = new[] { NewAnimatorController(), NewAnimatorController() };
		// With two animators and no repeat of local 8 allowed, each call has to take the other
		// index, giving the sequence 1, 0, 1.
		foreach (int e in new[] { 1, 0, 1 })
		{
			n.SendMessage("RandomizeNormie");
			Assert.Equal(e, LocalVariables.GetIntegerValue(8));
			Assert.Same(n.animators[e], an.runtimeAnimatorController);
		}
		// Only one animator is left and local 8 already names it, so the no-repeat rule cannot be
		// met.
		n.animators = new[] { n.animators[0] };
		LocalVariables.SetIntegerValue(8, 0);
		Assert.True(System.Threading.Tasks.Task.Run(() => n.SendMessage("RandomizeNormie")).Wait(5000)); // one animator: picked again, no endless reroll
		Assert.Same(n.animators[0], an.runtimeAnimatorController);
	}

	[Fact]
	public void PeopleWalkerPicksPersonMarkerAndTalk()
	{
		var w = Make<PeopleWalker>("w");
		var an = Make<Animator>("s", w.gameObject);
		var m = ObjectAt("m");
		w.spriteChild = an.gameObject; w.landingMarker = m;
		var pc = new[] { NewAnimatorController(), NewAnimatorController(), NewAnimatorController(), NewAnimatorController() };
		w.p0Controller = pc[0]; w.p1Controller = pc[1]; w.p2Controller = pc[2]; w.p3Controller = pc[3];
		var st = new CountingAction[4]; var tk = new CountingAction[4];
		w.footstepSoundsCutscenes = Enumerable.Range(0, 4).Select(i => CountingCutscene(out st[i])).ToArray();
		w.conversations = Enumerable.Range(0, 4).Select(i => CountingCutscene(out tk[i])).ToArray();
		// The walker starts at local (1, 10). The marker position below is derived from this.
		w.transform.localPosition = Vector(1, 10);
		int prev = -1;
		for (int i = 0; i < 3; i++)
		{
			w.SendMessage("GetRandomPerson");
			int id = LocalVariables.GetIntegerValue(7);
			Assert.NotEqual(prev, id);
			Assert.Same(pc[id], an.runtimeAnimatorController);
			// Each pick starts exactly one footstep cutscene in total, and the picked person's
			// cutscene has run at least once.
			Assert.Equal(i + 1, st.Sum(h => h.count));
			Assert.NotEqual(0, st[id].count);
			prev = id;
		}
		w.SendMessage("PlaceMarker");
		// The marker lands 5 below the walker and 5 to one side: x = 1 - 5 = -4 when local 6 is
		// true, otherwise 1 + 5 = 6; y = 10 - 5 = 5.
		Assert.Equal(Vector(LocalVariables.GetBooleanValue(6) ? -4 : 6, 5), m.transform.localPosition);
		w.SendMessage("StartConversation");
		// The conversation started is the one for the last person picked.
		Assert.Equal(1, tk[prev].count);
	}

	[Fact]
	public void WaterSplashesAtRandomIntervals()
	{
		var a = Make<Animator>("w");
		a.gameObject.AddComponent<RandomWaterSplash>();
		// No splash plays in the first 0.7 seconds, but one has played by 2.9 seconds. After
		// clearing the state, another splash appears within the next 2.9 seconds.
		EngineHost.RunSeconds(0.7f);
		Assert.Null(a.currentState);
		EngineHost.RunSeconds(2.2f);
		Assert.Equal("splash", a.currentState);
		a.currentState = null;
		EngineHost.RunSeconds(2.9f);
		Assert.Equal("splash", a.currentState);
	}

	[Fact]
	public void DesertElementGetsSnappedRandomHeight()
	{
		var d = Make<RandomDesertElement>("d");
		// The markers bound y to [1, 3]. The result must be snapped to the pixel grid.
		d.MarkerTop = ObjectAt("t", 0, 3); d.MarkerBottom = ObjectAt("b", 0, 1);
		d.SendMessage("RandomizePos");
		float y = Position(d).y;
		Assert.InRange(y, 1, 3);
		Assert.Equal(0f, y % P);
	}

	[Fact]
	public void GravityFloatBobsWhenAtRest()
	{
		var o = Make<ObjectGravityFloat>("o");
		o.gameObject.AddComponent<Rigidbody2D>();
		o.transform.position = Vector(1, 1);
		// Over two one-second frames at rest, the object bobs down by P. Two more frames bring it
		// back to 1.
		EngineHost.RunFrames(2, 1f);
		Assert.Equal(1 - P, Position(o).y);
		EngineHost.RunFrames(2, 1f);
		Assert.Equal(1f, Position(o).y);
		// After the object is moved to y 5, it is still at 5 one frame later, so the bob starts
		// again from the new position.
		o.transform.position = Vector(5, 5);
		EngineHost.RunFrames(1, 1f);
		Assert.Equal(5f, Position(o).y);
	}

	[Fact]
	public void SpaceShipDriftsAndShrinksAfterStart()
	{
		var s = Make<SpaceShipDrift>("s");
		s.gameObject.AddComponent<Rigidbody2D>();
		var k = s.gameObject.AddComponent<PixelShrinkSprite>();
		s.EffectSpeed = 1; s.XSpeed = 2; s.YSpeed = 1; s.ShrinkAmount = 0.1f; s.shrinkSpeedIncrement = 2;
		// Nothing moves before StartDrift is called.
		EngineHost.RunFrames(1, 1f);
		Assert.Equal(Vector3.zero, Position(s));
		s.SendMessage("StartDrift");
		// Over two one-second frames, XSpeed 2 and YSpeed 1 give 4 pixels left and 2 pixels up.
		EngineHost.RunFrames(2, 1f);
		Assert.Equal(Vector(-4 * P, 2 * P), Position(s));
		Assert.Equal(1.3f, k.shrink, 4);
	}

	[Fact]
	public void PixelShrinkSpriteDrawsThroughRotationChild()
	{
		var r = Make<SpriteRenderer>("p");
		// The sprite is 16 by 32, and half of its height, 16, is expected as _CenterY.
		r.sprite = new Sprite("s", 16, 32); r.sharedMaterial = new Material(Shader.Find("x"));
		r.color = Color.red; r.flipX = true; r.sortingOrder = 3;
		var k = r.gameObject.AddComponent<PixelShrinkSprite>();
		k.shrink = 0.5f;
		// A rotation of 30 degrees about z is passed to the shader as _Angle -30.
		r.transform.rotation = Quaternion.Euler(0, 0, 30);
		EngineHost.Step();
		var q = k.rotationRenderer;
		// The original renderer is hidden, and the rotationRenderer child draws instead, copying
		// the sprite, material, color, flip and sorting order.
		Assert.False(r.enabled);
		Assert.True(q.enabled && q.flipX);
		Assert.Same(r.sprite, q.sprite);
		Assert.Same(r.sharedMaterial, q.sharedMaterial);
		Assert.Equal(Color.red, q.color);
		Assert.Equal(3, q.sortingOrder);
		var b = new MaterialPropertyBlock();
		q.GetPropertyBlock(b);
		Assert.Equal(-30f, b.GetFloat("_Angle"), 3);
		Assert.Equal(16f, b.GetFloat("_CenterY"));
		Assert.Equal(0.5f, b.GetFloat("_Shrink"));
		// Once the component is disabled the child renderer is destroyed. Unity's overloaded ==
		// then reports it as null.
		k.enabled = false;
		EngineHost.Step();
		Assert.True(q == null);
	}

	[Fact]
	public void RopeChainsNodesToPlayer()
	{
		// The rope looks up this object by name and uses its position at (3, 4) as the player.
		ObjectAt("The Player (Submarine)", 3, 4);
		// The node template carries every component the rope wires up: a body, a spring, a
		// distance joint, a fixed joint and a renderer.
		var np = new GameObject("node", typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(DistanceJoint2D), typeof(FixedJoint2D), typeof(SpriteRenderer));
		var rc = Make<RopeController>("r");
		rc.NodesNumber = 3; rc.NodePrefab = EngineHost.MakeTemplate(np);
		rc.RopeStart = ObjectAt("s"); rc.RopeAnchor = ObjectAt("a"); rc.FadeStart = ObjectAt("f", 0, -2);
		rc.RopeStart.AddComponent<Rigidbody2D>(); rc.RopeAnchor.AddComponent<Rigidbody2D>();
		// The rope anchor is placed on the player at (3, 4). The rope start is offset by XDistance
		// and YDistance to (3 + 1, 4 - 1) = (4, 3).
		rc.XDistance = 1; rc.YDistance = -1; rc.GravityShift = 0.5f; rc.SubmarineAttachPointOffset = Vector2.up;
		rc.ColorA = Color.white; rc.ColorB = Color.black; rc.FadeStep = 1;
		EngineHost.Step();
		Rigidbody2D B(GameObject g) => g.GetComponent<Rigidbody2D>();
		var n = rc.nodes;
		// Node 0 is fixed to the rope start, each spring joint links a node to the previous node,
		// and the last node's fixed joint holds the anchor at SubmarineAttachPointOffset.
		Assert.Same(B(rc.RopeStart), n[0].GetComponent<FixedJoint2D>().connectedBody);
		Assert.Same(B(n[1]), n[2].GetComponent<SpringJoint2D>().connectedBody);
		Assert.Equal(0.5f, B(n[1]).gravityScale);
		var hook = n[2].GetComponent<FixedJoint2D>();
		Assert.Same(B(rc.RopeAnchor), hook.connectedBody);
		Assert.Equal(Vector2.up, hook.anchor);
		Assert.Equal(Vector(3, 4), rc.RopeAnchor.transform.position);
		Assert.Equal(Vector(4, 3), rc.RopeStart.transform.position);
		Assert.Equal(Color.Lerp(Color.white, Color.black, 0.5f), n[0].GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void FakeShadowFollowsGuyWithGlobal75()
	{
		var guy = Make<SpriteRenderer>("Guy");
		// The shadow sprite is registered under the same name as the guy's sprite, w1. The shadow
		// is placed at guy (2, 1) plus shift (0, -1), giving (2, 0).
		guy.sprite = new Sprite("w1"); guy.transform.position = Vector(2, 1);
		var sh = new Sprite("w1");
		Resources.Register("ThePlayer_walking_shadows/w1", sh);
		var f = Make<FakeShadow>("f");
		var fr = f.gameObject.AddComponent<SpriteRenderer>();
		f.isPlayer = f.useAlternativeShadows = true; f.shiftOffset = Vector(0, -1);
		GlobalVariables.SetBooleanValue(75, true);
		EngineHost.Step();
		Assert.Equal(Vector(2, 0), Position(f));
		Assert.Same(sh, fr.sprite);
		// When the guy's new sprite has no matching shadow, the previous shadow sprite stays.
		guy.sprite = new Sprite("x");
		EngineHost.Step();
		Assert.Same(sh, fr.sprite);
		// Clearing global 75 disables the shadow renderer, and setting it again re-enables it.
		GlobalVariables.SetBooleanValue(75, false);
		EngineHost.Step();
		Assert.False(fr.enabled);
		GlobalVariables.SetBooleanValue(75, true);
		EngineHost.Step();
		Assert.True(fr.enabled);
	}

	[Fact]
	public void MoveableShadowsFollowPlayer()
	{
		// Every shadow reads the player's position (2, 3) and copies the guy's sprite. The
		// expected x is 9 for the first three shadows and 8 for the bike and pill street shadows.
		Make<Player>("Player").transform.localPosition = Vector(2, 3);
		var guy = Make<SpriteRenderer>("Guy");
		guy.sprite = new Sprite("g");
		GlobalVariables.SetBooleanValue(75, true);
		var ap = Make<MoveableShadow_Apartment>("a"); var by = Make<MoveableShadow_Backyard>("b");
		var all = new GalaxyPixelEngine.MoveableShadow[] { ap, by, Make<MoveableShadow_Docks>("d"), Make<MoveableShadow_Bike>("k"), Make<MoveableShadow_PillStreet>("p") };
		foreach (var m in all)
		{
			m.gameObject.AddComponent<SpriteRenderer>();
			m.isPlayer = true;
			((dynamic)m).yDirection = 1; ((dynamic)m).yCompensation = 1f;
			m.xCompensation = 1; m.zCompensation = 2; m.zOnXInfluence = 3; m.zMultiplier = 4; m.xMultiplier = 5; m.xDirection = -1;
			m.offsetCorrection = Vector(1, 2, 3); m.offsetFineTuning = Vector(10, 0);
		}
		// These speeds are high enough that a single step reaches the full shrink scale and the 90
		// degree x rotation.
		ap.shrinkSpeed = 60; ap.shrinkedSize = Vector(0.5f, 0.5f, 1);
		by.rotationSpeed = 6000; by.xRotation = 90;
		ap.SendMessage("TriggerShrink"); by.SendMessage("TriggerRotation");
		EngineHost.Step();
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(Vector(i < 3 ? 9 : 8, 2, -11), all[i].transform.localPosition);
			Assert.Same(guy.sprite, all[i].GetComponent<SpriteRenderer>().sprite);
		}
		Assert.Equal(Vector(0.5f, 0.5f, 1), ap.transform.localScale);
		Assert.True(Quaternion.Angle(Quaternion.Euler(90, 0, 0), by.transform.rotation) < 0.1f);
	}
}
