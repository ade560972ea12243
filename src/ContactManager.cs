/*
 * Supplies the texts and values for a contact screen whose layout and behaviour come from
 * ContactManagerBase. Each language-dependent override picks Japanese or English from
 * Language.NowLanguage, and the other values are fixed. Every value is built again on each read,
 * so a language change shows the next time it is read.
 */
using System.Collections.Generic;
using JALNEDOR;

/// <summary>
/// 問合せ（ユーザーサポート）の画面。表示する文言を言語に合わせて渡す
/// </summary>
public class ContactManager : ContactManagerBase
{
    /// <summary>
    /// 日本語かどうか
    /// </summary>
    private bool IsJapanese
    {
        // Only Japanese is tested here, so every other language falls through to the English
        // texts, and English is the only other LANGUAGE value.
        get { return Language.NowLanguage == Language.LANGUAGE.Japanese; }
    }

    protected override string TitleText
    {
        get { return IsJapanese ? "お問い合わせ" : "Contact us"; }
    }

    protected override string DescriptionText
    {
        get
        {
            return IsJapanese
                ? "返信先のGmailアドレスを入力し、お問い合わせの種類を選んでメールを作成してください。"
                : "Enter your Gmail address for our reply, choose a category and write your mail.";
        }
    }

    protected override string ErrorText
    {
        get { return IsJapanese ? "Gmailアドレスを入力してください" : "Please enter your Gmail address"; }
    }

    protected override string ExampleMailAddress
    {
        get { return "example@gmail.com"; }
    }

    protected override string GenerateId
    {
        get { return SaveData.GenerateId; }
    }

    /// <summary>
    /// 問合せでお客様に伝えてもらうID
    /// </summary>
    protected override string PublicId
    {
        // Returns the same SaveData.GenerateId as GenerateId above, so both properties give one
        // value.
        get { return SaveData.GenerateId; }
    }

    protected override string Caution
    {
        get
        {
            return IsJapanese
                ? "※以下の情報はお問い合わせの対応に必要です。消さずに送信してください。"
                : "* The information below is needed to answer you. Please send it as it is.";
        }
    }

    /// <summary>
    /// キーはドロップダウンの表示、値はメール本文の書き出し
    /// </summary>
    protected override KeyValuePair<string, string>[] Category
    {
        get
        {
            if (IsJapanese)
            {
                // Both arrays hold the same four categories in the same order, so an index picks
                // matching entries in either language. A new array is built on every read.
                return new KeyValuePair<string, string>[]
                {
                    new KeyValuePair<string, string>("不具合の報告", "【不具合の内容】"),
                    new KeyValuePair<string, string>("購入について", "【購入した商品と日時】"),
                    new KeyValuePair<string, string>("ご意見・ご要望", "【ご意見・ご要望】"),
                    new KeyValuePair<string, string>("その他", "【お問い合わせ内容】"),
                };
            }
            return new KeyValuePair<string, string>[]
            {
                new KeyValuePair<string, string>("Bug report", "[What happened]"),
                new KeyValuePair<string, string>("Purchase", "[Item and date of purchase]"),
                new KeyValuePair<string, string>("Request", "[Your request]"),
                new KeyValuePair<string, string>("Other", "[Your question]"),
            };
        }
    }
}
