using System;
using System.Linq;
using AC;
using UnityEngine;
using Xunit;

public class EffectsTests : EngineTest
{
	class Cnt : AC.Action { public int n; public override float Run() { n++; return 0f; } }
	const float P = PixelTools.PIXEL_SIZE;

	static GameObject Spr(string n, GameObject p = null) { return Make<SpriteRenderer>(n, p).gameObject; }
	static Color Col(GameObject g) { return g.GetComponent<SpriteRenderer>().color; }
	static GameObject Clip(string n, bool on = false) { var g = Make<Animator>(n).gameObject; g.SetActive(on); return g; }
	static void Music() { var a = Make<AudioSource>("MusicEngine"); a.clip = new AudioClip(); a.Play(); }
	static Cutscene Cut(Cnt c) { var l = Make<Cutscene>("cut"); l.actions.Add(c); return l; }
	static void NoErr() { Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception") || l.StartsWith("Error")); }

	[Fact]
	public void CinematicClipsStartWithMusicTime()
	{
		Music();
		var c = Make<CinematicController>("cc");
		c.clips = new[] { Clip("a", true), Clip("b"), Clip("c") };
		c.timings = new[] { 0f, 0.5f, 1f };
		var n = new Cnt();
		c.cutscenes = new ActionList[] { null, Cut(n), null };
		c.SendMessage("InitController");
		EngineHost.RunSeconds(0.45f);
		Assert.False(c.clips[1].activeSelf);
		EngineHost.RunSeconds(0.1f);
		Assert.True(c.clips[1].activeSelf && !c.clips[0].activeSelf);
		Assert.Equal("start", c.clips[1].GetComponent<Animator>().currentState);
		Assert.Equal(1, n.n);
		EngineHost.RunSeconds(0.5f);
		Assert.True(c.clips[2].activeSelf && !c.clips[1].activeSelf);
		NoErr();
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
		dynamic c = new GameObject("k").AddComponent(t);
		var clips = new[] { Clip("a", true), Clip("b") };
		var n = new Cnt();
		if (t != typeof(CinematicControllerCrackIntro)) c.clips = clips;
		if (t != typeof(CountdownTicker)) c.cutscenes = new ActionList[] { null, Cut(n) };
		c.timings = new[] { 0.2f, 0.5f };
		c.InitController();
		EngineHost.RunSeconds(0.45f);
		Assert.False(clips[1].activeSelf || n.n > 0);
		EngineHost.RunSeconds(0.1f);
		Assert.Equal(t != typeof(CinematicControllerCrackIntro), clips[1].activeSelf);
		Assert.Equal(t == typeof(CountdownTicker) ? 0 : 1, n.n);
		NoErr();
	}

	[Fact]
	public void AmigaLoadingSetsColour()
	{
		var a = Spr("load").AddComponent<AmigaLoading>();
		a.loadingColors = new[] { Color.black, Color.red };
		a.SendMessage("SetColor", 1);
		Assert.Equal(Color.red, Col(a.gameObject));
	}

	[Fact]
	public void BitmapScrollerScrollsToLength()
	{
		var b = Make<BitmapScroller>("bmp");
		b.length = 80;
		b.SendMessage("StartFx");
		EngineHost.RunSeconds(0.1f);
		Assert.True(LocalVariables.GetBooleanValue(1) && b.scrolledPx > 0);
		while (b.scrolledPx < 5) EngineHost.Step();
		Assert.False(LocalVariables.GetBooleanValue(1));
		EngineHost.RunSeconds(10f);
		Assert.Equal(80, b.scrolledPx);
		Assert.Equal(-80 * P, b.transform.position.x, 4);
	}

	[Fact]
	public void BobsColorFaderFadesAndRemoves()
	{
		var f = Make<BobsColorFader>("bobs");
		var k = new[] { Spr("b0", f.gameObject), Spr("b1", f.gameObject) };
		f.speed = 1; f.colorShift = 0.5f; f.fadeSpeed = 0.05f; f.destroyAfterFade = true;
		f.base1 = new Color(0.2f, 0.3f, 0.4f, 1f);
		EngineHost.Step();
		Assert.Equal(0f, Col(k[0]).a);
		Assert.NotEqual(Col(k[0]).r, Col(k[1]).r);
		f.SendMessage("FadeInFx");
		EngineHost.RunFrames(12);
		Assert.True(Col(k[1]).a > 0.5f && !f.isFadingIn);
		f.SendMessage("FadeOutFx");
		EngineHost.RunFrames(8);
		Assert.True(f == null && k[0] == null);
		NoErr();
	}

	[Fact]
	public void CheckerBoardSpinsZoomsFlickersSwings()
	{
		var c = Spr("chk").AddComponent<CheckerBoard>();
		c.targetLeft = new GameObject("L");
		c.targetRight = new GameObject("R");
		c.targetRight.transform.position = new Vector3(2, 1, 0);
		c.zoomFactor = 0.4f; c.color2 = Color.white; c.speed = 1; c.rotateSpeed = 90;
		EngineHost.RunSeconds(0.5f);
		float t = Time.time;
		Assert.Equal(0.6f + 0.4f * Mathf.Abs(Mathf.Cos(t)), c.transform.localScale.x, 3);
		Assert.Equal(Mathf.PingPong(t, 1), Col(c.gameObject).r, 3);
		Assert.Equal(2 * Mathf.Sin(t), c.transform.position.x, 3);
		Assert.Equal(Mathf.Sin(t), c.transform.position.y, 3);
		Assert.Equal(45f, c.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void HorizontalScrollerMovesPerStep()
	{
		var h = Make<HorizontalScroller>("hs");
		h.SendMessage("Scroll");
		EngineHost.RunFrames(10, 0.02f);
		Assert.Equal(-10 * P, h.transform.position.x, 4);
		h.SendMessage("StopScroll");
		EngineHost.RunFrames(5, 0.02f);
		Assert.Equal(-10 * P, h.transform.position.x, 4);
	}

	static GameObject T() { return EngineHost.MakeTemplate(Spr("tpl")); }
	static Transform Kid(Component c, int i) { return c.transform.GetChild(i); }

	[Fact]
	public void KefrenBarsBuildSwingFadeAndGo()
	{
		var k = Make<KefrenBars>("kef");
		var bar = Spr("bar"); Spr("tail", bar);
		k.bar = EngineHost.MakeTemplate(bar); k.barNumber = 4; k.wobbleAmount = new[] { 2f }; k.tailEnabled = new[] { true };
		k.forwardColor = Color.red; k.backwardColor = Color.blue; k.tailColor = Color.green;
		k.pxRange = 16; k.fadeSpeed = 0.05f; k.fadeDirection = true;
		k.SendMessage("StartFx");
		var b1 = Kid(k, 1);
		Assert.Equal(4, k.transform.childCount);
		Assert.Equal(3f, b1.localScale.y);
		Assert.Equal(133, b1.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
		EngineHost.RunFrames(25);
		Assert.False(k.isFading);
		float x0 = b1.position.x;
		EngineHost.Step();
		Assert.Equal(Mathf.Sin(0.5f + Time.time), b1.position.x, 4);
		Assert.Equal(x0 < b1.position.x ? Color.blue : Color.red, Col(b1.gameObject));
		Assert.Equal(Color.green, Col(b1.GetChild(0).gameObject));
		k.SendMessage("FadeFx");
		EngineHost.RunFrames(45);
		Assert.Equal(0, k.transform.childCount);
		NoErr();
	}

	[Fact]
	public void RasterShowerPaintsBarsThatMove()
	{
		var r = Make<RasterShower>("rs");
		r.rasterLine = T(); r.lineCount = 12; r.rasterBarSize = 4; r.speedAmount = 0.1f;
		r.palette = new[] { Color.black, Color.white }; r.colorSequence = new[] { Color.red, Color.blue };
		EngineHost.Step();
		Assert.Equal(12, r.transform.childCount);
		Assert.Equal(-3 * P, r.rasterLines[3].transform.position.y, 4);
		Assert.Equal(0.25f, Col(r.rasterLines[1]).g, 4);
		Assert.Equal(new Color(1 / 3f, 0, 0), Col(r.rasterLines[8]));
		EngineHost.RunSeconds(0.12f);
		Assert.Equal(1, r.baseOffset);
		Assert.Equal(0.25f, Col(r.rasterLines[2]).g, 4);
		NoErr();
	}

	static Rasterbar Bar(string n, int lines = 3)
	{
		var r = Make<Rasterbar>(n);
		r.rasterLine = T(); r.lineCount = lines; r.wobDelay = 0.1f;
		r.palette = new[] { Color.black, Color.red, Color.white }; r.lineColors = new[] { 0, 1, 2, 1 };
		return r;
	}

	[Fact]
	public void RasterbarCyclesWobblesAndGoesAway()
	{
		var r = Bar("rb");
		r.sortOrder = 7; r.movement = true; r.moveOnY = true; r.moveDirection = true; r.height = 2;
		r.goAwayMarker = new GameObject("away"); r.goAwaySpeed = 100;
		EngineHost.Step();
		Assert.Equal(2 * P, r.rasterLines[2].transform.localPosition.y, 4);
		Assert.Equal(Color.white, Col(r.rasterLines[2]));
		Assert.Equal(7, r.rasterLines[2].GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(2 * Mathf.Sin(Time.time), r.transform.position.y, 4);
		EngineHost.RunSeconds(0.12f);
		Assert.Equal(Color.red, Col(r.rasterLines[2]));
		r.Disappear();
		EngineHost.RunFrames(3);
		Assert.True(r == null);
		NoErr();
	}

	[Fact]
	public void RasterbarAppearArrivesAndStartsFlashers()
	{
		var a = Make<RasterbarAppear>("ap");
		a.targetIn = new GameObject("in"); a.targetIn.transform.position = new Vector3(0, 2, 0);
		a.targetOut = new GameObject("out"); a.speed = 10;
		var f = new[] { Bar("m0"), Bar("m1") }.Select(b => { b.transform.position = Vector3.right; var x = b.gameObject.AddComponent<RasterbarFlasher>(); x.fadeSpeed = 0.25f; return x; }).ToArray();
		a.movingRasterbars = f.Select(x => x.gameObject).ToArray();
		EngineHost.RunSeconds(0.5f);
		Assert.False(f[1].isFading);
		a.Appear();
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(2f, a.transform.position.y, 4);
		Assert.True(LocalVariables.GetBooleanValue(23) && f[0].isFading && f[1].isFading);
		Assert.Equal(0f, f[1].transform.position.x);
		a.SendMessage("Disappear");
		EngineHost.RunSeconds(0.3f);
		Assert.True(a == null);
		NoErr();
	}

	[Fact]
	public void RasterbarFlasherFlashesAfterDelay()
	{
		var r = Bar("fb", 2);
		var f = r.gameObject.AddComponent<RasterbarFlasher>();
		f.flashColour = Color.green; f.fadeSpeed = 0.25f; f.flashDelay = 0.5f;
		EngineHost.RunFrames(10, 0.02f);
		Assert.False(f.isFading);
		Assert.Equal(Color.red, Col(r.rasterLines[1]));
		f.StartFlashing();
		while (!f.isFading) EngineHost.Step(0.02f);
		EngineHost.Step(0.02f);
		Assert.Equal(Color.green, Col(r.rasterLines[1]));
		EngineHost.RunFrames(3, 0.02f);
		Assert.Equal(Color.Lerp(Color.green, Color.red, 0.75f), Col(r.rasterLines[1]));
		NoErr();
	}
}
