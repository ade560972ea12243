/// <summary>
/// 秒数を時間表示の文字列にする (マイナスは 0 として表示)
/// </summary>
public static class TimeCheck
{
    /// <summary>
    /// "時:分:秒" 例: 3725秒 → "01:02:05" (hourZeroFill が false なら "1:02:05")
    /// </summary>
    public static string TimeStringCheck(float seconds, bool hourZeroFill)
    {
        int total = seconds < 0f ? 0 : (int)seconds;
        int hour = total / 3600;
        string hourText = hourZeroFill ? hour.ToString("00") : hour.ToString();
        return hourText + ":" + (total / 60 % 60).ToString("00") + ":" + (total % 60).ToString("00");
    }

    /// <summary>
    /// "分:秒" 例: 3725秒 → "62:05"
    /// </summary>
    public static string MinutesTimeStringCheck(float seconds)
    {
        int total = seconds < 0f ? 0 : (int)seconds;
        return (total / 60).ToString("00") + ":" + (total % 60).ToString("00");
    }
}
