/*
 * Scrolls a credits RectTransform upward. Start and OnEnable set the "CreditsText" label from a
 * translation key. With AutoStart on, both move the credits to the start height, and OnEnable also
 * starts scrolling. While canScroll is true, each fixed update raises the transform by speed per
 * second and snaps the result through PixelTools.
 */
using UnityEngine;

public class EndingCreditsScroller : MonoBehaviour
{
    public bool canScroll;
    public float speed;
    public Vector3 startPosition;
    public bool AutoStart;

    public void Start()
    {
        TranslationTools.TranslateLabel("CreditsText", "CreditsDialogueLine", false);
        if (this.GetComponent<RectTransform>() != null)
        {
            // This keeps the x and z of the start position; ResetPosition always replaces y with
            // -195.
            startPosition = this.GetComponent<RectTransform>().transform.localPosition;
        }

        if (AutoStart)
        {
            ResetPosition();
        }
    }

    public void OnEnable()
    {
        TranslationTools.TranslateLabel("CreditsText", "CreditsDialogueLine", false);

        if (AutoStart)
        {
            ResetPosition();
            StartScrolling();
        }
    }
    
    private void FixedUpdate()
    {
        if (!canScroll)
        {
            return;
        }

        Scroll();
    }

    public void ResetPosition()
    {
        startPosition.y = -195f;
        this.GetComponent<RectTransform>().transform.localPosition = startPosition;
    }

    public void StartScrolling()
    {
        canScroll = true;
    }

    public void StopScrolling()
    {
        canScroll = false;
    }

    private void Scroll()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        // Example: with speed 30, a 0.02-second fixed step adds 0.6 units before snapping.
        rectTransform.localPosition = PixelTools.SnapVector(rectTransform.localPosition + (Vector3.up * speed * Time.deltaTime), true);
    }
}
