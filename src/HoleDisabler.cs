/*
 * Turns off this object's PolygonCollider2D when DisableHole is invoked.
 */
using UnityEngine;

public class HoleDisabler : MonoBehaviour
{
    private void DisableHole()
    {
        transform.GetComponent<PolygonCollider2D>().enabled = false;
    }
}
