using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using System.Windows.Forms;

namespace SpeedAccount
{
    //プロフィール一覧
    public class ProfileList : List<Profile>
    {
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

                this.Clear();
                this.AddRange((ProfileList)serializer.Deserialize(fs));

                fs.Close();
            }

            Authentication.DecryptFile(Constants.ProfileFilePath + ".enc", "test");

        }

        /// <summary>
        /// データをファイルに書き出す
        /// </summary>
        public void SerializeData()
        {
            //--確認--
            if (this.Count > 0)
            {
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
        private const string AppTitle = "Speed口座開設";

        public static void ShowInfo(string message)
        {
            MessageBox.Show(message, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        public static DialogResult ShowQuestion(string question, bool cancelButton)
        {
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
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + errDescription, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
