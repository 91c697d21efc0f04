/*
 * Drives a browser through one broker's FX account registration by following a fixed chain of URLs
 * to the sign-up start page, filling the page's form from a Profile, and supplying Japanese
 * guidance text for the step that is shown. GetCurrentPage classifies the browser's current URL
 * into an InputPage value. InputValue, SetInputHistory and GetNavigateComment all act on that
 * value through the shared _currentPage field. Handled pages are recorded by their enum code in
 * the base class's _inputHistory, and those codes decide both whether a page is filled again and
 * which search button the main form presses next. GetNavigateComment never reads the URL itself,
 * so it reports the page last classified by InputValue or SetInputHistory.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace SpeedAccount
{
    /// <summary>
    /// DMM.com証券の画面操作を実行するクラスです。
    /// </summary>

    public class DmmNavigator : Navigator
    {
        /// <summary>
        /// Holds the page last classified by GetCurrentPage, or the Base value forced by
        /// SetInputHistory; GetNavigateComment chooses its guidance from this value alone.
        /// </summary>
        private InputPage _currentPage;

        /// <summary>
        /// DMM.com証券の画面操作を実行するインスタンスを初期化します。
        /// </summary>

        public DmmNavigator()
        {
            Title = "DMM FX";
        }

        /// <summary>
        /// DMM.com証券の口座開設ページにナビゲートします。
        /// </summary>
        /// <param name="web"></param>

        public override void Navigate1(ExtendedWebBrowser web)
        {
            var url = web.Url.ToString();
            // Each known URL leads one hop further toward the registration start page, which
            // GetCurrentPage treats as the Base form; any other URL is ignored, so the chain
            // advances by one hop per call.
            switch (url)
            {
                case "http://fx-links.example/index.html":
                    ClickLink("DMM.com証券");
                    break;
                case "http://fx-links.example/fx/dmmfx.html":
                    web.Navigate("http://px.a8.net/svt/ejp?a8mat=YOUR_A8MAT_ID");
                    break;
                case "http://fx.dmm.com/lp/lp0907open/":
                    web.Navigate("https://register.finance.dmm.com/register/start.do?reg=fx");
                    break;
            }
        }

        /// <summary>
        /// インターネットエクスプローラのウィンドウの新規オープンの有無を判定します。
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>

        public override bool IsOpenNewWindow(string url)
        {
            // Any URL that contains about:blank counts as a new-window request; every other URL
            // returns false.
            if (url.Contains("about:blank"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// プロファイルデータをDMMのページに入力します。
        /// </summary>
        /// <param name="web"></param>
        /// <param name="prof"></param>

        public override void InputValue(ExtendedWebBrowser web, Profile prof)
        {
            // The page is reclassified on each call, and each fillable page is filled at most
            // once: after filling, its code is added to _inputHistory, and IsAlreadyInput with
            // that code guards the next attempt.
            _currentPage = GetCurrentPage(web);

            switch (_currentPage)
            {
                case InputPage.Base:
                    if (IsAlreadyInput((int)InputPage.Base) == true)
                    {
                        break;
                    }
                    InputValueBase(web, prof);
                    _inputHistory.Add((int)InputPage.Base);
                    break;
                case InputPage.RiskConfirm:
                    if (IsAlreadyInput((int)InputPage.RiskConfirm) == true)
                    {
                        break;
                    }
                    InputValueRiskConfirm(web, prof);
                    _inputHistory.Add((int)InputPage.RiskConfirm);
                    break;
            }
        }

        /// <summary>
        /// 現在表示中のページを取得し、ページごとのデータ入力の有無を判定する変数を設定します。
        /// </summary>
        /// <param name="web"></param>

        public override void SetInputHistory(ExtendedWebBrowser web)
        {
            // Bank and Branch search pages are not filled here; visiting one only records its
            // code, once, so that InputValueBase presses the next search button in sequence.
            _currentPage = GetCurrentPage(web);
            switch (_currentPage)
            {
                case InputPage.Bank:
                    if (IsAlreadyInput((int)InputPage.Bank) == false)
                    {
                        _inputHistory.Add((int)InputPage.Bank);
                    }
                    // After recording, the page is treated as Base, so a following
                    // GetNavigateComment shows the main form's guidance instead of the search
                    // page's.
                    _currentPage = InputPage.Base;
                    break;
                case InputPage.Branch:
                    if (IsAlreadyInput((int)InputPage.Branch) == false)
                    {
                        _inputHistory.Add((int)InputPage.Branch);
                    }
                    _currentPage = InputPage.Base;
                    break;
            }
        }

        /// <summary>
        /// Steps of the registration flow; each member's integer value is the code stored in
        /// _inputHistory, so reordering the members changes what recorded codes mean.
        /// </summary>
        private enum InputPage
        {
            None,
            Base,
            Bank,
            Branch,
            RiskConfirm,
            LastConfirm
        }

        private InputPage GetCurrentPage(ExtendedWebBrowser web)
        {
            var url = web.Url.ToString();

            System.Console.WriteLine(url);

            var p = InputPage.None;

            // Only the start page needs an exact match, and the other pages use Contains. Order
            // matters here: the searchPattern URL also contains the shorter method=search text, so
            // testing it first keeps the branch search from being classed as Bank. A URL that
            // matches none of them stays None, and GetNavigateComment returns an empty string for
            // None.
            if (url == "https://register.finance.dmm.com/register/start.do?reg=fx")
            {
                p = InputPage.Base;
            }
            else if (url.Contains("https://register.finance.dmm.com/register/financialSearch.do?method=searchPattern"))
            {
                p = InputPage.Branch;
            }
            else if (url.Contains("https://register.finance.dmm.com/register/financialSearch.do?flag=bsearch&fcode="))
            {
                p = InputPage.Branch;
            }
            else if (url.Contains("https://register.finance.dmm.com/register/financialSearch.do?method=search"))
            {
                p = InputPage.Bank;
            }
            else if (url.Contains("https://register.finance.dmm.com/register/financialSearch.do?flag=fsearch"))
            {
                p = InputPage.Bank;
            }
            else if (url.Contains("https://register.finance.dmm.com/register/accountOpenPersonal.do?firstMethod=addConfirm"))
            {
                p = InputPage.RiskConfirm;
            }
            else if (url.Contains("https://register.finance.dmm.com/register/riskPageConfirm.do"))
            {
                p = InputPage.LastConfirm;
            }
            return p;
        }

        /// <summary>
        /// 各ページの入力操作ガイドを表示します。
        /// </summary>
        /// <param name="web"></param>
        /// <returns></returns>

        public override string GetNavigateComment(ExtendedWebBrowser web)
        {
            string comment = string.Empty;
            // Guidance comes from _currentPage and not from the live URL, so the text reflects the
            // page last seen by InputValue or SetInputHistory.
            switch (_currentPage)
            {
                case InputPage.Base:
                    // On the main form the text depends on progress: until the branch search page
                    // has been recorded, the user is told to press the branch search button; after
                    // that, the user is told to review the terms and fields and then confirm.
                    if (IsAlreadyInput((int)InputPage.Branch) == false)
                    {
                        comment = "金融機関情報の「支店検索」ボタンをクリックしてください。";
                    }
                    else
                    {
                        comment = "取引条項と入力内容を確認してください。" + Environment.NewLine;
                        comment += "「初回振込予定金額」、「取引の動機」を必要に応じて修正してください。" + Environment.NewLine;
                        comment += "問題がなければ「確認」をクリックしてください。";
                    }
                    break;
                case InputPage.Bank:
                    comment = "入出金に使用する金融機関名を入力してください。";
                    break;
                case InputPage.Branch:
                    comment = "金融機関の支店名を入力してください。";
                    break;
                case InputPage.RiskConfirm:
                    comment += "問題がなければ「確認画面へ」をクリックしてください。";
                    break;
                case InputPage.LastConfirm:
                    comment = "入力内容に誤りがなければ「登録する」をクリックしてください。";
                    break;
            }
            return comment;
        }

        private void InputValueBase(ExtendedWebBrowser web, Profile prof)
        {
            // Text boxes, checkboxes, radios and buttons are matched by their name attribute
            // across every input element; names that are not listed are left as they are.
            var elements = web.Document.GetElementsByTagName("input");

            foreach (HtmlElement element in elements)
            {
                switch (element.Name)
                {
                    case "check0":
                        ClickCheck(element);
                        break;
                    case "check1":
                        ClickCheck(element);
                        break;
                    case "check2":
                        ClickCheck(element);
                        break;
                    case "check3":
                        ClickCheck(element);
                        break;
                    case "lastName":
                        element.SetAttribute("value", prof.LastName);
                        break;
                    case "firstName":
                        element.SetAttribute("value", prof.FirstName);
                        break;
                    case "lastNameKana":
                        element.SetAttribute("value", prof.LastNameKana);
                        break;
                    case "firstNameKana":
                        element.SetAttribute("value", prof.FirstNameKana);
                        break;
                    case "sex":
                        // Radio buttons in a group share one name, so every radio of the group
                        // reaches ClickRadio with the site's code, which is looked up by category
                        // in masterList for this navigator type from the profile's own code.
                        ClickRadio(element, masterList.GetOuterCode("性別", prof.Sex, GetType()));
                        break;
                    // The same address is written to both the primary address field and the second
                    // address field.
                    case "pcMailAddress":
                    case "emailPc2":
                        element.SetAttribute("value", prof.Email);
                        break;
                    case "zipCode1":
                        // The postal code halves are joined without a separator, so 123 and 4567
                        // become 1234567.
                        element.SetAttribute("value", prof.ZipCode1 + prof.ZipCode2);
                        break;
                    case "section1":
                        element.SetAttribute("value", prof.AddressCity);
                        break;
                    case "houseNumber1":
                        element.SetAttribute("value", prof.Address);
                        break;
                    case "flat1":
                        // The building name is converted to full-width characters before it is
                        // written.
                        element.SetAttribute("value", Strings.StrConv(prof.AddressBuilding, VbStrConv.Wide, 0));
                        break;
                    case "tel1":
                        // The home phone is used when its first part is non-empty, otherwise the
                        // mobile number; the parts are joined with hyphens, so 03, 1234 and 5678
                        // give 03-1234-5678.
                        if (prof.TelHome1 != string.Empty)
                        {
                            element.SetAttribute("value", prof.TelHome1 + "-" + prof.TelHome2 + "-" + prof.TelHome3);
                        }
                        else
                        {
                            element.SetAttribute("value", prof.TelPortable1 + "-" + prof.TelPortable2 + "-" + prof.TelPortable3);

                        }
                        break;
                    case "jobAddress":
                        element.SetAttribute("value", prof.OfficeName);
                        break;
                    case "tel2":
                        element.SetAttribute("value", prof.OfficeTel1 + "-" + prof.OfficeTel2 + "-" + prof.OfficeTel3);
                        break;
                    case "contractPurpose1":
                        // This option is clicked directly rather than passed through ClickRadio.
                        element.InvokeMember("click");
                        break;
                    case "financialInstitutionSelect":
                        ClickRadio(element, "-1");
                        break;
                    case "btn_searchFinancialInstitutionCode":
                        // The bank search button is pressed only while no Bank page has been
                        // recorded, and the branch search button only after Bank and before
                        // Branch, so successive fills open the two search pages in turn.
                        if (IsAlreadyInput((int)InputPage.Bank) == true)
                        {
                            break;
                        }
                        element.InvokeMember("onclick");
                        break;
                    case "btn_searchBranchCode":
                        if (IsAlreadyInput((int)InputPage.Bank) == false || IsAlreadyInput((int)InputPage.Branch) == true)
                        {
                            break;
                        }
                        element.InvokeMember("onclick");
                        break;
                    case "accountClassification":
                        ClickRadio(element, masterList.GetOuterCode("預金種別", prof.Deposit, GetType()));
                        break;
                    case "accountNumber":
                        element.SetAttribute("value", prof.BankAccount);
                        break;
                    case "dailyMailFlag":
                        ClickRadio(element, "0");
                        break;
                }
            }

            //セレクトボックス
            elements = web.Document.GetElementsByTagName("select");
            // Drop-downs are filled in a second pass over the select elements, again keyed by
            // name.
            foreach (HtmlElement element in elements)
            {
                switch (element.Name)
                {
                    case "birthdayYear":
                        // The birth year is written as plain digits, and the month and day as two
                        // digits each, so 5 March 1980 selects 1980, 03 and 05.
                        SelectOption(element, prof.BirthDate.Year.ToString());
                        break;
                    case "birthdayMonth":
                        SelectOption(element, prof.BirthDate.ToString("MM"));
                        break;
                    case "birthdayDay":
                        SelectOption(element, prof.BirthDate.ToString("dd"));
                        break;
                    case "city1":
                        SelectOption(element, masterList.GetOuterCode("都道府県", prof.PrefCode, GetType()));
                        break;
                    case "jobName":
                        SelectOption(element, masterList.GetOuterCode("職業", prof.JobCode, GetType()));
                        // After selecting, onChange is raised for the job, income, assets and
                        // source fields so the page's own handlers run as they would for a user's
                        // choice; the other selects get no event.
                        element.RaiseEvent("onChange");
                        break;
                    case "jobIndustryType":
                        SelectOption(element, masterList.GetOuterCode("業種", prof.JobIndustry, GetType()));
                        break;
                    case "annualIncome":
                        SelectOption(element, masterList.GetOuterCode("年収", prof.AnnualIncome, GetType()));
                        element.RaiseEvent("onChange");
                        break;
                    case "financialAssets":
                        SelectOption(element, masterList.GetOuterCode("金融資産", prof.Asset, GetType()));
                        element.RaiseEvent("onChange");
                        break;
                    case "principalIncome":
                        SelectOption(element, masterList.GetOuterCode("収入源", prof.IncomeSource, GetType()));
                        break;
                    case "firstTransferAmount":
                        SelectOption(element, "7");
                        break;
                    case "discoverSource":
                        SelectOption(element, "1");
                        element.RaiseEvent("onChange");
                        break;
                    case "fxExperienceFlag":
                        // Each experience select takes GetExperienceFlag's code for the profile's
                        // number of years in that market.
                        SelectOption(element, GetExperienceFlag(prof.FX));
                        break;
                    case "stockExperienceFlag":
                        SelectOption(element, GetExperienceFlag(prof.Stock));
                        break;
                    case "stockMarginExperienceFlag":
                        SelectOption(element, GetExperienceFlag(prof.Margin));
                        break;
                    case "stockIdxOptionExpFlag":
                        SelectOption(element, GetExperienceFlag(prof.Option));
                        break;
                    case "productOptionExpFlag":
                        SelectOption(element, GetExperienceFlag(prof.Future));
                        break;
                    // otherExperienceYear is matched and left unchanged.
                    case "otherExperienceYear":
                        break;
                }
            }
        }

        private void InputValueRiskConfirm(ExtendedWebBrowser web, Profile prof)
        {
            // The confirmation page gets value 1 in each of its three experience radio groups;
            // nothing else on the page is set.
            var elements = web.Document.GetElementsByTagName("input");

            foreach (HtmlElement element in elements)
            {
                switch (element.Name)
                {
                    case "experienceConfirm1fx":
                        ClickRadio(element, "1");
                        break;
                    case "experienceConfirm2fx":
                        ClickRadio(element, "1");
                        break;
                    case "experienceConfirm3fx":
                        ClickRadio(element, "1");
                        break;
                }
            }
        }

        /// <summary>
        /// 取引経験年数の数値を取引経験の選択値に変換します。
        /// </summary>
        /// <param name="years"></param>
        /// <returns></returns>

        private string GetExperienceFlag(int years)
        {
            // Years 1 to 10 map to the same number as text, anything above 10 maps to 11, and zero
            // or negative maps to 0; for example, 3 gives 3 and 15 gives 11.
            if (years > 0 && years <= 10)
            {
                return years.ToString();
            }
            if (years > 10)
            {
                return "11";
            }
            return "0";
        }
    }
}
