/*
 * Exercises the update check and the navigator's page helpers against local HTML files under a
 * Pages folder in the startup folder. Ui.WaitForPage pumps the message loop while each page loads.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SpeedAccount.Tests
{
    public class BrowserTests
    {
        [Fact]
        public void IsExistNewVersionReadsTheUpdatePagesVersion()
        {
            string newVersion = string.Empty;

            // The expected version text depends on what the update page returns when the test
            // runs.
            Assert.True(SProc.IsExistNewVersion(ref newVersion));
            Assert.Equal("1.1.0", newVersion);
        }

        [Fact]
        public void NavigatorHelpersFollowLinksAndSetFormControls()
        {
            using (ExtendedWebBrowser web = new ExtendedWebBrowser())
            {
                Navigator navigator = new DmmNavigator { Web = web };
                string page = PageUrl("helpers.html");
                web.Navigate(page);
                Ui.WaitForPage(web, page);
                HtmlElementCollection inputs = web.Document.GetElementsByTagName("input");

                // ClickRadio is given inputs[1], yet value "1" ends up checking inputs[0], so it
                // picks within the radio group by value rather than checking the element passed.
                navigator.SelectOption(web.Document.GetElementsByTagName("select")[0], "13");
                navigator.ClickRadio(inputs[1], "1");
                Assert.Equal("checked", inputs[0].GetAttribute("checked"));
                navigator.ClickRadio(inputs[1], "2");
                navigator.ClickCheck(inputs[2]);

                Assert.Equal("true", web.Document.GetElementsByTagName("option")[1].GetAttribute("selected"));
                Assert.Equal("", inputs[0].GetAttribute("checked"));
                Assert.Equal("true", inputs[1].GetAttribute("checked"));
                Assert.Equal("true", inputs[2].GetAttribute("checked"));

                // ClickLink leaves helpers.html, so the page is reloaded before the image link,
                // found by its image file name, is tried.
                navigator.ClickLink("次のページ");
                Ui.WaitForPage(web, PageUrl("linked.html"));
                web.Navigate(page);
                Ui.WaitForPage(web, page);
                navigator.ClickImageLink("btn_next.gif");
                Ui.WaitForPage(web, PageUrl("image.html"));
            }
        }

        private static string PageUrl(string name)
        {
            // A file URI string compares equal with web.Url in WaitForPage.
            return new Uri(Path.Combine(Application.StartupPath, "Pages", name)).ToString();
        }
    }
}
