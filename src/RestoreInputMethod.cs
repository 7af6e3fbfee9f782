using UnityEngine;
using AC;

public class RestoreInputMethod : MonoBehaviour
{
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
