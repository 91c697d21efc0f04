// ブラウザーエンジンのスタンドインです（描画もスクリプトもしない、本物のエンジンではありません）。
// Mono の WebBrowser は MONO_BROWSER_ENGINE=webkit のとき、このアセンブリ（mono-webkit）の Mono.WebKit.WebBrowser を使います。
// ページはネットワークではなく、このアセンブリの隣の sites フォルダー（sites/ホスト/パス）から読み、
// HtmlAgilityPack で解析した DOM を Mono.WebBrowser.DOM として見せ、画面にはページのマークアップを1タグ1行で表示します
// （Mono の TextBox は数KBのテキストで1回に数秒かかるため、読み取り専用の ListBox に表示する）。
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
#pragma warning disable 0067 // 発生させないエンジンのイベント
    /// <summary>
    /// ブラウザーエンジンのスタンドインです。
    /// </summary>
    public class WebBrowser : IWebBrowser, INavigation
    {
        private Control _host;
        private ListBox _view;
        private Page _page;
        private bool _showPending;

        /// <summary>
        /// ページを読み込むフォルダー（アセンブリの隣の sites）
        /// </summary>
        public static string SitesFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(WebBrowser).Assembly.Location), "sites"); }
        }

        public bool Load(IntPtr handle, int width, int height)
        {
            _host = Control.FromHandle(handle);
            _view = new ListBox { SelectionMode = SelectionMode.None, HorizontalScrollbar = true, IntegralHeight = false, Dock = DockStyle.Fill };
            _host.Controls.Add(_view);
            return true;
        }

        public bool Initialized
        {
            get { return _host != null; }
        }

        public IDocument Document
        {
            get { return _page == null ? null : (IDocument)new Dom(_page, _page.Html.DocumentNode, null).GetTransparentProxy(); }
        }

        public INavigation Navigation
        {
            get { return this; }
        }

        /// <summary>
        /// URLのページをメッセージループで読み込みます（Navigating、Navigated、DocumentCompleted の順に届く）。
        /// </summary>
        public void Go(string url)
        {
            _host.BeginInvoke((Action)(() => LoadPage(url)));
        }

        /// <summary>
        /// The flags are ignored in this stub.
        /// </summary>
        public void Go(string url, LoadFlags flags)
        {
            Go(url);
        }

        private void LoadPage(string url)
        {
            LoadStarted?.Invoke(this, new LoadStartedEventArgs(url, ""));
            _page = new Page(this, url, ReadPage(url));
            LoadCommited?.Invoke(this, new LoadCommitedEventArgs(url));
            ShowPage();
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));

            // <meta http-equiv="refresh" content="0;URL=..."> は読み込み後にそのURLへ進む
            foreach (var meta in _page.Html.DocumentNode.Descendants("meta"))
            {
                string content = meta.GetAttributeValue("content", "");
                int index = content.IndexOf("url=", StringComparison.OrdinalIgnoreCase);
                if (meta.GetAttributeValue("http-equiv", "").Equals("refresh", StringComparison.OrdinalIgnoreCase) && index >= 0)
                {
                    Go(_page.Resolve(content.Substring(index + 4).Trim()));
                }
            }
        }

        /// <summary>
        /// http(s) は sites/ホスト/パス（"/" で終わるパスは index.html、クエリはファイル名の後ろに残す）、file: はディスク、
        /// about:blank は空のページ、ファイルがなければ「見つかりません」のページを返します。
        /// </summary>
        private static string ReadPage(string url)
        {
            string path = null;
            int scheme = url.IndexOf("://", StringComparison.Ordinal);
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                path = new Uri(url).LocalPath;
            }
            else if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase) && scheme >= 0)
            {
                string rest = url.Substring(scheme + 3).Split('#')[0];
                int query = rest.IndexOf('?');
                string file = query < 0 ? rest : rest.Substring(0, query);
                if (!file.Contains("/"))
                {
                    file += "/";
                }
                if (file.EndsWith("/", StringComparison.Ordinal))
                {
                    file += "index.html";
                }
                path = Path.Combine(SitesFolder, file + (query < 0 ? "" : rest.Substring(query)));
            }
            if (path != null && File.Exists(path))
            {
                return File.ReadAllText(path);
            }
            return url == "about:blank" ? "" : "<html><body><h1>Not Found</h1><p>" + url + "</p></body></html>";
        }

        /// <summary>
        /// 表示中のページのマークアップを、続けて変わる間はまとめて、メッセージループで画面に表示します。
        /// </summary>
        internal void ShowPage()
        {
            if (_showPending)
            {
                return;
            }
            _showPending = true;
            _host.BeginInvoke((Action)(() =>
            {
                _showPending = false;
                _view.BeginUpdate();
                _view.Items.Clear();
                _view.Items.AddRange(Regex.Split(_page.Html.DocumentNode.OuterHtml, @"\r?\n|(?=<[a-zA-Z!])").Where(line => line.Trim() != "").ToArray());
                _view.EndUpdate();
            }));
        }

        /// <summary>
        /// リンクやフォームが開くページを、ターゲットが _self 以外なら新しいウィンドウの要求（キャンセルされなければ同じブラウザー）で開きます。
        /// </summary>
        internal void Open(string url, string target)
        {
            if (target != "" && target != "_self")
            {
                StatusChanged?.Invoke(this, new StatusChangedEventArgs(url, 0));
                if (CreateNewWindow != null && CreateNewWindow(this, new CreateNewWindowEventArgs(false)))
                {
                    return;
                }
            }
            Go(url);
        }

        /// <summary>
        /// These do nothing, and Window is null, in this stub; a real engine resizes, renders the
        /// given HTML and runs scripts through them.
        /// </summary>
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }
        public IWindow Window { get { return null; } }
        public bool Offline { get; set; }

        /// <summary>
        /// No history is kept here: back and forward are never possible, and Home, Reload, Stop and
        /// Go by index do nothing.
        /// </summary>
        bool INavigation.CanGoBack { get { return false; } }
        bool INavigation.CanGoForward { get { return false; } }
        bool INavigation.Back() { return false; }
        bool INavigation.Forward() { return false; }
        void INavigation.Home() { }
        void INavigation.Reload() { }
        void INavigation.Reload(ReloadOption option) { }
        void INavigation.Stop() { }
        void INavigation.Go(int index) { }
        void INavigation.Go(int index, bool relative) { }
        int INavigation.HistoryCount { get { return 0; } }

        /// <summary>
        /// Only LoadStarted, LoadCommited, LoadFinished, StatusChanged and CreateNewWindow are
        /// raised in this stub; the key, mouse, focus, alert, progress and other events never fire.
        /// </summary>
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event Mono.WebBrowser.ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
    }
#pragma warning restore 0067
}
