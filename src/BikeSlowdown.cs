/*
 * Switches the referenced Animator between 40% playback speed and normal speed.
 */
using UnityEngine;

public class BikeSlowdown : MonoBehaviour
{
    public Animator BikeAnimator;

    private void SlowDown()
    {
        this.BikeAnimator.speed=0.4f;
    }
    
    private void RestoreSpeed()
    {
        BikeAnimator.speed=1;
    }
}
