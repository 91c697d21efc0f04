using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpeedAccount.Tests
{
    /// <summary>
    /// ウィンドウのメッセージを処理しながら待つテストの補助です。
    /// </summary>
    internal static class Ui
    {
        public static void WaitFor(Func<bool> condition, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 15000)
                {
                    throw new TimeoutException(what);
                }
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// ブラウザーがURLのページを読み終え、続く読み込みもなくなるまで待ちます。
        /// </summary>
        public static void WaitForPage(WebBrowser web, string url)
        {
            WaitFor(() => !web.IsBusy && web.Url != null && web.Url.ToString() == url, url + " (now " + web.Url + ")");
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
            }
        }
    }
}
