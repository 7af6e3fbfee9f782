/*
 * Scrolls this object left by one PixelTools.PIXEL_SIZE step at a time once StartFx has run, and
 * sets local boolean 1 for the run. Update calls ScrollImage each frame. The timer there allows at
 * most one step per frame and no step sooner than scrollDelay after the last one. scrolledPx
 * counts the steps toward length.
 */
using UnityEngine;
using AC;

public class BitmapScroller : MonoBehaviour
{
    GameObject[,] bitmaps;
    public bool enabledFx = false;
    float lastScrollTime;
    float scrollDelay = 0.045f;
    int endThreshold = 75;
    public int length = 320;
    public int scrolledPx = 0;

    void Update()
    {
        if (enabledFx)
        {
            ScrollImage();
        }
    }

    public void StartFx()
    {
        LocalVariables.SetBooleanValue(1, true);
        enabledFx = true;
        Debug.Log("Bitmap started FX");

    }

    /***************  FX START ******************/
    private void ScrollImage()
    {
        // timer :
        float time = Time.time;


        // With scrollDelay at 0.045 the scroll takes at most about 22 steps a second, and fewer
        // when frames arrive further apart than that.
        if (time - lastScrollTime > scrollDelay)
        {
            lastScrollTime = time;

            transform.position = new Vector3(transform.position.x - PixelTools.PIXEL_SIZE, transform.position.y, transform.position.z);
            scrolledPx++;

            // Local boolean 1 is cleared endThreshold steps before the end. With length 320 and
            // threshold 75 that is step 245, while movement goes on until step 320.
            if (scrolledPx == (length - endThreshold))
            {
                LocalVariables.SetBooleanValue(1, false);
            }

            // Reaching length clears enabledFx, so Update stops calling ScrollImage and the object
            // stays at its last position.
            if ((scrolledPx == length))
            {
                enabledFx = false;
            }

        }

    }
}
