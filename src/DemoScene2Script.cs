/*
 * Draws a single "Scene 1" button in an immediate-mode GUI area near the bottom-right corner every
 * GUI pass.
 */
using UnityEngine;

public class DemoScene2Script : MonoBehaviour
{
    void OnGUI()
    {

        // The area's top-left sits 120 pixels left of the right edge and 60 above the bottom.
        GUILayout.BeginArea(new Rect(Screen.width-120, Screen.height-60, Screen.width -10, 100));


        GUILayout.BeginHorizontal();

        if (GUILayout.Button("Scene 1", GUILayout.Width(60), GUILayout.Height(20)))
        {
        }



        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
}
