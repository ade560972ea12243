/// <summary>
/// 画質設定の保存値 (Quality と同じ値)
/// </summary>
public enum QualityName
{
    High = Quality.High,
    Normal = Quality.Normal,
    Low = Quality.Low
}
