/*
 * Holds a vertical range between two marker objects; RandomizePos moves the object to a random y
 * in that range, keeps x and z, and snaps the result with PixelTools.SnapVector.
 */
using UnityEngine;

public class RandomDesertElement : MonoBehaviour
{
    public GameObject MarkerTop;
    public GameObject MarkerBottom;

    public bool randomizePosition;

    public RandomDesertElement() {}
    
    void Start()
    {

    }

    void Update()
    {

    }

    void RandomizePos() {
        float newY = Random.Range(MarkerTop.transform.position.y, MarkerBottom.transform.position.y);
        Vector3 newPos = new Vector3(transform.position.x, newY, transform.position.z);
        this.transform.position = PixelTools.SnapVector(newPos, true);
    }
}
