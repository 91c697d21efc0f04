/*
 * Walks a broker's multi-page application in which address search opens popup windows: person
 * details, home address chosen in a popup, occupation, office, then office address from a second
 * popup. Popups are found through the main form's OwnedForms, since MainForm owns each one it
 * opens.
 */
using Xunit;

namespace SpeedAccount.Tests
{
    public class JoinvestTests
    {
        private const string Account = "https://account.joinvest.jp/account/";

        [Fact]
        public void JoinvestFillsPersonInfoThenAddressOccupationOfficeAndOfficeAddress()
        {
            MainForm form = Ui.OpenMainForm("ジョインベスト証券");
            // Changed directly on the selected profile before any page loads, so the form fill
            // reads the new value.
            form.Profiles.GetSelectedProfile().MailReceive = 2;
            Ui.Go(form, "https://www.joinvest.jp/landing/splp", Account + "PersonInfoEntry.do");

            Assert.Equal("山田", Ui.Value(form.Browser, "customer_nm_kj_sei"));
            Assert.Equal("0001", Ui.Value(form.Browser, "postcode2"));
            Assert.Equal("3", Ui.Checked(form.Browser, "birthday_era"));
            Assert.Equal("60", Ui.Value(form.Browser, "birthday_year"));
            Assert.Equal("1", Ui.Checked(form.Browser, "sex_kbn"));
            Assert.Equal("1", Ui.Checked(form.Browser, "agreement"));
            Assert.Equal("0", Ui.Checked(form.Browser, "mail_send_agree_kbn"));
            ExtendedWebBrowser popup = Popup(form, 0);

            // The popup's first link is expected to load the chosen address into the main browser,
            // not the popup.
            popup.Document.Links[0].InvokeMember("click");
            Ui.WaitForPage(form.Browser, Account + "ExAddressEntry.do");
            Assert.Equal("千代田１－１", Ui.Value(form.Browser, "search_sub_address_kj1"));
            Assert.Equal("メゾン　１０１", Ui.Value(form.Browser, "search_sub_address_kn2"));

            Ui.Next(form.Browser, "次へ", Account + "OccupationEntry.do");
            Assert.Equal("1", Ui.Checked(form.Browser, "office_job_kbn"));

            Ui.Next(form.Browser, "次へ", Account + "OfficeEntry.do");
            Assert.Equal("例示商事", Ui.Value(form.Browser, "company_nm"));
            Assert.Equal("530", Ui.Value(form.Browser, "office_postcode1"));

            Popup(form, 1).Document.Links[0].InvokeMember("click");
            Ui.WaitForPage(form.Browser, Account + "ExAddressEntry.do");
            Assert.Equal("梅田１－１", Ui.Value(form.Browser, "search_sub_address_kj1"));
            Assert.Equal("オフィスビル　５Ｆ", Ui.Value(form.Browser, "search_sub_address_kj2"));
            Assert.Equal(2, form.OwnedForms.Length); // 住所検索は勤務先のページで一度だけ
            form.Close();
        }

        /// <summary>
        /// 住所検索が開いたポップアップウィンドウのブラウザー
        /// </summary>
        private static ExtendedWebBrowser Popup(MainForm form, int index)
        {
            // Waits until there are index + 1 owned forms; Controls[0] is the browser because
            // MainForm adds it as the popup's only control.
            Ui.WaitFor(() => form.OwnedForms.Length > index, "popup window");
            ExtendedWebBrowser popup = (ExtendedWebBrowser)form.OwnedForms[index].Controls[0];
            // The popup must settle on the address select page before its links are used.
            Ui.WaitForPage(popup, Account + "ExAddressSelect.do");
            return popup;
        }
    }
}
