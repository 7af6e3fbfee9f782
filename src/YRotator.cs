/*
 * Holds inspector-set values for a logo zoom sequence: speed and size limits, the logo object, two
 * audio sources, an outro cutscene and the main camera.
 */
using UnityEngine;
using Rewired;

public class YRotator : MonoBehaviour {
	public float maxY              = 0.8f;
	public float accelTreshold     = 0.4f;
	public bool  startZoom;
	public float increment;
	public int   animationState;
	public float maxLogoSize       = 0.9f;
	public float logoGrowFactor    = 0.000001f;
	public GameObject logo;
	public AC.Cutscene outroCutscene;
	public AudioSource logoFx1;
	public AudioSource logoFx2;
	private int         tickerFinalBuzz;
	
	 
	private bool logoFx2Played;
	
	private bool disableClick;

	public GameObject mainCamera;

	public void triggerYZoom() {
	}

	// Update is called once per frame
	void Update() {
	}
}
