/*
 * Sizes text meshes so that each renders a given world height at its true on-screen pixel size.
 * DoWork pulls the camera, the pixel cap and the mesh list from the subclass's overrides. For each
 * mesh it projects the target height to screen pixels, which becomes fontSize. It then sets
 * characterSize so the glyphs keep that world height.
 */
using UnityEngine;

public abstract class SOPixelPerfectBase : SOPixelPerfectAbstract
{
    public abstract Camera GetCamera();
    public abstract int GetMaxFontSize();
    public abstract TextMesh[] GetTextMeshes();

    public void DoWork()
    {
        Camera c = GetCamera();
        TextMesh[] textMeshes = GetTextMeshes();
        int maxFontSize = GetMaxFontSize();

        for (int i = 0; i < textMeshes.Length; i++)
        {
            TextMesh textMesh = textMeshes[i];
            // A SOPixelPerfectTargetFontHeight on the mesh's own object overrides the default
            // height; child objects are not searched.
            float fontHeight = SOPixelPerfectTextSettings.DEFAULT_FONT_HEIGHT;

            var sOPixelPerfectTargetFontHeight = textMesh.gameObject.GetComponent<SOPixelPerfectTargetFontHeight>();

            if (sOPixelPerfectTargetFontHeight != null)
            {
                fontHeight = sOPixelPerfectTargetFontHeight.fontHeightInUnits;
            }

            Transform textTransform = textMesh.transform;
            // Projecting a vertical segment of fontHeight units at the text's depth gives its
            // height in screen pixels.
            Vector3 scrBottomLeft = c.WorldToScreenPoint(new Vector3(0, 0, textTransform.position.z));
            Vector3 scrTopLeft = c.WorldToScreenPoint(new Vector3(0, fontHeight, textTransform.position.z));
            float screenHeight = scrTopLeft.y - scrBottomLeft.y;

            // Scale the object for perspective
            float scale = Mathf.Max(textTransform.lossyScale.x, textTransform.lossyScale.y);
            // Example: 40 pixels at scale 1 gives fontSize 40 and characterSize 1*10/40 = 0.25. A
            // larger font size is offset by a smaller characterSize, so the world height stays the
            // same.
            int fontSize = Mathf.RoundToInt(screenHeight * scale);
            fontSize = fontSize > maxFontSize ? maxFontSize : fontSize;
            float characterSize = (fontHeight * SOPixelPerfectTextSettings.UNITS_TO_CHARACTER_SIZE) / fontSize;
            textMesh.fontSize = fontSize;
            textMesh.characterSize = characterSize;
        }
    }
}
