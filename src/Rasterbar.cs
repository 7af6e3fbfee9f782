/*
 * Builds a bar of horizontal line sprites and animates it. Colours scroll through a palette, the
 * bar can bob on a sine wave, and its sorting order can switch at two height markers. Disappear
 * sends it to a marker and destroys it. CreateLines runs once in Start, and the other methods rely
 * on rasterLines then holding lineCount lines. Update runs each feature only while its flag is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rasterbar : MonoBehaviour
{
    public int lineCount;
    public Color[] palette;
    /// <summary>
    /// Entries are palette indices, one per colour step, so each must be a valid index into
    /// palette.
    /// </summary>
    public int[] lineColors;
    public List<GameObject> rasterLines;
    public GameObject rasterLine;
    public int baseColour;
    /// <summary>
    /// Time.time of the last colour step; it starts at 0.
    /// </summary>
    float previousTime;
    public float wobDelay;
    public bool movement;
    public int sortOrder;
    public bool moveOnY = false;
    public bool moveDirection;
    public float wobBase;
    public float wobAmount;
    float timeSinceStart;
    public float height = 30;
    public bool prioritySwitch = false;
    public int lowPriority;
    public int highPriority;
    public GameObject highPriorityMarker;
    public GameObject lowPriorityMarker;
    public bool mustGoAway;
    public float goAwaySpeed;
    public GameObject goAwayMarker;

    public Rasterbar() {}
    
    void Start()
    {
        CreateLines();
    }

    void CreateLines()
    {
        rasterLines = new List<GameObject>();

        for (int i = 0; i < lineCount; i++)
        {
            // Copies are parented to the bar and keep their world position; each is stacked one
            // PIXEL_SIZE higher, so line i sits i pixels above the bar's origin.
            GameObject newLine = Instantiate(rasterLine, this.transform, true);
            Vector3 targetPos = this.transform.position;

            targetPos.x = this.transform.position.x;

            targetPos.y += i * PixelTools.PIXEL_SIZE;
            newLine.transform.position = targetPos;

            rasterLines.Add(newLine);
        }

        // Turns wobBase from an offset into an absolute height around the bar's starting y, which
        // VerticalMovement swings around.
        wobBase += this.transform.position.y;

        Recolour(true);
    }

    /// <summary>
    /// Uses the line index directly, without the scroll offset, so it returns each line's unshifted
    /// colour; the index must be below lineColors.Length.
    /// </summary>
    public Color GetOriginalColor(int rasterBarLine) {
        return palette[lineColors[rasterBarLine]];
    }

    void Recolour(bool force = false)
    {
        float currentTime = Time.time;

        // Steps at most once per wobDelay seconds; force skips the wait so the bar is coloured as
        // soon as it is created.
        if (currentTime - previousTime >= wobDelay || force )
        {
            previousTime = currentTime;

            for (int i = 0; i < lineCount; i++)
            {
                int walker = (i + baseColour) % lineColors.Length;
                rasterLines[i].transform.GetComponent<SpriteRenderer>().color = palette[lineColors[walker]];
                // This also resets every line to sortOrder, but SetPriority runs later in Update,
                // so when the bar is at or past a marker, its order wins.
                rasterLines[i].transform.GetComponent<SpriteRenderer>().sortingOrder = sortOrder;
            }

            baseColour++;
            if (baseColour == lineColors.Length)
            {
                baseColour = 0;
            }
        }
    }

    void Update()
    {
        if (movement == true)
        {
            Recolour();
        }

        if (moveOnY == true) {
            VerticalMovement();
        }

        if (prioritySwitch == true) {
            SetPriority();
        }

        if (mustGoAway == true) {
            MoveAway();
        }
    }

    public void Disappear() {
        // Bobbing stops so VerticalMovement does not fight MoveAway for the y position.
        this.moveOnY = false;
        this.mustGoAway = true;
    }

    void MoveAway() {
        float step = goAwaySpeed * Time.deltaTime;
        this.transform.position = Vector3.MoveTowards(this.transform.position, goAwayMarker.transform.position, step);

        // Destroying the bar also removes its child lines.
        if (Vector3.Distance(this.transform.position, goAwayMarker.transform.position) < 0.001f) {
            Destroy(this.gameObject);
        }
    }

    void SetPriority() {
        // Between the two markers, the lines keep whatever order they were last given.
        if (this.transform.position.y >= highPriorityMarker.transform.position.y) {
            for (int i = 0; i < lineCount; i++) {
                rasterLines[i].transform.GetComponent<SpriteRenderer>().sortingOrder = highPriority;
            }
        }
        else if (this.transform.position.y <= lowPriorityMarker.transform.position.y) {
            for (int i = 0; i < lineCount; i++) {
                rasterLines[i].transform.GetComponent<SpriteRenderer>().sortingOrder = lowPriority;
            }
        }
    }

    void VerticalMovement() {
        timeSinceStart += Time.deltaTime;
        
        var newPos = this.transform.position;

        float sinOffset;
        // wobAmount shifts the phase; moveDirection picks sine or cosine, which differ by a
        // quarter cycle.
        if (moveDirection) {
            sinOffset = Mathf.Sin(wobAmount + Time.time);
        }
        else {
            sinOffset = Mathf.Cos(wobAmount + Time.time);
        }
        
        // y swings height units either side of wobBase, one cycle every 2π seconds; for example,
        // wobBase 2 and height 30 give a range of -28 to 32.
        newPos.y = wobBase + height * sinOffset;

        this.transform.position = newPos;
        
    }
}
