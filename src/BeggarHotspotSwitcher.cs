/*
 * Swaps which 2D collider is enabled on this object: the polygon by default and the box as the
 * alternative, so only one shape is active at a time.
 */
using UnityEngine;

public class BeggarHotspotSwitcher : MonoBehaviour
{
    public void SetDefaultCollider() {
        GetComponent<PolygonCollider2D>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = false;
    }
    
    public void SetAlternativeCollider() {
        GetComponent<PolygonCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = true;
    }
}
