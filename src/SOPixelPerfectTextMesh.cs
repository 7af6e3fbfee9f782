/*
 * Decides when DoWork runs at play time: on Awake, on Start, on the first Update, or on every
 * Update. The flags set in the inspector control this. It also supplies the camera, the pixel cap
 * and a cached list of child text meshes.
 */
using UnityEngine;

[RequireComponent(typeof(SOPixelPerfectEditor))]
public class SOPixelPerfectTextMesh : SOPixelPerfectBase
{
	public bool workOnFirstUpdate = true;
	public bool workOnAwake;
	public bool workOnStart;
	public bool workOnUpdate;
	public Camera textCamera;
    public int maxFontSizeInPixels = SOPixelPerfectTextSettings.MAX_FONT_SIZE;

	private TextMesh[] _textMeshes;
    private SOPixelPerfectTargetFontHeight _sOPixelPerfectTargetFontHeight;

    public SOPixelPerfectTargetFontHeight sOPixelPerfectTargetFontHeight
    {
        get
        {
            if (_sOPixelPerfectTargetFontHeight == null)
            {
                _sOPixelPerfectTargetFontHeight = GetComponent<SOPixelPerfectTargetFontHeight>();
            }

            return _sOPixelPerfectTargetFontHeight;
        }
    }

    /// <summary>
    /// Cleared on the first Update that works, so workOnFirstUpdate fires once unless workOnUpdate
    /// keeps it running.
    /// </summary>
    private bool firstUpdate = true;

	private void Awake()
	{
		if (workOnAwake)
		{
			DoWork();
		}
	}

	private void Start()
	{
		if (workOnStart)
		{
			DoWork();
		}
	}

	private void Update()
	{
		if (workOnUpdate || (workOnFirstUpdate && firstUpdate))
		{
			firstUpdate = false;
			DoWork();
		}
	}

    /// <summary>
    /// Fallback order: the assigned textCamera, then a Camera on this object, then Camera.main.
    /// </summary>
    public override Camera GetCamera()
    {
        if (textCamera != null)
        {
            return textCamera;
        }

        Camera c = GetComponent<Camera>();

        if (c == null)
        {
            c = Camera.main;
        }

        return c;
    }

    public override int GetMaxFontSize()
    {
        return maxFontSizeInPixels;
    }

    public override TextMesh[] GetTextMeshes()
    {
        // Collected on the first call and kept, so children added later are not picked up.
        if (_textMeshes == null)
        {
            _textMeshes = GetComponentsInChildren<TextMesh>();
        }

        return _textMeshes;
    }
}
