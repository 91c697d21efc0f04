using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

using System.Windows.Forms;

namespace SpeedAccount
{
    //プロフィール
    public class Profile
    {
        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 保存バージョン（コードマスターのバージョン）
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// 選択されている
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// 姓
        /// </summary>
        public string LastName { get; set; } = string.Empty;

        /// <summary>
        /// 名
        /// </summary>
        public string FirstName { get; set; } = string.Empty;

        /// <summary>
        /// 姓（フリガナ）
        /// </summary>
        public string LastNameKana { get; set; } = string.Empty;

        /// <summary>
        /// 名（フリガナ）
        /// </summary>
        public string FirstNameKana { get; set; } = string.Empty;

        /// <summary>
        /// 性別（コードマスター）
        /// </summary>
        public int Sex { get; set; }

        /// <summary>
        /// 生年月日
        /// </summary>
        public DateTime BirthDate { get; set; }

        /// <summary>
        /// 国籍（コードマスター）
        /// </summary>
        public int Nationality { get; set; }

        /// <summary>
        /// メールアドレス
        /// </summary>
        public string Email { get; set; } = string.Empty;

        /// <summary>
        /// メール受信（コードマスター）
        /// </summary>
        public int MailReceive { get; set; }

        /// <summary>
        /// 郵便番号（上3桁）
        /// </summary>
        public string ZipCode1 { get; set; } = string.Empty;

        /// <summary>
        /// 郵便番号（下4桁）
        /// </summary>
        public string ZipCode2 { get; set; } = string.Empty;

        /// <summary>
        /// 都道府県（コードマスター）
        /// </summary>
        public int PrefCode { get; set; }

        /// <summary>
        /// 市区町村
        /// </summary>
        public string AddressCity { get; set; } = string.Empty;

        /// <summary>
        /// 市区町村（フリガナ）
        /// </summary>
        public string AddressCityKana { get; set; } = string.Empty;

        /// <summary>
        /// 町名・番地
        /// </summary>
        public string Address { get; set; } = string.Empty;

        /// <summary>
        /// 町名・番地（フリガナ）
        /// </summary>
        public string AddressKana { get; set; } = string.Empty;

        /// <summary>
        /// 建物名
        /// </summary>
        public string AddressBuilding { get; set; } = string.Empty;

        /// <summary>
        /// 建物名（フリガナ）
        /// </summary>
        public string AddressBuildingKana { get; set; } = string.Empty;

        /// <summary>
        /// 自宅電話（市外局番）
        /// </summary>
        public string TelHome1 { get; set; } = string.Empty;

        /// <summary>
        /// 自宅電話（市内局番）
        /// </summary>
        public string TelHome2 { get; set; } = string.Empty;

        /// <summary>
        /// 自宅電話（番号）
        /// </summary>
        public string TelHome3 { get; set; } = string.Empty;

        /// <summary>
        /// 携帯電話（先頭）
        /// </summary>
        public string TelPortable1 { get; set; } = string.Empty;

        /// <summary>
        /// 携帯電話（中間）
        /// </summary>
        public string TelPortable2 { get; set; } = string.Empty;

        /// <summary>
        /// 携帯電話（末尾）
        /// </summary>
        public string TelPortable3 { get; set; } = string.Empty;

        /// <summary>
        /// FAX（市外局番）
        /// </summary>
        public string TelFax1 { get; set; } = string.Empty;

        /// <summary>
        /// FAX（市内局番）
        /// </summary>
        public string TelFax2 { get; set; } = string.Empty;

        /// <summary>
        /// FAX（番号）
        /// </summary>
        public string TelFax3 { get; set; } = string.Empty;

        /// <summary>
        /// 職業（コードマスター）
        /// </summary>
        public int JobCode { get; set; }

        /// <summary>
        /// 業種（コードマスター）
        /// </summary>
        public int JobIndustry { get; set; }

