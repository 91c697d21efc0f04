/*
 * Holds the code master table loaded from CodeMaster.xml in the application's startup folder and
 * translates internal code ids into the values each navigator's site expects. Entries are keyed by
 * ItemName plus Id. GetOuterCode picks one column of the matching entry according to the navigator
 * type passed in, GetComboList turns every entry of one item into id/name pairs for a combo box,
 * and Version reads a reserved entry. The file is read in the constructor, so a new instance
 * reflects the file as it is at that moment.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;

namespace SpeedAccount
{
    public class CodeMasterList : List<CodeMaster>
    {
        private string _filePath = Path.Combine(Application.StartupPath, "CodeMaster.xml");

        public CodeMasterList()
        {
            this.DeserializeData();
        }

        /// <summary>
        /// ファイルからデータを取得する
        /// </summary>
        public void DeserializeData()
        {
            if (File.Exists(_filePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<CodeMaster>));
                FileStream fs = new FileStream(_filePath, FileMode.Open);

                // The list is cleared before AddRange so a reload replaces the entries instead of
                // appending duplicates; when the file does not exist, the current contents are
                // kept, which is an empty list on construction.
                this.Clear();
                this.AddRange((List<CodeMaster>)serializer.Deserialize(fs));

                fs.Close();
            }
        }

        /// <summary>
        /// 他社コードを取得する
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetOuterCode(string itemName, int id, Type type)
        {
            // The first entry matching both item name and id is used. Find returns null when
            // nothing matches, so the item/id pair must exist in the master or the property reads
            // below throw.
            CodeMaster master = this.Find(codeMaster => itemName == codeMaster.ItemName && id == codeMaster.Id);

            if (type == typeof(SBINavigator))
            {
                return master.SBI;
            }
            else if (type == typeof(JoinvestNavigator))
            {
                return master.Joinvest;
            }
            else if (type == typeof(RakutenNavigator))
            {
                return master.Rakuten;
            }
            else if (type == typeof(MoneypartnersNavigator))
            {
                return master.Moneypartners;
            }
            else if (type == typeof(EmcomNavigator))
            {
                return master.EMCOM;
            }
            else if (type == typeof(DmmNavigator))
            {
                return master.DMM;
            }

            // Navigator types not listed above get null rather than a code.
            return null;
        }

        /// <summary>
        /// コンボボックスの一覧を取得する
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public KeyValuePair<int, string>[] GetComboList(string itemName)
        {
            // Entries keep the order they have in the file, so the combo list follows that order;
            // an unknown item name yields an empty array.
            List<CodeMaster> masterList = this.FindAll(master => itemName == master.ItemName);

            KeyValuePair<int, string>[] list = new KeyValuePair<int, string>[masterList.Count];

            for (int i = 0; i < masterList.Count; i++)
            {
                list[i] = new KeyValuePair<int, string>(masterList[i].Id, masterList[i].Name);
            }

            return list;
        }

        public int Version
        {
            get
            {
                // The version is stored as the Name of the entry with item name バージョン and id 0;
                // for example, a Name of "12" returns 12. The text must parse into the Int16
                // range.
                CodeMaster master = this.Find(codeMaster => codeMaster.ItemName == "バージョン" && codeMaster.Id == 0);
                return Convert.ToInt16(master.Name);
            }
        }
    }
}
