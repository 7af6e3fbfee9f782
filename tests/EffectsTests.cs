using System;
using System.Linq;
using AC;
using UnityEngine;
using TORTEVIO.Filters2D;
using Xunit;

public class EffectsTests : EngineTest
{
	/// <summary>
	/// Distances in the scrolling and raster tests are written as pixel counts times this size, so
	/// the assertions hold whatever value PixelTools gives it.
	/// </summary>
	const float P = PixelTools.PIXEL_SIZE;

	static GameObject SpriteObject(string name, GameObject parent = null) { return Make<SpriteRenderer>(name, parent).gameObject; }
	static Color SpriteColor(GameObject spriteObject) { return spriteObject.GetComponent<SpriteRenderer>().color; }
	/// <summary>
	/// A clip starts inactive unless on is set; the cinematic tests mark the first clip active and
	/// watch the others switch on at their timings.
	/// </summary>
	static GameObject Clip(string name, bool on = false) { var clip = Make<Animator>(name).gameObject; clip.SetActive(on); return clip; }
	/// <summary>
	/// Each cinematic test calls this first, so that a playing AudioSource on an object named
	/// MusicEngine exists before the controller starts.
	/// </summary>
	static void Music() { var source = Make<AudioSource>("MusicEngine"); source.clip = new AudioClip(); source.Play(); }
	static Cutscene CountingCutscene(CountingAction counter) { var cutscene = Make<Cutscene>("cut"); cutscene.actions.Add(counter); return cutscene; }
	static void NoErrors() { Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception") || line.StartsWith("Error")); }

	[Fact]
	public void CinematicClipsStartWithMusicTime()
	{
		Music();
		var c = Make<CinematicController>("cc");
		c.clips = new[] { Clip("a", true), Clip("b"), Clip("c") };
		c.timings = new[] { 0f, 0.5f, 1f };
		var n = new CountingAction();
		c.cutscenes = new ActionList[] { null, CountingCutscene(n), null };
		c.SendMessage("InitController");
		// Clip b is timed at 0.5 s, so at 0.45 s it must still be off; after another 0.1 s (0.55
		// s) it must be on, clip a must be off and the cutscene at index 1 must have run once.
		EngineHost.RunSeconds(0.45f);
		Assert.False(c.clips[1].activeSelf);
		EngineHost.RunSeconds(0.1f);
		Assert.True(c.clips[1].activeSelf && !c.clips[0].activeSelf);
		Assert.Equal("start", c.clips[1].GetComponent<Animator>().currentState);
		Assert.Equal(1, n.count);
		// Another 0.5 s takes the clock past clip c's timing of 1 s.
		EngineHost.RunSeconds(0.5f);
		Assert.True(c.clips[2].activeSelf && !c.clips[1].activeSelf);
		NoErrors();
	}

	[Theory]
	[InlineData(typeof(CinematicControllerCrackIntro))]
	[InlineData(typeof(CinematicControllerDDos))]
	[InlineData(typeof(CinematicControllerMissileOutside))]
	[InlineData(typeof(CinematicControllerSpaceTravel))]
	[InlineData(typeof(CountdownTicker))]
	public void CinematicKinStartAtTiming(Type t)
	{
		Music();
		// dynamic lets one test body set clips, cutscenes and timings on unrelated controller
		// types that only share those field names.
		dynamic c = new GameObject("k").AddComponent(t);
		var clips = new[] { Clip("a", true), Clip("b") };
		var n = new CountingAction();
		// CinematicControllerCrackIntro gets no clips and CountdownTicker no cutscenes, so the
		// final assertions expect no clip switch for the first and no cutscene run for the second.
		if (t != typeof(CinematicControllerCrackIntro)) c.clips = clips;
		if (t != typeof(CountdownTicker)) c.cutscenes = new ActionList[] { null, CountingCutscene(n) };
		c.timings = new[] { 0.2f, 0.5f };
		c.InitController();
		EngineHost.RunSeconds(0.45f);
		// The second timing is 0.5 s, so nothing may have happened at 0.45 s even though the first
		// timing, 0.2 s, has passed.
		Assert.False(clips[1].activeSelf || n.count > 0);
		EngineHost.RunSeconds(0.1f);
		Assert.Equal(t != typeof(CinematicControllerCrackIntro), clips[1].activeSelf);
		Assert.Equal(t == typeof(CountdownTicker) ? 0 : 1, n.count);
		NoErrors();
	}

	[Fact]
	public void AmigaLoadingSetsColour()
	{
		var a = SpriteObject("load").AddComponent<AmigaLoading>();
		a.loadingColors = new[] { Color.black, Color.red };
		a.SendMessage("SetColor", 1);
		Assert.Equal(Color.red, SpriteColor(a.gameObject));
	}

	[Fact]
	public void BitmapScrollerScrollsToLength()
	{
		var b = Make<BitmapScroller>("bmp");
		b.length = 80;
		b.SendMessage("StartFx");
		EngineHost.RunSeconds(0.1f);
		// Scrolling raises local boolean 1 at once, and the flag is expected down again by the
		// time five pixels have scrolled.
		Assert.True(LocalVariables.GetBooleanValue(1) && b.scrolledPx > 0);
		while (b.scrolledPx < 5) EngineHost.Step();
		Assert.False(LocalVariables.GetBooleanValue(1));
		EngineHost.RunSeconds(10f);
		// Ten seconds is enough to reach the full length: the scroller stops at 80 pixels, so the
		// object sits at -80 pixel sizes on x.
		Assert.Equal(80, b.scrolledPx);
		Assert.Equal(-80 * P, b.transform.position.x, 4);
	}

	[Fact]
	public void BobsColorFaderFadesAndRemoves()
	{
		var f = Make<BobsColorFader>("bobs");
		var k = new[] { SpriteObject("b0", f.gameObject), SpriteObject("b1", f.gameObject) };
		f.speed = 1; f.colorShift = 0.5f; f.fadeSpeed = 0.05f; f.destroyAfterFade = true;
		f.base1 = new Color(0.2f, 0.3f, 0.4f, 1f);
		EngineHost.Step();
		// Before FadeInFx the bobs are fully transparent, and colorShift gives the two bobs
		// different red values.
		Assert.Equal(0f, SpriteColor(k[0]).a);
		Assert.NotEqual(SpriteColor(k[0]).r, SpriteColor(k[1]).r);
		f.SendMessage("FadeInFx");
		EngineHost.RunFrames(12);
		Assert.InRange(SpriteColor(k[1]).a, 0.5f, 1f); // a float colour fades in to alpha 1, so the fade out shows
		Assert.False(f.isFadingIn);
		f.SendMessage("FadeOutFx");
		EngineHost.RunFrames(8);
		// With destroyAfterFade set, eight frames of fading out must destroy both the fader and
		// its bobs.
		Assert.True(f == null && k[0] == null);
		NoErrors();
	}

	[Fact]
	public void CheckerBoardSpinsZoomsFlickersSwings()
	{
		var c = SpriteObject("chk").AddComponent<CheckerBoard>();
		c.targetLeft = new GameObject("L");
		c.targetRight = new GameObject("R");
		c.targetRight.transform.position = new Vector3(2, 1, 0);
		c.zoomFactor = 0.4f; c.color2 = Color.white; c.speed = 1; c.rotateSpeed = 90;
		EngineHost.RunSeconds(0.5f);
		float t = Time.time;
		// With zoomFactor 0.4 the scale swings between 0.6 and 1.0 as 0.6 + 0.4·|cos t|, the
		// colour ping-pongs at speed 1, and the position is sin t times the right target at (2,
		// 1), the left one being at the origin.
		Assert.Equal(0.6f + 0.4f * Mathf.Abs(Mathf.Cos(t)), c.transform.localScale.x, 3);
		Assert.Equal(Mathf.PingPong(t, 1), SpriteColor(c.gameObject).r, 3);
		Assert.Equal(2 * Mathf.Sin(t), c.transform.position.x, 3);
		Assert.Equal(Mathf.Sin(t), c.transform.position.y, 3);
		// rotateSpeed 90 over 0.5 s gives 45 degrees about z.
		Assert.Equal(45f, c.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void HorizontalScrollerMovesPerStep()
	{
		var h = Make<HorizontalScroller>("hs");
		h.delay = 3.9f;
		h.SendMessage("Scroll");
		EngineHost.RunSeconds(0.4f);
		Assert.Equal(-10 * P, h.transform.position.x, 4);
		// Stopping must hold the scroller where it is, so its x is unchanged after another 0.2 s.
		h.SendMessage("StopScroll");
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(-10 * P, h.transform.position.x, 4);
	}

	static GameObject Template() { return EngineHost.MakeTemplate(SpriteObject("tpl")); }
	static Transform Child(Component component, int index) { return component.transform.GetChild(index); }

	[Fact]
	public void KefrenBarsBuildSwingFadeAndGo()
	{
		var k = Make<KefrenBars>("kef");
		var bar = SpriteObject("bar"); SpriteObject("tail", bar);
		// The bar template carries a tail child, so each bar that is built has one child, and the
		// tail assertions read that child's renderer.
		k.bar = EngineHost.MakeTemplate(bar); k.barNumber = 4; k.wobbleAmount = new[] { 2f }; k.tailEnabled = new[] { true };
		k.forwardColor = Color.red; k.backwardColor = Color.blue; k.tailColor = Color.green;
		k.pxRange = 16; k.fadeSpeed = 0.05f; k.fadeDirection = true;
		k.SendMessage("StartFx");
		var b1 = Child(k, 1);
		Assert.Equal(4, k.transform.childCount);
		Assert.Equal(3f, b1.localScale.y);
		Assert.Equal(133, b1.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
		EngineHost.RunFrames(25);
		Assert.False(k.isFading);
		float x0 = b1.position.x;
		EngineHost.Step();
		Assert.Equal(Mathf.Sin(0.5f + Time.time), b1.position.x, 4);
		// Comparing x before and after one step gives the direction of travel: a bar moving right
		// shows backwardColor and one moving left shows forwardColor.
		Assert.Equal(x0 < b1.position.x ? Color.blue : Color.red, SpriteColor(b1.gameObject));
		Assert.Equal(Color.green, SpriteColor(b1.GetChild(0).gameObject));
		k.SendMessage("FadeFx");
		EngineHost.RunFrames(45);
		Assert.Equal(0, k.transform.childCount);
		NoErrors();
	}

	[Fact]
	public void RasterShowerPaintsBars()
	{
		var r = Make<RasterShower>("rs");
		r.rasterLine = Template(); r.lineCount = 12; r.rasterBarSize = 4; r.speedAmount = 0.1f;
		r.palette = new[] { Color.black, Color.white }; r.colorSequence = new[] { Color.red, Color.blue };
		EngineHost.Step();
		Assert.Equal(12, r.transform.childCount);
		Assert.Equal(-3 * P, r.rasterLines[3].transform.position.y, 4);
		Assert.Equal(0.25f, SpriteColor(r.rasterLines[1]).g, 4);
		Assert.Equal(new Color(1 / 3f, 0, 0), SpriteColor(r.rasterLines[8]));
		EngineHost.RunSeconds(0.12f);
		// 0.12 s is past one speedAmount of 0.1, and baseOffset is expected to have advanced by
		// one.
		Assert.Equal(1, r.baseOffset);
		EngineHost.Step();
		Assert.Equal(0.25f, SpriteColor(r.rasterLines[2]).g, 4);
		NoErrors();
	}

	static Rasterbar Bar(string name, int lines = 3)
	{
		var bar = Make<Rasterbar>(name);
		bar.rasterLine = Template(); bar.lineCount = lines; bar.wobDelay = 0.1f;
		bar.palette = new[] { Color.black, Color.red, Color.white }; bar.lineColors = new[] { 0, 1, 2, 1 };
		return bar;
	}

	[Fact]
	public void RasterbarCyclesWobblesAndGoesAway()
	{
		var r = Bar("rb");
		r.sortOrder = 7; r.movement = true; r.moveOnY = true; r.moveDirection = true; r.height = 2;
		r.goAwayMarker = new GameObject("away"); r.goAwaySpeed = 100;
		EngineHost.Step();
		Assert.Equal(2 * P, r.rasterLines[2].transform.localPosition.y, 4);
		Assert.Equal(Color.white, SpriteColor(r.rasterLines[2]));
		Assert.Equal(7, r.rasterLines[2].GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(2 * Mathf.Sin(Time.time), r.transform.position.y, 4);
		EngineHost.RunSeconds(0.12f);
		Assert.Equal(Color.red, SpriteColor(r.rasterLines[2]));
		r.Disappear();
		EngineHost.RunFrames(3);
		// Disappear with goAwaySpeed 100 must destroy the bar within three frames.
		Assert.True(r == null);
		NoErrors();
	}

	[Fact]
	public void RasterbarAppearArrivesAndStartsFlashers()
	{
		var a = Make<RasterbarAppear>("ap");
		a.targetIn = new GameObject("in"); a.targetIn.transform.position = new Vector3(0, 2, 0);
		a.targetOut = new GameObject("out"); a.speed = 10;
		// Each flasher bar starts at x = 1; once the appear effect arrives, the bar must be at x =
		// 0 and flashing.
		var f = new[] { Bar("m0"), Bar("m1") }.Select(b => { b.transform.position = Vector3.right; var x = b.gameObject.AddComponent<RasterbarFlasher>(); x.fadeSpeed = 0.25f; return x; }).ToArray();
		a.movingRasterbars = f.Select(x => x.gameObject).ToArray();
		EngineHost.RunSeconds(0.5f);
		Assert.False(f[1].isFading);
		a.Appear();
		EngineHost.RunSeconds(0.3f);
		// Speed 10 brings the effect to targetIn at y = 2 within 0.3 s, and arrival is expected to
		// set local boolean 23 and start both flashers.
		Assert.Equal(2f, a.transform.position.y, 4);
		Assert.True(LocalVariables.GetBooleanValue(23) && f[0].isFading && f[1].isFading);
		Assert.Equal(0f, f[1].transform.position.x);
		a.SendMessage("Disappear");
		EngineHost.RunSeconds(0.3f);
		Assert.True(a == null);
		NoErrors();
	}

	[Fact]
	public void RasterbarFlasherFlashesAfterDelay()
	{
		var r = Bar("fb", 2);
		var f = r.gameObject.AddComponent<RasterbarFlasher>();
		f.flashColour = Color.green; f.fadeSpeed = 0.25f; f.flashDelay = 0.5f;
		EngineHost.RunFrames(10, 0.02f);
		Assert.False(f.isFading);
		Assert.Equal(Color.red, SpriteColor(r.rasterLines[1]));
		f.StartFlashing();
		while (!f.isFading) EngineHost.Step(0.02f);
		EngineHost.Step(0.02f);
		Assert.Equal(Color.green, SpriteColor(r.rasterLines[1]));
		EngineHost.RunFrames(3, 0.02f);
		// fadeSpeed 0.25 over three more frames gives a lerp factor of 0.75 from the flash colour
		// back to red.
		Assert.Equal(Color.Lerp(Color.green, Color.red, 0.75f), SpriteColor(r.rasterLines[1]));
		NoErrors();
	}

	[Fact]
	public void SineScrollerScrollsWrapsAndStops()
	{
		var s = Make<SineScroller>("ss");
		s.sprite = Template(); s.SpritesNumber = 3; s.charSpacing = 8; s.scrollSpeed = 0.5f; s.height = 4; s.minimumSortOrder = 10;
		s.SendMessage("StartFx");
		Assert.Equal(4, s.transform.childCount);
		Assert.Equal(1f, Child(s, 2).position.x);
		s.scrollEnabled = true;
		EngineHost.Step(0.02f);
		// One 0.02 s step at scrollSpeed 0.5 moves letter 2 from 1 to 0.5, while letter 0 is
		// expected at 1.5 with its renderer off.
		Assert.Equal(1.5f, Child(s, 0).position.x);
		Assert.False(Child(s, 0).GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(0.5f, Child(s, 2).position.x);
		Assert.InRange(Child(s, 2).position.y, -2f, 2f);
		Assert.Equal(13, Child(s, 2).GetComponent<SpriteRenderer>().sortingOrder);
		s.scrollSpeed = 0.01f; s.scrollDelay = 0.03f;
		EngineHost.RunSeconds(1f, 1f / 30);
		Assert.Equal(0.75f, Child(s, 3).position.x, 4); // 25 steps a second on the fixed clock, not one a frame
		Assert.Equal(0.5f, Child(s, 1).position.x - Child(s, 0).position.x, 4); // a wrapped letter keeps its spacing
		s.scrollSpeed = 0.5f; s.scrollDelay = 0f;
		s.StopFx();
		EngineHost.RunFrames(4, 0.02f);
		Assert.Equal(0, s.transform.childCount);
		NoErrors();
	}

	[Fact]
	public void SineWaverBobsFollowLissajous()
	{
		var m = Make<SineWaverBobMover>("sw");
		m.bob = Template(); m.bobNumber = 3; m.offsetIncrement = 0.5f; m.lissajousParams = new[] { 1f, 1f, 0f, 1f, 1f };
		m.SendMessage("StartFx");
		EngineHost.Step();
		var b = Child(m, 1).position;
		// Bob 1 has phase 1 × offsetIncrement 0.5, so its y is sin 0.5.
		Assert.Equal(Mathf.Sin(0.5f), b.y, 4);
		Assert.Equal(Mathf.Sin(Mathf.Sin(Time.time) * 0.5f + Mathf.Cos(2f)), b.x, 4);
		m.StopFx();
		EngineHost.Step();
		Assert.Equal(0, m.transform.childCount);
		NoErrors();
	}

	[Fact]
	public void TricuspoidBobsAppearCircleAndGo()
	{
		var m = Make<TricuspoidBobMover>("tri");
		m.bob = Template(); m.bobNumber = 2; m.tIncrements = new[] { 0.5f }; m.a = 1; m.appearSpeed = 0.5f;
		m.SendMessage("StartFx");
		EngineHost.Step();
		// Before Appear a bob sits at y = -20, the same value yCenter returns to after Disappear.
		Assert.Equal(new Vector3(3, -20, 0), Child(m, 0).position);
		// Bob 1 uses t = 0.5 with a = 1, and its x follows the tricuspoid 2 cos t + cos 2t.
		Assert.Equal(2 * Mathf.Cos(0.5f) + Mathf.Cos(1f), Child(m, 1).position.x, 4);
		m.Appear();
		EngineHost.RunFrames(45);
		Assert.False(m.isAppearing);
		Assert.Equal(0f, m.yCenter, 1);
		m.Disappear();
		EngineHost.RunFrames(45);
		Assert.Equal(-20f, m.yCenter);
		m.StopFx();
		EngineHost.Step();
		Assert.Equal(0, m.transform.childCount);
		NoErrors();
	}

	[Fact]
	public void TechTechCutsLogoIntoMovingRows()
	{
		// Three sprites are registered under the same path, so LoadAll returns them in the order
		// they were registered, and row 1 is expected to get r1.
		for (int i = 0; i < 3; i++) Resources.Register("tech_tech_logo", new Sprite("r" + i));
		var t = Make<TechTech>("tt");
		t.tilePrefab = Template(); t.linesNumber = 4; t.FxNumber = 2; t.fadeSpeed = 0.5f;
		t.wobAmount = new[] { 1f }; t.fadeDirection = true; t.fadeInColor = Color.red;
		t.SendMessage("StartFx");
		EngineHost.Step();
		Assert.Equal(4, t.transform.childCount);
		Assert.Same(t.transform, t.tokens[3].transform.parent);
		Assert.Equal("r1", t.tokens[1].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(7 + 3.5f * Mathf.Sin(Time.time), t.tokens[0].transform.position.x, 4);
		Assert.Equal(-P, t.tokens[1].transform.localPosition.y, 4);
		EngineHost.Step();
		Assert.Equal(new Color(1, 0.5f, 0.5f), SpriteColor(t.tokens[0]));
		t.StopFx();
		EngineHost.Step();
		Assert.Equal(0, t.transform.childCount);
		NoErrors();
	}

	[Fact]
	public void PixelPerfectTextSizeFromProjectedHeight()
	{
		var p = Make<SOPixelPerfectTextMesh>("pp");
		p.textCamera = Make<Camera>("cam");
		var tm = Make<TextMesh>("t", p.gameObject);
		tm.transform.localScale = new Vector3(2, 2, 1);
		EngineHost.Step();
		Assert.Equal(216, tm.fontSize);
		// Both pairs of assertions keep fontSize × characterSize at 10: 216 × 10/216 and 100 ×
		// 0.1.
		Assert.Equal(10f / 216, tm.characterSize, 5);
		p.maxFontSizeInPixels = 100;
		// After maxFontSizeInPixels changes, the test calls DoWork on SOPixelPerfectEditor to
		// apply the sizes again before checking.
		p.GetComponent<SOPixelPerfectEditor>().DoWork();
		Assert.Equal(100, tm.fontSize);
		Assert.Equal(0.1f, tm.characterSize, 5);
	}

	static Sprite SquareSprite() { return new Sprite("s") { texture = new Texture2D(32, 32) }; }
	static Material SharedMaterial(Component component) { return component.GetComponent<Renderer>().sharedMaterial; }

	[Theory]
	[InlineData(typeof(Blur), "_Intensity")]
	[InlineData(typeof(ColorMatrix), "_MatR")]
	[InlineData(typeof(Outline), "_Thickness")]
	[InlineData(typeof(Pixelate), "_PixelSize")]
	public void FilterGivesSpriteItsShaderAndRestores(Type t, string key)
	{
		var r = Make<SpriteRenderer>("f");
		r.sprite = SquareSprite();
		var old = r.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
		var f = (AFilter)r.gameObject.AddComponent(t);
		EngineHost.Step();
		// The filter swaps in a material whose shader is named Filters2D/Sprite/ plus the filter's
		// type name and which has the property given by key.
		Assert.Equal("Filters2D/Sprite/" + t.Name, SharedMaterial(r).shader.name);
		Assert.True(SharedMaterial(r).HasProperty(key));
		f.enabled = false;
		// Disabling must put back the very same material object at once, without a step.
		Assert.Same(old, SharedMaterial(r));
		f.enabled = true;
		EngineHost.Step();
		Assert.Equal("Filters2D/Sprite/" + t.Name, SharedMaterial(r).shader.name);
		NoErrors();
	}

	[Fact]
	public void ColorMatrixFromAdjustmentsAndPreset()
	{
		var r = Make<SpriteRenderer>("cm");
		r.sprite = SquareSprite();
		var c = r.gameObject.AddComponent<ColorMatrix>();
		var pre = ScriptableObject.CreateInstance<ColorMatrixPreset>();
		pre.Adjustments.Add(new ColorMatrixAdjustment { type = ColorMatrixAdjustmentType.BRIGHTNESS, floatValue = 0.2f });
		pre.Adjustments.Add(new ColorMatrixAdjustment { type = ColorMatrixAdjustmentType.SATURATION, floatValue = -1f });
		pre.Adjustments.Add(new ColorMatrixAdjustment { type = ColorMatrixAdjustmentType.INVERT, enabled = false });
		c.SetPreset(pre);
		EngineHost.Step();
		// Saturation -1 makes the matrix greyscale, so the green row holds the luminance weights
		// that are also checked on the greyscale matrix below.
		Assert.Equal(new Vector4(0.3086f, 0.6094f, 0.082f, 0), SharedMaterial(r).GetVector("_MatG"));
		Assert.Equal(0.2f, SharedMaterial(r).GetFloat("_Offset_B"), 5);
		c.ApplyContrast(1f);
		EngineHost.Step();
		// Contrast 1 doubles the green row, 0.3086 to 0.6172 and so on, and the blue offset moves
		// from 0.2 to -0.1.
		Assert.Equal(new Vector4(0.6172f, 1.2188f, 0.164f, 0), SharedMaterial(r).GetVector("_MatG"));
		Assert.Equal(-0.1f, SharedMaterial(r).GetFloat("_Offset_B"), 5);
		c.ApplyHue(0.5f);
		EngineHost.Step();
		Assert.NotEqual(new Vector4(0.6172f, 1.2188f, 0.164f, 0), SharedMaterial(r).GetVector("_MatG"));
		var copy = Make<SpriteRenderer>("cm2").gameObject.AddComponent<ColorMatrix>();
		copy.CopyEffect(c);
		c.Clear();
		// Three preset adjustments plus contrast and hue make five, and the copy keeps them after
		// the source is cleared.
		Assert.Equal(5, copy.adjustments.Count);
		var grey = ColorMatrix4x5.createGreyscaleMatrix(true, ColorMatrix4x5.Identity());
		Assert.Equal(ColorMatrix4x5.GetRowNoOffset(grey, 0), ColorMatrix4x5.GetRowNoOffset(grey, 2));
		Assert.Equal(new Vector4(0.3086f, 0.6094f, 0.082f, 0), ColorMatrix4x5.GetRowNoOffset(grey, 1));
		NoErrors();
	}

	[Fact]
	public void FilterUiCameraFormsAndCopy()
	{
		var img = Make<UnityEngine.UI.Image>("ui");
		img.sprite = SquareSprite();
		var o = img.gameObject.AddComponent<Outline>();
		var cam = Make<Camera>("cam").gameObject.AddComponent<Pixelate>();
		cam.PixelSize = new Vector2(4, 4);
		var from = Make<SpriteRenderer>("b1").gameObject.AddComponent<Blur>();
		from.transform.localScale = new Vector3(2, 2, 1);
		var to = Make<SpriteRenderer>("b2").gameObject.AddComponent<Blur>();
		from.GetComponent<SpriteRenderer>().sprite = to.GetComponent<SpriteRenderer>().sprite = SquareSprite();
		to.CopyEffect(from);
		EngineHost.Step();
		Assert.Equal("Filters2D/UI/Outline", img.material.shader.name);
		Assert.Equal(8f, img.material.GetFloat("_StencilComp"));
		// A camera filter is checked through Graphics.lastMaterial rather than a renderer, since
		// it draws to the screen.
		Assert.Equal("Filters2D/Camera/Pixelate", Graphics.lastMaterial.shader.name);
		Assert.Equal(new Vector4(4, 4, 0, 0), Graphics.lastMaterial.GetVector("_PixelSize"));
		Assert.Equal(0.6f, SharedMaterial(to).GetFloat("_Intensity"), 5);
		o.enabled = false;
		Assert.Equal("UI/Default", img.material.shader.name);
		NoErrors();
	}

	[Fact]
	public void ShaderTestBlitsResolution()
	{
		var t = Make<Camera>("c").gameObject.AddComponent<TORTEVIO.Filters2D.ShadersTests.testFloatDecimalPrecision>();
		t.shader = Shader.Find("x");
		EngineHost.Step();
		Assert.Equal(new Vector4(1920, 1080, 0, 0), Graphics.lastMaterial.GetVector("resolution"));
	}

	[Fact]
	public void CheckLenLogsStateLength()
	{
		var a = Make<Animator>("a");
		a.gameObject.AddComponent<CheckLen>();
		a.runtimeAnimatorController = new RuntimeAnimatorController { stateLengths = { ["idle"] = 2f, ["walk"] = 0.75f } };
		a.Play("idle");
		EngineHost.Step();
		a.Play("walk");
		EngineHost.Step();
		// The whole log must be exactly these two lines, one for each state played, each giving
		// that state's length from stateLengths.
		Assert.Equal(new[] { "DONGO 2", "DONGO 0.75" }, EngineHost.Log);
	}

	[Fact]
	public void MainCameraClonerCopiesRect()
	{
		var m = Make<Camera>("main");
		m.rect = new Rect(0, 0.1f, 1, 0.8f);
		var c = Make<Camera>("clone");
		c.gameObject.AddComponent<MainCameraCloner>().MainCamera = m.gameObject;
		EngineHost.Step();
		Assert.Equal(m.rect, c.rect);
	}

	[Fact]
	public void DemoScene2DrawsItsButton()
	{
		Make<DemoScene2Script>("demo");
		GUILayout.Click("Scene 1");
		EngineHost.Step();
		Assert.False(GUILayout.Button("Scene 1"));
		NoErrors();
	}
}
