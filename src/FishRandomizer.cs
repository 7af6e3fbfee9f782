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
        transform.position += amplitude*(Mathf.Sin(2 * Mathf.PI * frequency * Time.time) - Mathf.Sin(2 * Mathf.PI * frequency * (Time.time - Time.deltaTime))) * transform.up;
    }

    private void StartFish() {
        Vector3 y_start, y_end;
        float random_height = Random.Range(MarkerTop.transform.position.y, MarkerBottom.transform.position.y);
        if(Direction) {
            y_start = new Vector3(MarkerTop.transform.position.x, random_height, 0);
            y_end = new Vector3(MarkerBottom.transform.position.x, random_height, 0);
        } else {
            y_start = new Vector3(MarkerBottom.transform.position.x, random_height, 0);
            y_end = new Vector3(MarkerTop.transform.position.x, random_height, 0);
        }
        FishStartMark.transform.position = PixelTools.SnapVector(y_start);
        FishEndMark.transform.position = PixelTools.SnapVector(y_end);
        Direction = !Direction;
        IsMoving = true;
        MoveFishCutscene.Interact();
    }

    private void FinishedMoving() {
        IsMoving = false;
    }
}
