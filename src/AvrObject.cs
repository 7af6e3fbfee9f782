/*
 * Makes a sprite pulse by fading its alpha back and forth between alphaMin and alphaMax. Update
 * starts a FadeTo coroutine only when mustFade is set and clears the flag at once. FadeTo sets the
 * flag again and flips fadeState when it ends, so only one fade runs at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;

public class AvrObject : MonoBehaviour
{
    public float alphaMin = 0.25f;
    public float alphaMax = 0.75f;
    public float fadeLoopMin = 3.5f; // seconds to fade in
    public float fadeLoopMax = 3.5f; // seconds to fade in
    
    private float currentAlpha;
    private bool fadeState;
    private bool mustFade;
    private SpriteRenderer sprite;

    


    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        sprite.color = new Color(1f,1f,1f,alphaMin);
        mustFade = true;
    }

    IEnumerator FadeTo(float startValue, float endValue, float aTime){
        // t grows by frame time divided by aTime, so with aTime 3.5 the fade lasts about 3.5
        // seconds. The loop stops just short of t = 1.
        for(float t = 0f; t < 1f; t += Time.deltaTime / aTime){
            // The arguments are swapped in Lerp, so alpha moves from endValue toward startValue.
            // The first run, FadeTo(alphaMax, alphaMin), therefore fades in from the alphaMin set
            // in Start.
            Color newColor = new Color(1f,1f,1f,Mathf.Lerp(endValue,startValue,t));
            sprite.color = newColor;
            yield return null;
        }
        this.mustFade = true;
        this.fadeState = !this.fadeState;
    }

    void Update()
    {

        if(this.mustFade == true){
            this.mustFade = false;
            if(this.fadeState){
                // With fadeState true, the fade runs from alphaMax down to alphaMin.
                StartCoroutine(this.FadeTo(this.alphaMin,this.alphaMax, UnityEngine.Random.Range(this.fadeLoopMin, this.fadeLoopMax)));
            }else{
                StartCoroutine(this.FadeTo(this.alphaMax,this.alphaMin, UnityEngine.Random.Range(this.fadeLoopMin, this.fadeLoopMax)));
            }
        }
    }
}
