/*
 * Makes a resting object bob by one pixel. Every waitTime seconds it compares the position with
 * the one stored at the previous tick. If nothing has changed it moves one pixel, alternating down
 * and up. On the next tick it sees the change and stores that spot as the new resting position.
 */
using UnityEngine;

public class ObjectGravityFloat : MonoBehaviour
{
    public Vector3 oldPosition;
    public Vector3 newPosition;
    public Vector3 wobPosition;
    public float waitTime = 0.75f;
    private float timer = 0f;
    public bool isDown;
    public bool isWobbing;
   
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > waitTime) {
            // Subtracting rather than zeroing keeps the leftover time, so ticks stay on a steady
            // rhythm.
            timer = timer - waitTime;
            checkForPosition();

            if (isWobbing) {
                transform.GetComponent<Rigidbody2D>() .transform.position = wobPosition;
            } else {
                oldPosition = transform.GetComponent<Rigidbody2D>() .transform.position;
            }
        }
    }
    
    /// <summary>
    /// Example from rest at y: tick one moves to y minus one pixel, tick two records that spot,
    /// tick three moves back to y and tick four records it.
    /// </summary>
    void checkForPosition() {
        if (transform.position == oldPosition) {
            isWobbing = true;
            
            if (isDown) {
                wobPosition = new Vector3(oldPosition.x, oldPosition.y + PixelTools.PIXEL_SIZE, oldPosition.z);
            } else {
                wobPosition = new Vector3(oldPosition.x, oldPosition.y - PixelTools.PIXEL_SIZE, oldPosition.z);
            }
            
            isDown = !isDown;
        } else {
            isWobbing = false;
        }
    }
}
