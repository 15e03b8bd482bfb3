/*
 * Checks a cashier code and password against the local handlers table. In normal mode, success
 * makes that cashier current and loads their rights and their latest unfinished shift into SysVar.
 * In authorize mode it only reports the matched ID in iAuthUserID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 收银员登录；bAuthorize 为真时只做权限授权，返回授权人 iAuthUserID，不改变当前登录
    /// </summary>
    public partial class frmLogin : Form
    {
        public bool bAuthorize = false;
        public int iAuthUserID = 0;

        public frmLogin()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The code is trimmed but the password is not; the isnull makes a cashier with no
            // stored password match an empty entry.
            DataTable dt = DataHelperLocal.GetDataTable("select haID from handlers where hazdm=@code and isnull(hapwd,'')=@pwd",
                new SqlParameter("@code", txtCode.Text.Trim()), new SqlParameter("@pwd", txtPassword.Text));
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("收银员编码或密码错误！", "提示");
                // On failure only the password is cleared and focus returns to the code box, while
                // the dialog stays open.
                txtPassword.Text = "";
                txtCode.Focus();
                return;
            }

            // iAuthUserID is set in both modes, but only a normal login changes SysVar.
            iAuthUserID = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["haID"]);
            if (!bAuthorize) A_SetLoginUser(iAuthUserID);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 登录成功：收银员、权限及其未交班的班次
        /// </summary>
        private void A_SetLoginUser(int userId)
        {
            SysVar.iUserID = userId;
            SysVar.userStoreId = SysVar.iStockID;

            DataTable dt = DataHelperLocal.GetDataTable("select CanGoodsDiscount, CanEditPosPrice from t_PosRights where haID=@id", new SqlParameter("@id", userId));
            // Rights are replaced with a fresh object first, so a cashier without a t_PosRights
            // row does not inherit the previous cashier's flags.
            SysVar.userRights = new UserRights();
            if (dt.Rows.Count > 0)
            {
                SysVar.userRights.CanGoodsDiscount = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["CanGoodsDiscount"]);
                SysVar.userRights.CanEditPosPrice = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["CanEditPosPrice"]);
            }

            // The newest open shift (FOffWorkFlag 0, highest KInterID) becomes current; if there
            // is none, the shift ID is 0 and the bill number is empty.
            dt = DataHelperLocal.GetDataTable("select top 1 KInterID, FClassBillNo, hasPushToNc from Pr_PosClass where FUserID=@id and FOffWorkFlag=0 order by KInterID desc",
                new SqlParameter("@id", userId));
            SysVar.iClassID = dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToInt32(dt.Rows[0]["KInterID"]) : 0;
            SysVar.iClassBillNo = dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToString(dt.Rows[0]["FClassBillNo"]) : "";
            SysVar.hasPushToNc = dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToInt32(dt.Rows[0]["hasPushToNc"]) : 0;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
