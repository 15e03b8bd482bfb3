using System;
using System.Windows.Forms;

namespace ControlLib
{
    /// <summary>
    /// 屏幕数字键盘，按键输入到 InputControl
    /// </summary>
    public class KsKeyBoard : UserControl
    {
        public KsKeyBoard()
        {
            throw new NotImplementedException("issue 9");
        }

        public Control InputControl
        {
            get { throw new NotImplementedException("issue 9"); }
            set { throw new NotImplementedException("issue 9"); }
        }
    }
}
