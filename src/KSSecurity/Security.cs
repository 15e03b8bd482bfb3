using System;
using System.Data;

namespace KSSecurity
{
    /// <summary>
    /// 金额、密码的加解密
    /// </summary>
    public static class Security
    {
        public static string Encrypt(string text)
        {
            throw new NotImplementedException("issue 9");
        }

        public static decimal DecryptToDecimal(string text)
        {
            throw new NotImplementedException("issue 9");
        }

        public static void DecryptDt(DataTable dt, string srcColumn, string dstColumn)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
