/*
 * Shows one shift's takings per settlement method and closes that shift. BindData must run first:
 * it looks up the shift bill number from KInterID, fills the grid and totals from pr_GetClassData,
 * and enables confirm only for a positive ID. Confirming closes the shift in the database, prints
 * the shift report and clears the session's current shift in SysVar.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 交班：显示当班各结算方式的收款，确认后结束班次、记下各结算方式金额并打印交班单
    /// </summary>
    public partial class frmSetClass : Form
    {
        private int iClassID = 0;
        private string sClassBillNo = "";

        public frmSetClass()
        {
            InitializeComponent();
        }

        public void BindData(string classId)
        {
            iClassID = CommFunc.ConvertDBNullToInt32(classId);
            DataTable dt = DataHelperLocal.GetDataTable("select FClassBillNo from Pr_PosClass where KInterID=@id", new SqlParameter("@id", iClassID));
            sClassBillNo = dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToString(dt.Rows[0]["FClassBillNo"]) : "";

            DataTable dtPay = DataHelperLocal.GetDataTable("exec pr_GetClassData @ClassBillNo", new SqlParameter("@ClassBillNo", sClassBillNo));
            gridPay.DataSource = dtPay;
            // Both totals come from the first returned row, so with no rows each label shows 0.
            DataRow dr = dtPay.Rows.Count > 0 ? dtPay.Rows[0] : null;
            lblClassBillNo.Text = "单    号:" + sClassBillNo;
            lblBillCount.Text = "总 单 数:" + (dr == null ? 0 : CommFunc.ConvertDBNullToInt32(dr["FBillCount"]));
            lblAmountTotal.Text = "实收金额:" + (dr == null ? 0 : CommFunc.ConvertDBNullToDecimal(dr["FRealAmountTotal"])).ToString("#0.00");
            btnOK.Enabled = iClassID > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Under the NC5 finance interface, a failed NC post returns before anything is
            // written, so the shift stays open.
            if (SysVar.financeID == Convert.ToInt32(sysEnum.enumFinance.NC5) && !NccController.SetClassOrderToAPI(iClassID)) return;

            // One batch stamps the end time, sets the off-work flag, counts the shift's bills, and
            // stores one summed row per pay method.
            DataHelperLocal.ExecuteSQL(@"update Pr_PosClass set FDate_End=getdate(), FOffWorkFlag=1,
                    FBillCount=(select count(*) from Pr_PosK where mClassID=@id) where KInterID=@id
                insert into t_PosClassAccount (FClassID, FPayID, FAmount)
                    select @id, y.POS_PayID, sum(y.POS_PayJe) from Pr_PosPay y inner join Pr_PosK k on y.MInterID=k.KInterID
                    where k.mClassID=@id group by y.POS_PayID", new SqlParameter("@id", iClassID));
            // A print failure is reported but does not undo the closed shift, and the session
            // state is still reset below.
            try
            {
                new SysPrint().SetPrinClassDocument(sClassBillNo);
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("交班单打印失败：" + ex.Message);
            }

            SysVar.iClassID = 0;
            SysVar.iClassBillNo = "";
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
