/*
 * Displays a change amount and the amount to put into the wallet; the OK and Cancel buttons set
 * DialogResult directly for the caller.
 */
using System;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 找零存入零钱包：确定时把 lbl_mGiveBackAmt 的金额存入会员的零钱包
    /// </summary>
    public partial class frmGiveBackAMT : Form
    {
        public frmGiveBackAMT(decimal changeAmt, decimal giveBackAmt)
        {
            InitializeComponent();
            // Both amounts use two decimals, e.g. 3.5 shows as 3.50.
            lblChangeAmt.Text = "找零金额：" + changeAmt.ToString("#0.00");
            lbl_mGiveBackAmt.Text = giveBackAmt.ToString("#0.00");
        }
    }
}
