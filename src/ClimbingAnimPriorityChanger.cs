/*
 * Switches the sorting order of this object's SpriteRenderer between two set values. The higher
 * value draws above sprites in the same sorting layer.
 */
using UnityEngine;

public class ClimbingAnimPriorityChanger : MonoBehaviour
{
    public int HighPriority;
    public int LowPriority;

    public void SetHighPriority()
    {
        this.transform.GetComponent<SpriteRenderer>().sortingOrder = HighPriority;
    }

    public void SetLowPriority()
    {
        this.transform.GetComponent<SpriteRenderer>().sortingOrder = LowPriority;
    }
}
