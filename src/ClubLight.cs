/*
 * Tints a Light to match the current frame of an animated light-panel sprite. Each frame it maps
 * the sprite's name to an entry in colors, and it applies the colour only when the frame changes.
 * Start caches both components, so lightPanel needs a SpriteRenderer and this object needs a
 * Light.
 */
using UnityEngine;

public class ClubLight : MonoBehaviour
{

    public Color[] colors;
    public GameObject lightPanel;

    SpriteRenderer lightSpriteRender;
    Light theLight;
    string lastFrame;

void Start () {
	    lightSpriteRender = lightPanel.GetComponent<SpriteRenderer>();
        theLight = GetComponent<Light>();
	}
	

	void Update () {
	    
	    string currentFrame = lightSpriteRender.sprite.name;

        // Frames outside the six known names fall back to colors[0]. colors needs at least six
        // entries to cover the named frames.
        Color newColor = colors[0];
        switch (currentFrame)
        {
            case ("ground_lights0000"):
                newColor = colors[0];
                break;
            case ("ground_lights0001"):
                newColor = colors[1];
                break;
            case ("ground_lights0002"):
                newColor = colors[2];
                break;
            case ("ground_lights0003"):
                newColor = colors[3];
                break;
            case ("ground_lights0004"):
                newColor = colors[4];
                break;
            case ("ground_lights0005"):
                newColor = colors[5];
                break;
            default:
                break;

        }

        // Comparing with lastFrame means the light is written once per sprite change rather than
        // every frame.
        if(currentFrame != lastFrame) {
            theLight.color = newColor;
            lastFrame = currentFrame;
        }
	}
}
