/// <summary>
/// 実績の状態
/// </summary>
public enum AchievementState
{
    //未達成
    NG
}
