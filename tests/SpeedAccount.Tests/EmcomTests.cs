/*
 * Follows another broker's flow from the portal to its filled registration form and on to the risk
 * confirmation page, checking fields and guidance at each step.
 */
using Xunit;

namespace SpeedAccount.Tests
{
    public class EmcomTests
    {
        private const string Form = "https://register.min-fx.tv/";

        [Fact]
        public void EmcomGoesFromThePortalToTheFilledFormAndOnToTheRiskPage()
        {
            MainForm form = Ui.OpenMainForm("みんなのFX");
            Ui.Go(form, "http://portal.example/index.html", Form);

            Assert.Equal("山田", Ui.Value(form.Browser, "lastName"));
            Assert.Equal("ヤマダ", Ui.Value(form.Browser, "lastNameKana"));
            // The profile's half-width building text is expected here in full-width form.
            Assert.Equal("メゾン　１０１", Ui.Value(form.Browser, "flat1"));
            Assert.Equal("13", Ui.Selected(form.Browser, "city1"));
            Assert.Equal("0", Ui.Checked(form.Browser, "sex"));
            Assert.Equal("1234567", Ui.Value(form.Browser, "accountNumber"));
            Assert.Equal("金融機関情報の「支店検索」ボタンをクリックしてください。", form.CommentLabel.Text);

            // As in the other search steps, the prompt changes only once the searchPattern page
            // has been visited.
            Ui.Go(form, Form + "register/financialSearch.do?method=search");
            Ui.Go(form, Form);
            Assert.Equal("金融機関情報の「支店検索」ボタンをクリックしてください。", form.CommentLabel.Text);
            Ui.Go(form, Form + "register/financialSearch.do?method=searchPattern");
            Ui.Go(form, Form);
            Assert.StartsWith("取引条項と入力内容を確認してください。", form.CommentLabel.Text);

            // Next clicks the button by its value and waits for the confirm URL, where the check
            // boxes are expected to be ticked already.
            Ui.Next(form.Browser, "確認画面へ", Form + "register/accountOpenPersonal.do?firstMethod=addConfirm");
            Assert.Equal("1", Ui.Checked(form.Browser, "check3"));
            Assert.Equal("1", Ui.Checked(form.Browser, "check5"));
            Assert.StartsWith("「店頭外国為替証拠金取引のリスクに関するご確認」", form.CommentLabel.Text);
            form.Close();
        }
    }
}
