/*
 * Applies the saved graphics quality. NowQuality reads and writes SaveData.ConfigQuality as a
 * Quality value. QualityChange first records the screen size once. In the Game scene it lowers the
 * resolution for Normal and Low and sets anti-aliasing; in other scenes it restores the recorded
 * size. The first call must happen before any resolution change, or the lowered size would be
 * recorded as the default.
 */
using UnityEngine;

public class QualityManager: MonoBehaviour
{
    public static int DefaultScreenWidth = 0;
    public static int DefaultScreenHeight;
    private static bool init;

    public static Quality NowQuality
    {
        get
        {
            return (Quality)SaveData.ConfigQuality;
        }
        set
        {
            SaveData.ConfigQuality = (int)value;
        }
    }

    /// <summary>
    /// Captures the first screen size seen and never updates it. Later Screen values may already be
    /// scaled down.
    /// </summary>
    private static void Init()
    {
        if (!init)
        {
            init = true;
            DefaultScreenWidth = Screen.width;
            DefaultScreenHeight = Screen.height;
        }
    }

    private static void ResolutionSet()
    {
        bool change = false;
        int screenHeight = 1024;
        switch (NowQuality)
        {
            case Quality.High:
                ResolutionReset();
                QualitySettings.antiAliasing = 8;
                break;
            case Quality.Normal:
                change = true;
                screenHeight = 1024;
                QualitySettings.antiAliasing = 0;
                break;
            case Quality.Low:
                change = true;
                screenHeight = 1024;
                QualitySettings.antiAliasing = 0;
                break;
            default:
                break;

        }

        if (change)
        {
            // Scales both sides by the same factor to keep the aspect ratio. Example: default
            // 1440x2560 gives a rate of 1024/2560 = 0.4, so 576x1024. A default height of 1024 or
            // less clamps the rate to 1, so the screen is never scaled up.
            float rate = (float)screenHeight / DefaultScreenHeight;
            if (rate > 1)
            {
                rate = 1;
            }

            int setW = (int)(DefaultScreenWidth * rate);
            int setH = (int)(DefaultScreenHeight * rate);
            // Full screen at 60 Hz refresh.
            Screen.SetResolution(setW, setH, true, 60);
        }
    }

    private static void ResolutionReset()
    {
        // Returns to the recorded full size and sets anti-aliasing to 8 for High and 0 for Normal
        // and Low.
        Screen.SetResolution(DefaultScreenWidth, DefaultScreenHeight, true, 60);

        switch (NowQuality)
        {
            case Quality.High:
                QualitySettings.antiAliasing = 8;
                break;
            case Quality.Normal:
                QualitySettings.antiAliasing = 0;
                break;
            case Quality.Low:
                QualitySettings.antiAliasing = 0;
                break;
        }
    }

    public static void QualityChange()
    {
        Init();
        // Lower resolution applies only in the Game scene. Every other scene runs at the recorded
        // full size.
        if (Application.loadedLevelName == SceneName.Game.ToString())
        {
            ResolutionSet();
        }
        else
        {
            ResolutionReset();
        }
    }
}
