using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;

namespace KSSecurity
{
    /// <summary>
    /// 会员储值金额、券密码的加解密：AES 加密后 Base64
    /// </summary>
    public static class Security
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("POS.KSSecurity.1");

        public static string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform enc = aes.CreateEncryptor(Key, Key))
            {
                byte[] data = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            using (Aes aes = Aes.Create())
            using (ICryptoTransform dec = aes.CreateDecryptor(Key, Key))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static decimal DecryptToDecimal(string text)
        {
            decimal result;
            return decimal.TryParse(Decrypt(text), out result) ? result : 0;
        }

        /// <summary>
        /// 把每行 srcColumn 的密文解密为金额写入 dstColumn
        /// </summary>
        public static void DecryptDt(DataTable dt, string srcColumn, string dstColumn)
        {
            foreach (DataRow dr in dt.Rows)
            {
                dr[dstColumn] = DecryptToDecimal(Convert.ToString(dr[srcColumn]));
            }
        }
    }
}
