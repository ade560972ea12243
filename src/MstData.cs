/*
 * Static master tables for CPUs, free-battle lengths, rackets, skills, board levels, boards,
 * missions, gachas and achievement rewards, built when the class is first used. The helper methods
 * convert between an array index (MstNumber) and an id by searching, so they do not depend on ids
 * running 1, 2, 3. Other code also reads some tables directly by index, such as FreeBattleMsts in
 * FreeGameTimeNode and CpuMsts in FreeLevelGroupNode, so reordering entries changes which row an
 * index reaches.
 */
using System;

/// <summary>
/// マスターデータ
/// 「MstNumber」は配列の番号、「Id」は各マスターの id
/// </summary>
public static class MstData
{
    /// <summary>
    /// CPU (id がCPUレベル。ラケットはCPUレベルと同じレベルで使う)
    /// </summary>
    public static CpuMst[] CpuMsts =
    {
        new CpuMst(1, 1), new CpuMst(2, 2), new CpuMst(3, 3), new CpuMst(4, 4), new CpuMst(5, 1),
        new CpuMst(6, 2), new CpuMst(7, 3), new CpuMst(8, 4), new CpuMst(9, 1), new CpuMst(10, 2),
        new CpuMst(11, 5), new CpuMst(12, 6), new CpuMst(13, 7), new CpuMst(14, 5), new CpuMst(15, 6),
        new CpuMst(16, 7), new CpuMst(17, 5), new CpuMst(18, 6), new CpuMst(19, 7), new CpuMst(20, 5),
        new CpuMst(21, 8), new CpuMst(22, 9), new CpuMst(23, 10), new CpuMst(24, 8), new CpuMst(25, 9),
        new CpuMst(26, 10), new CpuMst(27, 8), new CpuMst(28, 9), new CpuMst(29, 10), new CpuMst(30, 8),
    };

    /// <summary>
    /// フリーバトルの試合時間 (GameTime の順: 点数、ゲーム数、金メダル、銀メダル)
    /// </summary>
    public static FreeBattleMst[] FreeBattleMsts =
    {
        new FreeBattleMst(5, 1, 1, 3),
        new FreeBattleMst(11, 1, 4, 7),
        new FreeBattleMst(21, 1, 8, 14),
    };

    /// <summary>
    /// ラケット (レベル1の能力と1レベルごとの上昇値。レベル100で最大100前後)
    /// </summary>
    public static RacketMst[] RacketMsts =
    {
        new RacketMst(1, (int)RacketRarity.C, 20f, 20f, 20f, 20f, 0.4f, 0.4f, 0.4f, 0.4f, 1, "ウッドラケット", "Wood Racket"),
        new RacketMst(2, (int)RacketRarity.C, 25f, 15f, 20f, 20f, 0.5f, 0.3f, 0.4f, 0.4f, 4, "アイアンラケット", "Iron Racket"),
        new RacketMst(3, (int)RacketRarity.C, 15f, 25f, 20f, 20f, 0.3f, 0.5f, 0.4f, 0.4f, 2, "アルミラケット", "Aluminum Racket"),
        new RacketMst(4, (int)RacketRarity.C, 20f, 20f, 25f, 15f, 0.4f, 0.4f, 0.5f, 0.3f, 3, "スチールラケット", "Steel Racket"),
        new RacketMst(5, (int)RacketRarity.R, 28f, 24f, 24f, 24f, 0.55f, 0.45f, 0.45f, 0.45f, 5, "カーボンラケット", "Carbon Racket"),
        new RacketMst(6, (int)RacketRarity.R, 24f, 28f, 24f, 24f, 0.45f, 0.55f, 0.45f, 0.45f, 6, "チタンラケット", "Titanium Racket"),
        new RacketMst(7, (int)RacketRarity.R, 24f, 24f, 24f, 28f, 0.45f, 0.45f, 0.45f, 0.55f, 7, "グラファイトラケット", "Graphite Racket"),
        new RacketMst(8, (int)RacketRarity.SR, 35f, 30f, 30f, 30f, 0.65f, 0.55f, 0.55f, 0.55f, 1, "フェニックス", "Phoenix"),
        new RacketMst(9, (int)RacketRarity.SR, 30f, 35f, 30f, 30f, 0.55f, 0.65f, 0.55f, 0.55f, 2, "ペガサス", "Pegasus"),
        new RacketMst(10, (int)RacketRarity.SR, 30f, 30f, 35f, 30f, 0.55f, 0.55f, 0.65f, 0.55f, 5, "ドラゴン", "Dragon"),
    };

