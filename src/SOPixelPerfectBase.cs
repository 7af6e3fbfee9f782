using UnityEngine;

public abstract class SOPixelPerfectBase : SOPixelPerfectAbstract
{
    public abstract Camera GetCamera();
    public abstract int GetMaxFontSize();
    public abstract TextMesh[] GetTextMeshes();

    public void DoWork()
    {
        Camera c = GetCamera();
        TextMesh[] ts = GetTextMeshes();
        int maxFontSize = GetMaxFontSize();

        for (int i = 0; i < ts.Length; i++)
        {
            TextMesh t = ts[i];
            float fontHeight = SOPixelPerfectTextSettings.DEFAULT_FONT_HEIGHT;

            var sOPixelPerfectTargetFontHeight = t.gameObject.GetComponent<SOPixelPerfectTargetFontHeight>();

            if (sOPixelPerfectTargetFontHeight != null)
            {
                fontHeight = sOPixelPerfectTargetFontHeight.fontHeightInUnits;
            }

            Transform singleTransform = t.transform;
            // Projects fontHeight world units at the text's depth to screen pixels.
            Vector3 scrBottomLeft = c.WorldToScreenPoint(new Vector3(0, 0, singleTransform.position.z));
            Vector3 scrTopLeft = c.WorldToScreenPoint(new Vector3(0, fontHeight, singleTransform.position.z));
            float screenHeight = scrTopLeft.y - scrBottomLeft.y;

            // Scale the object for perspective
            float scale = Mathf.Max(singleTransform.lossyScale.x, singleTransform.lossyScale.y);
            // For example, 1 unit spanning 40 pixels at lossy scale 2 gives font size 80.
            int fontSize = Mathf.RoundToInt(screenHeight * scale);
            // Caps the size at the value from GetMaxFontSize.
            fontSize = fontSize > maxFontSize ? maxFontSize : fontSize;
            // For example, 1 * 10 / 80 = 0.125, so a larger font gets a smaller character size.
            float characterSize = (fontHeight * SOPixelPerfectTextSettings.UNITS_TO_CHARACTER_SIZE) / fontSize;
            t.fontSize = fontSize;
            t.characterSize = characterSize;
        }
    }
}
