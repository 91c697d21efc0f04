using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SpeedAccount
{
    #region Interfaces

    /// <summary>
    /// ウェブブラウザーの訪問ページ（履歴の1項目）です。
    /// </summary>
    public interface ITravelLogEntry
    {
        /// <summary>
        /// The title comes back as a raw pointer, not a string, so the caller converts it; the int
        /// is the call's result code.
        /// </summary>
        int GetTitle(out IntPtr ppszTitle);

        /// <summary>
        /// Same pattern as GetTitle: the URL arrives as a raw pointer the caller must convert.
        /// </summary>
        int GetURL(out IntPtr ppszURL);
    }

    #endregion

    #region Event arguments

    /// <summary>
    /// 新しいウィンドウを開く要求の引数です。
    /// </summary>
    public class WebBrowserNewWindow2EventArgs : CancelEventArgs
    {
        public WebBrowserNewWindow2EventArgs(string url)
        {
            Url = url;
        }

        /// <summary>
        /// 新しいウィンドウで開くページのURL
        /// </summary>
        public string Url { get; private set; }
    }

    #endregion

    #region Enumerations

    //
    // Summary:
    //     Specifies the direction to take when moving through the navigation history.
    public enum TLENUMF : int
    {
        //
        // Summary:
        //     Go forward or backward one document and include the current item.
        TLEF_RELATIVE_INCLUDE_CURRENT = 0x1,
        //
        // Summary:
        //     Go backward.
        TLEF_RELATIVE_BACK = 0x10,
        //
        // Summary:
        //     Go forward.
        TLEF_RELATIVE_FORE = 0x20,
        //
        // Summary:
        //     Include uninvokeable entries in the enumeration.
        TLEF_INCLUDE_UNINVOKEABLE = 0x40,
        //
        // Summary:
        //     Go to an absolute position in the navigation history.
        TLEF_ABSOLUTE = 0x31,
    }
        #endregion

    #region Delegates definitions

    /// <summary>
    /// The args derive from CancelEventArgs, so a handler can set Cancel to stop the new window.
    /// </summary>
    public delegate void WebBrowserNewWindow2EventHandler(object sender, WebBrowserNewWindow2EventArgs e);

    #endregion
}
