using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステータスのゲージと数値の表示
/// </summary>
public static class GaugeAction
{
    /// <summary>
    /// ゲージを value / max の割合にする (0～1、max が 0 なら 0)
    /// </summary>
    public static void GaugeFillAmount(float value, float max, Image gauge)
    {
        float percent;
        GaugeFillAmount(value, max, gauge, out percent);
    }

    /// <summary>
    /// ゲージを value / max の割合にし、その割合を返す
    /// </summary>
    public static void GaugeFillAmount(float value, float max, Image gauge, out float percent)
    {
        percent = max == 0f ? 0f : Mathf.Clamp(value / max, 0f, 1f);
        gauge.fillAmount = percent;
    }

    /// <summary>
    /// ステータスの数値を表示する (上昇値の "+" 表示と同じく10倍の整数)
    /// </summary>
    public static void StatusText(float power, float speed, float stamina, float control,
        Text powerText, Text speedText, Text staminaText, Text controlText)
    {
        powerText.text = ((int)(power * 10f)).ToString();
        speedText.text = ((int)(speed * 10f)).ToString();
        staminaText.text = ((int)(stamina * 10f)).ToString();
        controlText.text = ((int)(control * 10f)).ToString();
    }
}
