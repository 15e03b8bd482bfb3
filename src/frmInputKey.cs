using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 输入框（券号、密码）
    /// </summary>
    public partial class frmInputKey : Form
    {
        public Label lbFlag;
        public TextBox txtSendKey;

        public frmInputKey()
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
