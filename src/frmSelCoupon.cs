/*
 * Lets the cashier pick coupons from a caller-set list. On load, each Hashtable in rows_data
 * becomes a pre-checked item, and OK replaces rows_data with only the checked rows. Cancel leaves
 * rows_data untouched. rows_data must be assigned before the form is shown.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 选择优惠券：列出 rows_data 中的券（券号、金额），确定后 rows_data 只留下勾选的券
    /// </summary>
    public partial class frmSelCoupon : Form
    {
        public ArrayList rows_data;
        public decimal sBillAmount;

        public frmSelCoupon()
        {
            InitializeComponent();
        }

        private void frmSelCoupon_Load(object sender, EventArgs e)
        {
            lblBillAmount.Text = "应收金额：" + sBillAmount.ToString("#0.00");
            foreach (Hashtable ht in rows_data)
            {
                lstCoupon.Items.Add(CommFunc.ConvertDBNullToString(ht["CouponNo"]) + "  " + CommFunc.ConvertDBNullToDecimal(ht["Amount"]).ToString("#0.00"), true);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ArrayList selected = new ArrayList();
            // The checked positions equal rows_data indices because Load added one item per row,
            // in order.
            foreach (int i in lstCoupon.CheckedIndices) selected.Add(rows_data[i]);
            rows_data = selected;
            DialogResult = DialogResult.OK;
        }
    }
}
