/*
 * Moves a fish across the screen on repeated trips. Whenever no trip is running, StartFish picks a
 * random height between the two markers. It puts the start and end marks at opposite markers' x
 * positions and starts MoveFishCutscene. FinishedMoving, which clears IsMoving, has no caller in
 * this class, so a new trip begins only after it is invoked from outside.
 */
using UnityEngine;
using AC;

public class FishRandomizer : MonoBehaviour
{
    public GameObject MarkerTop;
    public GameObject MarkerBottom;
    public GameObject FishStartMark;
    public GameObject FishEndMark;
    public Cutscene MoveFishCutscene;
    public bool Direction;
    public bool IsMoving;    
    public float amplitude;
    public float frequency;

    // Update is called once per frame
    void Update()
    {
        if(!IsMoving) {
            StartFish();
        }
        // Adds only this frame's change in the sine value, so the total bob stays
        // amplitude·sin(2π·f·t) on top of the cutscene's movement instead of drifting. With
        // frequency 1 and a frame from t=0 to t=0.25 it adds amplitude·(1−0) along transform.up.
        transform.position += amplitude*(Mathf.Sin(2 * Mathf.PI * frequency * Time.time) - Mathf.Sin(2 * Mathf.PI * frequency * (Time.time - Time.deltaTime))) * transform.up;
    }

    private void StartFish() {
        Vector3 startPosition, endPosition;
        float random_height = Random.Range(MarkerTop.transform.position.y, MarkerBottom.transform.position.y);
        if(Direction) {
            // z is forced to 0 and both marks share the same random height, so each trip runs
            // level.
            startPosition = new Vector3(MarkerTop.transform.position.x, random_height, 0);
            endPosition = new Vector3(MarkerBottom.transform.position.x, random_height, 0);
        } else {
            startPosition = new Vector3(MarkerBottom.transform.position.x, random_height, 0);
            endPosition = new Vector3(MarkerTop.transform.position.x, random_height, 0);
        }
        FishStartMark.transform.position = PixelTools.SnapVector(startPosition);
        FishEndMark.transform.position = PixelTools.SnapVector(endPosition);
        // Flipping Direction makes the next trip run the opposite way.
        Direction = !Direction;
        IsMoving = true;
        MoveFishCutscene.Interact();
    }

    private void FinishedMoving() {
        IsMoving = false;
    }
}
