/*
 * Carries a conversation's saved state across scene changes. On enable it caches the constant ID
 * of the RememberConversation on this object and subscribes to the after-scene-change event. After
 * a normal switch, it looks up the stored level data for the previous scene. It then loads every
 * non-empty entry with the same ID into that component. OnDisable unsubscribes so no handler
 * outlives the object.
 */
using UnityEngine;
using AC;

[RequireComponent(typeof(RememberConversation))]
public class SyncConversations : MonoBehaviour
{
    private int constantID;
    RememberConversation rememberConversation;

    private void OnEnable()
    {
        rememberConversation = GetComponent<RememberConversation>();
        // The ID is read only on enable, so later changes to it are not seen until the next
        // enable.
        constantID = rememberConversation.constantID;
        EventManager.OnAfterChangeScene += OnAfterChangeScene;
    }

    private void OnDisable()
    {
        EventManager.OnAfterChangeScene -= OnAfterChangeScene;
    }

    private void OnAfterChangeScene(LoadingGame loadingGame)
    {
        if (constantID == 0)
        {
            return;
        }

        // Only plain scene changes and player switches are handled; loading a saved game is left
        // alone.
        if (loadingGame == LoadingGame.No || loadingGame == LoadingGame.JustSwitchingPlayer)
        {
            SceneInfo previousSceneInfo = KickStarter.sceneChanger.GetPreviousSceneInfo(false);
            Debug.Log("Load data for scene " + previousSceneInfo.name + " - " + previousSceneInfo.number + ", Searching for data ID: " + constantID);

            foreach (SingleLevelData singleLevelData in KickStarter.levelStorage.allLevelData)
            {
                if (singleLevelData.sceneNumber == previousSceneInfo.number)
                {
                    foreach (ScriptData scriptData in singleLevelData.allScriptData)
                    {
                        // Each matching entry is loaded in turn, so when several match, the last
                        // one is applied last.
                        if (scriptData.data != null && scriptData.data.Length > 0 && scriptData.objectID == constantID)
                        {
                            Debug.Log("Found save data in last scene, applying to self.", gameObject);
                            rememberConversation.LoadData(scriptData.data);
                        }
                    }
                }
            }
        }
    }
}
