/// <summary>
/// 実績のマスターデータ
/// </summary>
public class AchievementMst
{
    public RewardType rewardType;
    //報酬の数 (ラケットの時はラケットのid)
    public int rewardValue;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AchievementMst(RewardType rewardType, int rewardValue)
    {
        this.rewardType = rewardType;
        this.rewardValue = rewardValue;
    }
}
