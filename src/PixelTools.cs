using UnityEngine;

/// <summary>
/// Pixel-grid helpers: sprites use 16 pixels per unit, so one pixel is 0.0625 units.
/// </summary>
public static class PixelTools
{
    public const float PIXEL_SIZE = 0.0625f;

    /// <summary>
    /// Rounds a value to the nearest whole pixel.
    /// </summary>
    public static float SnapValue(float value)
    {
        return Mathf.Round(value / PIXEL_SIZE) * PIXEL_SIZE;
    }

    /// <summary>
    /// Snaps x and y to the pixel grid; z too when snapZ is set.
    /// </summary>
    public static Vector3 SnapVector(Vector3 vector, bool snapZ = false)
    {
        vector.x = SnapValue(vector.x);
        vector.y = SnapValue(vector.y);
        if (snapZ)
        {
            vector.z = SnapValue(vector.z);
        }
        return vector;
    }
}
