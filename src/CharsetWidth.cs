/*
 * Maps a character to its bitmap-font width in pixels: 'I' and '1' get 4, 'M' and 'W' get 12, and
 * everything else gets 8.
 */
using UnityEngine;

public class CharsetWidth : MonoBehaviour
{

    /*****************************************************
     * Bitmap font width variations. Not all fonts are 8 px
     ***************************************************/
    public int GetCharWidth(char letter)
    {
        switch (letter)
        {
            case 'I':
                return 4;
            case '1':
                return 4;
            case 'M':
                return 12;
            case 'W':
                return 12;
            default:
                break;
        }
        // Matching is case-sensitive, so lowercase 'i', 'm' or 'w' fall through to 8.
        return 8;
    }
}
