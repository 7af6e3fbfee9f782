/*
 * Resizes mainPanel every frame to the menu area that the AC main camera allows for the current
 * screen size.
 */
using UnityEngine;
using UnityEngine.UI;

using AC;
 
public class FitUIToAspectRatio : MonoBehaviour
{
    public RectTransform mainPanel;
    private bool m_started;
    public float x;
    // Start is called before the first frame update
    void Start()
    {
        m_started = true;
        Fit();
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start on the first enable, so this guard makes that first
        // Fit wait for Start.
        if(m_started)
        {
            Fit();
        }
    }
    // Update is called once per frame
    void Update()
    {
        Fit();
    }

    void Fit()
    {
        if(mainPanel == null)
        {
            Debug.LogError("Assign Main Panel", this);
            return;
        }

        // Only the returned width and height are used; the rect's position is ignored.
        Rect rect = KickStarter.mainCamera.LimitMenuToAspect(new Rect(0, 0, Screen.width, Screen.height));
        mainPanel.sizeDelta = new Vector2(rect.width, rect.height);
    }
}
