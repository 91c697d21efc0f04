/*
 * Follows a broker flow through agreement pages, basic details, a second details page and bank
 * search, checking filled fields and guidance. Some pages move on by themselves after filling, so
 * their HTML is captured when loading completes and checked later by URL.
 */
using System.Collections.Generic;
using Xunit;

namespace SpeedAccount.Tests
{
    public class MoneypartnersTests
    {
        private const string Fx = "https://account-sec.moneypartners.co.jp/open/fx/";

        [Fact]
        public void MoneypartnersFillsEachPageFromThePortalToTheBankSearch()
        {
            MainForm form = Ui.OpenMainForm("マネーパートナーズ");
            // 入力のあと自分で次へ進むページ（基本情報２、金融機関検索）は、読み込み完了の時点の内容を残す
            Dictionary<string, string> completed = new Dictionary<string, string>();
            // Subscribed after MainForm's own handler, and handlers run in subscription order, so
            // the captured text already holds the filled values; a later visit to the same URL
            // overwrites the entry.
            form.Browser.DocumentCompleted += (sender, e) => completed[form.Browser.Url.ToString()] = form.Browser.DocumentText;

            Ui.Go(form, "http://fxportal.example/index.html", Fx + "Input.do?method=init&ad=fxportal");
            Assert.Equal("true", Ui.Checked(form.Browser, "inputConfirm.confirm"));
            Assert.Equal("true", Ui.Checked(form.Browser, "inputConfirm.agree"));
            Assert.Equal("内容を確認して「口座開設申込みページへ」をクリックしてください。", form.CommentLabel.Text);

            // WaitForPage matches the URL exactly, including the session part.
            Ui.Next(form.Browser, "口座開設申込みページへ", Fx + "Input.do;jsessionid=STANDIN");
            Assert.Equal("YES", Ui.Checked(form.Browser, "inputConfirmStipulation.agreement"));
            Assert.Equal("true", Ui.Checked(form.Browser, "inputConfirmStipulation.agree"));
            Assert.Equal("取引内容、及び約款について内容を確認し、「次へ」をクリックしてください。", form.CommentLabel.Text);

            Ui.Next(form.Browser, "次へ", Fx + "Input.do?page=risk");
            Assert.Equal("true", Ui.Checked(form.Browser, "inputConfirmDealing.agree8"));
            Assert.Equal("内容を確認して「口座開設申込みフォームへ」をクリックしてください。", form.CommentLabel.Text);

            Ui.Next(form.Browser, "口座開設申込みフォームへ", Fx + "Input.do?page=base");
            Assert.Equal("山田", Ui.Value(form.Browser, "inputCustomerInfo1.familyName"));
            Assert.Equal("MALE", Ui.Checked(form.Browser, "inputCustomerInfo1.sex"));
            Assert.Equal("EXPERIENCED", Ui.Checked(form.Browser, "inputCustomerInfo1.expStocks"));
            Assert.Equal("3", Ui.Value(form.Browser, "inputCustomerInfo1.expStocksYears"));
            Assert.Equal("NOT_EXPERIENCED", Ui.Checked(form.Browser, "inputCustomerInfo1.expBonds"));
            Assert.Equal("3M_5M", Ui.Selected(form.Browser, "inputCustomerInfo1.income"));
            Assert.Equal("内容を確認して「次の入力へ」をクリックしてください。", form.CommentLabel.Text);

            // One click passes through the second details page and the bank search form before the
            // browser settles on Financial.do?method=search.
            Ui.Next(form.Browser, "次の入力へ", Fx + "Financial.do?method=search");
            Assert.Contains("name=\"inputCustomerInfo2.zip1\" value=\"100\"", completed[Fx + "Input.do?page=base2"]);
            Assert.Contains("name=\"inputCustomerInfo2.bankAccountNumber\" value=\"1234567\"", completed[Fx + "Input.do?page=base2"]);
            // The expected search words are shorter than the profile's bank and branch names, so
            // the navigator is expected to trim them before filling.
            Assert.Contains("name=\"searchName\" value=\"みずほ\"", completed[Fx + "Financial.do"]);
            Assert.Contains("name=\"searchBranch\" value=\"東京営業部\"", completed[Fx + "Financial.do"]);

            // The search page's first link leads back to the second details page, from which the
            // confirm button goes on to the confirm page.
            form.Browser.Document.Links[0].InvokeMember("click");
            Ui.WaitForPage(form.Browser, Fx + "Input.do?page=base2");
            Ui.Next(form.Browser, "確認", Fx + "Input.do?page=confirm");
            Assert.Equal("内容を確認して「申し込む」をクリックしてください。", form.CommentLabel.Text);
            form.Close();
        }
    }
}
