/*
 * Automates a web account-registration flow in an embedded browser and checks a web page for a
 * newer application version. EmcomNavigator overrides Navigator hooks: Navigate1 steers from a
 * portal page to the registration form, and GetCurrentPage classifies the loaded URL into an
 * InputPage. InputValue and SetInputHistory store that page in _currentPage and record visited
 * page kinds in the inherited _inputHistory. InputValueBase and InputValueRiskConfirm copy Profile
 * data into named form controls, and GetNavigateComment turns the stored page and the history into
 * an instruction for the user. SProc.IsExistNewVersion loads a page synchronously, reads its
 * version meta tag and compares it with the running assembly's version.
 */
using System;

using System.Windows.Forms;

namespace SpeedAccount
{
    /// <summary>
    /// Site-specific navigator that fills each registration page kind at most once, keying the
    /// inherited _inputHistory on InputPage values cast to int, and leaves the bank and branch
    /// search pages for the user to complete with on-screen guidance.
    /// </summary>
    class EmcomNavigator : Navigator
    {
        //----------
        //　種別
        //----------
        private enum InputPage
        {
            None,
            Base,
            Bank,
            BankSelect,
            Branch,
            RiskConfirm,
            LastConfirm
        }

        /// <summary>
        /// Last page kind set by InputValue or SetInputHistory; GetNavigateComment reads it without
        /// looking at the URL again, so it reflects whichever of those ran last, and
        /// SetInputHistory may set it to Base even while a search page is shown.
        /// </summary>
        private InputPage _currentPage;

        public EmcomNavigator()
        {
            this.Title = "みんなのFX";
        }

