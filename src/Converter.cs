/*
 * Static text helpers for form filling: integer parsing with a zero default, and replacement of
 * small katakana with their full-size forms.
 */
using System;

using System.Windows.Forms;

namespace SpeedAccount
{
    /// <summary>
    /// 文字列変換を実行するクラスです。
    /// </summary>

    public static class Converter
    {
        /// <summary>
        /// 文字列から整数値に変換します。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>

        public static int ToInt(string value)
        {
            // Null or empty text yields 0; any other text goes to int.Parse, which throws for
            // non-digits or out-of-range values, so "12" gives 12.
            if (value == null || value == String.Empty)
            {
                return 0;
            }
            return int.Parse(value);
        }

        /// <summary>
        /// カタカナの小文字を大文字に変換します。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>

        public static string ConvKanaUpper(string value)
        {
            // Nine small kana are replaced in turn, so "キャッシュ" becomes "キヤツシユ".
            value = value.Replace("ァ", "ア");
            value = value.Replace("ィ", "イ");
            value = value.Replace("ゥ", "ウ");
            value = value.Replace("ェ", "エ");
            value = value.Replace("ォ", "オ");
            value = value.Replace("ャ", "ヤ");
            value = value.Replace("ュ", "ユ");
            value = value.Replace("ョ", "ヨ");
            value = value.Replace("ッ", "ツ");
            return value;
        }
    }
}
