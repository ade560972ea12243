/*
 * Looks up UI text by string key in either a Japanese or an English table. Only English selects
 * the English table; any other language gets Japanese.
 */
using System.Collections.Generic;

/// <summary>
/// 言語ごとのテキスト
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> japanese = new Dictionary<string, string>
    {
        { "37", "1回" },
        { "39", "ラケット購入" },
        { "40", "購入する" },
        { "49", "{0}を手に入れました！" },
        { "52", "{0}が足りません" },
        { "53", "このラケットを購入しますか？" },
        { "60", "{0}点 {1}ゲームマッチ" },
        { "100", "11回" },
        { "117", "無料プレゼント" },
        { "118", "このアイテムを受け取りますか？" },
        { "119", "受け取る" },
        { "140", "{0}円分のボーナス3点が{1}円！" },
    };

    private static Dictionary<string, string> english = new Dictionary<string, string>
    {
        { "37", "1 Draw" },
        { "39", "Buy Racket" },
        { "40", "Buy" },
        { "49", "You got {0}!" },
        { "52", "Not enough {0}." },
        { "53", "Buy this racket?" },
        { "60", "{0}-point games, best of {1}" },
        { "100", "11 Draws" },
        { "117", "Free Gift" },
        { "118", "Receive this item?" },
        { "119", "Receive" },
        { "140", "All 3 bonuses, worth ¥{0}, for ¥{1}!" },
    };

    /// <summary>
    /// 現在の言語のテキストを取得
    /// </summary>
    public static string GetText(string key)
    {
        if (Language.NowLanguage == Language.LANGUAGE.English)
        {
            // An unknown key throws KeyNotFoundException, so every new key must go into both
            // tables. Callers fill the placeholders with string.Format: "60" with 11 and 1 gives
            // "11点 1ゲームマッチ" or "11-point games, best of 1".
            return english[key];
        }
        return japanese[key];
    }
}
