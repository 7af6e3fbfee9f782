/*
 * Boots the game from an object that Awake keeps alive across scene loads. On first Start it
 * activates the connector for the selected marketplace, applies default audio volume, subtitle
 * speed and preferred input method, and logs the platform type. After one second it loads the
 * LogoSplash scene unless PreventGameStart is set. On Linux players, a very small screen size
 * triggers a switch to the last listed resolution.
 */
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using UnityEngine.Audio;

public class PlatformConnector : MonoBehaviour
{
    [System.Serializable]
    public enum MarketPlace
    {
        None=0,
        Steam=1,
        GOG=2
    }
    [System.Serializable]
    public enum PlatformType {PC=0, Switch=1};
    public PlatformType platformType;
    public MarketPlace marketPlace;
    public GameObject steamConnector;
    public GameObject gogConnector;
    private bool initialized;
    public bool PreventGameStart;
    
    
    private void Start()
    {
        // The initialized flag keeps this setup from running twice on the same instance.
        if(!initialized)
        {
            InitializeMarketplace();
            InitializeGame();
            InitializePlatform();
            initialized = true;
            if(!PreventGameStart)
            {
                StartCoroutine(StartGame());
            }
            
        }
    }

    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("LogoSplash");
    
    }
    public void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    private void InitializeGame()
    {
        CheckAudioVolume();
        CheckSubtitles();
        SetPreferredInputMethod();
        if(Application.platform == RuntimePlatform.LinuxPlayer)
        {
            // A width of 200 or less, or a height of 100 or less, counts as invalid; for example,
            // 160x90 triggers the reset.
            if(Screen.width <= 200 || Screen.height <= 100)
            {
                Debug.Log("Invalid resolution detected! Forcing a safe resolution...");
                ForceSafeResolution();
            }
        }
    }

    private void SetPreferredInputMethod()
    {
        // Loads the ActionList asset from Resources and runs it with Interact.
        ActionListAsset setPreferredInputMethodAL = (ActionListAsset) Resources.Load("InputRestore/Input_RestorePreferredMethod");
        setPreferredInputMethodAL.Interact();

    }

    private void CheckSubtitles()
    {
        if(!PlayerPrefs.HasKey("subtitles_speed"))
        {
            float subtitles_speed = 12.29585f;
            PlayerPrefs.SetFloat("subtitles_speed", subtitles_speed);
            KickStarter.speechManager.screenTimeFactor = subtitles_speed;
        }
        // Runs on every start: the stored value is divided by 100, so the default 12.29585 becomes
        // a screenTimeFactor of 0.1229585, replacing the value set just above.
        KickStarter.speechManager.screenTimeFactor = PlayerPrefs.GetFloat("subtitles_speed")/100;

    }

    private void CheckAudioVolume()
    {
        // Missing options data is treated as having no saved volumes, so music and SFX are set to
        // full volume, 1.
        if(Options.optionsData == null)
        {      
            Debug.Log("No volume setting found. Forcing volume to 1.0f");
            Options.SetMusicVolume( 1);
            Options.SetSFXVolume(1);
        }
            
    }

    private void ForceSafeResolution()
    {
    
        Resolution[] resolutions = Screen.resolutions;
        // Takes the last entry of Screen.resolutions, which Unity lists from lowest to highest, so
        // this is normally the largest supported mode.
        Resolution resolution = resolutions[resolutions.Length-1];
        Screen.SetResolution(resolution.width, resolution.height, FullScreenMode.FullScreenWindow);
        Debug.Log("Resolution changed to "+resolution.width+"X"+resolution.height);
    }

    
    private void InitializePlatform()
        {
            if(this.platformType==PlatformType.PC)
            {
                Debug.Log("Initializing PC version");
            }

            else if (platformType == PlatformType.Switch)
            {
                Debug.Log("Initializing Switch version");
            }
        }

    private void InitializeMarketplace()
    {
        if (marketPlace == MarketPlace.Steam)
        {
            Debug.Log("Current marketplace: Steam");
            // Steam activates its connector only if it is not already active. GOG activates its
            // connector unconditionally, and None activates neither.
            if(!steamConnector.activeSelf)
            {
                steamConnector.SetActive(true);
            }
            
        }
        else if (marketPlace == MarketPlace.GOG)
        {
            Debug.Log("Current marketplace: Gog");
            gogConnector.SetActive(true);
        }
    }
}
