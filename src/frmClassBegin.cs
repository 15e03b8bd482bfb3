/*
 * Opens a cashier shift: it registers the shift with head office, records it locally in
 * Pr_PosClass together with the head-office ID, and makes it the current shift in SysVar.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 收银员上班：在总部登记班次，新建当班记录 Pr_PosClass（记下总部的班次 ID 和备用金）
    /// </summary>
    public partial class frmClassBegin : Form
    {
        public frmClassBegin()
        {
            InitializeComponent();
            // Preselects the first shift name; the list is a DropDownList, so cboClassName.Text is
            // never empty when OK is pressed.
            cboClassName.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SysFunction sf = new SysFunction();
            int classId = sf.GetMaxID("Pr_PosClass", "KInterID");
            string billNo = sf.GetBillNo("POSBC", "Pr_PosClass", "FClassBillNo");
            decimal money = CommFunc.ConvertDBNullToDecimal(txtBeginBoxMoney.Text);
            // The remote call comes first because the ID it returns is stored in FHeaQ_InterID of
            // the local row.
            int heaqId = RmoWebService.SetPosClass(billNo, cboClassName.Text, SysVar.iUserID, SysVar.iStockID, money);
            DataHelperLocal.ExecuteSQL(@"insert into Pr_PosClass (KInterID, FClassBillNo, FClassName, FUserID, FStockID, FDate_begin, BeginBoxMoney, FOffWorkFlag, FHeaQ_InterID)
                values (@id, @billNo, @name, @user, @stock, getdate(), @money, 0, @heaq)",
                new SqlParameter("@id", classId), new SqlParameter("@billNo", billNo), new SqlParameter("@name", cboClassName.Text),
                new SqlParameter("@user", SysVar.iUserID), new SqlParameter("@stock", SysVar.iStockID),
                new SqlParameter("@money", money), new SqlParameter("@heaq", heaqId));

            // The new local KInterID and bill number become the current shift, and hasPushToNc is
            // reset to 0 for it.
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
