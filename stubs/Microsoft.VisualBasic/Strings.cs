// Microsoft.VisualBasic の置き換え（スタンドイン）です。Debian の Mono にはこのアセンブリがないため、
// SpeedAccount が呼ぶメンバーだけを持ちます。Windows では .NET Framework の本物が使われます。
using System.Text;

namespace Microsoft.VisualBasic
{
    /// <summary>
    /// 文字列の変換の種類です（値は呼び出し側にコンパイルされるため本物と同じ）。
    /// </summary>
    public enum VbStrConv
    {
        None = 0,
        Wide = 4
    }

    /// <summary>
    /// 文字列関数です。
    /// </summary>
    public static class Strings
    {
        private const string HalfKana = "｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝ\uFF9E\uFF9F";
        private const string WideKana = "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン\u3099\u309A";

        /// <summary>
        /// 文字列を変換します。VbStrConv.Wide では ASCII と空白、半角カタカナ（濁点・半濁点を含む）を全角にします。
        /// </summary>
        public static string StrConv(string str, VbStrConv conversion, int localeID = 0)
        {
            // Only Wide converts here; any other conversion returns the string unchanged and
            // localeID is ignored, whereas the library also handles Narrow, case and kana
            // conversions.
            if (str == null || conversion != VbStrConv.Wide)
            {
                return str;
            }
            StringBuilder sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                int kana = HalfKana.IndexOf(c);
                if (c == ' ')
                {
                    sb.Append('\u3000');
                }
                else if (c > ' ' && c < '\u007F')
                {
                    sb.Append((char)(c - 0x21 + 0xFF01));
                }
                else if (kana >= 0)
                {
                    sb.Append(WideKana[kana]);
                }
                else
                {
                    sb.Append(c);
                }
            }
            // 結合文字の濁点・半濁点を前の文字と合成し、残ったものは単独の濁点・半濁点にする
            return sb.ToString().Normalize(NormalizationForm.FormC).Replace('\u3099', '\u309B').Replace('\u309A', '\u309C');
        }
    }
}
