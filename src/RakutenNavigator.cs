/*
 * Automates the Rakuten securities account application in the embedded browser. Navigate1 matches
 * the current URL and takes one step through the link pages toward the application. InputValue
 * picks a page by the first form's action, fills it from a Profile and records it in the inherited
 * _inputHistory. On the bank page it clicks a button that opens the bank search page.
 * IsOpenNewWindow marks that page for a new window, and InputValue fills it under the empty-action
 * case. GetNavigateComment supplies the instruction text shown to the user for the current page.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SpeedAccount
{
	public class RakutenNavigator : Navigator
	{
		/// <summary>
		/// Keys for _inputHistory, cast to int. BankCode and BranchCode are the bank and branch
		/// search pages, not forms of the main application.
		/// </summary>
		private enum InputPage
		{
			Personal1,
			Personal2,
			Office,
			Bank,
			BankCode,
			BranchCode,
			Service,
			InvestQuestion
		}

		public RakutenNavigator()
		{
			Title = "楽天証券";
		}
		/// <summary>
		/// Reads the URL from the Web property, not from the web parameter, and does one step per
		/// call; a URL matching none of the branches does nothing. The portal index opens the
		/// Rakuten link, the portal's Rakuten page navigates on, and the start pages click through
		/// to the account page.
		/// </summary>
		public override void Navigate1(ExtendedWebBrowser web)
		{
			string url = Web.Url.ToString();

			if (url == "http://portal.example/index.html")
				ClickLink("楽天証券");
			else if (url == "http://portal.example/securities/rakuten.html")
				web.Navigate("http://px.a8.net/svt/ejp?a8mat=AFFILIATE_ID");
			else if (url.Contains("http://www.rakuten-sec.co.jp/ITS/start/"))
			{
				// Two image buttons are clicked in turn from the same start page.
				ClickImageLink("/ITS/start/common/image/btn_apply.gif");
				ClickImageLink("image/ms_btn01.jpg");
			}
			else if (url.Contains("http://marketspeed.jp/?aid=AC"))
				ClickImageLink("img/home_btn_account.gif");
			else if (url.Contains("https://www.rakuten-sec.co.jp/web/account/"))
				ClickImageLink("images/index_btn_sq.gif");
			else if (url.Contains("https://www.rakuten-sec.co.jp/ITS/rakuten_g/start/"))
				web.Navigate("https://www.rakuten-sec.co.jp/web/account/");
		}

		/// <summary>
		/// True only for the bank and branch search pages, so they open in their own window;
		/// InputValue then reaches them through the empty-action case.
		/// </summary>
		public override bool IsOpenNewWindow(string url)
		{
			if (url.Contains("https://account.rakuten-sec.co.jp/AccountCreate/bankSearchFormInit.do"))
				return true;				
			if (url.Contains("https://account.rakuten-sec.co.jp/AccountCreate/bankBranchSearchFormInit.do"))
				return true;

			return false;
		}

		public override void InputValue(ExtendedWebBrowser web, Profile prof)
		{
			string url = web.Url.ToString();

			// Forms is indexed at 0 below, so the page is expected to contain at least one form.
			HtmlElementCollection col = web.Document.Forms;

			foreach (HtmlElement elm in col)
			{
				Console.WriteLine(elm.GetAttribute("action"));
			}
			// The first form's action names the page. For example
			// "/AccountCreate/officeFormInput.do" selects the Office filler, and a first form with
			// an empty action leads to the search-page case.
			string action = col[0].GetAttribute("action");

			switch (action)
			{
				case "/AccountCreate/personalFormInput.do":
					// Each case returns early if its page is already recorded, and records it
					// after filling, so a reload of a filled page leaves the user's edits alone.
					if (IsAlreadyInput((int)InputPage.Personal1)) return;
					InputValuePersonal1(web, prof);
					_inputHistory.Add((int)InputPage.Personal1);
					break;
				case "/AccountCreate/personalFormInput2.do":
					if (IsAlreadyInput((int)InputPage.Personal2)) return;
					InputValuePersonal2(web, prof);
					_inputHistory.Add((int)InputPage.Personal2);
					break;
				case "/AccountCreate/officeFormInput.do":
					if (IsAlreadyInput((int)InputPage.Office)) return;
					InputValueOffice(web, prof);
					_inputHistory.Add((int)InputPage.Office);
					break;
				case "/AccountCreate/paymentBankFormInput.do":
					if (IsAlreadyInput((int)InputPage.Bank)) return;
					InputValueBank(web, prof);
					_inputHistory.Add((int)InputPage.Bank);

					// Bank was recorded just above, so a later load of this page returns at the
					// Bank check and never reaches this click again. Until BankCode is recorded,
					// the first visit clicks the bank search button.
					if (IsAlreadyInput((int)InputPage.BankCode)) return;

					ClickBankCodeButton(web);
					break;
				case "/AccountCreate/applicationServiceFormInput.do":
					if (IsAlreadyInput((int)InputPage.Service)) return;
					InputValueService(web, prof);
					_inputHistory.Add((int)InputPage.Service);
					break;
				case "/AccountCreate/investmentQuestionFormInput.do":
					if (IsAlreadyInput((int)InputPage.InvestQuestion)) return;
					InputValueInvestQuestion(web, prof);
					_inputHistory.Add((int)InputPage.InvestQuestion);
					break;
				case "":
					// The bank search page must carry accountType=0 in its query. The branch
					// search page below is matched by its path alone.
					if(url.Contains(
						"https://account.rakuten-sec.co.jp/AccountCreate/bankSearchFormInit.do?accountType=0"))
					{
						if(IsAlreadyInput((int)InputPage.BankCode)) return;
						InputValueBankCode(web, prof);
						_inputHistory.Add((int)InputPage.BankCode);
					}
					else if(url.Contains(
						"https://account.rakuten-sec.co.jp/AccountCreate/bankBranchSearchFormInit.do"))
					{
						if (IsAlreadyInput((int)InputPage.BranchCode)) return;
						InputValueBranchCode(web, prof);
						_inputHistory.Add((int)InputPage.BranchCode);
					}
					break;
			}

		}

		/// <summary>
		/// Starts from a general "check and click Next" message. The first matching URL replaces
		/// it: the application top page asks the user to reorder contact priorities, and the
		/// personal form asks for a final check before applying.
		/// </summary>
		public override string GetNavigateComment(ExtendedWebBrowser web)
		{
			string url = Web.Url.ToString();

			string comment = "内容を確認して「次へ」をクリックしてください。";
			if (url.Contains(
				"https://account.rakuten-sec.co.jp/ApplicationTop/applicationInit.do?"))
			{
				comment = "必要に応じて連絡先の優先順位を変更してください。"
					+ "問題がなければ「次へ」をクリックしてください。";
				return comment;
			}
			if (url.Contains(
				"https://account.rakuten-sec.co.jp/AccountCreate/personalFormInput.do"))
			{
				comment = "内容を確認して問題がなければ「申込」をクリックしてください。";
				return comment;
			}

			return comment;
		}

		/// <summary>
		/// Left empty because InputValue records each page itself.
		/// </summary>
		public override void SetInputHistory(ExtendedWebBrowser web)
		{
		}

		/// <summary>
		/// Walks every input, then every select, and fills by element name; elements with other
		/// names are left untouched. The email goes into both mail and its confirmation field
		/// mailRe.
		/// </summary>
		private void InputValuePersonal1(ExtendedWebBrowser web, Profile prof)
		{
			// inputタグ
			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "accountBean.privacyPolicyAgeementCheck":
						ClickCheck (elm);
						break;
					case "accountBean.clientLastName":
						elm.SetAttribute("value", prof.LastName);
						break;
					case "accountBean.clientFirstName":
						elm.SetAttribute("value", prof.FirstName);
						break;
					case "accountBean.clientLastNameKana":
						elm.SetAttribute("value", prof.LastNameKana);
						break;
					case "accountBean.clientFirstNameKana":
						elm.SetAttribute("value", prof.FirstNameKana);
						break;
					case "accountBean.genderKbn":
						// Radio and option values here are not the profile's own values. They come
						// from masterList.GetOuterCode, given a category label, the profile value
						// and this navigator's type.
						ClickRadio(elm, masterList.GetOuterCode("性別", prof.Sex, this.GetType()));
						break;
					case "accountBean.nationalityKbn":
						ClickRadio(elm, "1");
						break;
					case "accountBean.birthYear":
						// The year field takes the Japanese era year; the era itself is chosen
						// from the select below.
						elm.SetAttribute("value", prof.BirthJpYear.ToString());
						break;
					case "accountBean.postCode1":
						elm.SetAttribute("value", prof.ZipCode1);
						break;
					case "accountBean.postCode2":
						elm.SetAttribute("value", prof.ZipCode2);
						break;
					case "accountBean.addressCity":
						elm.SetAttribute("value", prof.AddressCity);
						break;
					case "accountBean.addressTown":
						elm.SetAttribute("value", prof.Address);
						break;
					case "accountBean.addressBldg":
						elm.SetAttribute("value", prof.AddressBuilding);
						break;
					case "accountBean.addressCityKana":
						elm.SetAttribute("value", prof.AddressCityKana);
						break;
					case "accountBean.addressTownKana":
						elm.SetAttribute("value", prof.AddressKana);
						break;
					case "accountBean.addressBldgKana":
						elm.SetAttribute("value", prof.AddressBuildingKana);
						break;
					case "accountBean.telNo1":
						elm.SetAttribute("value", prof.TelHome1);
						break;
					case "accountBean.telNo2":
						elm.SetAttribute("value", prof.TelHome2);
						break;
					case "accountBean.telNo3":
						elm.SetAttribute("value", prof.TelHome3);
						break;
					case "accountBean.mobilePhoneNo1":
						elm.SetAttribute("value", prof.TelPortable1);
						break;
					case "accountBean.mobilePhoneNo2":
						elm.SetAttribute("value", prof.TelPortable2);
						break;
					case "accountBean.mobilePhoneNo3":
						elm.SetAttribute("value", prof.TelPortable3);
						break;
					case "accountBean.mail":
						elm.SetAttribute("value", prof.Email);
						break;
					case "accountBean.mailRe":
						elm.SetAttribute("value", prof.Email);
						break;
				}
			}
			// selectタグ
			col = web.Document.GetElementsByTagName("select");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "accountBean.birthCal":
						SelectOption(elm, masterList.GetOuterCode("和暦", prof.BirthEra, this.GetType()));
						break;
					case "accountBean.birthMonth":
						// Month and day are passed without zero padding, so 5 March gives "3" and
						// "5".
						SelectOption(elm, prof.BirthDate.Month.ToString());
						break;
					case "accountBean.birthDay":
						SelectOption(elm, prof.BirthDate.Day.ToString());
						break;
					case "accountBean.prefectureCd":
						SelectOption(elm, masterList.GetOuterCode("都道府県", prof.PrefCode, this.GetType()));
						break;
					// The three contact priorities get fixed option values; the application top
					// page later asks the user to change them if needed.
					case "accountBean.contactPriority1":
						SelectOption(elm, "4");
						break;
					case "accountBean.contactPriority2":
						SelectOption(elm, "1");
						break;
					case "accountBean.contactPriority3":
						SelectOption(elm, "5");
						break;
				}
			}
		}

		/// <summary>
		/// Sets only the occupation select; all other fields on this page are left to the user.
		/// </summary>
		private void InputValuePersonal2(ExtendedWebBrowser web, Profile prof)
		{
			// selectタグ
			HtmlElementCollection col = web.Document.GetElementsByTagName("select");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "accountBean.jobCode":
						SelectOption(elm, masterList.GetOuterCode("職業", prof.JobCode, this.GetType()));
						break;
				}
			}
		}
		/// <summary>
		/// Sets jobDscrCd, birth month and day, and occupation whichever of input or select the
		/// page uses. On this page the contact priorities are radio buttons with fixed values 1, 2
		/// and 3.
		/// </summary>
		private void InputValueOffice(ExtendedWebBrowser web, Profile prof)
		{
			// inputタグ
			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "accountBean.jobDscrCd":
						elm.SetAttribute("value", prof.OfficeCode);
						break;
					case "accountBean.office":
						elm.SetAttribute("value", prof.OfficeName);
						break;
					case "accountBean.post":
						elm.SetAttribute("value", prof.OfficeSection);
						break;
					case "accountBean.position":
						elm.SetAttribute("value", prof.OfficePosition);
						break;
					case "accountBean.busTelNo1":
						elm.SetAttribute("value", prof.OfficeTel1);
						break;
					case "accountBean.busTelNo2":
						elm.SetAttribute("value", prof.OfficeTel2);
						break;
					case "accountBean.busTelNo3":
						elm.SetAttribute("value", prof.OfficeTel3);
						break;

					case "accountBean.contactPriority1":
						ClickRadio(elm, "1");
						break;
					case "accountBean.contactPriority2":
						ClickRadio(elm, "2");
						break;
					case "accountBean.contactPriority3":
						ClickRadio(elm, "3");
						break;
				}
			}
			// selectタグ
			col = web.Document.GetElementsByTagName("select");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "accountBean.jobDscrCd":
						SelectOption(elm, prof.OfficeCode);
						break;

					case "accountBean.birthMonth":
						SelectOption(elm, prof.BirthDate.Month.ToString());
						break;
					case "accountBean.birthDay":
						SelectOption(elm, prof.BirthDate.Day.ToString());
						break;

					case "accountBean.jobCode":
						SelectOption(elm, masterList.GetOuterCode("職業", prof.JobCode, this.GetType()));
						break;
				}
			}
		}
		/// <summary>
		/// Bank code radio is fixed to "-1", the deposit type comes from the lookup, and the
		/// account number is copied; bank name and code are set later on the search page.
		/// </summary>
		private void InputValueBank(ExtendedWebBrowser web, Profile prof)
		{
			// inputタグ
			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "accountBean.bankCode":
						ClickRadio(elm, "-1");
						break;
					case "accountBean.depositItem":
						ClickRadio(elm, 
							masterList.GetOuterCode("預金種別", prof.Deposit, this.GetType()));
						break;
					case "accountBean.accountNo":
						elm.SetAttribute("value", prof.BankAccount);
						break;
				}
			}
		}
		/// <summary>
		/// Sets only the specific-account radio, through the lookup.
		/// </summary>
		private void InputValueService(ExtendedWebBrowser web, Profile prof)
		{
			// inputタグ
			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "accountBean.spaAccountCheck":
						ClickRadio(elm, masterList.GetOuterCode("特定口座", prof.SpecificAccount, this.GetType()));
						break;
				}
			}
		}
		/// <summary>
		/// Purpose and assets are single radio groups. The interest and experience checkboxes are
		/// decided one element at a time by the two helpers below.
		/// </summary>
		private void InputValueInvestQuestion(ExtendedWebBrowser web, Profile prof)
		{
			// inputタグ
			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "accountBean.investPurposes":
						ClickRadio(elm, masterList.GetOuterCode("投資の目的", prof.Purpose, this.GetType()));
						break;
					case "accountBean.assetRange":
						ClickRadio(elm, masterList.GetOuterCode("金融資産", prof.Asset, this.GetType()));
						break;
					case "accountBean.interest":

						SetInterestTrade(elm, prof);

						break;
					case "accountBean.investExp":

						SetInvestExp(elm, prof);

						break;
				}
			}
		}
		/// <summary>
		/// Strips "interest_" from the checkbox id and compares the rest with the looked-up code.
		/// For example, id "interest_3" becomes "3" and is checked when the lookup returns "3". It
		/// only ever checks, never unchecks, so at most one box per call set is affected.
		/// </summary>
		private void SetInterestTrade(HtmlElement element, Profile prof)
		{
			string value = masterList.GetOuterCode("興味のある取引", prof.InterestTrade, this.GetType());

			string id = element.Id;
			id = id.Replace("interest_", "");
			id = id.Trim();

			if (value == id)
				element.SetAttribute("checked", "true");
		}

		/// <summary>
		/// investExp_1 follows the NoInvestExp flag; the others are checked when the matching
		/// profile count is above zero. For example, Stock = 2 checks investExp_2. Boxes whose
		/// condition fails keep their current state.
		/// </summary>
		private void SetInvestExp(HtmlElement element, Profile prof)
		{
			switch (element.Id)
			{
				case "investExp_1":
					if(prof.NoInvestExp)
						element.SetAttribute("checked", "true");
					break;
				case "investExp_2":
					if (prof.Stock > 0)
						element.SetAttribute("checked", "true");
					break;
				case "investExp_3":
					if (prof.Margin > 0)
						element.SetAttribute("checked", "true");
					break;
				case "investExp_4":
					if (prof.MMF > 0)
						element.SetAttribute("checked", "true");
					break;
				case "investExp_5":
					if (prof.OtherFund > 0)
						element.SetAttribute("checked", "true");
					break;
				case "investExp_6":
					if (prof.Fund > 0)
						element.SetAttribute("checked", "true");
					break;
				case "investExp_7":
					if (prof.ForeignMMF > 0)
						element.SetAttribute("checked", "true");
					break;
				case "investExp_8":
					if (prof.ForeignStock > 0)
						element.SetAttribute("checked", "true");
					break;
				case "investExp_9":
					if (prof.Future > 0)
						element.SetAttribute("checked", "true");
					break;
			}
		}
		/// <summary>
		/// Clicks every input named selectBank, which opens the bank search page handled by
		/// InputValueBankCode.
		/// </summary>
		private void ClickBankCodeButton(ExtendedWebBrowser web)
		{
			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "selectBank":
						elm.InvokeMember("click");
						break;
				}
			}
		}
		/// <summary>
		/// Same as ClickBankCodeButton, for inputs named selectBranch.
		/// </summary>
		private void ClickBranchCodeButton(ExtendedWebBrowser web)
		{
			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "selectBranch":
						elm.InvokeMember("click");
						break;
				}
			}
		}
		/// <summary>
		/// Hands bank name and code to the page's own valueSet script, then clicks back. The order
		/// matters: the values must be set before the page is left.
		/// </summary>
		private void InputValueBankCode(ExtendedWebBrowser web, Profile prof)
		{
			web.Document.InvokeScript("valueSet", new object[] { prof.BankName, prof.BankCode });

			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "back":
						elm.InvokeMember("click");
						break;
				}
			}

		}
		/// <summary>
		/// Same steps as InputValueBankCode, with the branch name and code passed to valueSet.
		/// </summary>
		private void InputValueBranchCode(ExtendedWebBrowser web, Profile prof)
		{
			web.Document.InvokeScript("valueSet", new object[] { prof.BranchName, prof.BranchCode });
		
			HtmlElementCollection col = web.Document.GetElementsByTagName("input");
			foreach (HtmlElement elm in col)
			{
				switch (elm.Name)
				{
					case "back":
						elm.InvokeMember("click");
						break;
				}
			}
		
		}

	}
}
