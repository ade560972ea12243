/// <summary>
/// ボーナスモードの動画確認状態
/// </summary>
public enum BonusModeFlag
{
    Full
}
