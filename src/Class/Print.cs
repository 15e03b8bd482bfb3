using System;

namespace POS.Class
{
    /// <summary>
    /// 端口打印（LPT1-3、COM1-5），每行单独打开、写入、关闭端口
    /// </summary>
    public class Print
    {
        private readonly string portName;

        public Print(string portName)
        {
            this.portName = portName;
        }

        public void PrintLine(string text)
        {
            throw new NotImplementedException("issue 12");
        }
    }
}
