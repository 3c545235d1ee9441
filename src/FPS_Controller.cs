using UnityEngine;

public class FPS_Controller : MonoBehaviour
{
    // Attach this to a GameObject to make a frames/second indicator.
    // The frame time is smoothed so the display does not keep changing wildly.

    private float deltaTime = 0.0f;
    private void Awake()
    {
        Application.targetFrameRate = 600;
    }

    void Update()
    {
        // Exponential moving average: each frame moves the estimate 10% toward the latest unscaled
        // frame time, so pauses via timeScale do not freeze it.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();
        Rect rect = new Rect(0, 0, w, h * 2 / 100);

        style.alignment = TextAnchor.UpperLeft;
        float fontHeight = h * 6 / 100;
        style.fontSize = (int)fontHeight;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
       
        float ms = deltaTime * 1000.0f;
        // Inverse of the smoothed frame time; at 0.0167 s this shows 16.7 ms (60 fps).
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps);
        GUI.Label(rect, text, style);
    }
}
