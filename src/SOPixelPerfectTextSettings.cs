/// <summary>
/// Shared defaults: base font height, unit-to-character-size factor, and pixel cap.
/// </summary>
public class SOPixelPerfectTextSettings
{
    public static float DEFAULT_FONT_HEIGHT = 1;
    public static float UNITS_TO_CHARACTER_SIZE = 10;
	public static int MAX_FONT_SIZE = 512;
}
