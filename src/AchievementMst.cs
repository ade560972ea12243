using UnityEngine;

/// <summary>
/// 実績のマスターデータ
/// </summary>
public class AchievementMst {
    public RewardType rewardType;
    /// <summary>
    /// 報酬の数 (ラケットの時はラケットのid)
    /// </summary>
    public int rewardValue;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AchievementMst(RewardType rewardType, int rewardValue) {
        this.rewardType = rewardType;
        this.rewardValue = rewardValue;
    }
}
