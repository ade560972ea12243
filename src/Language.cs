using UnityEngine;

/// <summary>
/// 表示言語
/// </summary>
public static class Language
{
    /// <summary>
    /// 言語の種類 (SaveData.LanguageKey に int で保存する)
    /// </summary>
    public enum LANGUAGE
    {
        Japanese,
        English
    }

    /// <summary>
    /// 現在の言語
    /// </summary>
    public static LANGUAGE NowLanguage { get; private set; }

    /// <summary>
    /// 保存した言語があればそれを、無ければ端末の言語を設定する (日本語以外は英語)
    /// </summary>
    public static void SetLanguage()
    {
        if (SaveData.LanguageKey >= 0)
        {
            NowLanguage = (LANGUAGE)SaveData.LanguageKey;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            NowLanguage = LANGUAGE.Japanese;
        }
        else
        {
            NowLanguage = LANGUAGE.English;
        }
    }
}
