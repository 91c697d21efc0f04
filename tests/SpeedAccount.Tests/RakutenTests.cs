/*
 * Runs a broker's application through its personal, office, bank, payment and service pages,
 * checking each page's filled values and guidance. It also confirms that a bank search popup
 * opened from the office step is filled through the same DocumentCompleted handler.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SpeedAccount.Tests
{
    public class RakutenTests
    {
        private const string Create = "https://account.rakuten-sec.co.jp/AccountCreate/";

        [Fact]
        public void RakutenFillsEachApplicationPageAndSearchesTheBankInAPopup()
        {
            MainForm form = Ui.OpenMainForm("楽天証券");
            // The start page is expected to lead the browser on to the application init page by
            // itself.
            Ui.Go(form, "https://www.rakuten-sec.co.jp/ITS/rakuten_g/start/", "https://account.rakuten-sec.co.jp/ApplicationTop/applicationInit.do?from=web");

            Assert.Equal("山田", Ui.Value(form.Browser, "accountBean.clientLastName"));
            Assert.Equal("S", Ui.Selected(form.Browser, "accountBean.birthCal"));
            Assert.Equal("60", Ui.Value(form.Browser, "accountBean.birthYear"));
            Assert.Equal("13", Ui.Selected(form.Browser, "accountBean.prefectureCd"));
            Assert.Equal("必要に応じて連絡先の優先順位を変更してください。問題がなければ「次へ」をクリックしてください。", form.CommentLabel.Text);

            Ui.Next(form.Browser, "次へ", Create + "personalFormInput.do");
            Assert.Equal("01", Ui.Selected(form.Browser, "accountBean.jobCode"));
            Assert.Equal("内容を確認して問題がなければ「申込」をクリックしてください。", form.CommentLabel.Text);

            Ui.Next(form.Browser, "申込", Create + "personalFormInput2.do");
            Assert.Equal("例示商事", Ui.Value(form.Browser, "accountBean.office"));
            Assert.Equal("12", Ui.Selected(form.Browser, "accountBean.jobDscrCd"));
            Assert.Equal("2", Ui.Checked(form.Browser, "accountBean.contactPriority2"));

            Ui.Next(form.Browser, "次へ", Create + "officeFormInput.do");
            Assert.Equal("1234567", Ui.Value(form.Browser, "accountBean.accountNo"));
            // Exactly one owned form is expected: the popup MainForm opens for the bank search.
            Ui.WaitFor(() => form.OwnedForms.Length == 1, "bank search popup");
            // Controls[0] is the popup's browser, the only control MainForm adds to it.
            WebBrowser popup = (WebBrowser)form.OwnedForms[0].Controls[0];
            Ui.WaitForPage(popup, Create + "bankSearchFormInit.do?accountType=0");
            Assert.Contains(4, form.Navigator._inputHistory); // InputPage.BankCode: InputValue ran in the popup

            Ui.Next(form.Browser, "次へ", Create + "paymentBankFormInput.do");
            Assert.Equal("1", Ui.Checked(form.Browser, "accountBean.spaAccountCheck"));

            Ui.Next(form.Browser, "次へ", Create + "applicationServiceFormInput.do");
            Assert.Equal("2", Ui.Checked(form.Browser, "accountBean.investPurposes"));
            // The interest and investExp groups are check boxes; the expected ids are those left
            // checked, in document order.
            Assert.Equal(new[] { "interest_4" }, CheckedIds(form, "accountBean.interest"));
            Assert.Equal(new[] { "investExp_2", "investExp_6", "investExp_7" }, CheckedIds(form, "accountBean.investExp"));
            Assert.Equal("内容を確認して「次へ」をクリックしてください。", form.CommentLabel.Text);
            form.Close();
        }

        private static string[] CheckedIds(MainForm form, string name)
        {
            // Collects ids of same-named elements whose checked attribute is non-empty, in
            // Document.All order.
            return Ui.Find(form.Browser, name).Where(box => box.GetAttribute("checked") != "").Select(box => box.Id).ToArray();
        }
    }
}
