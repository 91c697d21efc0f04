/*
 * Gives the path of Profile.xml in the folder of the running executable, built anew from
 * Application.StartupPath on every read.
 */
using System.IO;
using System.Windows.Forms;

namespace SpeedAccount
{
    /// <summary>
    /// アプリケーションの定数です。
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// プロフィールを保存するファイル（実行ファイルと同じフォルダーの Profile.xml）
        /// </summary>
        public static string ProfileFilePath
        {
            get { return Path.Combine(Application.StartupPath, "Profile.xml"); }
        }
    }
}
