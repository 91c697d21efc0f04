/*
 * Test helpers that drive MainForm as a user would and wait for pages while pumping window
 * messages, because the WebBrowser control raises its events through the message loop on the test
 * thread. OpenMainForm, Go and Next perform user actions; WaitFor and WaitForPage block until a
 * state is reached; Find, Value, Checked and Selected read the loaded DOM. Parallel runs are
 * disabled for the assembly because the tests share the profile file and ConvMaster.lst.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// Polls every 5 ms, calling DoEvents between checks so navigation can progress, and throws
        /// TimeoutException carrying what after 15 seconds.
        /// </summary>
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
            // The browser must be idle and the URL must match exactly, query included; the timeout
            // message adds the current URL. The extra DoEvents passes afterwards let queued
            // messages, such as a handler's follow-up work, run before the caller inspects the
            // page.
            WaitFor(() => !web.IsBusy && web.Url != null && web.Url.ToString() == url, url + " (now " + web.Url + ")");
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// メインウィンドウを開き、新規のプロフィールに入力して選び、証券会社を選びます（利用者と同じ操作）。
        /// </summary>
        public static MainForm OpenMainForm(string broker)
        {
            // With no profile file, the new profile is the only one in the list.
            File.Delete(Constants.ProfileFilePath);
            MainForm form = new MainForm();
            form.Show();
            WaitForPage(form.Browser, MainForm.PortalUrl);
            // NewButton selects the new profile, which places it in ProfileGrid, and that is where
            // it is taken from.
            form.NewButton.PerformClick();
            Profile prof = (Profile)form.ProfileGrid.SelectedObject;
            // Values are set on the object directly, so PropertyValueChanged does not fire and
            // they are saved only when the form closes.
            prof.LastName = "山田";
            prof.FirstName = "太郎";
            prof.LastNameKana = "ヤマダ";
            prof.FirstNameKana = "タロウ";
            prof.Sex = 1;
            prof.BirthDate = new DateTime(1985, 4, 7);
            prof.Nationality = 1;
            prof.Email = "taro@example.jp";
            prof.MailReceive = 1;
            prof.ZipCode1 = "100";
            prof.ZipCode2 = "0001";
            prof.PrefCode = 13;
            prof.AddressCity = "千代田区";
            prof.AddressCityKana = "チヨダク";
            prof.Address = "千代田1-1";
            prof.AddressKana = "チヨダ1-1";
            prof.AddressBuilding = "ﾒｿﾞﾝ 101";
            prof.AddressBuildingKana = "ﾒｿﾞﾝ 101";
            prof.TelHome1 = "03";
            prof.TelHome2 = "1234";
            prof.TelHome3 = "5678";
            prof.TelPortable1 = "090";
            prof.TelPortable2 = "1111";
            prof.TelPortable3 = "2222";
            prof.JobCode = 1;
            prof.JobIndustry = 3;
            prof.OfficeCode = "12";
            prof.OfficeName = "例示商事";
            prof.OfficeSection = "営業部";
            prof.OfficePosition = "課長";
            prof.WorkYears = 5;
            prof.OfficeZipCode1 = "530";
            prof.OfficeZipCode2 = "0001";
            prof.OfficePrefCode = 27;
            prof.OfficeCity = "大阪市北区";
            prof.OfficeAddress = "梅田1-1";
            prof.OfficeAddressKana = "ウメダ1-1";
            prof.OfficeBuilding = "ｵﾌｨｽﾋﾞﾙ 5F";
            prof.OfficeBuildingKana = "ｵﾌｨｽﾋﾞﾙ 5F";
            prof.OfficeTel1 = "06";
            prof.OfficeTel2 = "9876";
            prof.OfficeTel3 = "5432";
            prof.AnnualIncome = 2;
            prof.Asset = 3;
            prof.IncomeSource = 1;
            prof.Purpose = 2;
            prof.FXPurpose = 1;
            prof.InterestTrade = 4;
            prof.SpecificAccount = 1;
            prof.BankName = "みずほ銀行";
            prof.BankCode = "0001";
            prof.BranchName = "東京営業部支店";
            prof.BranchCode = "001";
            prof.Deposit = 1;
            prof.BankAccount = "1234567";
            prof.Stock = 3;
            prof.FX = 2;
            prof.Fund = 4;
            prof.ForeignMMF = 1;
            // The broker is chosen last, so the navigator exists only once the profile is complete
            // and the next page load fills forms from it.
            form.BrokerCombo.SelectedItem = broker;
            return form;
        }

        /// <summary>
        /// アドレス欄にURLを入れて「移動」し、ブラウザーが expected のページに落ち着くまで待ちます。
        /// </summary>
        public static void Go(MainForm form, string url, string expected = null)
        {
            form.AddressText.Text = url;
            form.GoButton.PerformClick();
            // expected covers pages the navigator moves on from by itself; without it, the typed
            // URL is awaited.
            WaitForPage(form.Browser, expected ?? url);
        }

        public static List<HtmlElement> Find(WebBrowser web, string name)
        {
            return web.Document.All.Cast<HtmlElement>().Where(element => element.Name == name).ToList();
        }

        public static string Value(WebBrowser web, string name)
        {
            // Reads the first matching element's value attribute; throws if no element matches.
            return Find(web, name)[0].GetAttribute("value");
        }

        /// <summary>
        /// チェックされているラジオボタン（チェックボックス）の値
        /// </summary>
        public static string Checked(WebBrowser web, string name)
        {
            // Single throws unless exactly one element with that name has a non-empty checked
            // attribute.
            return Find(web, name).Single(element => element.GetAttribute("checked") != "").GetAttribute("value");
        }

        /// <summary>
        /// 選ばれているオプションの値
        /// </summary>
        public static string Selected(WebBrowser web, string name)
        {
            // Treats the first element with the name as the select and requires exactly one
            // selected child option.
            return Find(web, name)[0].Children.Cast<HtmlElement>().Single(option => option.GetAttribute("selected") != "").GetAttribute("value");
        }

        /// <summary>
        /// 利用者と同じく value が button の input か button をクリックし、次のページ（url）を読み終えるまで待ちます。
        /// </summary>
        public static void Next(WebBrowser web, string button, string url)
        {
            // Matches the value attribute across the whole document and clicks the first hit.
            web.Document.All.Cast<HtmlElement>().First(element => element.GetAttribute("value") == button).InvokeMember("click");
            WaitForPage(web, url);
        }
    }
}
