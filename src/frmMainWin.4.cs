using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ControlLib;

namespace POS
{
    public partial class frmMainWin
    {
        private int currentAddPrzdm = 0;
        private decimal currentAddPrzdmQty = 0;
        private long currentRowId = 0;

        #region 单据
        private static int iLastBatchID = 0;
        private bool bCalTotal = false;
        private SerialPort scalePort = null;

        /// <summary>
        /// 新单据：表头一行、空明细（结构同 Pr_PosK、Pr_PosMx，数值默认为 0），清空界面
        /// </summary>
        private void A_SetNewBill()
        {
            DataTable dtMaster = DataHelperLocal.GetDataTable("select * from Pr_PosK where 1=0");
            DataTable dtDetail = DataHelperLocal.GetDataTable("select * from Pr_PosMx where 1=0");
            foreach (DataTable dt in new[] { dtMaster, dtDetail })
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    if (dc.DataType != typeof(string) && dc.DataType != typeof(DateTime)) dc.DefaultValue = Convert.ChangeType(0, dc.DataType);
                }
            }
            iLastBatchID = Math.Max(new SysFunction().GetMaxID("Pr_PosK", "FBatchID"), iLastBatchID + 1);
            dtDetail.ExtendedProperties["FBatchID"] = iLastBatchID;
            DataRow drMaster = dtMaster.NewRow();
            drMaster["FBatchID"] = iLastBatchID;
            dtMaster.Rows.Add(drMaster);

            binMaster.DataSource = dtMaster;
            binDetail.DataSource = dtDetail;
            gridPos.DataSource = null;
            gridPos.DataSource = binDetail;

