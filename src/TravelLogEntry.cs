/*
 * Holds the title and URL of one browser history entry, read once from an ITravelLogEntry COM
 * interface at construction and afterwards kept as plain settable properties.
 */
using System;

using System.Windows.Forms;

namespace SpeedAccount
{
    /// <summary>
    /// ウェブブラウザーの訪問ページ情報を格納するクラスです。
    /// </summary>

    public class TravelLogEntry
    {
        /// <summary>
        /// HRESULT success code; a getter that returns anything else leaves the matching field
        /// null.
        /// </summary>
        private const int S_OK = 0;
        private string _title;
        private string _url;

        /// <summary>
        /// 訪問ページ情報を格納するインスタンスを初期化します。
        /// </summary>
        /// <param name="TravelLogEntry">ウェブブラウザが保持している訪問ページの通信情報</param>

        public TravelLogEntry(ITravelLogEntry TravelLogEntry)
        {
            IntPtr lpURL = IntPtr.Zero;
            IntPtr lpTitle = IntPtr.Zero;
            // Each getter hands back a pointer to a UTF-16 string, which PtrToStringUni copies
            // into a managed string.
            if (TravelLogEntry.GetTitle(out lpTitle) == S_OK)
            {
                _title = System.Runtime.InteropServices.Marshal.PtrToStringUni(lpTitle);
            }
            if (TravelLogEntry.GetURL(out lpURL) == S_OK)
            {
                _url = System.Runtime.InteropServices.Marshal.PtrToStringUni(lpURL);
            }
        }

        /// <summary>
        /// ページのタイトル名を取得または設定します。
        /// </summary>

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// ページのURLを取得または設定します。
        /// </summary>

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        /// <summary>
        /// このインスタンスの文字列（ページ名（URL)）を取得します。
        /// </summary>
        /// <returns></returns>

        public override string ToString()
        {
            // The output takes the form title(url), for example Home(x); a missing part prints as
            // empty.
            return $"{_title}({_url})";
        }
    }
}
