/*
 * Checks the cashier's redemption amount in txtSendKey against txtThisConvertAmt, and the dialog
 * returns OK only when the amount is in range.
 */
using System;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 会员积分抵现：显示会员积分和可抵现金额，收银员在 txtSendKey 中确认本次抵现金额
    /// </summary>
    public partial class frmSelVipConvert : Form
    {
        public frmSelVipConvert()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            decimal dConvert = CommFunc.ConvertDBNullToDecimal(txtSendKey.Text);
            // The accepted range is 0 up to the allowed amount inclusive: with 15.00 allowed,
            // 15.00 passes and 15.01 is refused.
            if (dConvert < 0 || dConvert > CommFunc.ConvertDBNullToDecimal(txtThisConvertAmt.Text))
            {
                MessageBox.Show("抵现金额不能超过本次可抵现金额!", "提示");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
