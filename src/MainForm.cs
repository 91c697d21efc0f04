/*
 * Hosts the account-opening browser and ties it to a broker navigator and a stored applicant
 * profile. Choosing a broker builds a fresh Navigator from NavigatorFactories. Each
 * DocumentCompleted, from the main browser or a popup, then lets that navigator advance the main
 * page, record input history and fill forms from the selected profile, after which GetGuidance
 * refreshes CommentLabel. Profiles are loaded and version-converted in the constructor, and saved
 * after grid edits, after NewButton and on closing. New-window requests never open a default
 * window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpeedAccount
{
    /// <summary>
    /// ブラウザー、証券会社のナビゲーター、プロフィールをつなぐメインウィンドウです。
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// 最初に表示するポータルページ
        /// </summary>
        internal const string PortalUrl = "http://portal.example/index.html";

        /// <summary>
        /// 新しいバージョンのダウンロードページ
        /// </summary>
        internal const string UpdateUrl = "http://update.example/";

        /// <summary>
        /// BrokerCombo's items are filled from this array in the same order, so its SelectedIndex
        /// picks the matching factory; each call builds a new navigator, so navigator state starts
        /// over on every broker selection.
        /// </summary>
        private static readonly Func<Navigator>[] NavigatorFactories =
        {
            () => new EmcomNavigator(),
            () => new DmmNavigator(),
            () => new JoinvestNavigator(),
            () => new MoneypartnersNavigator(),
            () => new RakutenNavigator(),
        };

        internal ExtendedWebBrowser Browser { get; } = new ExtendedWebBrowser { Dock = DockStyle.Fill };
        internal ComboBox BrokerCombo { get; } = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        internal ComboBox ProfileCombo { get; } = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        internal Button NewButton { get; } = new Button { Text = "新規", AutoSize = true };
        internal TextBox AddressText { get; } = new TextBox { Text = PortalUrl, Width = 360 };
        internal Button GoButton { get; } = new Button { Text = "移動", AutoSize = true };
        internal Button UpdateButton { get; } = new Button { Text = "更新の確認", AutoSize = true };
        internal Label CommentLabel { get; } = new Label { Dock = DockStyle.Top, Height = 48, BorderStyle = BorderStyle.FixedSingle };
        internal PropertyGrid ProfileGrid { get; } = new PropertyGrid { Dock = DockStyle.Right, Width = 300 };
        internal ProfileList Profiles { get; } = new ProfileList();
        /// <summary>
        /// Stays null until a broker is chosen; the DocumentCompleted, NewWindow2 and guidance code
        /// check for that and fall back to plain browsing.
        /// </summary>
        internal Navigator Navigator { get; private set; }

        public MainForm()
        {
            Text = Message.AppTitle;
            Size = new Size(1100, 750);

            FlowLayoutPanel toolBar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
            toolBar.Controls.Add(new Label { Text = "証券会社", AutoSize = true, Anchor = AnchorStyles.Left });
            toolBar.Controls.Add(BrokerCombo);
            toolBar.Controls.Add(new Label { Text = "プロフィール", AutoSize = true, Anchor = AnchorStyles.Left });
            toolBar.Controls.AddRange(new Control[] { ProfileCombo, NewButton, AddressText, GoButton, UpdateButton });
            // WinForms docks from the end of the collection backwards, so toolBar takes the top
            // edge first, CommentLabel sits below it, ProfileGrid takes the right side and
            // Browser, at index 0, fills the rest.
            Controls.AddRange(new Control[] { Browser, ProfileGrid, CommentLabel, toolBar });

            // Each factory runs once here only to read Title; those navigator instances are then
            // dropped.
            BrokerCombo.Items.AddRange(NavigatorFactories.Select(create => (object)create().Title).ToArray());
            BrokerCombo.SelectedIndexChanged += BrokerCombo_SelectedIndexChanged;
            ProfileCombo.SelectedIndexChanged += ProfileCombo_SelectedIndexChanged;
            NewButton.Click += NewButton_Click;
            GoButton.Click += (sender, e) => Browser.Navigate(AddressText.Text);
            UpdateButton.Click += UpdateButton_Click;
            // Grid edits are saved at once, and the combo is rebuilt so its "Id: LastName
            // FirstName" text follows name changes.
            ProfileGrid.PropertyValueChanged += (sender, e) => { Profiles.SerializeData(); FillProfileCombo(); };
            Browser.Navigated += (sender, e) => AddressText.Text = Browser.Url.ToString();
            Browser.DocumentCompleted += Browser_DocumentCompleted;
            Browser.NewWindow2 += Browser_NewWindow2;

            // 暗号化されたプロフィール（Profile.xml.enc）のパスワードは、コードではなく環境変数で渡す
            Profiles.Pass = Environment.GetEnvironmentVariable("SPEEDACCOUNT_PROFILE_PASSWORD");
            // A load failure is reported but not fatal: the form still opens with whatever
            // Profiles holds.
            try
            {
                Profiles.DeserializeData();
            }
            catch (Exception ex)
            {
                Message.ShowErr("プロフィールを読み込めませんでした。", ex.Message);
            }
            ProfileConverter converter = new ProfileConverter();
            // The converted values reach disk only at the next SerializeData, such as the one on
            // closing.
            foreach (Profile prof in Profiles)
            {
                converter.ConvProfileVersion(prof);
            }
            FillProfileCombo();
            // Navigator is still null here, so the label shows the choose-a-broker prompt until
            // BrokerCombo changes.
            CommentLabel.Text = GetGuidance(Browser);
            Browser.Navigate(PortalUrl);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Profile changes made directly on the objects, outside the grid, are persisted only
            // by this save.
            Profiles.SerializeData();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// プロフィールの一覧を表示し、選択されているプロフィールを選びます。
        /// </summary>
        private void FillProfileCombo()
        {
            ProfileCombo.Items.Clear();
            // Items follow Profiles order, so a combo index is also a Profiles index, which
            // ProfileCombo_SelectedIndexChanged relies on.
            ProfileCombo.Items.AddRange(Profiles.Select(prof => (object)$"{prof.Id}: {prof.LastName} {prof.FirstName}").ToArray());
            // Setting SelectedIndex raises ProfileCombo_SelectedIndexChanged when it changes,
            // which puts that profile in the grid; -1 leaves nothing selected.
            ProfileCombo.SelectedIndex = Profiles.IndexOf(Profiles.GetSelectedProfile());
        }

        private void BrokerCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            Navigator = NavigatorFactories[BrokerCombo.SelectedIndex]();
            Navigator.Web = Browser;
            CommentLabel.Text = GetGuidance(Browser);
        }

        private void ProfileCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while nothing is selected; the grid is then cleared, but the
            // selection stored in Profiles is left as it was.
            Profile prof = ProfileCombo.SelectedIndex < 0 ? null : Profiles[ProfileCombo.SelectedIndex];
            if (prof != null)
            {
                Profiles.SetSelectedProfile(prof.Id);
            }
            ProfileGrid.SelectedObject = prof;
        }

        private void NewButton_Click(object sender, EventArgs e)
        {
            // Stamped with the current code master version, so ProfileConverter, which per the
            // tests applies only rules newer than a profile's Version, treats it as current.
            Profile prof = new Profile { Id = Profiles.GetNewId(), Version = new CodeMasterList().Version };
            Profiles.Add(prof);
            Profiles.SetSelectedProfile(prof.Id);
            // Saved first; FillProfileCombo then selects the new profile, which routes it into
            // ProfileGrid for editing.
            Profiles.SerializeData();
            FillProfileCombo();
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            string newVersion = string.Empty;
            if (SProc.IsExistNewVersion(ref newVersion))
            {
                if (Message.ShowQuestion("新しいバージョン " + newVersion + " があります。ダウンロードページを開きますか？", false) == DialogResult.Yes)
                {
                    Browser.Navigate(UpdateUrl);
                }
            }
            else
            {
                Message.ShowInfo("このバージョンは最新です。");
            }
        }

        /// <summary>
        /// ページの読み込みが終わったら、メインのブラウザーでは次のページへ進め、入力履歴を記録し、フォームに入力してガイドを表示します。
        /// </summary>
        private void Browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // sender is either the main Browser or a popup browser, because popups attach this
            // same handler.
            ExtendedWebBrowser web = (ExtendedWebBrowser)sender;
            if (Navigator != null)
            {
                // Only the main browser is moved on automatically; history and filling below also
                // run for popups.
                if (web == Browser)
                {
                    Navigator.Navigate1(web);
                }
                Navigator.SetInputHistory(web);
                Profile prof = Profiles.GetSelectedProfile();
                // Pages without forms, or no selected profile, skip filling but still get
                // guidance.
                if (prof != null && web.Document.Forms.Count > 0)
                {
                    Navigator.InputValue(web, prof);
                }
            }
            CommentLabel.Text = GetGuidance(web);
        }

        /// <summary>
        /// ナビゲーターのガイド、または選ぶべきものを返します。
        /// </summary>
        private string GetGuidance(ExtendedWebBrowser web)
        {
            // Checks follow the order the user must act: broker, then profile, then the
            // navigator's page text, with an empty label while no document is loaded.
            if (Navigator == null)
            {
                return "証券会社を選択してください。";
            }
            if (Profiles.GetSelectedProfile() == null)
            {
                return "プロフィールを選択してください。";
            }
            return web.Document == null ? string.Empty : Navigator.GetNavigateComment(web);
        }

        /// <summary>
        /// 新しいウィンドウの要求は、ナビゲーターが新しいウィンドウで開くページならポップアップで、それ以外はメインのブラウザーで開きます。
        /// </summary>
        private void Browser_NewWindow2(object sender, WebBrowserNewWindow2EventArgs e)
        {
            // The default window is always cancelled; the request goes either to the main browser
            // or to a popup owned by this form.
            e.Cancel = true;
            if (Navigator == null || !Navigator.IsOpenNewWindow(e.Url))
            {
                Browser.Navigate(e.Url);
                return;
            }
            // The popup is owned by this form, so it appears in OwnedForms with its browser as the
            // only control, and it shares both handlers, so its pages are filled and its own
            // new-window requests come back here.
            Form popup = new Form { Text = Message.AppTitle, Size = new Size(800, 600) };
            ExtendedWebBrowser popupBrowser = new ExtendedWebBrowser { Dock = DockStyle.Fill };
            popup.Controls.Add(popupBrowser);
            popupBrowser.DocumentCompleted += Browser_DocumentCompleted;
            popupBrowser.NewWindow2 += Browser_NewWindow2;
            popup.Show(this);
            popupBrowser.Navigate(e.Url);
        }
    }
}
