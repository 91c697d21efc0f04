/*
 * Drives an embedded browser through one broker's online FX account application and fills each
 * form from a Profile. Navigate1 steps from the portal page to the application form by exact URL
 * matches. GetCurrentPage classifies the current page from URL fragments and, on the shared
 * Input.do address, from which input names are present; InputValue and GetNavigateComment both act
 * on that classification. Coded profile values go through masterList.GetOuterCode with this
 * class's type, which selects the Moneypartners column of the code master. The Base2 and Bank
 * pages are filled at most once, tracked in the inherited input history, because their fillers
 * press search buttons.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SpeedAccount
{
    /// <summary>
    /// マネーパートナーズのナビゲーター
    /// </summary>
    class MoneypartnersNavigator : Navigator
    {
        public MoneypartnersNavigator()
        {
            this.Title = "マネーパートナーズ";
        }

        /// <summary>
        /// Advances one step per call by comparing the whole current URL, query string included,
        /// with known pages; any other URL leaves the browser untouched. Each branch either clicks
        /// something on the current page or navigates directly, so repeated calls walk from the
        /// portal page to the account-opening page.
        /// </summary>
        public override void Navigate1(ExtendedWebBrowser web)
        {
            string url = web.Url.ToString();

            if (url == "http://fxportal.example/index.html")
            {
                ClickLink("マネーパートナーズ");
            }
            else if (url == "http://fxportal.example/fx/moneypartners.html")
            {
                web.Navigate("http://ck.jp.ap.valuecommerce.com/servlet/referral?va=VA_ID&sid=SITE_ID&pid=PROGRAM_ID&vcid=VC_ID&vcpub=VC_PUB");
            }
            else if (url == "http://www.moneypartners.co.jp/lp01/?waad=cOSvwG5r")
            {
                ClickImageLink("images/bnr_commons01_n.jpg");
            }
            else if (url == "http://www.moneypartners.co.jp/lp/01/?waad=D6WhnAlp")
            {
                // This landing page is not clicked through; the browser jumps straight to the
                // account page address instead.
                web.Navigate("http://www.moneypartners.jp/account/");
            }
            else if (url == "http://www.moneypartners.co.jp/substitute_securities_fx.html")
            {
                ClickImageLink("s2");
            }
            else if (url == "http://www.moneypartners.co.jp/account/top.html")
            {
                ClickImageLink("se1");
            }
        }

        /// <summary>
        /// 新しいウインドウで開くページか判別する
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public override bool IsOpenNewWindow(string url)
        {
            // Matching is by substring, so any URL containing either string, whatever precedes or
            // follows it, counts as a page to open in a new window; everything else returns false.
            if (url.Contains("about:blank")) return true;
            if (url.Contains("https://account.joinvest.jp/account/ExAddressSelect.do")) return true;

            return false;
        }

        /// <summary>
        /// Steps of the application form in page order, with None (0) meaning the current URL is
        /// not recognised. The values are cast to int and stored in CurrentPage and the input
        /// history, so renumbering or reordering members changes what those stored numbers mean.
        /// </summary>
        enum InputPage
        {
            None = 0,
            Contract,
            Stipulation,
            Risk,
            Base,
            Base2,
            Bank,
            Confirm
        }

        /// <summary>
        /// 現在のページを返す
        /// </summary>
        /// <param name="web"></param>
        /// <returns></returns>
        private InputPage GetCurrentPage(ExtendedWebBrowser web)
        {
            string url = web.Url.ToString();

            InputPage ipage = InputPage.None;

            // The Contract and Stipulation tests must come before the plain Input.do test, because
            // both URLs also contain that prefix. For example, a URL with Input.do;jsessionid=AB
            // matches the second branch and never reaches the element scan below.
            if (url.Contains("https://account-sec.moneypartners.co.jp/open/fx/Input.do?method=init&ad="))
            {
                ipage = InputPage.Contract;
            }
            else if (url.Contains("https://account-sec.moneypartners.co.jp/open/fx/Input.do;jsessionid="))
            {
                ipage = InputPage.Stipulation;
            }
            else if (url.Contains("https://account-sec.moneypartners.co.jp/open/fx/Input.do"))
            {
                // On the shared Input.do address, the step is recognised by marker input names.
                // Every input is scanned without breaking out, so when several markers are present
                // the last one in document order decides; a page with none of them stays None.
                HtmlElementCollection elems = web.Document.GetElementsByTagName("input");

                foreach (HtmlElement elem in elems)
                {
                    switch (elem.Name)
                    {
                        case "inputConfirmDealing.agree1":
                            ipage = InputPage.Risk;
                            break;
                        case "inputCustomerInfo1.familyName":
                            ipage = InputPage.Base;
                            break;
                        case "inputCustomerInfo2.zip1":
                            ipage = InputPage.Base2;
                            break;
                        // pageIndex may appear on several steps; only the value "5" is taken as
                        // the confirmation page, and any other value leaves the earlier result
                        // unchanged.
                        case "pageIndex":
                            if (elem.GetAttribute("value") == "5")
                            {
                                ipage = InputPage.Confirm;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (url.Contains("https://account-sec.moneypartners.co.jp/open/fx/Financial.do"))
            {
                // The bank step is recognised by its own Financial.do address rather than by form
                // contents.
                ipage = InputPage.Bank;
            }

            return ipage;
        }

        /// <summary>
        /// 入力する
        /// </summary>
        /// <param name="web"></param>
        /// <param name="prof"></param>
        public override void InputValue(ExtendedWebBrowser web, Profile prof)
        {
            // The page is reclassified on every call and kept in CurrentPage; None and Confirm
            // fall through the switch without filling anything.
            this.CurrentPage = (int)GetCurrentPage(web);

            switch ((InputPage)this.CurrentPage)
            {
                case InputPage.Contract:
                    InputValueContract(web, prof);
                    break;
                case InputPage.Stipulation:
                    InputValueStipulation(web, prof);
                    break;
                case InputPage.Risk:
                    InputValueRisk(web, prof);
                    break;
                case InputPage.Base:
                    InputValueBase(web, prof);
                    break;
                case InputPage.Base2:
                    // Base2 and Bank are guarded by the input history because their fillers press
                    // a search button. Without the check, a later call on the same page would
                    // refill the form and press search again.
                    if (!this.IsAlreadyInput((int)InputPage.Base2))
                    {
                        InputValueBase2(web, prof);
                        // The page is recorded only after its filler has run, so the first call on
                        // the page still fills it.
                        this._inputHistory.Add((int)InputPage.Base2);
                    }
                    break;
                case InputPage.Bank:
                    if (!this.IsAlreadyInput((int)InputPage.Bank))
                    {
                        InputValueBank(web, prof);
                        this._inputHistory.Add((int)InputPage.Bank);
                    }
                    break;
            }
        }

        /// <summary>
        /// ナビゲーションのコメントを返す
        /// </summary>
        /// <returns></returns>
        public override string GetNavigateComment(ExtendedWebBrowser web)
        {
            // Pages with no case below, that is None, Base2 and Bank, get an empty string.
            string comment = string.Empty;

            InputPage ipage = GetCurrentPage(web);

            switch (ipage)
            {
                case InputPage.Contract:
                    comment = "内容を確認して「口座開設申込みページへ」をクリックしてください。";
                    break;
                case InputPage.Stipulation:
                    comment = "取引内容、及び約款について内容を確認し、「次へ」をクリックしてください。";
                    break;
                case InputPage.Risk:
                    comment = "内容を確認して「口座開設申込みフォームへ」をクリックしてください。";
                    break;
                case InputPage.Base:
                    comment = "内容を確認して「次の入力へ」をクリックしてください。";
                    break;
                case InputPage.Confirm:
                    comment = "内容を確認して「申し込む」をクリックしてください。";
                    break;
            }

            return comment;
        }

        /// <summary>
        /// 入力履歴を入れる
        /// </summary>
        /// <param name="web"></param>
        public override void SetInputHistory(ExtendedWebBrowser web)
        {
        }

        #region プライベート

        /// <summary>
        /// 口座開設約款
        /// </summary>
        /// <param name="web"></param>
        /// <param name="prof"></param>
        private void InputValueContract(ExtendedWebBrowser web, Profile prof)
        {
            // Every input on the page is visited once and handled by name: the confirm radio gets
            // "true" and the agree checkbox is ticked. Other inputs are left as the page had them.
            HtmlElementCollection elems = web.Document.GetElementsByTagName("input");

            foreach (HtmlElement elem in elems)
            {
                switch (elem.Name)
                {
                    case "inputConfirm.confirm":
                        ClickRadio(elem, "true");
                        break;
                    case "inputConfirm.agree":
                        ClickCheck(elem);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 取引約定内容
        /// </summary>
        /// <param name="web"></param>
        /// <param name="prof"></param>
        private void InputValueStipulation(ExtendedWebBrowser web, Profile prof)
        {
            // The agree checkbox is ticked and the agreement, issue and mail-inducement radio
            // groups are all answered "YES"; none of these answers comes from the profile.
            HtmlElementCollection elems = web.Document.GetElementsByTagName("input");

            foreach (HtmlElement elem in elems)
            {
                switch (elem.Name)
                {
                    case "inputConfirmStipulation.agree":
                        ClickCheck(elem);
                        break;
                    case "inputConfirmStipulation.agreement":
                        ClickRadio(elem, "YES");
                        break;
                    case "inputConfirmStipulation.issue":
                        ClickRadio(elem, "YES");
                        break;
                    case "inputConfirmStipulation.mailInducement":
                        ClickRadio(elem, "YES");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// リスク
        /// </summary>
        /// <param name="web"></param>
        /// <param name="prof"></param>
        private void InputValueRisk(ExtendedWebBrowser web, Profile prof)
        {
            // All eight risk confirmations, agree1 through agree8, are answered "true"; any other
            // input is left untouched.
            HtmlElementCollection elems = web.Document.GetElementsByTagName("input");

            foreach (HtmlElement elem in elems)
            {
                switch (elem.Name)
                {
                    case "inputConfirmDealing.agree1":
                        ClickRadio(elem, "true");
                        break;
                    case "inputConfirmDealing.agree2":
                        ClickRadio(elem, "true");
                        break;
                    case "inputConfirmDealing.agree3":
                        ClickRadio(elem, "true");
                        break;
                    case "inputConfirmDealing.agree4":
                        ClickRadio(elem, "true");
                        break;
                    case "inputConfirmDealing.agree5":
                        ClickRadio(elem, "true");
                        break;
                    case "inputConfirmDealing.agree6":
                        ClickRadio(elem, "true");
                        break;
                    case "inputConfirmDealing.agree7":
                        ClickRadio(elem, "true");
                        break;
                    case "inputConfirmDealing.agree8":
                        ClickRadio(elem, "true");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 基本情報（１）
        /// </summary>
        /// <param name="web"></param>
        private void InputValueBase(ExtendedWebBrowser web, Profile prof)
        {
            // Text inputs are filled directly from the profile, and coded profile fields are
            // converted by GetOuterCode before being written or clicked. Select elements are
            // handled in a second pass below, because GetElementsByTagName("input") does not
            // return them.
            HtmlElementCollection elems = web.Document.GetElementsByTagName("input");

            foreach (HtmlElement elem in elems)
            {
                switch (elem.Name)
                {
                    //--情報--
                    case "inputCustomerInfo1.familyName": //苗字
                        elem.SetAttribute("value", prof.LastName);
                        break;
                    case "inputCustomerInfo1.firstName": //名前
                        elem.SetAttribute("value", prof.FirstName);
                        break;
                    case "inputCustomerInfo1.familyNameKana": //苗字フリガナ
                        elem.SetAttribute("value", prof.LastNameKana);
                        break;
                    case "inputCustomerInfo1.firstNameKana": //名前フリガナ
                        elem.SetAttribute("value", prof.FirstNameKana);
                        break;
                    case "inputCustomerInfo1.nationality": //国籍
                        // Nationality, sex, job and FX purpose are stored in the profile as
                        // internal ids. GetOuterCode, called with this.GetType(), returns the
                        // value held in this navigator's column of the matching master entry.
                        elem.SetAttribute("value", masterList.GetOuterCode("国籍", prof.Nationality, this.GetType()));
                        break;
                    case "inputCustomerInfo1.birthYear": //生年月日年
                        // Year, month and day are written as plain numbers without zero padding; a
                        // birth date on day 7 of March gives "3" and "7".
                        elem.SetAttribute("value", prof.BirthDate.Year.ToString());
                        break;
                    case "inputCustomerInfo1.birthMonth": //生年月日月
                        elem.SetAttribute("value", prof.BirthDate.Month.ToString());
                        break;
                    case "inputCustomerInfo1.birthDay": //生年月日日
                        elem.SetAttribute("value", prof.BirthDate.Day.ToString());
                        break;
                    case "inputCustomerInfo1.sex": //性別
                        ClickRadio(elem, masterList.GetOuterCode("性別", prof.Sex, this.GetType()));
                        break;
                    case "inputCustomerInfo1.job": //職業
                        ClickRadio(elem, masterList.GetOuterCode("職業", prof.JobCode, this.GetType()));
                        break;


                    // Each experience pair follows the same rule. The radio is NOT_EXPERIENCED
                    // when the profile's years are exactly 0 and EXPERIENCED otherwise, and the
                    // years box is written only when the years are above 0, so a zero leaves that
                    // box as the page had it.
                    case "inputCustomerInfo1.expStocks": //株式　経験有無
                        if (prof.Stock == 0)
                        {
                            ClickRadio(elem, "NOT_EXPERIENCED");
                        }
                        else
                        {
                            ClickRadio(elem, "EXPERIENCED");
                        }
                        break;
                    case "inputCustomerInfo1.expStocksYears": //株式　年数
                        if (prof.Stock > 0)
                        {
                            elem.SetAttribute("value", prof.Stock.ToString());
                        }
                        break;
                    case "inputCustomerInfo1.expBonds": //公社債　経験有無
                        if (prof.PublicBond == 0)
                        {
                            ClickRadio(elem, "NOT_EXPERIENCED");
                        }
                        else
                        {
                            ClickRadio(elem, "EXPERIENCED");
                        }
                        break;
                    case "inputCustomerInfo1.expBondsYears": //公社債　年数
                        if (prof.PublicBond > 0)
                        {
                            elem.SetAttribute("value", prof.PublicBond.ToString());
                        }
                        break;
                    case "inputCustomerInfo1.expTrust": //投資信託　経験有無
                        // Investment trust experience combines Fund and OtherFund: the radio is
                        // NOT_EXPERIENCED only when both are 0.
                        if (prof.Fund == 0 && prof.OtherFund == 0)
                        {
                            ClickRadio(elem, "NOT_EXPERIENCED");
                        }
                        else
                        {
                            ClickRadio(elem, "EXPERIENCED");
                        }
                        break;
                    case "inputCustomerInfo1.expTrustYears": //投資信託　年数
                        // The years box gets the larger of the two values. For example, Fund 2 and
                        // OtherFund 5 writes "5"; equal values take OtherFund, which is the same
                        // number.
                        if (prof.Fund > 0 || prof.OtherFund > 0)
                        {
                            if (prof.Fund > prof.OtherFund)
                            {
                                elem.SetAttribute("value", prof.Fund.ToString());
                            }
                            else
                            {
                                elem.SetAttribute("value", prof.OtherFund.ToString());
                            }
                        }
                        break;
                    case "inputCustomerInfo1.expFutures": //ＦＸ以外の先物取引　経験有無
                        if (prof.Future == 0)
                        {
                            ClickRadio(elem, "NOT_EXPERIENCED");
                        }
                        else
                        {
                            ClickRadio(elem, "EXPERIENCED");
                        }
                        break;
                    case "inputCustomerInfo1.expFuturesYears": //ＦＸ以外の先物取引　年数
                        if (prof.Future > 0)
                        {
                            elem.SetAttribute("value", prof.Future.ToString());
                        }
                        break;
                    case "inputCustomerInfo1.expDeposit": //外貨ＭＭＦ・外貨預金　経験有無
                        if (prof.ForeignMMF == 0)
                        {
                            ClickRadio(elem, "NOT_EXPERIENCED");
                        }
                        else
                        {
                            ClickRadio(elem, "EXPERIENCED");
                        }
                        break;
                    case "inputCustomerInfo1.expDepositYears": //外貨ＭＭＦ・外貨預金　年数
                        if (prof.ForeignMMF > 0)
                        {
                            elem.SetAttribute("value", prof.ForeignMMF.ToString());
                        }
                        break;
                    case "inputCustomerInfo1.expFx": //ＦＸ取引　経験有無
                        if (prof.FX == 0)
                        {
                            ClickRadio(elem, "NOT_EXPERIENCED");
                        }
                        else
                        {
                            ClickRadio(elem, "EXPERIENCED");
                        }
                        break;
                    case "inputCustomerInfo1.expFxYears": //ＦＸ取引　年数
                        if (prof.FX > 0)
                        {
                            elem.SetAttribute("value", prof.FX.ToString());
                        }
                        break;
                    case "inputCustomerInfo1.expOthers": //その他　経験有無
                        // The "other" experience row on this form is fed from the profile's Margin
                        // years.
                        if (prof.Margin == 0)
                        {
                            ClickRadio(elem, "NOT_EXPERIENCED");
                        }
                        else
                        {
                            ClickRadio(elem, "EXPERIENCED");
                        }
                        break;
                    case "inputCustomerInfo1.expOthersYears": //その他 年数
                        if (prof.Margin > 0)
                        {
                            elem.SetAttribute("value", prof.Margin.ToString());
                        }
                        break;
                    case "inputCustomerInfo1.purpose": //取引の目的
                        ClickRadio(elem, masterList.GetOuterCode("FX取引の目的", prof.FXPurpose, this.GetType()));
                        break;

                    default:
                        break;
               }
            }


            // The second pass covers select elements: income and financial assets are converted
            // through the master, and SelectOption receives the converted value.
            elems = web.Document.GetElementsByTagName("select");

            foreach (HtmlElement elem in elems)
            {
                switch (elem.Name)
                {
                    case "inputCustomerInfo1.income": //年収
                        SelectOption(elem, masterList.GetOuterCode("年収", prof.AnnualIncome, this.GetType()));
                        break;
                    case "inputCustomerInfo1.assets": //金融資産
                        SelectOption(elem, masterList.GetOuterCode("金融資産", prof.Asset, this.GetType()));
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// 基本情報２
        /// </summary>
        /// <param name="web"></param>
        private void InputValueBase2(ExtendedWebBrowser web, Profile prof)
        {
            // Home address, phone, fax, mobile, e-mail, workplace and bank account fields are
            // copied as plain strings. Only the selects below need master lookups.
            HtmlElementCollection elems = web.Document.GetElementsByTagName("input");

            foreach (HtmlElement elem in elems)
            {
                switch (elem.Name)
                {
                    case "inputCustomerInfo2.zip1":
                        elem.SetAttribute("value", prof.ZipCode1);
                        break;
                    case "inputCustomerInfo2.zip2":
                        elem.SetAttribute("value", prof.ZipCode2);
                        break;
                    case "inputCustomerInfo2.addr1":
                        elem.SetAttribute("value", prof.AddressCity);
                        break;
                    case "inputCustomerInfo2.addr2":
                        elem.SetAttribute("value", prof.Address);
                        break;
                    case "inputCustomerInfo2.addr3":
                        elem.SetAttribute("value", prof.AddressBuilding);
                        break;
                    case "inputCustomerInfo2.telNo1":
                        elem.SetAttribute("value", prof.TelHome1);
                        break;
                    case "inputCustomerInfo2.telNo2":
                        elem.SetAttribute("value", prof.TelHome2);
                        break;
                    case "inputCustomerInfo2.telNo3":
                        elem.SetAttribute("value", prof.TelHome3);
                        break;
                    case "inputCustomerInfo2.faxNo1":
                        elem.SetAttribute("value", prof.TelFax1);
                        break;
                    case "inputCustomerInfo2.faxNo2":
                        elem.SetAttribute("value", prof.TelFax2);
                        break;
                    case "inputCustomerInfo2.faxNo3":
                        elem.SetAttribute("value", prof.TelFax3);
                        break;
                    case "inputCustomerInfo2.mobilePhone1":
                        elem.SetAttribute("value", prof.TelPortable1);
                        break;
                    case "inputCustomerInfo2.mobilePhone2":
                        elem.SetAttribute("value", prof.TelPortable2);
                        break;
                    case "inputCustomerInfo2.mobilePhone3":
                        elem.SetAttribute("value", prof.TelPortable3);
                        break;
                    case "inputCustomerInfo2.mailAddress":
                        elem.SetAttribute("value", prof.Email);
                        break;
                    case "inputCustomerInfo2.mailAddressConf":
                        // The confirmation e-mail field gets the same profile value as the address
                        // field, so the two always match.
                        elem.SetAttribute("value", prof.Email);
                        break;
                    case "inputCustomerInfo2.companyName":
                        elem.SetAttribute("value", prof.OfficeName);
                        break;
                    case "inputCustomerInfo2.companyZip1":
                        elem.SetAttribute("value", prof.OfficeZipCode1);
                        break;
                    case "inputCustomerInfo2.companyZip2":
                        elem.SetAttribute("value", prof.OfficeZipCode2);
                        break;
                    case "inputCustomerInfo2.companyAddr1":
                        elem.SetAttribute("value", prof.OfficeCity);
                        break;
                    case "inputCustomerInfo2.companyAddr2":
                        elem.SetAttribute("value", prof.OfficeAddress);
                        break;
                    case "inputCustomerInfo2.companyAddr3":
                        elem.SetAttribute("value", prof.OfficeBuilding);
                        break;
                    case "inputCustomerInfo2.companyTelNo1":
                        elem.SetAttribute("value", prof.OfficeTel1);
                        break;
                    case "inputCustomerInfo2.companyTelNo2":
                        elem.SetAttribute("value", prof.OfficeTel2);
                        break;
                    case "inputCustomerInfo2.companyTelNo3":
                        elem.SetAttribute("value", prof.OfficeTel3);
                        break;
                    case "inputCustomerInfo2.workYears":
                        elem.SetAttribute("value", prof.WorkYears.ToString());
                        break;
                    case "inputCustomerInfo2.bankAccountNumber":
                        elem.SetAttribute("value", prof.BankAccount);
                        break;
                    case "inputCustomerInfo2.consent":
                        // The consent, motivation, motivation detail and document delivery answers
                        // are fixed values, not taken from the profile.
                        ClickRadio(elem, "YES");
                        break;
                    case "inputCustomerInfo2.motivation":
                        ClickRadio(elem, "FROM_OTHER_SITE" );
                        break;
                    case "inputCustomerInfo2.motivationOtherSiteDetail":
                        elem.SetAttribute("value", "http://fxportal.example");
                        break;
                    case "inputCustomerInfo2.confSendMethod":
                        ClickRadio(elem, "POSTAL_WITH_RET_ENV");
                        break;
                    default:
                        break;
                }
            }

            // The home and office prefectures use the same 都道府県 master item with different profile
            // ids; the deposit type comes from 預金種別.
            elems = web.Document.GetElementsByTagName("select");

            foreach (HtmlElement elem in elems)
            {
                switch (elem.Name)
                {
                    case "inputCustomerInfo2.pref":
                        SelectOption(elem, masterList.GetOuterCode("都道府県", prof.PrefCode, this.GetType()));
                        break;
                    case "inputCustomerInfo2.companyPref":
                        SelectOption(elem, masterList.GetOuterCode("都道府県", prof.OfficePrefCode, this.GetType()));
                        break;
                    case "inputCustomerInfo2.bankAccountType":
                        SelectOption(elem, masterList.GetOuterCode("預金種別", prof.Deposit, this.GetType()));
                        break;
                    default:
                        break;
                }
            }

            {
                // When the bankName field is still empty, the button labelled 銀行名、支店名から検索する is
                // invoked through its onClick member, and the method returns after the first
                // matching button. If the field already has a value, nothing is pressed. The
                // surrounding braces keep this elem out of the method's top scope, where C# would
                // reject it for clashing with the foreach variables of the same name.
                HtmlElement elem = web.Document.GetElementById("bankName");
                if (elem.GetAttribute("value") == "")
                {
                    elems = web.Document.GetElementsByTagName("button");
                    foreach (HtmlElement elem2 in elems)
                    {
                        if (elem2.GetAttribute("value") == "銀行名、支店名から検索する")
                        {
                            elem2.InvokeMember("onClick");
                            return;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// 預金口座情報
        /// </summary>
        /// <param name="web"></param>
        private void InputValueBank(ExtendedWebBrowser web, Profile prof)
        {
            // Fills the bank and branch search fields from the profile and presses the search
            // input, all in a single walk over the page's inputs.
            HtmlElementCollection elems = web.Document.GetElementsByTagName("input");

            foreach (HtmlElement elem in elems)
            {
                switch (elem.Name)
                {
                    case "searchName":
                        // Every occurrence of 銀行 or 支店 is removed before searching; for example, a
                        // BankName of "X銀行" becomes "X" and a BranchName of "Y支店" becomes "Y".
                        elem.SetAttribute("value", prof.BankName.Replace("銀行", ""));
                        break;
                    case "searchBranch":
                        elem.SetAttribute("value", prof.BranchName.Replace("支店", ""));
                        break;
                    case "method":
                        // Several inputs can share the name method; only the one whose value is 検索
                        // is clicked.
                        if (elem.GetAttribute("value") == "検索")
                        {
                            elem.InvokeMember("click");
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
