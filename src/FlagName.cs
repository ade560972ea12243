/// <summary>
/// 保存するフラグ
/// </summary>
public enum FlagName
{
    Off = 0,
    On = 1
}
