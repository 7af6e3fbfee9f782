/*
 * Scrolls a row of thread pieces in step with the sushi conveyor. Start copies scrollSpeedDelay
 * and xSpeed from the referenced ScrollingSushi and spaces the pieces 1.8125 units apart. A
 * coroutine then moves each piece right after every delay and sends pieces past the table end back
 * to piece 0's start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollingThreadmill : MonoBehaviour
{
    public GameObject[] threadPieces;
    public int xSpeed;
    public float leftBorder;
    public float tableSize;
    public int xSpaceBetweenPieces;
    public float scrollSpeedDelay;
    public Vector3 PieceStartPosition;
    public GameObject ScrollingSushi;
    public int BaseSortOrder=12;


    void Start()
    {
        // Copying these values in Start keeps both belts moving at the same rate, but later
        // changes on ScrollingSushi are not picked up.
        scrollSpeedDelay = this.ScrollingSushi.GetComponent<ScrollingSushi>().scrollSpeedDelay;
        xSpeed = this.ScrollingSushi.GetComponent<ScrollingSushi>().xSpeed;
        leftBorder = transform.position.x;
        InitThreadmill();
        StartCoroutine(ScrollThreadmill());
    }

    private void InitThreadmill()
    {
        for(int i=1;i<threadPieces.Length;i++)
        {
            threadPieces[i].transform.position = new Vector3(threadPieces[i].transform.position.x + ((i)*(1.8125f)), threadPieces[i].transform.position.y, threadPieces[i].transform.position.z);
        }

        PieceStartPosition = threadPieces[0].transform.position;
    }

    private IEnumerator ScrollThreadmill()
    {
        while (true)
        {
            for(int i=0; i<threadPieces.Length; i++)
            {
                if(threadPieces[i].transform.position.x>=leftBorder+(tableSize*PixelTools.PIXEL_SIZE))
                {
                    threadPieces[i].transform.position = PieceStartPosition;
                    threadPieces[i].transform.GetComponent<SpriteRenderer>().sortingOrder=BaseSortOrder;
                    // Each recycled piece gets the next sorting order, cycling from 12 up to 24
                    // and back to 12. A newly returned piece therefore draws above the earlier
                    // ones until the counter wraps.
                    BaseSortOrder++;
                    if(BaseSortOrder>24)
                    {
                        BaseSortOrder = 12;
                    }
                }
                threadPieces[i].transform.position = new Vector3(threadPieces[i].transform.position.x + (xSpeed*PixelTools.PIXEL_SIZE), threadPieces[i].transform.position.y, threadPieces[i].transform.position.z);
            }

            yield return new WaitForSeconds(scrollSpeedDelay);
        }
    }
}
