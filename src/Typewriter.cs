using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When enabled, takes the Text's current content and types it out again, one character every
/// delay seconds (every frame when delay is 0). hasFinished turns true once it is all shown.
/// </summary>
public class Typewriter : MonoBehaviour
{
    public float delay = 0.05f;
    public bool hasFinished;

    private Text textComponent;
    private string fullText;
    private int shownCharacters;
    private float nextCharacterTime;

    void OnEnable()
    {
        textComponent = GetComponent<Text>();
        fullText = textComponent.text ?? string.Empty;
        textComponent.text = string.Empty;
        shownCharacters = 0;
        nextCharacterTime = Time.time;
        hasFinished = fullText.Length == 0;
    }

    void Update()
    {
        if (hasFinished || Time.time < nextCharacterTime)
        {
            return;
        }
        shownCharacters++;
        textComponent.text = fullText.Substring(0, shownCharacters);
        nextCharacterTime = Time.time + delay;
        hasFinished = shownCharacters >= fullText.Length;
    }
}
