using UnityEngine;

/// <summary>
/// Only holds a camera reference. There is no per-frame logic.
/// </summary>
public class CameraDuplicator : MonoBehaviour
{
    public Camera duplicatedCamera;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
