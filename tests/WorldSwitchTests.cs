/*
 * Exercises small world behaviours by setting fields, sending messages by name and stepping the
 * host. It covers sprite sorting, following, light colour from a panel frame, rotation, sushi
 * conveyors, a spawned smuggler, collider and priority switches, and player speed, collider and
 * movement control. Dispose runs after every test and fails it if the host log holds any line
 * starting with "Exception" or "Error". A test can therefore fail through a logged error even when
 * nothing throws.
 */
using AC;
using UnityEngine;
using Xunit;

public class WorldSwitchTests : EngineTest, System.IDisposable
{
	public void Dispose() { Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception") || l.StartsWith("Error")); }


	static SpriteRenderer SpriteRendererAt(string name, float x = 0, float y = 0)
	{
		var spriteRenderer = Make<SpriteRenderer>(name);
		spriteRenderer.transform.position = new Vector3(x, y, 0);
		return spriteRenderer;
	}

	static T AddTo<T>(Component component) where T : Component { return component.gameObject.AddComponent<T>(); }

	/// <summary>
	/// Asset holding one counting action, for components that load or run an ActionListAsset.
	/// </summary>
	static ActionListAsset Asset(CountingAction counter)
	{
		var asset = ScriptableObject.CreateInstance<ActionListAsset>();
		asset.actions.Add(counter);
		return asset;
	}

	/// <summary>
	/// Cutscene holding one counting action, for components that run a Cutscene.
	/// </summary>
	static Cutscene CountingCutscene(CountingAction counter)
	{
		var cutscene = Make<Cutscene>("cut");
		cutscene.actions.Add(counter);
		return cutscene;
	}

	[Fact]
	public void DynamicOrderingFollowsRelativeSpriteY()
	{
		var rel = SpriteRendererAt("rel");
		rel.sortingOrder = 5;
		// A sprite at y -1 below a sprite at y 0 with order 5 gets 7, and at y 1 it gets 3, so the
		// lower sprite draws in front.
		var me = SpriteRendererAt("me", 0, -1);
		var d = AddTo<DynamicOrderingUsingSprite>(me);
		d.RelativeSprite = rel.gameObject;
		EngineHost.Step();
		Assert.Equal(7, me.sortingOrder);
		me.transform.position = new Vector3(0, 1, 0);
		EngineHost.Step();
		Assert.Equal(3, me.sortingOrder);
	}

	[Fact]
	public void HoleFollowsSpriteWithOffset()
	{
		var s = SpriteRendererAt("s", 2, 3);
		var h = Make<HoleFollowSprite>("h");
		h.SpriteToFollow = s.gameObject;
		h.offset = new Vector3(1, 0, 0);
		EngineHost.Step();
		s.transform.position = new Vector3(5, 3, 0);
		EngineHost.Step();
		// After the next step the hole sits at the sprite's new position plus the offset: (5, 3,
		// 0) + (1, 0, 0) = (6, 3, 0).
		Assert.Equal(new Vector3(6, 3, 0), h.transform.position);
	}

	[Fact]
	public void ClubLightTakesColourOfPanelFrame()
	{
		var panel = SpriteRendererAt("panel");
		panel.sprite = new Sprite("ground_lights0002");
		var l = Make<Light>("light");
		var c = AddTo<ClubLight>(l);
		c.lightPanel = panel.gameObject;
		c.colors = new[] { Color.red, Color.green, Color.blue, Color.white, Color.black, Color.yellow };
		// The frame number at the end of the sprite name picks the colour index.
		// "ground_lights0002" gives colors[2], blue, and "0005" gives colors[5], yellow.
		EngineHost.Step();
		Assert.Equal(Color.blue, l.color);
		panel.sprite = new Sprite("ground_lights0005");
		EngineHost.Step();
		Assert.Equal(Color.yellow, l.color);
	}

	[Fact]
	public void RuneSpinsAboutYAndShowsHides()
	{
		var r = SpriteRendererAt("rune");
		var rr = AddTo<RuneRotator>(r);
		rr.RotationSpeed = 90;
		// 90 degrees per second over ten 0.1 s frames turns the rune 90 degrees about y.
		EngineHost.RunFrames(10, 0.1f);
		Assert.Equal(90f, r.transform.eulerAngles.y, 2);
		r.gameObject.SendMessage("HideRune");
		Assert.False(r.enabled);
		r.gameObject.SendMessage("ShowRune");
		Assert.True(r.enabled);
	}

	[Fact]
	public void RotationResetOnStart()
	{
		var p = Make<Transform>("p");
		p.rotation = Quaternion.Euler(0, 0, 30);
		var r = Make<RotationReset>("r", p.gameObject);
		r.transform.localRotation = Quaternion.Euler(0, 0, 45);
		r.ResetOnStart = true;
		// With ResetOnStart the local 45 degrees is cleared, leaving only the parent's 30 degrees.
		EngineHost.Step();
		Assert.Equal(30f, r.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void SushiPlatesScrollWrapAndArePickedUp()
	{
		Resources.Register("SushiPlates/sushi1", new Sprite("sushi1"));
		Resources.Register("SushiPlates/sushi2", new Sprite("sushi2"));
		var ss = Make<ScrollingSushi>("Scrolling Sushi");
		var plates = new SushiPlate[2];
		for (int i = 0; i < 2; i++)
		{
			var r = SpriteRendererAt("plate" + i);
			r.sprite = new Sprite("sushi1");
			plates[i] = AddTo<SushiPlate>(r);
		}
		plates[0].PlateType = "fat";
		ss.sushiPlates = new[] { plates[0].gameObject, plates[1].gameObject };
		ss.xSpeed = 1; ss.tableSize = 32; ss.xSpaceBetweenPlates = 2; ss.scrollSpeedDelay = 0.1f;
		ss.fatGuyMarker = Make<Transform>("fat").gameObject;
		ss.fatGuyMarker.transform.position = new Vector3(0.25f, 0, 0);
		ss.thinGuyMarker = Make<Transform>("thin").gameObject;
		var m = new CountingAction();
		ss.fatGuyPickUpCutscene = CountingCutscene(m);
		// Local boolean 3 is on and local integer 0 starts at 9; the pick-up later brings local 0
		// to 0.
		LocalVariables.SetBooleanValue(3, true);
		LocalVariables.SetIntegerValue(0, 9);

		var tm = Make<ScrollingThreadmill>("tm");
		var pieces = new[] { SpriteRendererAt("p0"), SpriteRendererAt("p1") };
		tm.threadPieces = new[] { pieces[0].gameObject, pieces[1].gameObject };
		tm.tableSize = 16; tm.xSpeed = 5; tm.ScrollingSushi = ss.gameObject;

		// After the first 0.1 s step the second thread piece sits at 0.0625, one sixteenth, with
		// order 12, and plate 1 sits at 1.0625.
		EngineHost.Step(0.1f);
		Assert.Equal(0.0625f, pieces[1].transform.position.x, 4);
		Assert.Equal(12, pieces[1].sortingOrder);
		Assert.Equal(1.0625f, plates[1].transform.position.x, 4);
		// Within three more frames the fat plate is picked up: the cutscene runs once, the plate's
		// renderer is disabled and local integer 0 drops to 0.
		EngineHost.RunFrames(3, 0.1f);
		Assert.Equal(0, LocalVariables.GetIntegerValue(0));
		Assert.Equal(1, m.count);
		Assert.False(plates[0].GetComponent<SpriteRenderer>().enabled);
		// Thirteen frames later the plates have traded places, with plate 1 at 0.0625 and plate 0
		// at 1.0625.
		EngineHost.RunFrames(13, 0.1f);
		Assert.Equal(0.0625f, plates[1].transform.position.x, 4);
		Assert.Equal(1.0625f, plates[0].transform.position.x, 4);
	}

	[Fact]
	public void SushiPlateRedrawnAfterTheThinSpriteIsFat()
	{
		Resources.Register("SushiPlates/sushi1", new Sprite("sushi1"));
		Resources.Register("SushiPlates/sushi3", new Sprite("sushi3"));
		var ss = Make<ScrollingSushi>("Scrolling Sushi");
		// The conveyor is disabled, so only GetRandomPlate changes the plate.
		ss.enabled = false;
		var plate = AddTo<SushiPlate>(SpriteRendererAt("plate"));
		plate.GetComponent<SpriteRenderer>().sprite = new Sprite("sushi1");
		EngineHost.Step();
		// The random choice is tried 40 times, and whenever the plate comes out visible after a
		// "sushi3" last plate its type must be "fat".
		for (int i = 0; i < 40; i++)
		{
			ss.LastPlateName = "sushi3";
			plate.GetRandomPlate();
			if (plate.isVisible) Assert.Equal("fat", plate.PlateType);
		}
	}

	[Fact]
	public void SmugglerIsSpawnedAndPlaced()
	{
		var main = Make<Camera>("Main Camera");
		main.tag = "MainCamera";
		var sc = Make<Camera>("SC");
		sc.transform.position = new Vector3(50, 0, 0);
		var player = Make<Transform>("The Player (Nathan)");
		var marker = Make<Transform>("SmugglerMarker");
		var prefab = Make<Smuggler>("Smuggler");
		prefab.smugglerCamera = sc.gameObject;
		var m = new CountingAction();
		prefab.walkCutscene = Asset(m);
		prefab.currentXOffset = 0.25f;
		// The prefab becomes a template, and the canvas spawns a Smuggler from it as a child on
		// the first step.
		EngineHost.MakeTemplate(prefab);
		var canvas = Make<SmugglerCanvas>("Canvas");
		canvas.smugglerPrefab = prefab.transform;
		EngineHost.Step();
		var s = canvas.GetComponentInChildren<Smuggler>();
		Assert.NotNull(s);

		// The first SetPosition moves the smuggler camera to the origin, puts the marker at x -0.8
		// and runs the walk cutscene once.
		s.SendMessage("SetPosition");
		Assert.Equal(Vector3.zero, sc.transform.position);
		Assert.Equal(-0.8f, marker.position.x, 3);
		Assert.Equal(1, m.count);

		// With the player at x -5 and global boolean 101 set, the smuggler goes to the main
		// camera's viewport point at x 0.25, its currentXOffset, and depth 500. Global 101 is then
		// cleared and global 115 set.
		player.position = new Vector3(-5, 0, 0);
		GlobalVariables.SetBooleanValue(101, true);
		s.SendMessage("SetPosition");
		Assert.Equal(main.ViewportToWorldPoint(new Vector3(0.25f, 0, 500)), s.transform.position);
		Assert.False(GlobalVariables.GetBooleanValue(101));
		Assert.True(GlobalVariables.GetBooleanValue(115));
	}

	[Fact]
	public void PriorityChangersSetSortingOrders()
	{
		var a = SpriteRendererAt("a");
		var spc = Make<SpritePriorityChanger>("spc");
		spc.spritesList = new[] { a.gameObject };
		spc.lowPrioritySortOrder = new[] { 1 };
		spc.highPrioritySortOrder = new[] { 8 };
		// On the first step the listed sprite takes its low order 1; SetHighPriority then gives it
		// 8.
		EngineHost.Step();
		Assert.Equal(1, a.sortingOrder);
		spc.SendMessage("SetHighPriority");
		Assert.Equal(8, a.sortingOrder);

		var c = AddTo<ClimbingAnimPriorityChanger>(SpriteRendererAt("c"));
		c.HighPriority = 4;
		c.SendMessage("SetHighPriority");
		Assert.Equal(4, c.GetComponent<SpriteRenderer>().sortingOrder);

		var b = AddTo<BikePriorityEnabler>(SpriteRendererAt("b"));
		b.LowPriorityOrder = -3;
		b.SendMessage("SetLowPriority");
		Assert.Equal(-3, b.GetComponent<SpriteRenderer>().sortingOrder);
	}

	[Fact]
	public void BikeSlowdownAndRestore()
	{
		var b = Make<BikeSlowdown>("b");
		b.BikeAnimator = AddTo<Animator>(b);
		b.SendMessage("SlowDown");
		// SlowDown sets the animator speed to 0.4, and RestoreSpeed sets it back to 1.
		Assert.Equal(0.4f, b.BikeAnimator.speed);
		b.SendMessage("RestoreSpeed");
		Assert.Equal(1f, b.BikeAnimator.speed);
	}

	[Fact]
	public void BrokerGlitchSwapsMaterial()
	{
		var r = SpriteRendererAt("broker");
		var o = AddTo<OnlineServicesBrokerController>(r);
		o.StandardMaterial = new Material(Shader.Find("std"));
		o.GlitchMaterial = new Material(Shader.Find("glitch"));
		o.SendMessage("GlitchOn");
		// GlitchOn and GlitchOff swap the renderer's material between the two assigned materials.
		Assert.Same(o.GlitchMaterial, r.material);
		o.SendMessage("GlitchOff");
		Assert.Same(o.StandardMaterial, r.material);
	}

	[Fact]
	public void QrCodeShowsCurrentTattoo()
	{
		for (int i = 0; i < 3; i++) Resources.Register("QrCodes/qr" + i, new Sprite("qr" + i));
		var r = SpriteRendererAt("qr");
		var q = AddTo<QrCodeChanger>(r);
		EngineHost.Step();
		// Global integer 51 picks sprite qrN from Resources, so 2 gives qr2. It also sets global
		// boolean 258 and global integer 259 to 2.
		GlobalVariables.SetIntegerValue(51, 2);
		q.SendMessage("SetTattoo");
		Assert.Equal("qr2", r.sprite.name);
		Assert.True(GlobalVariables.GetBooleanValue(258));
		Assert.Equal(2, GlobalVariables.GetIntegerValue(259));
		// With global boolean 71 set, a new value of 1 in global 51 leaves the sprite at qr2.
		GlobalVariables.SetBooleanValue(71, true);
		GlobalVariables.SetIntegerValue(51, 1);
		q.SendMessage("SetTattoo");
		Assert.Equal("qr2", r.sprite.name);
	}

	[Fact]
	public void HotspotCollidersSwitch()
	{
		var beg = Make<BeggarHotspotSwitcher>("beg");
		var bp = AddTo<PolygonCollider2D>(beg);
		var bb = AddTo<BoxCollider2D>(beg);
		// The beggar switches between its box and polygon colliders, with only one enabled at a
		// time.
		beg.SendMessage("SetAlternativeCollider");
		Assert.True(bb.enabled && !bp.enabled);
		beg.SendMessage("SetDefaultCollider");
		Assert.True(bp.enabled && !bb.enabled);

		var clo = Make<ClosetHotspotSelector>("closet");
		var c0 = AddTo<PolygonCollider2D>(clo);
		var c1 = AddTo<PolygonCollider2D>(clo);
		// Local integer 3 of 1 enables the second polygon collider and disables the first.
		LocalVariables.SetIntegerValue(3, 1);
		clo.SendMessage("InitCollider");
		Assert.True(c1.enabled && !c0.enabled);

		var hole = Make<HoleDisabler>("hole");
		var hp = AddTo<PolygonCollider2D>(hole);
		hole.SendMessage("DisableHole");
		Assert.False(hp.enabled);

		var ped = Make<PedestrianPolygonCollider>("ped");
		var pp = AddTo<PolygonCollider2D>(ped);
		var pb = AddTo<BoxCollider2D>(ped);
		// The pedestrian is stepped once before its switch messages are sent.
		EngineHost.Step();
		ped.SendMessage("EnableBoxCollider2D");
		Assert.True(pb.enabled && !pp.enabled);
		ped.SendMessage("EnablePolygonCollider2D");
		Assert.True(pp.enabled && !pb.enabled);

		var wb = Make<WorkbenchHotspotHoleEnabler>("wb");
		var w0 = AddTo<PolygonCollider2D>(wb);
		var w1 = AddTo<PolygonCollider2D>(wb);
		// Both colliders start disabled; the single message enables both polygon colliders.
		w0.enabled = w1.enabled = false;
		wb.SendMessage("EnablePolygonColliders2D");
		Assert.True(w0.enabled && w1.enabled);
	}

	[Fact]
	public void KeepOutToggles()
	{
		var k = Make<KeepOutDisabler>("k");
		var npc = AddTo<NPC>(k);
		// EnableKeepOut sets the NPC's moveOutOfPlayersWay, and DisableKeepOut clears it.
		k.SendMessage("EnableKeepOut");
		Assert.True(npc.moveOutOfPlayersWay);
		k.SendMessage("DisableKeepOut");
		Assert.False(npc.moveOutOfPlayersWay);
	}

	[Fact]
	public void PlayerColliderOffWhileDisablerEnabled()
	{
		var p = Make<Player>("Player");
		var stop = AddTo<PlayerWalkAnimationStopper>(p);
		var col = AddTo<CircleCollider2D>(p);
		var d = Make<PlayerColliderDisabler>("d");
		// While the disabler is enabled, each step turns the player's collider off again and keeps
		// ForceDisableCollider set. Disabling the disabler re-enables the collider and clears the
		// flag.
		EngineHost.Step();
		Assert.True(stop.ForceDisableCollider);
		Assert.False(col.enabled);
		col.enabled = true;
		EngineHost.Step();
		Assert.False(col.enabled);
		d.enabled = false;
		EngineHost.Step();
		Assert.True(col.enabled);
		Assert.False(stop.ForceDisableCollider);
	}

	[Fact]
	public void PlayerSpeedSetAndRestored()
	{
		var p = Make<Player>("Player");
		var s = Make<PlayerSpeedSelector>("s");
		s.thePlayer = p.gameObject;
		s.walkSpeedScale = 1; s.runSpeedScale = 3;
		s.SendMessage("SetSpeed");
		Assert.Equal(1f, p.walkSpeedScale);
		Assert.Equal(3f, p.runSpeedScale);
		// RestoreSpeed sets walk 2 and run 6, whatever SetSpeed had set.
		s.SendMessage("RestoreSpeed");
		Assert.Equal(2f, p.walkSpeedScale);
		Assert.Equal(6f, p.runSpeedScale);
	}

	[Fact]
	public void PlayerSpriteSettingsRunsListAndSetsSpeeds()
	{
		var p = Make<Player>("Player");
		var m = new CountingAction();
		// The asset is registered under the path the small-sprite setting uses. InitPlayerSprites
		// runs it once, sets global boolean 316 and sets both speeds to 4.75.
		Resources.Register("PlayerSpriteSettings/PlayerSpriteSettings_NathanSetSmallSprites", Asset(m));
		var s = Make<PlayerSpriteSettings>("s");
		s.UseSmallSprites = true;
		s.SendMessage("InitPlayerSprites");
		Assert.Equal(1, m.count);
		Assert.True(GlobalVariables.GetBooleanValue(316));
		Assert.Equal(4.75f, p.walkSpeedScale);
		Assert.Equal(4.75f, p.runSpeedScale);
	}

	[Fact]
	public void PlayerStopperStopsWalkToHotspot()
	{
		// StopMovement clears the hotspot the player was moving to.
		KickStarter.playerInteraction.hotspotMovingTo = Make<Hotspot>("h");
		Make<PlayerStopper>("s").SendMessage("StopMovement");
		Assert.Null(KickStarter.playerInteraction.hotspotMovingTo);
	}
}
