/*
 * Scrolls a background cloud left by one pixel step every delay seconds, between two marker
 * objects, and wraps it back to the right marker once it passes the left one. Scrolling begins
 * only when StartMove is called. A cloud that has a SlaveCloud starts at a random x. When it first
 * reaches leftMargin, it starts the slave's movement and clears the reference, so that handoff
 * happens once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BackgroundClouds : MonoBehaviour
{
    public GameObject leftMarker;
    public GameObject rightMarker;
    public GameObject SlaveCloud;
    private float leftMargin = -15.39f;
    public float delay = 1f;

    public BackgroundClouds() {}
    

    public void Start()
    {
        Vector3 newPos = transform.position;
        newPos.x = rightMarker.transform.position.x;

        // Clouds that own a slave get a random start x; all other clouds start at the right
        // marker's x.
        if (SlaveCloud != null) {
            RandomizePosition();
        }
        else {
            transform.position = newPos;
        }
    }

    void RandomizePosition() {
        // For example, with the right marker at x 10, the start x falls between -15.39 and 10.
        float randomXPos = Random.Range(leftMargin, rightMarker.transform.position.x);
        transform.position = new Vector3(randomXPos, transform.position.y, transform.position.z);
    }

    public void StartMove() {
        StartCoroutine(MoveClouds());
    }

    IEnumerator MoveClouds()
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);

            transform.position += PixelTools.PIXEL_SIZE * Vector3.left;

            if (transform.position.x < leftMarker.transform.position.x)
            {
                transform.position = new Vector3(rightMarker.transform.position.x, transform.position.y, transform.position.z);
            }

            if (transform.position.x <= leftMargin && SlaveCloud != null) {
                SlaveCloud.transform.GetComponent<BackgroundClouds>().StartMove();
                SlaveCloud = null;
            }


        }
    }
}
