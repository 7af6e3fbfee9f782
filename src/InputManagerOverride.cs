using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the keyboard key (a KeyCode name) assigned to each named input. The defaults are set on
/// the prefab (Resources "InputManagerOverride/InputManagerOverride"); the player's choices are kept
/// in PlayerPrefs under "InputKey_" + input name and override them.
/// </summary>
public class InputManagerOverride : MonoBehaviour
{
    [System.Serializable]
    public class KeyBinding
    {
        public string input;
        public string defaultKey;
    }

    public KeyBinding[] keyBindings = new KeyBinding[0];

    private readonly Dictionary<string, string> keys = new Dictionary<string, string>();

    void Awake()
    {
        LoadKeys();
    }

    public void LoadKeys()
    {
        keys.Clear();
        foreach (KeyBinding binding in keyBindings)
        {
            keys[binding.input] = PlayerPrefs.GetString(PrefsKey(binding.input), binding.defaultKey);
        }
    }

    /// <summary>
    /// The key assigned to the input, or null if the input is unknown.
    /// </summary>
    public string GetKey(string input)
    {
        string key;
        return keys.TryGetValue(input, out key) ? key : null;
    }

    public void SetKey(string input, string key)
    {
        keys[input] = key;
        PlayerPrefs.SetString(PrefsKey(input), key);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// True if the key is already assigned to an input other than this one.
    /// </summary>
    public bool KeyAlreadyAssigned(string input, string key)
    {
        foreach (KeyValuePair<string, string> pair in keys)
        {
            if (pair.Key != input && pair.Value == key)
            {
                return true;
            }
        }
        return false;
    }

    public void ResetToDefault()
    {
        foreach (KeyBinding binding in keyBindings)
        {
            PlayerPrefs.DeleteKey(PrefsKey(binding.input));
        }
        PlayerPrefs.Save();
        LoadKeys();
    }

    private static string PrefsKey(string input)
    {
        return "InputKey_" + input;
    }
}
