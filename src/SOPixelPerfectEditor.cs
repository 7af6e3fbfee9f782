/*
 * Runs in edit mode and reuses the camera and pixel cap of the SOPixelPerfectTextMesh on the same
 * object. It gathers its meshes itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SOPixelPerfectEditor : SOPixelPerfectBase
{
    private SOPixelPerfectTextMesh _sOPixelPerfectTextMesh;
    public SOPixelPerfectTextMesh sOPixelPerfectTextMesh
    {
        get
        {
            if (_sOPixelPerfectTextMesh == null)
            {
                // Looked up once and cached; the camera and cap overrides both read through it.
                _sOPixelPerfectTextMesh = GetComponent<SOPixelPerfectTextMesh>();
            }
            return _sOPixelPerfectTextMesh;
        }
    }

    public override Camera GetCamera()
    {
        return sOPixelPerfectTextMesh.GetCamera();
    }

    public override int GetMaxFontSize()
    {
        return sOPixelPerfectTextMesh.GetMaxFontSize();
    }

    public override TextMesh[] GetTextMeshes()
    {
        // Re-queried on every call, so children added in the editor are included.
        // SOPixelPerfectTextMesh caches its list instead.
        return GetComponentsInChildren<TextMesh>();
    }
}
