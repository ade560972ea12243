/// <summary>
/// 画質
/// </summary>
public enum Quality
{
    High,
    Normal,
    Low
}
