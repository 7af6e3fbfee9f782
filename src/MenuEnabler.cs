/*
 * Initialises the scene's in-game menus through SceneSettings and then destroys its own
 * GameObject, so each instance does this once.
 */
using UnityEngine;
using UnityEngine.UI;

using AC;
public class MenuEnabler : MonoBehaviour
{
    public void EnableMenus()
    {
        Debug.Log("Init in game menus");
        KickStarter.sceneSettings.GetComponent<SceneSettings>().InitInGameMenus();
        DestroyImmediate(this.gameObject);
    }
}
