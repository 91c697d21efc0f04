/*
 * Upgrades a Profile's stored codes to the newest save version, using a conversion table loaded at
 * construction from the ConvMaster.lst CSV file in the application folder. ConvProfileVersion
 * applies each table row newer than the profile's version, in ascending version order, and
 * replaces a property only when it still holds the row's old id.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace SpeedAccount
{
    /// <summary>
    /// プロファイルの保存バージョンを最新のものに変換するクラスです。
    /// </summary>

    public class ProfileConverter
    {
        /// <summary>
        /// Rows of Version, PropertyName, OldId and NewId; the string fields read from each CSV
        /// line are converted to these column types when they are added.
        /// </summary>
        private DataTable _dtConv;

        /// <summary>
        /// プロファイルコンバーターのインスタンスを初期化します。
        /// </summary>

        public ProfileConverter()
        {
            _dtConv = new DataTable("conv");
            _dtConv.Columns.Add("Version", typeof(int));
            _dtConv.Columns.Add("PropertyName", typeof(string));
            _dtConv.Columns.Add("OldId", typeof(int));
            _dtConv.Columns.Add("NewId", typeof(int));

            //CSVをデータテーブルに格納

            using (Microsoft.VisualBasic.FileIO.TextFieldParser tfp =
                new Microsoft.VisualBasic.FileIO.TextFieldParser(
                System.IO.Path.Combine(Application.StartupPath, "ConvMaster.lst"),
                System.Text.Encoding.GetEncoding("Shift-JIS")))
            {
                tfp.TextFieldType =
                    Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                //区切り文字を"," にする
                tfp.SetDelimiters(",");
                while (tfp.EndOfData == false)
                {
                    //1行読み込む
                    string[] items = tfp.ReadFields();
                    _dtConv.Rows.Add(items);
                }
            }
        }
        /// <summary>
        /// プロファイルの内容を最新バージョンの内容に変換します（変換漏れ防止）。
        /// </summary>
        /// <param name="prof"></param>

        public void ConvProfileVersion(Profile prof)
        {
            //コンバートマスタよりプロファイルバージョンごとのデータを抽出

            DataRow[] rows = _dtConv.Select("Version > " + prof.Version, "Version");

            //すべてのバージョンを回って下位バージョンから一つずつ変えていく

            for (int i = 0; i < rows.Length; i++)
            {
                // For example, with a row (2, X, 5, 7), a version-1 profile whose X is 5 gets 7;
                // any other X is kept, yet the version still advances to 2. With no newer rows,
                // the version is unchanged.
                string PropName = rows[i]["PropertyName"].ToString();
                int ProfId = Convert.ToInt32(prof[PropName].ToString());
                if (ProfId == Convert.ToInt32(rows[i]["OldId"].ToString()))
                {
                    prof[PropName] = rows[i]["NewId"];
                }
                prof.Version = Convert.ToInt32(rows[i]["Version"]);
            }
        }
    }
}
