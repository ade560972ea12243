using UnityEngine;

/// <summary>
/// CPUのマスターデータ (id がそのままCPUレベル)
/// </summary>
public class CpuMst {
    public int id;
    /// <summary>
    /// CPUが使うラケットのid (ラケットのレベルはCPUレベル)
    /// </summary>
    public int racketId;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CpuMst(int id, int racketId) {
        this.id = id;
        this.racketId = racketId;
    }
}
