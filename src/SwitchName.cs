/// <summary>
/// 設定のオンオフ (設定画面は 1 をオンとして扱う)
/// </summary>
public enum SwitchName
{
    Off = 0,
    On = 1
}
