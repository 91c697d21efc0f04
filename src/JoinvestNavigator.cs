/*
 * Clicks through one broker's account-opening pages in an embedded browser and fills their forms
 * from a Profile. Navigate1 clicks through two known pages toward the application. IsOpenNewWindow
 * picks which URLs get a window of their own. InputValue reads the current URL to choose one
 * page-specific fill method. Each form page is filled only once: after filling, its InputPage
 * value is added to the shared _inputHistory list, and later calls on that page do nothing.
 * Whether the address entry page is filled with the home or the office address depends on whether
 * the office page was filled before it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace SpeedAccount
{
    public class JoinvestNavigator : Navigator
    {
        public JoinvestNavigator()
        {
            Title = "ジョインベスト証券";
        }

        /// <summary>
        /// Only two URLs lead to an action; any other page is left alone. Matching is by substring,
        /// so extra text around these URLs still matches.
        /// </summary>
        public override void Navigate1(ExtendedWebBrowser web)
        {
            string curUrl = web.Url.ToString();
            if (curUrl.Contains("https://www.joinvest.jp/landing/splp"))
            {
                // On the landing page the element with id btn1 is clicked, and the method returns
                // at once so the second check is not tried against the same page.
                var btn1 = Web.Document.GetElementById("btn1");
                btn1.InvokeMember("click");
                return;
            }
            // The whole URL, including its encoded query string, must appear for this branch to
            // run; the same parameters in another order would not match.
            if (curUrl.Contains("https://trading.joinvest.jp/oms/ComMulGetControl?cat1=home&cat2=none&burl=offv&dir=other%252Fkouza&file=index%252Ehtml"))
            {
                // Script error dialogs are turned off only around the image click and are turned
                // back on right after it.
                Web.ScriptErrorsSuppressed = true;
                ClickImageLink("kouza_img02");
                Web.ScriptErrorsSuppressed = false;
            }
        }


        public override bool IsOpenNewWindow(string url)
        {
            // about:blank counts as a new-window URL, as does the address selection page; every
            // other URL returns false.
            if (url.Contains("about:blank"))
                return true;
            if (url.Contains("https://account.joinvest.jp/account/ExAddressSelect.do"))
                return true;
            return false;
        }

        /// <summary>
        /// Picks the form by URL substring. A URL that matches no branch, or a page already in the
        /// history, changes nothing.
        /// </summary>
        public override void InputValue(ExtendedWebBrowser web, Profile prof)
        {
            string curUrl = web.Url.ToString();
            if (curUrl.Contains("https://account.joinvest.jp/account/PersonInfoEntry.do"))
            {
                // Each branch fills its page only if that page's InputPage value is not yet in the
                // history, then records it, so a second call on the same page does not overwrite
                // what is there.
                if (!IsAlreadyInput((int)InputPage.PersonInfo))
                {
                    InputValuePersonInfo(web, prof);
                    _inputHistory.Add((int)InputPage.PersonInfo);
                    return;
                }
            }
            else if (curUrl.Contains("https://account.joinvest.jp/account/ExAddressEntry.do"))
            {
                // One address entry URL serves two forms. Before Office is in the history it is
                // filled as the home address (Address1); after that it is filled as the office
                // address (OfficeAddress1). Example: with history PersonInfo, Address1,
                // Occupation, Office, this URL fills the office address.
                if (!IsAlreadyInput((int)InputPage.Office))
                {
                    if (!IsAlreadyInput((int)InputPage.Address1))
                    {
                        InputValueAddress(web, prof);
                        _inputHistory.Add((int)InputPage.Address1);
                        return;
                    }
                }
                else
                {
                    if (!IsAlreadyInput((int)InputPage.OfficeAddress1))
                    {
                        InputValueOfficeAddress(web, prof);
                        _inputHistory.Add((int)InputPage.OfficeAddress1);
                        return;
                    }
                }
            }
            else if (curUrl.Contains("https://account.joinvest.jp/account/OccupationEntry.do"))
            {
                if (!IsAlreadyInput((int)InputPage.Occupation))
                {
                    InputValueOccupation(web, prof);
                    _inputHistory.Add((int)InputPage.Occupation);
                    return;
                }
            }
            else if (curUrl.Contains("https://account.joinvest.jp/account/OfficeEntry.do"))
            {
                // Recording Office here is what moves later visits to the address entry URL over
                // to the office address.
                if (!IsAlreadyInput((int)InputPage.Office))
                {
                    InputValueOffice(web, prof);
                    _inputHistory.Add((int)InputPage.Office);
                    return;
                }
            }
            else if (curUrl.Contains("HouseHolderSelectUnlisted.do"))
            {
                // No fields are filled on this page; only the visit is recorded.
                if (!IsAlreadyInput((int)InputPage.Head))
                {
                    _inputHistory.Add((int)InputPage.Head);
                }
            }
        }
        /// <summary>
        /// Members are numbered from 0 in declaration order and stored as ints in _inputHistory, so
        /// every add and every IsAlreadyInput check must use the same cast.
        /// </summary>
        private enum InputPage
        {
            PersonInfo,
            Address1,
            Address2,
            Occupation,
            Office,
            OfficeAddress1,
            OfficeAddress2,
            Head,
        }
        /// <summary>
        /// Does nothing, because this navigator records history inside InputValue.
        /// </summary>
        public override void SetInputHistory(ExtendedWebBrowser web)
        {

        }

        /// <summary>
        /// Walks every input element once and acts on the ones whose name matches a case; inputs
        /// with other names are skipped. Text fields get a value, the agreement box is checked, and
        /// radio groups go through ClickRadio.
        /// </summary>
        public void InputValuePersonInfo(ExtendedWebBrowser web, Profile prof)
        {
            var inputs = web.Document.GetElementsByTagName("input");
            foreach (HtmlElement item in inputs)
            {
                switch (item.Name)
                {
                    case "agreement":
                        item.SetAttribute("checked", "true");
                        break;
                    case "customer_nm_kj_sei":
                        item.SetAttribute("value", prof.LastName);
                        break;
                    case "customer_nm_kj_mei":
                        item.SetAttribute("value", prof.FirstName);
                        break;
                    case "customer_nm_kn_sei":
                        item.SetAttribute("value", prof.LastNameKana);
                        break;
                    case "customer_nm_kn_mei":
                        item.SetAttribute("value", prof.FirstNameKana);
                        break;
                    case "postcode1":
                        item.SetAttribute("value", prof.ZipCode1);
                        break;
                    case "postcode2":
                        item.SetAttribute("value", prof.ZipCode2);
                        break;
                    case "tel1":
                        item.SetAttribute("value", prof.TelHome1);
                        break;
                    case "tel2":
                        item.SetAttribute("value", prof.TelHome2);
                        break;
                    case "tel3":
                        item.SetAttribute("value", prof.TelHome3);
                        break;
                    case "mobile_tel1":
                        item.SetAttribute("value", prof.TelPortable1);
                        break;
                    case "mobile_tel2":
                        item.SetAttribute("value", prof.TelPortable2);
                        break;
                    case "mobile_tel3":
                        item.SetAttribute("value", prof.TelPortable3);
                        break;
                    case "fax1":
                        item.SetAttribute("value", prof.TelFax1);
                        break;
                    case "fax2":
                        item.SetAttribute("value", prof.TelFax2);
                        break;
                    case "fax3":
                        item.SetAttribute("value", prof.TelFax3);
                        break;
                    // Each radio in a group is its own input with the same name, so ClickRadio
                    // runs once per radio and clicks only the one whose value equals the given
                    // code. Example: if BirthEra gives "3", only the radio with value 3 is
                    // clicked.
                    case "birthday_era":
                        ClickRadio(item, prof.BirthEra.ToString());
                        break;
                    case "birthday_year":
                        // The year comes from BirthJpYear, while month and day come from BirthDate
                        // without zero padding, so March 5 gives "3" and "5".
                        item.SetAttribute("value", prof.BirthJpYear.ToString());
                        break;
                    case "birthday_month":
                        item.SetAttribute("value", prof.BirthDate.Month.ToString());
                        break;
                    case "birthday_day":
                        item.SetAttribute("value", prof.BirthDate.Day.ToString());
                        break;
                    case "sex_kbn":
                        ClickRadio(item, prof.Sex.ToString());
                        break;
                    case "nationality_cd":
                        // Nationality always picks the radio with value "1" and is not taken from
                        // the profile.
                        ClickRadio(item, "1");
                        break;
                    case "mail_address1":
                        item.SetAttribute("value", prof.Email);
                        break;
                    case "mail_send_agree_kbn":
                        // The profile's mail setting is mapped through masterList, keyed by this
                        // class's type, so the code passed to ClickRadio matches this site's radio
                        // values.
                        ClickRadio(item, masterList.GetOuterCode("メール受信", prof.MailReceive, GetType()));
                        break;
                }
            }
            // This runs after the loop, so the postcode fields already hold their values when the
            // image is clicked.
            ClickImageLink("住所を検索する");
        }

        /// <summary>
        /// Fills four address text inputs from the home address and building, in both plain and
        /// kana forms. Each value is converted to full-width characters with StrConv Wide, so "2-3"
        /// becomes "２－３".
        /// </summary>
        public void InputValueAddress(ExtendedWebBrowser web, Profile prof)
        {
            var inputs = web.Document.GetElementsByTagName("input");
            foreach (HtmlElement item in inputs)
            {
                switch (item.Name)
                {
                    case "search_sub_address_kj1":
                        item.SetAttribute("value", Strings.StrConv(prof.Address, VbStrConv.Wide));
                        break;
                    case "search_sub_address_kj2":
                        item.SetAttribute("value", Strings.StrConv(prof.AddressBuilding, VbStrConv.Wide));
                        break;
                    case "search_sub_address_kn1":
                        item.SetAttribute("value", Strings.StrConv(prof.AddressKana, VbStrConv.Wide));
                        break;
                    case "search_sub_address_kn2":
                        item.SetAttribute("value", Strings.StrConv(prof.AddressBuildingKana, VbStrConv.Wide));
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same input names as InputValueAddress but takes the office fields. It runs on
        /// the same address URL once Office is in the history.
        /// </summary>
        public void InputValueOfficeAddress(ExtendedWebBrowser web, Profile prof)
        {
            var inputs = web.Document.GetElementsByTagName("input");
            foreach (HtmlElement item in inputs)
            {
                switch (item.Name)
                {
                    case "search_sub_address_kj1":
                        item.SetAttribute("value", Strings.StrConv(prof.OfficeAddress, VbStrConv.Wide));
                        break;
                    case "search_sub_address_kj2":
                        item.SetAttribute("value", Strings.StrConv(prof.OfficeBuilding, VbStrConv.Wide));
                        break;
                    case "search_sub_address_kn1":
                        item.SetAttribute("value", Strings.StrConv(prof.OfficeAddressKana, VbStrConv.Wide));
                        break;
                    case "search_sub_address_kn2":
                        item.SetAttribute("value", Strings.StrConv(prof.OfficeBuildingKana, VbStrConv.Wide));
                        break;
                }
            }
        }

        /// <summary>
        /// Only the job radio group is set: JobCode is mapped through masterList to this site's
        /// value, and ClickRadio clicks the radio that matches.
        /// </summary>
        public void InputValueOccupation(ExtendedWebBrowser web, Profile prof)
        {
            var inputs = web.Document.GetElementsByTagName("input");
            foreach (HtmlElement item in inputs)
            {
                switch (item.Name)
                {
                    case "office_job_kbn":
                        ClickRadio(item, masterList.GetOuterCode("職業", prof.JobCode, GetType()));
                        break;
                }
            }
        }

        /// <summary>
        /// Sets company, department, position, phone and postcode fields as stored, with no width
        /// conversion. After all values are in place, it clicks the same image as the personal info
        /// page.
        /// </summary>
        public void InputValueOffice(ExtendedWebBrowser web, Profile prof)
        {
            var inputs = web.Document.GetElementsByTagName("input");
            foreach (HtmlElement item in inputs)
            {
                switch (item.Name)
                {
                    case "company_nm":
                        item.SetAttribute("value", prof.OfficeName);
                        break;
                    case "office_dept":
                        item.SetAttribute("value", prof.OfficeSection);
                        break;
                    case "office_position":
                        item.SetAttribute("value", prof.OfficePosition);
                        break;
                    case "office_tel1":
                        item.SetAttribute("value", prof.OfficeTel1);
                        break;
                    case "office_tel2":
                        item.SetAttribute("value", prof.OfficeTel2);
                        break;
                    case "office_tel3":
                        item.SetAttribute("value", prof.OfficeTel3);
                        break;
                    case "office_postcode1":
                        item.SetAttribute("value", prof.OfficeZipCode1);
                        break;
                    case "office_postcode2":
                        item.SetAttribute("value", prof.OfficeZipCode2);
                        break;
                }
            }
            ClickImageLink("住所を検索する");
        }

        public override string GetNavigateComment(ExtendedWebBrowser web)
        {
            return string.Empty;
        }
    }
}
