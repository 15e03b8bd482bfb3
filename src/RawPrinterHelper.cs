using System;

namespace POS
{
    /// <summary>
    /// 直接向 Windows 打印机发送原始数据（钱箱）
    /// </summary>
    public static class RawPrinterHelper
    {
        public static bool SendStringToPrinter(string printerName, string text)
        {
            throw new NotImplementedException("issue 12");
        }
    }
}
