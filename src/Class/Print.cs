using System;
using System.IO;
using System.Text;

namespace POS.Class
{
    /// <summary>
    /// 端口打印（LPT1-3、COM1-5），每行单独打开、写入、关闭端口；文字按中文 ANSI 代码页（GBK）写出。
    /// 端口名按文件打开：Windows 下即设备本身，其他系统下为工作目录中同名文件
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
            using (FileStream fs = new FileStream(portName, FileMode.Append, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(936)))
            {
                sw.WriteLine(text);
            }
        }
    }
}
