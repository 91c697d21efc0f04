/*
 * Decrypts a file whose first 16 bytes are a salt: PBKDF2 over the password and salt with 1000
 * iterations yields the AES key and IV, and the remaining bytes are decrypted and written to the
 * same path minus its last four characters.
 */
using System.IO;
using System.Security.Cryptography;

namespace SpeedAccount
{
    /// <summary>
    /// プロフィールファイルの暗号を扱うクラスです。
    /// </summary>
    public static class Authentication
    {
        private const int SaltSize = 16;
        private const int Iterations = 1000;

        /// <summary>
        /// 暗号化されたファイル（先頭16バイトがソルト、残りがAESの暗号文）を復号し、末尾の ".enc" を除いたパスに書き出します。
        /// ファイルがなければ何もしません。
        /// </summary>
        /// <param name="filePath">暗号化されたファイルのパス</param>
        /// <param name="password">鍵を導くパスワード</param>
        public static void DecryptFile(string filePath, string password)
        {
            if (!File.Exists(filePath))
            {
                return;
            }

            byte[] data = File.ReadAllBytes(filePath);
            byte[] salt = new byte[SaltSize];
            System.Array.Copy(data, salt, SaltSize);

            using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, salt, Iterations))
            using (Aes aes = Aes.Create())
            {
                // Key and IV are read in turn from one derivation stream, so their order matters;
                // with the default 256-bit key and 128-bit block this takes 32 bytes, then the
                // next 16.
                aes.Key = deriveBytes.GetBytes(aes.KeySize / 8);
                aes.IV = deriveBytes.GetBytes(aes.BlockSize / 8);
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, SaltSize, data.Length - SaltSize);
                    File.WriteAllBytes(filePath.Substring(0, filePath.Length - ".enc".Length), plain);
                }
            }
        }
    }
}