    /// <summary>
    /// ラケットスキル (skillValues はスキルレベル1～10の値、ターンは0番目から)
    /// </summary>
    public static SkillMst[] SkillMsts =
    {
        new SkillMst(1, RacketSkill.PowerUp, new float[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, 0f, 0, 9,
            "パワーアップ", "Power Up", "試合の序盤、パワーが上がる", "Power rises early in the match"),
        new SkillMst(2, RacketSkill.SpeedUp, new float[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, 0f, 0, 9,
            "スピードアップ", "Speed Up", "試合の序盤、スピードが上がる", "Speed rises early in the match"),
        new SkillMst(3, RacketSkill.StaminaUp, new float[] { 5, 7, 9, 11, 13, 15, 17, 19, 21, 23 }, 0f, 10, 29,
            "スタミナアップ", "Stamina Up", "試合の中盤、スタミナが上がる", "Stamina rises in the middle of the match"),
        new SkillMst(4, RacketSkill.ControlUp, new float[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, 0f, 10, 29,
            "コントロールアップ", "Control Up", "試合の中盤、コントロールが上がる", "Control rises in the middle of the match"),
        new SkillMst(5, RacketSkill.NetNon, new float[] { 20, 25, 30, 35, 40, 45, 50, 55, 60, 65 }, 0f, 0, 9999,
            "ネットガード", "Net Guard", "ネットにかかりにくくなる", "Hits the net less often"),
        new SkillMst(6, RacketSkill.StaminaLow, new float[] { 10, 13, 16, 19, 22, 25, 28, 31, 34, 37 }, 0f, 0, 9999,
            "省エネ", "Energy Saver", "スタミナが減りにくくなる", "Stamina drains more slowly"),
        new SkillMst(7, RacketSkill.StaminaRecovery, new float[] { 30, 35, 40, 45, 50, 55, 60, 65, 70, 75 }, 20f, 0, 9999,
            "リカバリー", "Recovery", "ラリーの後、確率でスタミナが回復する", "May recover stamina after a rally"),
    };

    /// <summary>
    /// 対戦ボードのレベルに必要な経験値 (番号+1 がレベル。最大レベルは要素数)
    /// </summary>
    public static int[] BattleBoardNeedExp = { 0, 100, 300 };

    /// <summary>
    /// 対戦ボード (id、レベル、CPU、ミッション、ギミック、点数、ゲーム数、経験値、報酬の種類、報酬の数)
    /// 入れ替え時に表示中の3つを除いて選ぶので、各レベル6つ
    /// </summary>
    public static BoardMst[] BoardMsts =
    {
        new BoardMst(1, 1, 1, 1, 0, 5, 1, 40, 0, 100),
        new BoardMst(2, 1, 2, 3, 1, 7, 1, 40, 0, 120),
        new BoardMst(3, 1, 2, 5, 0, 7, 1, 50, 0, 150),
        new BoardMst(4, 1, 3, 6, 1, 5, 1, 50, 0, 150),
        new BoardMst(5, 1, 4, 7, 0, 11, 1, 60, 0, 200),
        new BoardMst(6, 1, 5, 8, 1, 11, 1, 60, 0, 200),
        new BoardMst(7, 2, 6, 2, 0, 5, 1, 70, 0, 250),
        new BoardMst(8, 2, 7, 4, 1, 11, 1, 70, 0, 250),
        new BoardMst(9, 2, 8, 5, 0, 11, 1, 80, 0, 300),
        new BoardMst(10, 2, 9, 6, 1, 11, 1, 80, 0, 300),
        new BoardMst(11, 2, 10, 7, 0, 11, 3, 90, 0, 400),
        new BoardMst(12, 2, 12, 8, 1, 11, 3, 90, 0, 400),
        new BoardMst(13, 3, 13, 1, 0, 7, 1, 100, 0, 500),
        new BoardMst(14, 3, 14, 4, 1, 11, 1, 100, 0, 500),
        new BoardMst(15, 3, 15, 5, 0, 21, 1, 110, 0, 600),
        new BoardMst(16, 3, 16, 6, 1, 21, 1, 110, 0, 600),
        new BoardMst(17, 3, 18, 7, 0, 21, 3, 120, 0, 800),
        new BoardMst(18, 3, 20, 8, 1, 21, 3, 120, 0, 800),
    };

    /// <summary>
    /// 対戦ボードのミッション
    /// </summary>
    private static BoardMissionMst[] boardMissionMsts =
    {
        new BoardMissionMst(1, MissionType.TimeLimit, 180, "3分以内に勝利しよう", "Win within 3 minutes"),
        new BoardMissionMst(2, MissionType.TimeLimit, 120, "2分以内に勝利しよう", "Win within 2 minutes"),
        new BoardMissionMst(3, MissionType.Handicap, 2, "相手が2点リードから始まる", "The CPU starts each game 2 points ahead"),
        new BoardMissionMst(4, MissionType.Handicap, 4, "相手が4点リードから始まる", "The CPU starts each game 4 points ahead"),
        new BoardMissionMst(5, MissionType.StaminaDown, 30, "自分のスタミナが30%ダウン", "Your stamina is cut by 30%"),
        new BoardMissionMst(6, MissionType.SkillSealed, 0, "自分のスキルが使えない", "Your racket skill is sealed"),
        new BoardMissionMst(7, MissionType.CpuWeakening, 80, "相手の能力が80%になる", "The CPU plays at 80% strength"),
        new BoardMissionMst(8, MissionType.CpuSkillSealed, 0, "相手のスキルが使えない", "The CPU's racket skill is sealed"),
    };

    /// <summary>
    /// ガチャ
    /// </summary>
    public static GachaMst[] GachaMsts =
    {
        new GachaMst(1, 100, "ノーマルガチャ", "Normal Gacha", "CとRのラケットが出る", "Gives C and R rackets",
            new int[] { 1, 2, 3, 4, 5, 6, 7 }),
        new GachaMst(2, 300, "プレミアムガチャ", "Premium Gacha", "RとSRのラケットが出る", "Gives R and SR rackets",
            new int[] { 5, 6, 7, 8, 9, 10 }),
    };

    /// <summary>
    /// 実績の報酬 (報酬のラケットはデイリーセールに出ない)
    /// </summary>
    public static AchievementMst[] AchievementMsts =
    {
        new AchievementMst(RewardType.Diamond, 100),
        new AchievementMst(RewardType.Coin, 1000),
        new AchievementMst(RewardType.Racket, 10),
    };

    /// <summary>
    /// CPUの配列の番号から id
    /// </summary>
    public static int CpuIdFromMstNumber(int mstNumber)
    {
        // The index must run from 0 to CpuMsts.Length - 1. Index 0 gives id 1, index 29 gives id
        // 30, and index 30 throws IndexOutOfRangeException.
        return CpuMsts[mstNumber].id;
    }

    /// <summary>
    /// CPUの id から配列の番号 (無ければ -1)
    /// </summary>
    public static int CpuMstNumberFromId(int id)
    {
        // A linear search in which the first match wins if ids repeat. Id 12 gives index 11.
        return Array.FindIndex(CpuMsts, mst => mst.id == id);
    }

    /// <summary>
    /// CPUの id からマスター
    /// </summary>
    public static CpuMst GetCpuMstFromId(int id)
    {
        // There is no guard here. An unknown id makes FindIndex return -1, and indexing with -1
        // throws. GetBoardMstFromId, by contrast, returns a default value instead of throwing.
        return CpuMsts[CpuMstNumberFromId(id)];
    }

    /// <summary>
    /// ラケットの配列の番号から id
    /// </summary>
    public static int RacketIdFromMstNumber(int mstNumber)
    {
        // Index 7 gives id 8, and an index out of range throws.
        return RacketMsts[mstNumber].id;
    }

    /// <summary>
    /// ラケットの id から配列の番号 (無ければ -1)
    /// </summary>
    public static int RacketMstNumberFromId(int id)
    {
        // Used to turn GachaMst.racketIds into array indexes. Id 10 gives 9, and id 11 gives -1.
        return Array.FindIndex(RacketMsts, mst => mst.id == id);
    }

    /// <summary>
    /// スキルの id から配列の番号 (無ければ -1)
    /// </summary>
    public static int SkillMstNumberFromId(int id)
    {
        // GetSkillValue takes the index returned here, not the id. Id 7 gives 6.
        return Array.FindIndex(SkillMsts, mst => mst.id == id);
    }

    /// <summary>
    /// ガチャの id から配列の番号 (無ければ -1)
    /// </summary>
    public static int GachaMstNumberFromId(int id)
    {
        // Id 2 gives 1, and id 3 gives -1.
        return Array.FindIndex(GachaMsts, mst => mst.id == id);
    }

    /// <summary>
    /// 対戦ボードの id からマスター (無ければ null)
    /// </summary>
    public static BoardMst GetBoardMstFromId(int id)
    {
        // Array.Find returns the type's default value when nothing matches, so callers must check
        // the result before using it. Id 13 gives the first board of level 3.
        return Array.Find(BoardMsts, mst => mst.id == id);
    }

    /// <summary>
    /// ミッションの id からマスター (無ければ null)
    /// </summary>
    public static BoardMissionMst GetBoardMissionMstFromId(int id)
    {
        // The only access to the private mission table. Id 3 gives the 2-point handicap, and id 9
        // gives the default value.
        return Array.Find(boardMissionMsts, mst => mst.id == id);
    }

    /// <summary>
    /// 今のレベルから1つ上げるのに必要なコイン
    /// </summary>
    public static int GetRacketLevelUpCost(int level)
    {
        // The cost rises by 20 per level: level 1 costs 120, level 10 costs 300 and level 99 costs
        // 2080.
        return 100 + level * 20;
    }

    /// <summary>
    /// スキルの配列の番号とスキルレベル(1～10)からスキルの値
    /// </summary>
    public static float GetSkillValue(int index, int level)
    {
        // The level maps to element level - 1, so it must be between 1 and 10. Index 6 with level
        // 3 reads the third value, 40, and level 0 or 11 throws IndexOutOfRangeException.
        return SkillMsts[index].skillValues[level - 1];
    }
}
