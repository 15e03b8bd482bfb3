using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 今日生日会员
    /// </summary>
    public partial class frmVIPBirthdayInfo : Form
    {
        public DataTable dtGoods;

        public frmVIPBirthdayInfo()
        {
            throw new NotImplementedException("issue 11");
        }

        public void SetLoadDataPage()
        {
            throw new NotImplementedException("issue 11");
        }

        public void BindData()
        {
            throw new NotImplementedException("issue 11");
        }
    }
}
