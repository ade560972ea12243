using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows the mean FPS over each updateInterval.
/// </summary>
public class FPSCounter : MonoBehaviour
{

    [SerializeField] Text text;

    [SerializeField] float updateInterval = 0.5F;

    float accum = 0; // FPS accumulated over the interval
    int frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval
    float fps;
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Multiplying by timeScale reports game-speed frames. With timeScale 0 deltaTime is 0 too,
        // and this adds zero.
        accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++frames;
        if (0 < timeleft) { return; }
        // Interval ended - update GUI text and start new interval
        fps = accum / frames;
        timeleft = updateInterval;
        accum = 0F;
        frames = 0;
        text.text = ("FPS : " + fps.ToString("f2"));
    }
}
