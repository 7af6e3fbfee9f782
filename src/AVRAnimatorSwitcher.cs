/*
 * Swaps this object's Animator controller between two assigned controllers according to AC global
 * boolean variable 25, each time SetAnimator is called.
 */
using UnityEngine;
using AC;

public class AVRAnimatorSwitcher : MonoBehaviour
{
    public RuntimeAnimatorController NonAVRAnimator;
    public RuntimeAnimatorController AVRAnimator;

    public AVRAnimatorSwitcher() {}
    
    public void SetAnimator() {

        // True selects AVRAnimator and false selects NonAVRAnimator; an Animator on this same
        // object is required.
        if (GlobalVariables.GetBooleanValue(25)) {
            transform.GetComponent<Animator>().runtimeAnimatorController = AVRAnimator;
        }
        else {
            transform.GetComponent<Animator>().runtimeAnimatorController = NonAVRAnimator;
        }
    }
}
