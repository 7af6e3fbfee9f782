using UnityEngine;

/// <summary>
/// No behaviour or state of its own.
/// </summary>
public class AvrTextboxGrid : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
