/*
 * Shows random letter sprites in a grid of named cells as speech and moves the box between marker
 * positions. A write cursor (currentChar, currentRow) is advanced by PrintChar and reset by
 * ClearScreen. Each cell is looked up by its name R{row}_C{col} every time it is needed. The AC
 * cutscene effects for letters and movement play only while global boolean 25 is set (AVREnabled).
 * Local boolean 22 is true while MoveOverSpeed runs, and InitPosition can stop only the move that
 * PositionOverPlayer started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;

public class AVRTextbox : MonoBehaviour
{
    public int    rowLength ;
    public float  cellHeight;   // in pixels
    public float  cellPadding ;  // in pixels
    public int    maxRows;
    public float  lettersDelay;
    public GameObject[] rows;
    public GameObject[] positionMarkers;
    public GameObject talkAnimCutscene;
    
    private int    currentChar;
    private int    currentRow;
    private float  cellSpace;
    private Sprite[] letterSprites;
    private Coroutine moveCoroutine;

    
    public Cutscene[] FXLettersCutscenes;
    public Cutscene FXMoveCutscene;
    public Cutscene FXMoveStopCutscene;
    public Cutscene FXAppearCutscene;
    public Cutscene FXDisappearCutscene;

    public bool canWrite;
   


    void Start()
    {   
        // World-space distance from one cell to the next: cell height plus padding in pixels,
        // scaled by PIXEL_SIZE. For example, height 7 and padding 1 give 8 * PIXEL_SIZE.
        cellSpace = PixelTools.PIXEL_SIZE * (this.cellHeight + this.cellPadding);
        // PrintChar picks indices 0 to 23 from this array, so the AvrLetters resource folder must
        // hold at least 24 sprites.
        letterSprites = Resources.LoadAll<Sprite>("AvrLetters");
        // ClearScreen needs a cell object for every row below maxRows and every column below
        // rowLength. Otherwise GetCell returns null and the sprite access throws.
        this.ClearScreen();

    }

    private void RepositionScreen(){
        // Local integer 18 indexes positionMarkers, so its value must lie within the array.
        int positionIdx = LocalVariables.GetIntegerValue(18);
        transform.position = this.positionMarkers[positionIdx].transform.position;
    }

    /// <summary>
    /// Offset of the cell under the cursor. For example, currentChar 3 and currentRow 1 give (3 *
    /// cellSpace, cellSpace, 0), so later rows sit at higher y.
    /// </summary>
    private Vector3 GetNextCellPosition(){
        Vector3 cellPos = new Vector3(0f,0f,0f);
        cellPos.x = this.currentChar * cellSpace;
        cellPos.y = this.currentRow  * cellSpace;
        return cellPos;
    }


    /// <summary>
    /// With canWrite false, PrintRandomString stops yielding, so its remaining letters are
    /// processed in the same frame. PrintChar then skips drawing sprites but still advances the
    /// cursor.
    /// </summary>
    public void SkipCutscene(){
        this.canWrite = false;
    }

    
    /// <summary>
    /// Clears the grid, starts the talk animation, waits two letter delays, and then prints letters
    /// one delay apart. At the end it clears local boolean 13 and canWrite.
    /// </summary>
    private IEnumerator PrintRandomString(){
        this.canWrite = true;
        this.ClearScreen();
        this.talkAnimCutscene.GetComponent<Cutscene>().Interact();        
        // pause before starting to talk
        for(int x = 0; x < 2; x++){
            if(this.canWrite == true){yield return new WaitForSeconds (lettersDelay);};
        }
        // Random.Range(5,18) returns 5 to 17, and the <= comparison adds one more pass, so 6 to 18
        // letters are printed.
        for(int x = 0, letters = UnityEngine.Random.Range(5,18); x <= letters; x++){ // should be in time with sound cycle
            this.PrintChar();
            if(this.canWrite == true){yield return new WaitForSeconds (lettersDelay);};
        }
        LocalVariables.SetBooleanValue(13,false);
        this.canWrite = false;
    }

    private void PrintChar(){
        GameObject cell = this.GetCell(currentChar, currentRow);
        // A glyph is drawn only when effects are enabled and writing is allowed. The cursor below
        // advances in every case.
        if(this.AVREnabled() && this.canWrite){
            cell.transform.GetComponent<SpriteRenderer>().sprite = letterSprites[UnityEngine.Random.Range(0,24)];
        }
        int whichFX = UnityEngine.Random.Range(0,FXLettersCutscenes.Length);
        if(this.AVREnabled()){
            this.FXLettersCutscenes[whichFX].Interact();
        }
        currentChar ++;
        // Wrap example with rowLength 10: after the tenth letter currentChar becomes 0 and the row
        // advances. When currentRow reaches maxRows, ClearScreen blanks the grid and returns the
        // cursor to the first cell.
        if(this.currentChar % this.rowLength == 0){
            this.currentChar = 0;
            this.currentRow ++;
            if(this.currentRow % this.maxRows == 0){
                this.ClearScreen();
            }
        }
    }
    
    
    
    public void ClearScreen(){
        this.currentRow = 0;
        this.currentChar= 0;
        for(int i=0; i< this.maxRows; i++){
            for (int j=0; j < this.rowLength; j++){
                GameObject cell = this.GetCell(j,i);
                cell.transform.GetComponent<SpriteRenderer>().sprite = null;
            }
        }
    }

    /// <summary>
    /// GameObject.Find searches active objects by name on each call. For example, x 2 and y 1 give
    /// "R1_C2".
    /// </summary>
    private GameObject GetCell(int x, int y){
        string cellName = "R"+y+"_C"+x;
        return GameObject.Find(cellName);
    }

    /// <summary>
    /// The stopped coroutine never reaches its own reset of local boolean 22, so this method clears
    /// it instead.
    /// </summary>
    public void InitPosition(){
        if(this.moveCoroutine!=null){
            StopCoroutine(this.moveCoroutine);
        }
        LocalVariables.SetBooleanValue(22,false);
    }

    public IEnumerator PositionOverPlayer(){
        yield return new WaitForSeconds (0.4f);
        this.ClearScreen();
        // The handle is stored so that InitPosition can stop this move. Marker 1 is the target, at
        // 6 units per second.
        this.moveCoroutine = StartCoroutine(this.MoveOverSpeed(this.positionMarkers[1].transform.position, 6f));
    }

    public void RepositionOverTalker(){
        this.ClearScreen();
        // Moves at 5 units per second toward the marker chosen by local integer 18. No handle is
        // kept, so InitPosition cannot stop this move.
        StartCoroutine(this.MoveOverSpeed(this.positionMarkers[LocalVariables.GetIntegerValue(18)].transform.position, 5f));
    }


    
    public IEnumerator MoveOverSpeed(Vector3 end, float speed)
    {
        LocalVariables.SetBooleanValue(22,true);
        if(this.AVREnabled()){
            this.FXMoveCutscene.Interact();
        }
        // The exact comparison ends the loop because MoveTowards returns the target itself once it
        // is within one step. Speed is in units per second, scaled by frame time.
        while (transform.position != end)
        {
            transform.position = Vector3.MoveTowards(transform.position, end, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        if(this.AVREnabled()){
            this.FXMoveStopCutscene.Interact();
        }
        LocalVariables.SetBooleanValue(22,false);
    }

    public bool AVREnabled(){
        return GlobalVariables.GetBooleanValue(25, true);
    }
}
