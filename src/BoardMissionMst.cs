using UnityEngine;

/// <summary>
/// 対戦ボードのミッションのマスターデータ
/// </summary>
public class BoardMissionMst {
    public int id;
    public MissionType missionType;
    /// <summary>
    /// 秒数、点数、% など (MissionType ごとの意味)
    /// </summary>
    public int clearCount;
    public string missionTextJp;
    public string missionTextEn;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BoardMissionMst(int id, MissionType missionType, int clearCount, string missionTextJp, string missionTextEn) {
        this.id = id;
        this.missionType = missionType;
        this.clearCount = clearCount;
        this.missionTextJp = missionTextJp;
        this.missionTextEn = missionTextEn;
    }
}
