/// <summary>
/// 対戦ボードのマスターデータ
/// </summary>
public class BoardMst
{
    public int id;
    //表示されるプレイヤーレベル
    public int boardLevel;
    //相手のCPUのid
    public int cpuId;
    public int boardMissionId;
    //Gimmick.GimmickList の値
    public int gimmickNum;
    public int pointCount;
    public int gameCount;
    //勝った時の経験値
    public int rewardExp;
    //報酬の種類 (0 はコイン) と数
    public int rewardNum;
    public int rewardVolume;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BoardMst(int id, int boardLevel, int cpuId, int boardMissionId, int gimmickNum,
        int pointCount, int gameCount, int rewardExp, int rewardNum, int rewardVolume)
    {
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
