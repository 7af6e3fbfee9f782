/*
 * Shows an approximate frame rate in a UI text, taken from the last frame's unscaled delta once
 * per refresh interval.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    [SerializeField] private Text _fpsText;
    [SerializeField] private float _hudRefreshRate = 1f;
    private float _timer;
    
    
    private void Update() {
        if (Time.unscaledTime > _timer) {
            
            // E.g. a frame of 0.02 s gives 50.
            int fps = (int)(1f / Time.unscaledDeltaTime);
            _fpsText.text = "ZPS: " + fps;
            _timer = Time.unscaledTime + _hudRefreshRate;
        }
    }
}
