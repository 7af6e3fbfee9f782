using UnityEngine;

public class WorkbenchHotspotHoleEnabler : MonoBehaviour
{
    private void EnablePolygonColliders2D() {
        PolygonCollider2D[] list = GetComponents<PolygonCollider2D>();
        foreach (PolygonCollider2D p in list) {
            p.enabled = true;
        }
        
    }
}
