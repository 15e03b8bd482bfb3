/*
 * Lists members with CardState=0 whose birthday month and day match today, sorted by card number,
 * in a read-only grid. Call SetLoadDataPage before BindData so the grid keeps only its designed
 * columns; dtGoods holds the bound table.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 今日生日会员：启动时会员联网（Parameter.mVIP_Link）且网络正常时列出生日为今天的会员
    /// </summary>
    public partial class frmVIPBirthdayInfo : Form
    {
        public DataTable dtGoods;

        public frmVIPBirthdayInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 列表按设计的列显示，标题带上今天的日期
        /// </summary>
        public void SetLoadDataPage()
        {
            gridList.AutoGenerateColumns = false;
            lblTitle.Text = "今日(" + DateTime.Today.ToString("MM月dd日") + ")生日的会员";
        }

        /// <summary>
        /// 取生日（VIP_UserInfo.Birthday 的月、日）为今天的有效会员
        /// </summary>
        public void BindData()
        {
            // Here "today" is the database server's getdate(), while the title uses the client's
            // clock.
            dtGoods = DataHelperLocal.GetDataTable(@"select CardNo, UserName, Telephone, Birthday from VIP_UserInfo
                where CardState=0 and month(Birthday)=month(getdate()) and day(Birthday)=day(getdate()) order by CardNo");
            gridList.DataSource = dtGoods;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
