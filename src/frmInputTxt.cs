/*
 * A generic one-line input dialog: OK or Cancel sets DialogResult and closes it, and the caller
 * reads the public txtSendKey afterwards.
 */
using System;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 输入框（数量、单价、金额、折扣等）：lbFlag 为提示，确定后读取 txtSendKey
    /// </summary>
    public partial class frmInputTxt : Form
    {
        public frmInputTxt()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text is not checked here; callers receive it exactly as typed, including empty
            // input.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
