using UnityEngine;

/// <summary>
/// 対戦ボードのマスターデータ
/// </summary>
public class BoardMst {
    public int id;
    /// <summary>
    /// 表示されるプレイヤーレベル
    /// </summary>
    public int boardLevel;
    /// <summary>
    /// 相手のCPUのid
    /// </summary>
    public int cpuId;
    public int boardMissionId;
    /// <summary>
    /// Gimmick.GimmickList の値
    /// </summary>
    public int gimmickNum;
    public int pointCount;
    public int gameCount;
    /// <summary>
    /// 勝った時の経験値
    /// </summary>
    public int rewardExp;
    /// <summary>
    /// 報酬の種類 (0 はコイン) と数
    /// </summary>
    public int rewardNum;
    public int rewardVolume;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BoardMst(int id, int boardLevel, int cpuId, int boardMissionId, int gimmickNum,
        int pointCount, int gameCount, int rewardExp, int rewardNum, int rewardVolume) {
        this.id = id;
        this.boardLevel = boardLevel;
        this.cpuId = cpuId;
        this.boardMissionId = boardMissionId;
        this.gimmickNum = gimmickNum;
        this.pointCount = pointCount;
        this.gameCount = gameCount;
        this.rewardExp = rewardExp;
        this.rewardNum = rewardNum;
        this.rewardVolume = rewardVolume;
    }
}
