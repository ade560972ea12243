/// <summary>
/// プラットフォームの種類 (SaveData.PlatformID でサーバーに送る)
/// </summary>
public enum PlatformName
{
    Test,
    Googleplay
}
