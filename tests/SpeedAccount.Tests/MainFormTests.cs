/*
 * Checks the guidance text before and after choosing a broker, and checks that a profile edited in
 * memory survives closing and reopening the form.
 */
using System.IO;
using Xunit;

namespace SpeedAccount.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void MainFormShowsTheChosenNavigatorsGuidanceAndKeepsItsProfiles()
        {
            File.Delete(Constants.ProfileFilePath);
            try
            {
                MainForm form = new MainForm();
                form.Show();
                Ui.WaitForPage(form.Browser, MainForm.PortalUrl);
                Assert.Equal("証券会社を選択してください。", form.CommentLabel.Text);

                form.NewButton.PerformClick();
                form.BrokerCombo.SelectedItem = "みんなのFX";
                form.AddressText.Text = "https://register.min-fx.tv/register/riskPageConfirm.do";
                form.GoButton.PerformClick();
                Ui.WaitForPage(form.Browser, form.AddressText.Text);

                Assert.Equal("入力内容に誤りがなければ「次へ進む」をクリックしてください。", form.CommentLabel.Text);
                Assert.Same(form.Profiles[0], form.ProfileGrid.SelectedObject);
                // Set directly rather than through the grid, so it reaches disk only through the
                // save on closing.
                form.Profiles[0].LastName = "山田";
                form.Close();

                MainForm again = new MainForm();
                // Id 1 with only LastName set yields the last name followed by a trailing space,
                // from the "Id: Last First" format.
                Assert.Equal("1: 山田 ", again.ProfileCombo.Text);
                Assert.Equal(new CodeMasterList().Version, again.Profiles.GetSelectedProfile().Version);
                again.Dispose();
            }
            finally
            {
                File.Delete(Constants.ProfileFilePath);
            }
        }
    }
}
