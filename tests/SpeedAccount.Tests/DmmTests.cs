/*
 * Drives the main form through one broker's sign-up flow with the profile from Ui.OpenMainForm,
 * checking filled fields and guidance text on each page.
 */
using Xunit;

namespace SpeedAccount.Tests
{
    public class DmmTests
    {
        private const string Register = "https://register.finance.dmm.com/register/";

        [Fact]
        public void DmmGoesFromTheLinksPageToTheFilledFormAndOnToTheRiskPage()
        {
            MainForm form = Ui.OpenMainForm("DMM FX");
            // Starts on a links page; the navigator is expected to carry the browser on to the
            // registration start page before WaitForPage returns.
            Ui.Go(form, "http://fx-links.example/index.html", Register + "start.do?reg=fx");

            Assert.Equal("1", Ui.Checked(form.Browser, "check0"));
            Assert.Equal("1", Ui.Checked(form.Browser, "check3"));
            Assert.Equal("タロウ", Ui.Value(form.Browser, "firstNameKana"));
            Assert.Equal("taro@example.jp", Ui.Value(form.Browser, "pcMailAddress"));
            Assert.Equal("1", Ui.Checked(form.Browser, "sex"));
            Assert.Equal("1985", Ui.Selected(form.Browser, "birthdayYear"));
            Assert.Equal("3", Ui.Selected(form.Browser, "financialAssets"));
            Assert.Equal("2", Ui.Selected(form.Browser, "fxExperienceFlag"));
            Assert.Equal("金融機関情報の「支店検索」ボタンをクリックしてください。", form.CommentLabel.Text);

            // Visiting the bank search page alone leaves the search prompt in place; only after
            // the searchPattern page has been seen does the form page's guidance move on, so the
            // navigator is expected to remember pages visited.
            Ui.Go(form, Register + "financialSearch.do?method=search");
            Ui.Go(form, Register + "start.do?reg=fx");
            Assert.Equal("金融機関情報の「支店検索」ボタンをクリックしてください。", form.CommentLabel.Text);
            Ui.Go(form, Register + "financialSearch.do?method=searchPattern");
            Ui.Go(form, Register + "start.do?reg=fx");
            Assert.StartsWith("取引条項と入力内容を確認してください。", form.CommentLabel.Text);

            Ui.Next(form.Browser, "確認", Register + "accountOpenPersonal.do?firstMethod=addConfirm");
            Assert.Equal("1", Ui.Checked(form.Browser, "experienceConfirm1fx"));
            Assert.Equal("1", Ui.Checked(form.Browser, "experienceConfirm3fx"));
            Assert.Equal("問題がなければ「確認画面へ」をクリックしてください。", form.CommentLabel.Text);
            form.Close();
        }
    }
}
