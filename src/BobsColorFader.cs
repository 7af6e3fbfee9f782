/*
 * Colours every child sprite from a shared base colour, offsetting the red channel along a sine
 * wave for each child so a band of colour ripples across them. The fade methods can blend that
 * base toward a target. FadeInFx and FadeOutFx only set flags. Update then runs one fade step per
 * frame, with the in-fade taking priority, and always recolours the children afterwards. base1 is
 * the state shared by all of them: ColorFade reads and rewrites it, and both fade steps lerp it.
 */
using UnityEngine;

public class BobsColorFader : MonoBehaviour {
	public float speed;
	public float colorShift;
	public Color32 color;
	private float curStart;
	public float shiftSpeed;
	public Color base1;
	public Color base2;
	public bool isFadingIn;
	public bool isFadingOut;
	public float fadeCt;
	public float fadeSpeed;
	public Color fadeOutColor;
	public Color fadeInColor;
	public bool destroyAfterFade;
	
	void Start() 
	{	
		// The base starts fully transparent. fadeInColor is that same colour made opaque, and it
		// is the target that doFadeIn blends toward.
		base1.a = 0;
		fadeInColor = base1;
		fadeInColor.a = 1;
		
	}
	
	void Update () 
	{
		if (isFadingIn)
		{
			isFadingOut = false;
			doFadeIn();
		} 
		else if (isFadingOut)
		{
			isFadingIn = false;
			doFadeOut();
		}
		
		ColorFade();

	}
	
	void ColorFade()
	{
		// start lies between 0 and 2 and grows by colorShift per child. With colorShift 0.5, the
		// third child's red is |sin(base1.r + start + 1)|.
		float start = 1 + Mathf.Sin(speed*Time.time);
		
		foreach (Transform child in transform)
			{	
			Color childColor = new Color(Mathf.Abs(Mathf.Sin(base1.r + start)), base1.g, base1.b, base1.a);
			child.GetComponent<SpriteRenderer>().color = childColor;
			start += colorShift;
			}
	
		curStart += shiftSpeed; //Color Rainbow Shift Speed
		
		//Change this 2 to change total background color
		base1 = new Color(base1.r + shiftSpeed, Mathf.Sin(base1.g + start/2.2f), Mathf.Cos(base1.b + colorShift), base1.a);
	}
	
	
	public void FadeInFx()
	{
		isFadingIn = true;
	}
	
	public void FadeOutFx()
	{
		isFadingOut = true;
	}
	
	public void doFadeOut()
	{
		// fadeCt is both the step counter and the lerp weight, so each frame pulls harder toward
		// the target. The out-fade ends once fadeCt reaches 0.25, the in-fade at 0.5.
		fadeCt += fadeSpeed;
		
		base1 = Color.Lerp(base1, fadeOutColor, fadeCt);
		if (fadeCt >= .25f)
		{
			fadeCt = 0;
			isFadingOut = false;
			if (destroyAfterFade)
			{
				foreach (Transform child in transform)
				{	
					Destroy(transform.gameObject);
				}
			}
		}
	}
	
	public void doFadeIn()
	{
		fadeCt += fadeSpeed; 
		base1 = Color.Lerp(base1, fadeInColor, fadeCt);
		if (fadeCt >= .5f)
		{
			fadeCt = 0;
			isFadingIn = false;
		}
	}
}
