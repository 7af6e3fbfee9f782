/*
 * Moves a piece of garbage across the screen on repeated trips and gives it a random sprite. Start
 * loads every sprite in the Resources folder "garbage_sprites". Whenever no trip is running,
 * StartGarbage picks a new sprite and a random height between the markers. It places the start and
 * end marks at opposite markers' x positions and starts MoveGarbageCutscene. FinishedMoving also
 * picks a sprite and clears IsMoving, but it has no caller in this class, so it must be invoked
 * from outside.
 */
using UnityEngine;
using AC;

public class GarbageRandomizer : MonoBehaviour
{
    public GameObject MarkerTop;
    public GameObject MarkerBottom;
    public GameObject GarbageStartMark;
    public GameObject GarbageEndMark;
    public Cutscene MoveGarbageCutscene;
    public bool Direction;
    public bool IsMoving;

    /// <summary>
    /// Filled once in Start; RandomizeFrame needs at least one sprite here to index.
    /// </summary>
    private Sprite[] charSprites;

    public float amplitude;
    public float frequency;

    void Start() {
        LoadSprites();
    }

    // Update is called once per frame
    void Update()
    {
        if(!IsMoving) {
            StartGarbage();
        }
        // Adds only this frame's change of the sine wave, so the object bobs by at most amplitude
        // around the path the cutscene moves it along.
        transform.position += amplitude*(Mathf.Sin(2 * Mathf.PI * frequency * Time.time) - Mathf.Sin(2 * Mathf.PI * frequency * (Time.time - Time.deltaTime))) * transform.up;
    }

    private void LoadSprites(){
        string customPath = "garbage_sprites";
        charSprites = Resources.LoadAll<Sprite>(customPath);
    }

    private void RandomizeFrame(){
        // The integer overload of Random.Range excludes its maximum, so indices run from 0 to
        // Length−1.
        Sprite randomSprite = charSprites[Random.Range(0, charSprites.Length)];
        transform.GetComponent<SpriteRenderer>().sprite = randomSprite;
    }

    private void StartGarbage() {
        RandomizeFrame();
        Vector3 startPosition, endPosition;
        float random_height = Random.Range(MarkerTop.transform.position.y, MarkerBottom.transform.position.y);
        if(Direction) {
            startPosition = new Vector3(MarkerTop.transform.position.x, random_height, 0);
            endPosition = new Vector3(MarkerBottom.transform.position.x, random_height, 0);
        } else {
            startPosition = new Vector3(MarkerBottom.transform.position.x, random_height, 0);
            endPosition = new Vector3(MarkerTop.transform.position.x, random_height, 0);
        }
        GarbageStartMark.transform.position = PixelTools.SnapVector(startPosition);
        GarbageEndMark.transform.position = PixelTools.SnapVector(endPosition);
        // Flipping Direction makes the next trip start from the other marker.
        Direction = !Direction;
        IsMoving = true;
        MoveGarbageCutscene.Interact();
    }

    private void FinishedMoving() {
        // The sprite is rerolled on arrival and again when the next trip starts in the following
        // Update.
        RandomizeFrame();
        IsMoving = false;
    }
}
