using System;
using System.Windows.Forms;

namespace BaseLib
{
    /// <summary>
    /// 窗体基类：窗体显示后调用一次 FormShowed；DoOK 为确认键的处理
    /// </summary>
    public class BaseForm : Form
    {
        public BaseForm()
        {
            StartPosition = FormStartPosition.CenterScreen;
            Shown += FormShowed;
        }

        protected virtual void FormShowed(object sender, EventArgs e)
        {
        }

        public virtual void DoOK()
        {
        }
    }
}