        /// <summary>
        /// 勤務先の職種コード
        /// </summary>
        public string OfficeCode { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先名
        /// </summary>
        public string OfficeName { get; set; } = string.Empty;

        /// <summary>
        /// 部署
        /// </summary>
        public string OfficeSection { get; set; } = string.Empty;

        /// <summary>
        /// 役職
        /// </summary>
        public string OfficePosition { get; set; } = string.Empty;

        /// <summary>
        /// 勤続年数
        /// </summary>
        public int WorkYears { get; set; }

        /// <summary>
        /// 勤務先の郵便番号（上3桁）
        /// </summary>
        public string OfficeZipCode1 { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先の郵便番号（下4桁）
        /// </summary>
        public string OfficeZipCode2 { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先の都道府県（コードマスター）
        /// </summary>
        public int OfficePrefCode { get; set; }

        /// <summary>
        /// 勤務先の市区町村
        /// </summary>
        public string OfficeCity { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先の町名・番地
        /// </summary>
        public string OfficeAddress { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先の町名・番地（フリガナ）
        /// </summary>
        public string OfficeAddressKana { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先の建物名
        /// </summary>
        public string OfficeBuilding { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先の建物名（フリガナ）
        /// </summary>
        public string OfficeBuildingKana { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先電話（市外局番）
        /// </summary>
        public string OfficeTel1 { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先電話（市内局番）
        /// </summary>
        public string OfficeTel2 { get; set; } = string.Empty;

        /// <summary>
        /// 勤務先電話（番号）
        /// </summary>
        public string OfficeTel3 { get; set; } = string.Empty;

        /// <summary>
        /// 年収（コードマスター）
        /// </summary>
        public int AnnualIncome { get; set; }

        /// <summary>
        /// 金融資産（コードマスター）
        /// </summary>
        public int Asset { get; set; }

        /// <summary>
        /// 収入源（コードマスター）
        /// </summary>
        public int IncomeSource { get; set; }

        /// <summary>
        /// 投資の目的（コードマスター）
        /// </summary>
        public int Purpose { get; set; }

        /// <summary>
        /// FX取引の目的（コードマスター）
        /// </summary>
        public int FXPurpose { get; set; }

        /// <summary>
        /// 興味のある取引（コードマスター）
        /// </summary>
        public int InterestTrade { get; set; }

        /// <summary>
        /// 特定口座（コードマスター）
        /// </summary>
        public int SpecificAccount { get; set; }

        /// <summary>
        /// 銀行名
        /// </summary>
        public string BankName { get; set; } = string.Empty;

        /// <summary>
        /// 銀行コード
        /// </summary>
        public string BankCode { get; set; } = string.Empty;

        /// <summary>
        /// 支店名
        /// </summary>
        public string BranchName { get; set; } = string.Empty;

        /// <summary>
        /// 支店コード
        /// </summary>
        public string BranchCode { get; set; } = string.Empty;

        /// <summary>
        /// 預金種別（コードマスター）
        /// </summary>
        public int Deposit { get; set; }

        /// <summary>
        /// 口座番号
        /// </summary>
        public string BankAccount { get; set; } = string.Empty;

        /// <summary>
        /// 投資経験なし
        /// </summary>
        public bool NoInvestExp { get; set; }

        /// <summary>
        /// 株式の経験年数
        /// </summary>
        public int Stock { get; set; }

        /// <summary>
        /// 信用取引の経験年数
        /// </summary>
        public int Margin { get; set; }

        /// <summary>
        /// 公社債の経験年数
        /// </summary>
        public int PublicBond { get; set; }

        /// <summary>
        /// 投資信託の経験年数
        /// </summary>
        public int Fund { get; set; }

        /// <summary>
        /// その他の投資信託の経験年数
        /// </summary>
        public int OtherFund { get; set; }

        /// <summary>
        /// MMFの経験年数
        /// </summary>
        public int MMF { get; set; }

        /// <summary>
        /// 外貨MMF・外貨預金の経験年数
        /// </summary>
        public int ForeignMMF { get; set; }

        /// <summary>
        /// 外国株式の経験年数
        /// </summary>
        public int ForeignStock { get; set; }

        /// <summary>
        /// FX取引の経験年数
        /// </summary>
        public int FX { get; set; }

        /// <summary>
        /// 指数オプションの経験年数
        /// </summary>
        public int Option { get; set; }

        /// <summary>
        /// 先物取引の経験年数
        /// </summary>
        public int Future { get; set; }

        /// <summary>
        /// 生年月日の元号（和暦の元号番号、5 = 令和）
        /// </summary>
        [Browsable(false)]
        public int BirthEra
        {
            // Read-only, so XmlSerializer leaves it out of the saved file and it always follows
            // BirthDate. JapaneseCalendar throws for dates before its supported range, which
            // includes an unset default DateTime.
            get { return _japaneseCalendar.GetEra(BirthDate); }
        }

        /// <summary>
        /// 生年月日の和暦の年
        /// </summary>
        [Browsable(false)]
        public int BirthJpYear
        {
            // This is the year within the era, counted from 1 at the start of each era.
            get { return _japaneseCalendar.GetYear(BirthDate); }
        }

        /// <summary>
        /// One calendar is shared by all instances, and both era properties only read from it.
        /// </summary>
        private static readonly JapaneseCalendar _japaneseCalendar = new JapaneseCalendar();

        /// <summary>
        /// プロパティ名で値を取得または設定します（設定する値はプロパティの型に変換する）。
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public object this[string propertyName]
        {
            // Lookup uses the exact, case-sensitive public property name. An unknown name makes
            // GetProperty return null, and this call then throws.
            get { return GetType().GetProperty(propertyName).GetValue(this, null); }
            set
            {
                PropertyInfo property = GetType().GetProperty(propertyName);
                // Convert.ChangeType converts the value to the property's type, so this["Stock"] =
                // "3" stores the int 3. Text that does not parse throws, and null cannot become an
                // int or DateTime.
                property.SetValue(this, Convert.ChangeType(value, property.PropertyType), null);
            }
        }
    }

    //プロフィール一覧
    public class ProfileList : List<Profile>
    {
        /// <summary>
        /// XmlSerializer writes a collection class only as its items, so neither Profiles nor Pass
        /// is stored in the file.
        /// </summary>
        public ProfileList Profiles { get; set; }

        /// <summary>
        /// ファイルからデータを取得する
        /// </summary>
        public void DeserializeData()
        {
            if (File.Exists(Constants.ProfileFilePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ProfileList));
                FileStream fs = new FileStream(Constants.ProfileFilePath, FileMode.Open);

                // The list is cleared before Deserialize runs, so a file that fails to parse
                // leaves it empty.
                this.Clear();
                this.AddRange((ProfileList)serializer.Deserialize(fs));

                fs.Close();
            }

            Authentication.DecryptFile(Constants.ProfileFilePath + ".enc", this.Pass);

        }

        /// <summary>
        /// データをファイルに書き出す
        /// </summary>
        public void SerializeData()
        {
            //--確認--
            if (this.Count > 0)
            {
                // An empty list never writes, so removing the last profile leaves the previous
                // file on disk. When there are items, FileMode.Create truncates the existing file
                // before writing.
                XmlSerializer serializer = new XmlSerializer(typeof(ProfileList));
                FileStream fs = new FileStream(Constants.ProfileFilePath, FileMode.Create);

                    serializer.Serialize(fs, this);

                fs.Close();
            }

        }

        /// <summary>
        /// 選択を解除する
        /// </summary>
        public void ClearSelection()
        {
            foreach (Profile prof in this)
            {
                prof.Selected = false;
            }
        }

        /// <summary>
        /// 選択されているプロフィールを特定する
        /// </summary>
        /// <returns></returns>
        public Profile GetSelectedProfile()
        {
            // Returns the first selected profile in list order, or null when none is selected.
            foreach (Profile prof in this)
            {
                if (prof.Selected)
                {
                    return prof;
                }
            }

            return null;
        }

        /// <summary>
        /// 選択状態を変更する
        /// </summary>
        /// <param name="id"></param>
        public void SetSelectedProfile(int id)
        {
            // Clearing first keeps at most one profile selected. An unknown id leaves none
            // selected, and with duplicate ids only the first match is selected.
            this.ClearSelection();

            foreach (Profile prof in this)
            {
                if (prof.Id == id)
                {
                    prof.Selected = true;
                    return;
                }
            }
        }
        public int GetNewId()
        {
            // Starts at Count + 1 and steps past ids already taken. With ids 1, 2 and 4, Count is
            // 3, 4 is taken, so 5 is returned and the free 3 is not reused.
            int id = this.Count + 1;
            while (this.Exists(p => p.Id == id))
            {
                id++;
            }

            return id;
        }

        //暗号化パスワード
        public string Pass { get; set; }
    }

    //シンプルメッセージ
    public static class Message
    {
        //アプリケーション名
        internal const string AppTitle = "Speed口座開設";

        public static void ShowInfo(string message)
        {
            MessageBox.Show(message, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        public static DialogResult ShowQuestion(string question, bool cancelButton)
        {
            // With no default given, focus starts on the first button.
            return ShowQuestion(question, cancelButton, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult ShowQuestion(string question, bool cancelButton, MessageBoxDefaultButton defaultButton)
        {
            if (cancelButton)
            {
                return MessageBox.Show(question, AppTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, defaultButton);
            }
            else
            {
                return MessageBox.Show(question, AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
            }
        }
        public static void ShowErr(string message, string errDescription)
        {
            // A blank line separates the message from the error description.
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + errDescription, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
