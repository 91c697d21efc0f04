/*
 * Lets a WinForms WebBrowser's new-window request be seen and cancelled through NewWindow2, whose
 * URL is the browser's status text at that moment.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SpeedAccount
{
    /// <summary>
    /// 新しいウィンドウを開くページのURLを NewWindow2 イベントで通知するウェブブラウザーです。
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        /// <summary>
        /// ページが新しいウィンドウを開こうとしたときに発生します。
        /// </summary>
        public event WebBrowserNewWindow2EventHandler NewWindow2;

        /// <summary>
        /// 新しいウィンドウのURL（ブラウザーエンジンが開く前にステータステキストへ設定する）を添えて NewWindow2 を発生させます。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNewWindow(CancelEventArgs e)
        {
            WebBrowserNewWindow2EventArgs args = new WebBrowserNewWindow2EventArgs(this.StatusText);
            NewWindow2?.Invoke(this, args);
            // The subscriber's Cancel is copied back before the base call, so handlers of the base
            // NewWindow event see it too.
            e.Cancel = args.Cancel;
            base.OnNewWindow(e);
        }
    }
}
