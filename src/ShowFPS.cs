/*
 * Counts frames over each updateInterval of real time and draws the rate in the bottom-left
 * corner.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour {
    public float updateInterval = 1;
    double _lastInterval;
    int _frames = 0;
    float _fps = 0;
    GUIStyle _style = new GUIStyle();

    void Start()
    {
        _lastInterval = Time.realtimeSinceStartup;
        _frames = 0;

        _style.fontSize = 40;
        _style.normal.textColor = Color.white;
    }


    void Update()
    {
        ++_frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > _lastInterval + updateInterval)
        {
            // Frames divided by elapsed seconds: 45 frames in 1.5 s gives 30. The count then
            // restarts from the current time.
            _fps = (float)(_frames / (timeNow - _lastInterval));
            _frames = 0;
            _lastInterval = timeNow;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(8, Screen.height - 60, 200, 60), "FPS:" + _fps.ToString("f0"), _style);
    }
}
