using UnityEngine;

public class RotationReset : MonoBehaviour
{
    public bool ResetOnStart;
    // Start is called before the first frame update
    public void Start()
    {
        if (ResetOnStart)
        {
            ResetRotation();
        }
    }
    
    public void ResetRotation()
    {
        // Only local rotation is zeroed; the parent's rotation still applies.
        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
