using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 会员积分抵现
    /// </summary>
    public partial class frmSelVipConvert : Form
    {
        public TextBox txtTotalConvertAmt;
        public TextBox txtThisConvertAmt;
        public TextBox txtSendKey;
        public TextBox txtIMemberntegral;
        public TextBox txtName;
        public TextBox txtAmount;

        public frmSelVipConvert()
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
