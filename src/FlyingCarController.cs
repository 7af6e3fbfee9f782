/*
 * Hands out animator controllers from a shared pool, trying random indices until it finds one not
 * marked busy and keeping it marked until ReleaseAnimator clears it.
 */
using System;
using UnityEngine;

public class FlyingCarController : MonoBehaviour
{
    public RuntimeAnimatorController[] animators;
    public bool[] AnimatorBusy;

    private void Start() {
        AnimatorBusy = new bool[animators.Length];
    }

    public int GetAnimatorIndex() {
        int randomSelection = 0;
        bool isFound = false;
        // When every entry is busy this loop keeps retrying, so the pool needs at least as many
        // animators as cars holding one at once.
        while(!isFound){
            randomSelection = UnityEngine.Random.Range(0, animators.Length);
            if(!AnimatorBusy[randomSelection]){
                AnimatorBusy[randomSelection] = true;
                isFound = true;
            }
        }

        return randomSelection;
    }

    public void ReleaseAnimator(int animatorIndex){
        AnimatorBusy[animatorIndex] = false;
    }
}
