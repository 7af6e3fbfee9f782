/*
 * Scrolls the ASCII table image in steps. scrolledPixels counts the steps taken and is held
 * between 0 and imageHeight. Each step moves the RectTransform by PixelTools.PIXEL_SIZE times
 * scrollSpeed. RollbackPosition reverses every step, and Flip has the close-up canvas play a sound
 * before it runs a page-flip action list.
 */
using UnityEngine;

public class ASCIITableScroller : MonoBehaviour
{
    public float initialPosition;
    public Vector3 initialVector;
    public float scrollSpeed;
    public int scrolledPixels = 0;
    public int imageHeight = 69; // hardcoded, bad

    public void Start(){
        // Captured at Start; rollback does not use these values and instead returns the image by
        // reversing its steps.
        initialPosition = GetComponent<RectTransform>().rect.yMin;
        initialVector = this.GetComponent<RectTransform>().localPosition;
    }

    public void ScrollDown() { 
            
        // The counter is raised before the check, so once at the limit it is pulled back to
        // imageHeight and the image stays where it is.
        scrolledPixels++;
        if(scrolledPixels <= imageHeight){
            Vector3 vector = this.GetComponent<RectTransform>().localPosition;
            vector.y += PixelTools.PIXEL_SIZE * scrollSpeed;
            this.GetComponent<RectTransform>().localPosition = vector;

            GameObject.Find("ASCIITableCloseup").transform.GetComponent<ASCIITableCanvas>().SetScrollDownButtonState(true);
        }
        else{
            scrolledPixels = imageHeight;
        }

    }

    public void ScrollUp() {  
        scrolledPixels--;
        // A decrement below zero is undone, so extra calls leave the position unchanged.
        if(scrolledPixels >= 0){
            Vector3 vector = this.GetComponent<RectTransform>().localPosition;
            vector.y -= PixelTools.PIXEL_SIZE * scrollSpeed;
            this.GetComponent<RectTransform>().localPosition = vector;
   
        }
        else {
            scrolledPixels = 0;
        }    
        
    }

    public void RollbackPosition(){
        // imageHeight + 1 calls reach 0 from any count in range; e.g. from 69, the first 69 calls
        // move the image back and the 70th finds -1 and stops.
        for (int i = 0; i <= imageHeight; i++){
            ScrollUp();
        }
    }

    public void Flip(){

        GameObject asciiTable = GameObject.Find("ASCIITableCloseup");

        AC.ActionListAsset actionListAsset = (AC.ActionListAsset)Resources.Load("ASCIIFlipPage");
        asciiTable.transform.GetComponent<ASCIITableCanvas>().FlipSound();
        AC.AdvGame.RunActionListAsset (actionListAsset, -1, 0);
    }





}
