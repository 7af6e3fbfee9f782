/*
 * Once StartDrift sets canDriftAndShrink, the ship moves and shrinks every frame. Three
 * independent timers, each scaled by EffectSpeed, drive the effects. One adds ShrinkAmount to a
 * PixelShrinkSprite's shrink value. One steps the Rigidbody2D left by XSpeed pixels and up by
 * YSpeed pixels. One multiplies ShrinkAmount by shrinkSpeedIncrement so the shrinking speeds up.
 */
using UnityEngine;

public class SpaceShipDrift : MonoBehaviour
{
    public bool canDriftAndShrink;
    public float waitTimeShrink = 0.75f;
    public float waitTimeMove = 0.75f;
    public float waitTimeShrinkBoost = 0.75f;
    /// <summary>
    /// Every interval is multiplied by this, so larger values slow all three effects; zero makes
    /// each timer fire every frame.
    /// </summary>
    public float EffectSpeed;
    public float ShrinkAmount;
    private float timerShrink = 0f;
    private float timerMove = 0f;
    public int movementCounter = 0;
    public float XSpeed = 0;
    public float YSpeed = 0;
    public float shrinkSpeedIncrement;
    public float timerShrinkBoost = 0;

    private void Update()
    {
        if (canDriftAndShrink)
        {
            Drift();

            timerShrinkBoost += Time.deltaTime;

            // Example: waitTimeShrinkBoost 0.75 and EffectSpeed 2 give a boost every 1.5 seconds;
            // with shrinkSpeedIncrement 1.1, ShrinkAmount grows by 10 percent each time.
            if (timerShrinkBoost > waitTimeShrinkBoost*EffectSpeed)
            {
                ShrinkAmount *= shrinkSpeedIncrement;
                timerShrinkBoost = timerShrinkBoost - waitTimeShrinkBoost*EffectSpeed;
            }
        }
    }

    private void Drift()
    {
        timerShrink += Time.deltaTime;

        if (timerShrink > waitTimeShrink*EffectSpeed)
        {
            // The surplus time is kept, but at most one shrink step happens per frame.
            timerShrink = timerShrink - waitTimeShrink*EffectSpeed;

            // Without a PixelShrinkSprite the ship still drifts but never shrinks.
            if (transform.GetComponent<PixelShrinkSprite>() != null)
            {
                transform.GetComponent<PixelShrinkSprite>().shrink += ShrinkAmount;
            }
        }

        timerMove += Time.deltaTime;

        if (timerMove > waitTimeMove*EffectSpeed)
        {
            timerMove = timerMove - waitTimeMove*EffectSpeed;
            MoveLeft();
            MoveUp();
            movementCounter = 0;
        }
    }

    //We dont know WHY, but x-- and y+, x+ and y- are the correct movements. 
    private void MoveLeft()
    {
        // A negative XSpeed moves right instead; a Rigidbody2D is needed on this object.
        transform.GetComponent<Rigidbody2D>().position += new Vector2(-PixelTools.PIXEL_SIZE * XSpeed, 0.0f);
    }

    private void MoveUp()
    {
        transform.GetComponent<Rigidbody2D>().position += new Vector2(0.0f, PixelTools.PIXEL_SIZE * YSpeed);
    }

    public void StartDrift()
    {
        canDriftAndShrink = true;
    }
}
