/*
 * Plays the Animator's "splash" state over and over, waiting a random 0.75 to 2.8 seconds before
 * each play, starting from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomWaterSplash : MonoBehaviour
{
    public RandomWaterSplash() {}
    
    void Start() {
        StartCoroutine(WaitForSplashAnim());
    }

    void SplashAnim() {
        Animator animator = GetComponent<Animator>();
        animator.Play("splash");
        // Each splash starts a fresh wait, so the cycle keeps one coroutine running at a time.
        StartCoroutine(WaitForSplashAnim());
    }

    IEnumerator WaitForSplashAnim() {
        var time = Random.Range(0.75f, 2.8f);
        yield return new WaitForSeconds(time);
        SplashAnim();
    }
}