        /// <summary>
        /// Moves the browser one step toward the registration form per call, chosen by exact or
        /// partial match on the current URL; each branch acts and returns, so only one step happens
        /// per call, and an unmatched URL does nothing.
        /// </summary>
        public override void Navigate1(ExtendedWebBrowser web)
        {
            string curUrl = web.Url.ToString();
            if (curUrl == "http://portal.example/index.html")
            {
                this.ClickLink("みんなのFX");
                return;
            }

            if (curUrl == "http://min-fx.jp/service/flow/")
            {
                this.ClickImageLink("images/btn_account.gif");
                return;
            }
            if (curUrl == "http://portal.example/fx/emcom.html")
            {
                // ユーザーが利用した正規ルートと判定させるために、リンクを利用してアクセスする
                web.Navigate("http://px.a8.net/svt/ejp?a8mat=AFFILIATE_ID");
                return;
            }
            if (curUrl.Contains("http://min-fx.jp/LP/index_e02.html"))
            {
                // Uses this.Web rather than the web parameter; only the first form whose action
                // attribute equals the registration address exactly is submitted, and the loop
                // then stops.
                HtmlElementCollection forms = this.Web.Document.Forms;
                foreach (HtmlElement frm in forms)
                {
                    if (frm.GetAttribute("action") == "https://register.min-fx.tv/")
                    {
                        this.Web.ScriptErrorsSuppressed = true; //入力フォームにソースミスがあるため、すべて過ぎる
                        frm.InvokeMember("submit");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for URLs containing about:blank; every other URL yields false.
        /// </summary>
        public override bool IsOpenNewWindow(string url)
        {
            if (url.Contains("about:blank"))
                return true;

            return false;
        }

        /// <summary>
        /// Classifies the current page, then fills the basic-information page or the
        /// risk-confirmation page only if that kind is not yet in the history, recording it right
        /// after filling so a reload or repeated call leaves the user's edits alone; other page
        /// kinds only update _currentPage.
        /// </summary>
        public override void InputValue(ExtendedWebBrowser web, Profile prof)
        {
            // スタックしたページを順次埋める
            this._currentPage = this.GetCurrentPage(web);
            switch (_currentPage)
            {
                case InputPage.Base:
                    if (this.IsAlreadyInput((int)InputPage.Base) == false)
                    {
                        this.InputValueBase(web, prof);
                        this._inputHistory.Add((int)InputPage.Base);
                    }
                    break;
                case InputPage.RiskConfirm:
                    if (this.IsAlreadyInput((int)InputPage.RiskConfirm) == false)
                    {
                        this.InputValueRiskConfirm(web, prof);
                        this._inputHistory.Add((int)InputPage.RiskConfirm);
                    }
                    break;
            }
        }

        /// <summary>
        /// Records that a bank or branch search page was visited without filling anything, then
        /// sets _currentPage back to Base so GetNavigateComment returns the basic-page
        /// instructions; other page kinds keep the classified value.
        /// </summary>
        public override void SetInputHistory(ExtendedWebBrowser web)
        {
            this._currentPage = this.GetCurrentPage(web);

            // 金融機関検索画面　⇒　入力画面　戻覧操作チェック
            switch (_currentPage)
            {
                // A recorded Bank entry stops InputValueBase from pressing the bank search button
                // again and is required before it presses the branch search button.
                case InputPage.Bank:
                    if (this.IsAlreadyInput((int)InputPage.Bank) == false)
                    {
                        this._inputHistory.Add((int)InputPage.Bank);
                    }
                    this._currentPage = InputPage.Base;
                    break;

                // Once Branch is recorded, the Base instruction switches from asking for the
                // branch search to asking for a final review of the form.
                case InputPage.Branch:
                    if (this.IsAlreadyInput((int)InputPage.Branch) == false)
                    {
                        this._inputHistory.Add((int)InputPage.Branch);
                    }
                    this._currentPage = InputPage.Base;
                    break;
            }
        }

        /// <summary>
        /// Maps the current URL to a page kind and writes the URL to the console on each call; the
        /// basic page needs an exact match, the others match by substring and are tested in order,
        /// so the first match wins.
        /// </summary>
        private InputPage GetCurrentPage(ExtendedWebBrowser web)
        {
            string curUrl = web.Url.ToString();
            Console.WriteLine(curUrl);

            // None is returned for every URL no branch matches, including the portal and landing
            // pages handled by Navigate1.
            InputPage page = InputPage.None;
            // 基本情報ページ
            if (curUrl == "https://register.min-fx.tv/")
            {
                page = InputPage.Base;
            }
            // 支店検索ページ
            else if (curUrl.Contains("https://register.min-fx.tv/register/financialSearch.do?method=searchPattern"))
            {
                // The searchPattern test must come before the method=search test below, because a
                // URL containing method=searchPattern also contains method=search and would
                // otherwise be classified as a bank page.
                page = InputPage.Branch;
            }
            else if (curUrl.Contains("https://register.min-fx.tv/register/financialSearch.do?flag=bsearch&fcode="))
            {
                page = InputPage.Branch;
            }
            //  金融機関検索ページ
            else if (curUrl.Contains("https://register.min-fx.tv/register/financialSearch.do?method=search"))
            {
                page = InputPage.Bank;
            }
            else if (curUrl.Contains("https://register.min-fx.tv/register/financialSearch.do?flag=fsearch"))
            {
                page = InputPage.Bank;
            }
            // リスク確認ページ
            else if (curUrl.Contains("https://register.min-fx.tv/register/accountOpenPersonal.do?firstMethod=addConfirm"))
            {
                page = InputPage.RiskConfirm;
            }
            // リスク確認　⇒　債権譲渡確認ページ
            else if (curUrl.Contains("https://register.min-fx.tv/register/riskPageConfirm.do"))
            {
                page = InputPage.LastConfirm;
            }

            return page;
        }

        /// <summary>
        /// Builds the instruction text from _currentPage alone; for None or BankSelect it returns
        /// the empty string, and multi-line messages are joined with Environment.NewLine.
        /// </summary>
        public override string GetNavigateComment(ExtendedWebBrowser web)
        {
            string comment = string.Empty;
            switch (_currentPage)
            {
                case InputPage.Base:
                    // While Branch is missing from the history the user is sent to the branch
                    // search button; after it is recorded the message asks for a review and names
                    // the fields the user may want to adjust.
                    if (this.IsAlreadyInput((int)InputPage.Branch) == false)
                    {
                        comment = "金融機関情報の「支店検索」ボタンをクリックしてください。";               
                    }
                    else
                    {
                        comment = "取引条項と入力内容を確認してください。" + Environment.NewLine;
                        comment += "「初回振込予定金額」、「契約目的の動機」、「申し込みの経緯」を必要に応じて修正してください。" + Environment.NewLine;
                        comment += "問題がなければ「確認画面へ」をクリックしてください。";
                    }
                    break;
                case InputPage.Bank:
                    comment = "入出金に使用する金融機関名を入力してください。";
                    break;
                case InputPage.Branch:
                    comment = "金融機関の支店名を入力してください。";
                    break;
                case InputPage.RiskConfirm:
                    comment = "「店頭外国為替証拠金取引のリスクに関するご確認」の内容を確認し、";
                    comment += "問題がなければ「次へ進む」をクリックしてください。";
                    break;
                case InputPage.LastConfirm:
                    comment = "入力内容に誤りがなければ「次へ進む」をクリックしてください。";
                    break;
            }
            return comment;
        }

        //---------------------------
        //　基本情報入力
        //---------------------------
        private void InputValueBase(ExtendedWebBrowser web, Profile prof)
        {
            // First pass over every input element, filled by its name attribute; names without a
            // case are left untouched, and emailMobile matches a case that sets nothing.
            HtmlElementCollection inputCtls = web.Document.GetElementsByTagName("input");
            foreach (HtmlElement ele in inputCtls)
            {

                switch (ele.Name)
                {
                    //---------------
                    //　位置付け
                    //--------------
                    case "check0":
                        // check0 through check3 each receive the radio value "1" through
                        // ClickRadio.
                        this.ClickRadio(ele, "1");
                        break;
                    case "check1":
                        this.ClickRadio(ele, "1");
                        break;
                    case "check2":
                        this.ClickRadio(ele, "1");
                        break;
                    case "check3":
                        this.ClickRadio(ele, "1");
                        break;
                    //---------------
                    //　取引区分
                    //--------------
                    case "corporationType":
                        this.ClickRadio(ele, "0");
                        break;

                    //---------------
                    //　申込者情報 
                    //--------------
                    case "lastName":
                        ele.SetAttribute("value", prof.LastName);
                        break;
                    case "firstName":
                        ele.SetAttribute("value", prof.FirstName);
                        break;
                    case "lastNameKana":
                        ele.SetAttribute("value", prof.LastNameKana);
                        break;
                    case "firstNameKana":
                        ele.SetAttribute("value", prof.FirstNameKana);
                        break;
                    case "sex":
                        // The profile's sex goes to masterList.GetOuterCode with the category
                        // label and this navigator's type, and the string it returns is the radio
                        // value passed to ClickRadio; the other master lookups below work the same
                        // way.
                        this.ClickRadio(ele, masterList.GetOuterCode("性別", prof.Sex, this.GetType()));
                        break;
                    case "emailPc":
                        ele.SetAttribute("value", prof.Email);
                        break;
                    case "emailPc2":
                        ele.SetAttribute("value", prof.Email);
                        break;
                    case "emailMobile":
                        break;
                    //---------------
                    //　申込者情報、自宅情報
                    //--------------
                    case "zipCode1":
                        // Postal code halves are joined without a hyphen, so "123" and "4567"
                        // become "1234567".
                        ele.SetAttribute("value", prof.ZipCode1 + prof.ZipCode2);
                        break;
                    case "section1":
                        ele.SetAttribute("value", prof.AddressCity);
                        break;
                    case "houseNumber1":
                        ele.SetAttribute("value", prof.Address);
                        break;
                    case "flat1":
                        // StrConv with VbStrConv.Wide turns narrow (half-width) characters into
                        // wide (full-width) ones before filling, so "A-1" becomes "Ａ－１"; the
                        // office building field below does the same.
                        ele.SetAttribute("value", Microsoft.VisualBasic.Strings.StrConv(prof.AddressBuilding, Microsoft.VisualBasic.VbStrConv.Wide, 0));
                        break;
                    case "tel1":
                        // The home number is used when its first part is non-empty; otherwise the
                        // mobile parts are joined the same way, so "090", "1234" and "5678" give
                        // "090-1234-5678".
                        if (prof.TelHome1 != string.Empty)
                        {
                            ele.SetAttribute("value", prof.TelHome1 + "-" + prof.TelHome2 + "-" + prof.TelHome3);
                        }
                        else
                        {
                            ele.SetAttribute("value", prof.TelPortable1 + "-" + prof.TelPortable2 + "-" + prof.TelPortable3);
                        }
                        break;
                    //---------------
                    //　申込者情報、勤務先 
                    //--------------
                    case "jobAddress":
                        ele.SetAttribute("value", prof.OfficeName);
                        break;
                    case "jobYear":
                        // The "0#" format pads to at least two digits: 5 becomes "05", 12 stays
                        // "12" and 0 becomes "00".
                        ele.SetAttribute("value", prof.WorkYears.ToString("0#"));
                        break;
                    case "zipCode2":
                        ele.SetAttribute("value", prof.OfficeZipCode1 + prof.OfficeZipCode2);
                        break;
                    case "section2":
                        // City and street are concatenated into the single section2 field with no
                        // separator.
                        ele.SetAttribute("value", prof.OfficeCity + prof.OfficeAddress);
                        break;
                    case "buildingName":
                       ele.SetAttribute("value", Microsoft.VisualBasic.Strings.StrConv(prof.OfficeBuilding, Microsoft.VisualBasic.VbStrConv.Wide, 0));
                        break;
                    case "tel2":
                        ele.SetAttribute("value", prof.OfficeTel1 + "-" + prof.OfficeTel2 + "-" + prof.OfficeTel3);
                        break;
                    //---------------
                    //　契約目的
                    //--------------
                    case "contractPurpose1":
                        ele.InvokeMember("click");  //クリックしないとエラー表示される
                        break;

                    //---------------
                    //　出金可能な金融機関　
                    //---------------
                    case "financialInstitutionSelect":
                        this.ClickRadio(ele, "-1"); //　入力 :-1、　変更（直接入力　：0、　選択入力　：1）
                        break;
                    case "btn_searchFinancialInstitutionCode":
                        // The bank search fires only while Bank is absent from the history;
                        // InvokeMember("onclick") calls the button's handler directly.
                        if (this.IsAlreadyInput((int)InputPage.Bank) == false)
                        {
                            ele.InvokeMember("onclick");    // ボタンクリックした際のイベントを強制実行させる
                        }
                        break;
                    case "btn_searchBranchCode":
                        // The branch search fires only once a bank page is recorded and no branch
                        // page is yet; while Branch is missing, GetNavigateComment also asks the
                        // user to press this button.
                        if (this.IsAlreadyInput((int)InputPage.Bank) == true &&
                            this.IsAlreadyInput((int)InputPage.Branch) == false)
                        {
                            ele.InvokeMember("onclick");    // ボタンクリックした際のイベントを強制実行させる
                        }
                        break;
                    case "accountClassification":
                        this.ClickRadio(ele, masterList.GetOuterCode("預金種別", prof.Deposit, this.GetType()));
                        break;
                    case "accountNumber":
                        ele.SetAttribute("value", prof.BankAccount);
                        break;
                    //---------------
                    //　外国為替証拠金取引及び債権譲渡取引の契約にかかる確認 
                    //---------------
                    case "contractConfirmFlag":
                        // contractConfirmFlag and dailyMailFlag both receive the radio value "0".
                        this.ClickRadio(ele, "0");
                        break;
                    case "dailyMailFlag":
                        this.ClickRadio(ele, "0");
                        break;
                }
            }
            //------------------
            //プルんリスト
            //------------------
            HtmlElementCollection selectCtls = web.Document.GetElementsByTagName("select");
            // Second pass over select elements, matched by name the same way and set through
            // SelectOption.
            foreach (HtmlElement ele in selectCtls)
            {
                switch (ele.Name)
                {
                    //---------------
                    //　 申込者情報      
                    //--------------
                    case "birthdayYear":
                        // The year is written in full, so 1980 gives "1980", while month and day
                        // use two-digit forms, so 3 March gives "03" and "03".
                        this.SelectOption(ele, prof.BirthDate.Year.ToString());
                        break;
                    case "birthdayMonth":
                        this.SelectOption(ele, prof.BirthDate.ToString("MM"));
                        break;
                    case "birthdayDay":
                        this.SelectOption(ele, prof.BirthDate.ToString("dd"));
                        break;
                    case "city1":
                        this.SelectOption(ele, masterList.GetOuterCode("都道府県", prof.PrefCode, this.GetType()));
                        break;
                    case "jobName":
                        this.SelectOption(ele, masterList.GetOuterCode("職業", prof.JobCode, this.GetType()));
                        // RaiseEvent("onChange") fires the page's change handler for this select
                        // so page script that depends on the chosen value runs; annualIncome,
                        // financialAssets and discoverSource do the same.
                        ele.RaiseEvent("onChange");
                        break;
                    case "jobIndustryType":
                        this.SelectOption(ele, masterList.GetOuterCode("業種", prof.JobIndustry, this.GetType()));
                        break;
                    case "city2":
                        this.SelectOption(ele, masterList.GetOuterCode("都道府県", prof.OfficePrefCode, this.GetType()));
                        break;
                    case "annualIncome":
                        this.SelectOption(ele, masterList.GetOuterCode("年収", prof.AnnualIncome, this.GetType()));
                        ele.RaiseEvent("onChange");
                        break;
                    case "financialAssets":
                        this.SelectOption(ele, masterList.GetOuterCode("金融資産", prof.Asset, this.GetType()));
                        ele.RaiseEvent("onChange");
                        break;
                    case "principalIncome":
                        this.SelectOption(ele, masterList.GetOuterCode("収入源", prof.IncomeSource, this.GetType()));
                        break;
                    case "firstTransferAmount":
                        // firstTransferAmount and discoverSource use fixed option values rather
                        // than profile data, and the Base instruction text asks the user to
                        // correct the initial transfer amount if needed.
                        this.SelectOption(ele, "7");
                        break;
                    case "discoverSource":
                        this.SelectOption(ele, "1");
                        ele.RaiseEvent("onChange");
                        break;
                    //---------------
                    //　取引経験
                    //--------------
                    case "mjhfExperienceFlag":  // FX取引
                        // Each experience select receives the profile's years converted by
                        // GetExperienceFlag.
                        this.SelectOption(ele, this.GetExperienceFlag(prof.FX));
                        break;
                    case "stockExperienceFlag": // 株式
                        this.SelectOption(ele, this.GetExperienceFlag(prof.Stock));
                        break;
                    case "stockMarginExperienceFlag":   // 信用取引
                        this.SelectOption(ele, this.GetExperienceFlag(prof.Margin));
                        break;
                    case "stockIdxOptionExpFlag":   // 指数オプション
                        this.SelectOption(ele, this.GetExperienceFlag(prof.Option));
                        break;
                    case "productOptionExpFlag":    // 商品先物・オプション取引
                        this.SelectOption(ele, this.GetExperienceFlag(prof.Future));
                        break;
                    // otherExperienceYear is matched but nothing is set.
                    case "otherExperienceYear":
                        break;
                }

            }
        }

        //----------------------------------------
        //  リスク確認項目
        //----------------------------------------
        private void InputValueRiskConfirm(ExtendedWebBrowser web, Profile prof)
        {
            // Sets radios check3, check4 and check5 on the risk page to "1"; this check3 belongs
            // to that page and is separate from the check3 set in InputValueBase.
            HtmlElementCollection inputCtls = web.Document.GetElementsByTagName("input");
            foreach (HtmlElement ele in inputCtls)
            {
                switch (ele.Name)
                {
                    //---------------
                    //　リスク許容度　項目3
                    //--------------
                    case "check3":
                        this.ClickRadio(ele, "1");
                        break;
                    //---------------
                    //　リスク許容度　項目4      
                    //--------------
                    case "check4":
                        this.ClickRadio(ele, "1");
                        break;
                    //---------------
                    //　リスク許容度　項目5      
                    //--------------
                    case "check5":
                        this.ClickRadio(ele, "1");
                        break;
                }
            }
        }

        /// <summary>
        /// Maps years of experience to an option value: 1 to 10 give their own number ("3" for 3),
        /// anything above 10 gives "11", and zero or negative gives "0"; the years &gt;= 10 test
        /// only sees values over 10, because 10 is caught first.
        /// </summary>
        private string GetExperienceFlag(int years)
        {
            if (years > 0 && years <= 10)
            {
                return years.ToString();
            }
            else if (years >= 10)
            {
                return "11";
            }
            else
            {
                return "0";
            }
        }
    }

    /// <summary>
    /// Static holder for the update check.
    /// </summary>
    public static class SProc
    {
        /// <summary>
        /// Waits until the update page has loaded, then returns true only when its version is newer
        /// than the running assembly's, comparing major, then minor, then build; equal versions
        /// return false and the revision is not compared. newVersion receives the content of the
        /// meta tag named version and keeps the caller's value if no such tag exists.
        /// </summary>
        public static bool IsExistNewVersion(ref string newVersion)
        {
            WebBrowser wb = new WebBrowser();
            wb.Navigate("http://update.example/");
            // The loop pumps window messages with Application.DoEvents between 50 ms sleeps so the
            // control can keep loading while this method waits, and it returns only once loading
            // is complete.
            while (wb.IsBusy || wb.ReadyState != WebBrowserReadyState.Complete)
            {
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();
            }

            HtmlElementCollection metaTags = wb.Document.GetElementsByTagName("meta");
            foreach (HtmlElement ele in metaTags)
            {
                if (ele.Name == "version")
                {
                    newVersion = ele.GetAttribute("content");
                    break;
                }
            }

            // The version string needs at least three dot-separated integer parts; for "1.3.0"
            // against a running 1.2.5, the majors are equal and minor 2 is below 3, so the result
            // is true.
            string[] versions = newVersion.Split('.');
            Version currentVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            if (currentVer.Major > int.Parse(versions[0]))
            {
                return false;
            }
            else if (currentVer.Major < int.Parse(versions[0]))
            {
                return true;
            }
            else if (currentVer.Minor > int.Parse(versions[1]))
            {
                return false;
            }
            else if (currentVer.Minor < int.Parse(versions[1]))
            {
                return true;
            }
            else if (currentVer.Build > int.Parse(versions[2]))
            {
                return false;
            }
            else if (currentVer.Build < int.Parse(versions[2]))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

}