            pnlChange.Visible = false;
            txtGetQty.Text = "1";
            lbQty.Text = "0件";
            lblAmount.Text = "0.00";
            lbMoney.Text = "0.00";
            txtTotalAmt.Text = "";
            lblVIP.Text = "会  员:";
            txtCardNo.Text = "";
            txtCardNo.Tag = 0;
            txtVipName.Text = "";
            txtSpareFs.Text = "";
            lbpoint.Text = "积分余额(门店):";
            lblSeller.Text = "营业员:";
            currentAddPrzdm = 0;
            currentAddPrzdmQty = 0;
            currentRowId = 0;
            txtSendKey.Text = "";
            txtSendKey.Focus();
        }

        /// <summary>
        /// 明细每次变化后重算合计
        /// </summary>
        private void binDetail_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (bCalTotal) return;
            bCalTotal = true;
            try
            {
                A_CalTotal();
            }
            finally
            {
                bCalTotal = false;
            }
        }

        /// <summary>
        /// 销售界面样式：全屏、配色（样式 3）和商品列表的显示方式
        /// </summary>
        private void A_GetSysStyle()
        {
            DataTable dt = DataHelperLocal.GetDataTable("select mFShowGoodsList, mFullScreeFlag from Parameter_Pos");
            if (dt.Rows.Count == 0) return;
            if (CommFunc.ConvertDBNullToBool(dt.Rows[0]["mFullScreeFlag"]))
            {
                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Maximized;
            }
            if (SysVar.sSysStyle == 3) SysClass.SetFormColorType(this);
            A_SetGoodsSel(CommFunc.ConvertDBNullToInt32(dt.Rows[0]["mFShowGoodsList"]) != 1);
        }

        /// <summary>
        /// 定价秤：Parameter_Pos 设置了电子秤（mFScaleType）时打开其串口，读到的重量显示在 lblScaleQty
        /// </summary>
        private void A_SetPricingScale()
        {
            DataTable dt = DataHelperLocal.GetDataTable("select mFScaleType, mFScalePort, mFBaudRate from Parameter_Pos");
            if (dt.Rows.Count == 0 || CommFunc.ConvertDBNullToInt32(dt.Rows[0]["mFScaleType"]) == 0) return;
            try
            {
                scalePort = new SerialPort(CommFunc.ConvertDBNullToString(dt.Rows[0]["mFScalePort"]), CommFunc.ConvertDBNullToInt32(dt.Rows[0]["mFBaudRate"]));
                scalePort.DataReceived += scalePort_DataReceived;
                scalePort.Open();
                pnlData_FooterQty.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("电子秤串口打开失败：" + ex.Message, "提示");
            }
        }

        private void scalePort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            MatchCollection weights = Regex.Matches(scalePort.ReadExisting(), @"\d+\.\d+");
            if (weights.Count == 0) return;
            string weight = weights[weights.Count - 1].Value;
            BeginInvoke((Action)(() => lblScaleQty.Text = CommFunc.ConvertDBNullToDecimal(weight).ToString()));
        }

        /// <summary>
        /// 退出前记下商品列表的显示方式，下次启动按此显示；关闭电子秤串口
        /// </summary>
        private void A_GetGoodsListType(int iType)
        {
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFShowGoodsList=@show", new SqlParameter("@show", pnlGoods_List.Visible ? 1 : 0));
            if (scalePort != null && scalePort.IsOpen) scalePort.Close();
        }

        /// <summary>
        /// 销售或退货状态：txtGetQty 为负数时为退货
        /// </summary>
        private void txtPOSType_TextChanged(object sender, EventArgs e)
        {
            bool bReturn = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text) < 0;
            txtGetQty.ForeColor = bReturn ? Color.Red : SystemColors.WindowText;
            lbl_input1.Text = bReturn ? "退货:" : "输入:";
        }

        /// <summary>
        /// 生鲜条码中的商品编码：条码以 Parameter.BalanceInfo 中的某个前缀开头时按条码格式（BalanceMode）取出，否则返回空串
        /// </summary>
        private string A_GetBalanceCode(string sNumber)
        {
            DataTable dt = DataHelperLocal.GetDataTable("select BalanceInfo from Parameter");
            string sInfo = dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToString(dt.Rows[0]["BalanceInfo"]) : "";
            if (!sInfo.Split(',').Any(p => p.Trim() != "" && sNumber.StartsWith(p.Trim()))) return "";
            switch (SysVar.iBalanceMode)
            {
                case 2:
                    return sNumber.Substring(0, 6);
                case 3:
                case 6:
                case 7:
                    return sNumber.Substring(2, 5);
                default:
                    return sNumber.Substring(0, 7);
            }
        }

        /// <summary>
        /// 商品没有零售价时取其最近审核的调价单价格
        /// </summary>
        private decimal A_GetSAdjustPrice(int fItemID)
        {
            DataTable dt = DataHelperLocal.GetDataTable(@"select top 1 VSPMx_ndj from SalesPriceAdjust
                where MFitemID=@item and VSPstate=1 and (VSPAdjustMode is null or VSPAdjustMode=0) order by MEntryID desc", new SqlParameter("@item", fItemID));
            return dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["VSPMx_ndj"]) : 0;
        }

        /// <summary>
        /// 组合商品：编码为门店有效的打包促销（Pr_LargessK 类型 93）时加入其各商品，不是则返回 false
        /// </summary>
        private bool A_SetLargessPack(string sNumber)
        {
            DataTable dt = DataHelperLocal.GetDataTable(@"select b.MFitemID, b.mFQty from Pr_LargessK a inner join Pr_LargessMx b on b.MInterID=a.KInterID
                where a.PLtype=93 and a.PLstate=1 and a.PLzdm=@code and a.PLstID=@stock and a.BeginDate<=getdate() and a.EndDate>=getdate()
                order by b.MEntryID", new SqlParameter("@code", sNumber), new SqlParameter("@stock", SysVar.iStockID));
            if (dt.Rows.Count == 0) return false;
            decimal dQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
            foreach (DataRow dr in dt.Rows)
            {
                AddDataRow(CommFunc.ConvertDBNullToString(dr["MFitemID"]), 1, CommFunc.ConvertDBNullToDecimal(dr["mFQty"]) * dQty, false);
            }
            return true;
        }

        /// <summary>
        /// 商品类别按钮；点类别列出其商品，点商品加入单据
        /// </summary>
        private void BindGoodsType()
        {
            pnlGoods_List.Controls.Clear();
            foreach (DataRow dr in DataHelperLocal.GetDataTable("select LB_ID, lb_mc from ProductLb order by lb_zdm").Rows)
            {
                pnlGoods_List.Controls.Add(A_NewGoodsButton(CommFunc.ConvertDBNullToString(dr["lb_mc"]), dr["LB_ID"], btnGoodsType_Click));
            }
        }

        private void btnGoodsType_Click(object sender, EventArgs e)
        {
            pnlGoods_List.Controls.Clear();
            pnlGoods_List.Controls.Add(A_NewGoodsButton("返回", 0, (s, a) => BindGoodsType()));
            DataTable dt = DataHelperLocal.GetDataTable("select FItemID, prmc from ProductK where prlbID=@lb and isuse>0 and isuse<>3 order by FNumber",
                new SqlParameter("@lb", ((KsButton)sender).Tag));
            foreach (DataRow dr in dt.Rows)
            {
                pnlGoods_List.Controls.Add(A_NewGoodsButton(CommFunc.ConvertDBNullToString(dr["prmc"]), dr["FItemID"], btnGoodsItem_Click));
            }
        }

        private void btnGoodsItem_Click(object sender, EventArgs e)
        {
            AddDataRow(((KsButton)sender).Tag.ToString(), 1, CommFunc.ConvertDBNullToDecimal(txtGetQty.Text), false);
            txtSendKey.Focus();
        }

        private KsButton A_NewGoodsButton(string sText, object tag, EventHandler click)
        {
            KsButton btn = new KsButton();
            btn.ButtonText = sText;
            btn.Tag = tag;
            btn.Size = new Size(120, 60);
            btn.Click += click;
            return btn;
        }
        #endregion

        #region 登录与权限
        private DataRow drRsPos = null;

        /// <summary>
        /// 载入当前收银员的前台权限
        /// </summary>
        private void BindRsPos()
        {
            drRsPos = A_GetRsPosRow(SysVar.iUserID);
        }

        /// <summary>
        /// 登录或交班后刷新界面上的收银员
        /// </summary>
        private void UserInit()
        {
            DataTable dt = DataHelperLocal.GetDataTable("select hamc from handlers where haID=@id", new SqlParameter("@id", SysVar.iUserID));
            this.Text = SysVar.sVersion + "    收银员：" + (dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToString(dt.Rows[0]["hamc"]) : "");
        }

        /// <summary>
        /// 检查当前收银员的权限 sRight；没有时按 bShowMsg 提示，按 bAuthorize 请有此权限的收银员输入编码和密码授权。
        /// bCheckValue 时折扣 dValue 不能低于收银员的最低折扣
        /// </summary>
        public bool A_GetRsPos(string sRight, bool bShowMsg, decimal dValue, bool bAuthorize, bool bCheckValue = false)
        {
            if (A_HasRsPos(drRsPos, sRight, dValue, bCheckValue)) return true;
            if (bShowMsg) MessageBox.Show("当前收银员没有此操作权限！", "提示");
            if (!bAuthorize) return false;

            frmLogin frm = new frmLogin();
            frm.bAuthorize = true;
            frm.Text = "权限授权";
            bool bResult = frm.ShowDialog() == DialogResult.OK && A_HasRsPos(A_GetRsPosRow(frm.iAuthUserID), sRight, dValue, bCheckValue);
            frm.Dispose();
            if (!bResult && bShowMsg) MessageBox.Show("授权不成功！", "提示");
            return bResult;
        }

        private static DataRow A_GetRsPosRow(int userId)
        {
            DataTable dt = DataHelperLocal.GetDataTable("select * from t_PosRights where haID=@id", new SqlParameter("@id", userId));
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        private static bool A_HasRsPos(DataRow dr, string sRight, decimal dValue, bool bCheckValue)
        {
            if (dr == null || !CommFunc.ConvertDBNullToBool(dr[sRight])) return false;
            return !bCheckValue || dValue <= 0 || dValue >= CommFunc.ConvertDBNullToDecimal(dr["FAgioLimit"]);
        }
        #endregion

        #region 行与单据操作
        private void btnAmount_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void btnDisAll_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void btnOther_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void A_SetDataReback(int mode)
        {
            throw new NotImplementedException("issue 7");
        }

        private void A_SetDataHand()
        {
            throw new NotImplementedException("issue 7");
        }

        private void A_GetDataHand()
        {
            throw new NotImplementedException("issue 7");
        }

        private void A_GetGoods(string filter)
        {
            throw new NotImplementedException("issue 7");
        }

        private void A_GetHelpFrm()
        {
            throw new NotImplementedException("issue 7");
        }
        #endregion

        #region 总部数据
        private static Thread upThread = null;

        /// <summary>
        /// 启动后台上传：结算方式与交班数据（FcInterfaces.upClassAndMoneyData），每个进程只启动一次
        /// </summary>
        private void A_SetDataExStar()
        {
            if (upThread != null) return;
            upThread = new Thread(FcInterfaces.upClassAndMoneyData);
            upThread.IsBackground = true;
            upThread.Start();
        }
        #endregion

        #region 促销
        private void A_SetLargess(bool manual, bool rebuild)
        {
            throw new NotImplementedException("issue 10");
        }
        #endregion

        #region 会员、营业员、赠品
        private void btnVIP_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 11");
        }

        private void lblSeller_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 11");
        }

        private void btnAmount_Gift_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 11");
        }

        private void AddGiftRow(decimal qty, int przdm, long sourceRowId, bool rebuild)
        {
            throw new NotImplementedException("issue 11");
        }

        private void A_SetMemberCustDisp(bool show, int kind)
        {
            throw new NotImplementedException("issue 11");
        }
        #endregion
    }
}
