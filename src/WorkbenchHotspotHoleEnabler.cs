/*
 * Enables every PolygonCollider2D attached to this object, including any that start disabled.
 */
using UnityEngine;

public class WorkbenchHotspotHoleEnabler : MonoBehaviour
{
    private void EnablePolygonColliders2D() {
        PolygonCollider2D[] colliders = GetComponents<PolygonCollider2D>();
        foreach (PolygonCollider2D polygonCollider in colliders) {
            polygonCollider.enabled = true;
        }
        
    }
}
