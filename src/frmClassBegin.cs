using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 收银员上班：新建当班记录 Pr_PosClass，记下备用金
    /// </summary>
    public partial class frmClassBegin : Form
    {
        public frmClassBegin()
        {
            InitializeComponent();
            cboClassName.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SysFunction sf = new SysFunction();
            int classId = sf.GetMaxID("Pr_PosClass", "KInterID");
            string billNo = sf.GetBillNo("POSBC", "Pr_PosClass", "FClassBillNo");
            DataHelperLocal.ExecuteSQL(@"insert into Pr_PosClass (KInterID, FClassBillNo, FClassName, FUserID, FStockID, FDate_begin, BeginBoxMoney, FOffWorkFlag)
                values (@id, @billNo, @name, @user, @stock, getdate(), @money, 0)",
                new SqlParameter("@id", classId), new SqlParameter("@billNo", billNo), new SqlParameter("@name", cboClassName.Text),
                new SqlParameter("@user", SysVar.iUserID), new SqlParameter("@stock", SysVar.iStockID),
                new SqlParameter("@money", CommFunc.ConvertDBNullToDecimal(txtBeginBoxMoney.Text)));

            SysVar.iClassID = classId;
            SysVar.iClassBillNo = billNo;
            SysVar.hasPushToNc = 0;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
