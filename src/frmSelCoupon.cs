using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 选择优惠券
    /// </summary>
    public partial class frmSelCoupon : Form
    {
        public ArrayList rows_data;
        public decimal sBillAmount;

        public frmSelCoupon()
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
