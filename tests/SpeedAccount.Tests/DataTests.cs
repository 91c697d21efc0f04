/*
 * Covers the data layer without a browser: code master lookups per navigator type, profile save
 * and reload with selection and id allocation, the name indexer and era year, version conversion
 * driven by ConvMaster.lst, decryption of the encrypted profile file, and small converters. Tests
 * that touch Constants.ProfileFilePath or ConvMaster.lst delete or restore them in finally blocks,
 * so they depend on tests not running in parallel.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SpeedAccount.Tests
{
    public class DataTests
    {
        [Fact]
        public void CodeMasterListTakesEachBrokersColumnByNavigatorType()
        {
            CodeMasterList master = new CodeMasterList();

            // GetOuterCode takes the column for the given navigator type; a type with no column,
            // such as MainForm, yields null.
            Assert.Equal("M", master.GetOuterCode("性別", 1, typeof(SBINavigator)));
            Assert.Equal("1", master.GetOuterCode("性別", 1, typeof(JoinvestNavigator)));
            Assert.Equal("13", master.GetOuterCode("都道府県", 13, typeof(RakutenNavigator)));
            Assert.Equal("FEMALE", master.GetOuterCode("性別", 2, typeof(MoneypartnersNavigator)));
            Assert.Equal("0", master.GetOuterCode("性別", 1, typeof(EmcomNavigator)));
            Assert.Equal("2", master.GetOuterCode("性別", 2, typeof(DmmNavigator)));
            Assert.Null(master.GetOuterCode("性別", 1, typeof(MainForm)));
            Assert.Equal(new[] { "1:男性", "2:女性" }, Array.ConvertAll(master.GetComboList("性別"), item => item.Key + ":" + item.Value));
            Assert.Equal(47, master.GetComboList("都道府県").Length);
            Assert.Equal(1, master.Version);
        }

        [Fact]
        public void ProfileListWritesAndReadsBackWithSelection()
        {
            File.Delete(Constants.ProfileFilePath);
            try
            {
                ProfileList profiles = new ProfileList();
                profiles.Add(new Profile { Id = 1, LastName = "山田", BirthDate = new DateTime(1985, 4, 15) });
                profiles.Add(new Profile { Id = 3, LastName = "佐藤" });
                profiles.SetSelectedProfile(3);
                profiles.SerializeData();

                ProfileList loaded = new ProfileList();
                loaded.DeserializeData();

                Assert.Equal(2, loaded.Count);
                Assert.Equal(new DateTime(1985, 4, 15), loaded[0].BirthDate);
                Assert.Equal("佐藤", loaded.GetSelectedProfile().LastName);
                // GetNewId is expected to be one past the largest id: ids 1 and 3 give 4, and
                // after removing index 1 (id 3) only id 1 remains, giving 2.
                Assert.Equal(4, loaded.GetNewId());
                loaded.RemoveAt(1);
                Assert.Equal(2, loaded.GetNewId());
            }
            finally
            {
                File.Delete(Constants.ProfileFilePath);
            }
        }

        [Fact]
        public void ProfileIndexerAndJapaneseBirthYear()
        {
            // A BirthDate of 1990-05-01 is expected to give era code 4 and era year 2, and the
            // string "2" set through the indexer is expected to come back as the int Sex value.
            Profile prof = new Profile { BirthDate = new DateTime(1990, 5, 1) };
            prof["LastName"] = "山田";
            prof["Sex"] = "2";

            Assert.Equal("山田", prof.LastName);
            Assert.Equal(2, prof["Sex"]);
            Assert.Equal(4, prof.BirthEra);
            Assert.Equal(2, prof.BirthJpYear);
        }

        [Fact]
        public void ProfileConverterAppliesOnlyNewerVersionsAndRaisesTheVersion()
        {
            string path = Path.Combine(Application.StartupPath, "ConvMaster.lst");
            string shipped = File.ReadAllText(path);
            // Replaces the shipped table with three version,property,from,to rows written in
            // Shift-JIS.
            File.WriteAllText(path, "2,Sex,1,2\r\n3,JobCode,4,5\r\n3,PrefCode,9,1\r\n", Encoding.GetEncoding("Shift-JIS"));
            try
            {
                Profile prof = new Profile { Version = 2, Sex = 1, JobCode = 4, PrefCode = 13 };
                new ProfileConverter().ConvProfileVersion(prof);

                // Traced: the version 2 Sex row is not newer than the profile's Version 2 and is
                // skipped; the version 3 JobCode row maps 4 to 5; the PrefCode row only matches 9,
                // so 13 stays; Version ends at the highest row, 3.
                Assert.Equal(1, prof.Sex);
                Assert.Equal(5, prof.JobCode);
                Assert.Equal(13, prof.PrefCode);
                Assert.Equal(3, prof.Version);
            }
            finally
            {
                File.WriteAllText(path, shipped);
            }
        }

        [Fact]
        public void DeserializeDataDecryptsWithTheListsPasswordAndIgnoresAMissingFile()
        {
            string encrypted = Constants.ProfileFilePath + ".enc";
            File.Delete(Constants.ProfileFilePath);
            // With neither file present, loading is expected to leave no plain profile file
            // behind.
            new ProfileList().DeserializeData();
            Assert.False(File.Exists(Constants.ProfileFilePath));

            byte[] salt = Encoding.ASCII.GetBytes("0123456789abcdef");
            // Builds the layout DeserializeData is expected to read: PBKDF2 over the password and
            // salt with 1000 iterations, the first 32 derived bytes as the AES key and the next 16
            // as the IV, and a file holding the 16-byte salt followed by the ciphertext.
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes("利用者の合言葉", salt, 1000))
            using (Aes aes = Aes.Create())
            {
                aes.Key = key.GetBytes(32);
                aes.IV = key.GetBytes(16);
                byte[] plain = Encoding.UTF8.GetBytes("<ArrayOfProfile />");
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                File.WriteAllBytes(encrypted, Combine(salt, cipher));
            }
            try
            {
                new ProfileList { Pass = "利用者の合言葉" }.DeserializeData();

                // Decryption is expected to write the plain XML to the unencrypted profile path.
                Assert.Equal("<ArrayOfProfile />", File.ReadAllText(Constants.ProfileFilePath));
            }
            finally
            {
                File.Delete(encrypted);
                File.Delete(Constants.ProfileFilePath);
            }
        }

        [Fact]
        public void ConverterParsesIntegersAndRaisesSmallKana()
        {
            // Both null and empty text are expected to parse to 0.
            Assert.Equal(0, Converter.ToInt(null));
            Assert.Equal(0, Converter.ToInt(""));
            Assert.Equal(42, Converter.ToInt("42"));
            Assert.Equal("アイウエオヤユヨツ", Converter.ConvKanaUpper("ァィゥェォャュョッ"));
        }

        [Fact]
        public void TravelLogEntryReadsTitleAndUrl()
        {
            TravelLogEntry entry = new TravelLogEntry(new LogEntry("口座開設", "http://portal.example/index.html"));
            TravelLogEntry noUrl = new TravelLogEntry(new LogEntry("口座開設", null));

            Assert.Equal("口座開設(http://portal.example/index.html)", entry.ToString());
            // For a missing URL, GetURL returns a nonzero code with a null pointer, and
            // TravelLogEntry is expected to turn that into a null Url.
            Assert.Null(noUrl.Url);
        }

        private static byte[] Combine(byte[] first, byte[] second)
        {
            byte[] all = new byte[first.Length + second.Length];
            first.CopyTo(all, 0);
            second.CopyTo(all, first.Length);
            return all;
        }

        /// <summary>
        /// Minimal ITravelLogEntry that hands its strings back in COM task memory through the out
        /// pointers.
        /// </summary>
        private class LogEntry : ITravelLogEntry
        {
            private readonly string _title;
            private readonly string _url;

            public LogEntry(string title, string url)
            {
                _title = title;
                _url = url;
            }

            public int GetTitle(out IntPtr ppszTitle)
            {
                ppszTitle = Marshal.StringToCoTaskMemUni(_title);
                return 0;
            }

            public int GetURL(out IntPtr ppszURL)
            {
                ppszURL = _url == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUni(_url);
                return _url == null ? 1 : 0;
            }
        }
    }
}
