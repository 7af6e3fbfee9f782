/*
 * Per-object world-unit height that DoWork sizes the attached text mesh to.
 */
using UnityEngine;

public class SOPixelPerfectTargetFontHeight : MonoBehaviour
{
	public float fontHeightInUnits = SOPixelPerfectTextSettings.DEFAULT_FONT_HEIGHT;
}
