/*
 * When the scene starts, spawns one instance of the smuggler prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmugglerCanvas : MonoBehaviour
{
    public Transform smugglerPrefab;

    void Start()
    {
        InstantiateSmuggler();
    }

    // Update is called once per frame
    void Update()
    {

    }


    private void InstantiateSmuggler()
    {
        // Passing this transform as the parent keeps the instance under this canvas.
        Instantiate(smugglerPrefab, transform);
    }
    
    private void MoveCamera()
    {
        Debug.Log("MOVING CAMERA...");
    }
}
