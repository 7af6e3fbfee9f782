/*
 * Switches this sprite's sorting order between two configured values, drawing it above or below
 * other sprites in the same sorting layer.
 */
using UnityEngine;

public class BikePriorityEnabler : MonoBehaviour
{
    public int HighPriorityOrder;
    public int LowPriorityOrder;

    private void SetHighPriority() {
        SetOrderInLayer(HighPriorityOrder);
    }

    private void SetLowPriority() {
        SetOrderInLayer(LowPriorityOrder);
    }

    private void SetOrderInLayer(int priority) {
        GetComponent<SpriteRenderer>().sortingOrder = priority;
    }
}
