using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 找零存入零钱包
    /// </summary>
    public partial class frmGiveBackAMT : Form
    {
        public Label lbl_mGiveBackAmt;

        public frmGiveBackAMT(decimal changeAmt, decimal giveBackAmt)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
