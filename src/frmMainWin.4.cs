/*
 * Part of the sales window: it builds and resets bills and handles held bills, returns against
 * receipts, gift and bundle promotions, members, sales assistants and cashier rights. The bill
 * lives in two DataTables shaped like Pr_PosK and Pr_PosMx, bound through binMaster and binDetail,
 * and every change to the detail list triggers A_CalTotal. Most actions use the local database
 * through DataHelperLocal, while a few read head office through RmoWebService. Permission checks
 * go through A_GetRsPos, which can open frmLogin in authorize mode so another cashier can approve.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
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
        /// <summary>
        /// The last-added item ID, quantity and row ID; A_SetNewBill zeros them, and AddGiftRow
        /// restores them after adding gift rows.
        /// </summary>
        private int currentAddPrzdm = 0;
        private decimal currentAddPrzdmQty = 0;
        private long currentRowId = 0;

        #region 单据
        /// <summary>
        /// Static, so batch IDs keep increasing across every bill created in this process.
        /// </summary>
        private static int iLastBatchID = 0;
        /// <summary>
        /// Re-entry guard for binDetail_ListChanged.
        /// </summary>
        private bool bCalTotal = false;
        private SerialPort scalePort = null;

        /// <summary>
        /// 新单据：表头一行、空明细（结构同 Pr_PosK、Pr_PosMx，数值默认为 0），清空界面
        /// </summary>
        private void A_SetNewBill()
        {
            // "where 1=0" returns no rows, only the table structure.
            DataTable dtMaster = DataHelperLocal.GetDataTable("select * from Pr_PosK where 1=0");
            DataTable dtDetail = DataHelperLocal.GetDataTable("select * from Pr_PosMx where 1=0");
            foreach (DataTable dt in new[] { dtMaster, dtDetail })
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // Columns that are neither text nor date default to zero converted to their
                    // type, so rows added without a value hold 0 (or false for a bool) rather than
                    // DBNull.
                    if (dc.DataType != typeof(string) && dc.DataType != typeof(DateTime)) dc.DefaultValue = Convert.ChangeType(0, dc.DataType);
                }
            }
            // Takes the larger of what GetMaxID returns and one past the last issued ID, so two
            // new bills in a row get distinct IDs even if the first was never saved; e.g. 120 from
            // GetMaxID and 125 last issued gives 126.
            iLastBatchID = Math.Max(new SysFunction().GetMaxID("Pr_PosK", "FBatchID"), iLastBatchID + 1);
            // The detail table carries the same batch ID as the master row.
            dtDetail.ExtendedProperties["FBatchID"] = iLastBatchID;
            DataRow drMaster = dtMaster.NewRow();
            drMaster["FBatchID"] = iLastBatchID;
            dtMaster.Rows.Add(drMaster);

            binMaster.DataSource = dtMaster;
            binDetail.DataSource = dtDetail;
            // Clearing the source first makes the grid rebind to the new table.
            gridPos.DataSource = null;
            gridPos.DataSource = binDetail;

            pnlChange.Visible = false;
            txtGetQty.Text = "1";
            lbQty.Text = "0件";
            lblAmount.Text = "0.00";
            lbMoney.Text = "0.00";
            txtTotalAmt.Text = "";
            A_SetMemberCustDisp(false, 0);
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
            // If A_CalTotal itself changes detail rows, the nested events that causes return here
            // at once.
            if (bCalTotal) return;
            bCalTotal = true;
            try
            {
                A_CalTotal();
            }
            finally
            {
                // Reset in finally so a failing recalculation does not block every later one.
                bCalTotal = false;
            }
        }

        /// <summary>
        /// 销售界面样式：全屏、配色（样式 3）和商品列表的显示方式
        /// </summary>
        private void A_GetSysStyle()
        {
            DataTable dt = DataHelperLocal.GetDataTable("select mFShowGoodsList, mFullScreeFlag from Parameter_Pos");
            // With no Parameter_Pos row the window keeps its default style.
            if (dt.Rows.Count == 0) return;
            if (CommFunc.ConvertDBNullToBool(dt.Rows[0]["mFullScreeFlag"]))
            {
                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Maximized;
            }
            if (SysVar.sSysStyle == 3) SysClass.SetFormColorType(this);
            // A stored mFShowGoodsList of 1 passes false, the same argument A_GetGoods uses to
            // show the goods list.
            A_SetGoodsSel(CommFunc.ConvertDBNullToInt32(dt.Rows[0]["mFShowGoodsList"]) != 1);
        }

        /// <summary>
        /// 定价秤：Parameter_Pos 设置了电子秤（mFScaleType）时打开其串口，读到的重量显示在 lblScaleQty
        /// </summary>
        private void A_SetPricingScale()
        {
            DataTable dt = DataHelperLocal.GetDataTable("select mFScaleType, mFScalePort, mFBaudRate from Parameter_Pos");
            // An mFScaleType of 0, or no parameter row, means no scale is used.
            if (dt.Rows.Count == 0 || CommFunc.ConvertDBNullToInt32(dt.Rows[0]["mFScaleType"]) == 0) return;
            try
            {
                scalePort = new SerialPort(CommFunc.ConvertDBNullToString(dt.Rows[0]["mFScalePort"]), CommFunc.ConvertDBNullToInt32(dt.Rows[0]["mFBaudRate"]));
                scalePort.DataReceived += scalePort_DataReceived;
                // If opening fails, the message is shown and the footer weight panel stays hidden.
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
            // DataReceived fires on a serial-port thread, and one read may hold several readings;
            // the last decimal number wins, e.g. "1.250 1.255" shows 1.255, and a chunk without
            // one is ignored.
            MatchCollection weights = Regex.Matches(scalePort.ReadExisting(), @"\d+\.\d+");
            if (weights.Count == 0) return;
            string weight = weights[weights.Count - 1].Value;
            // The label is updated through BeginInvoke because controls may only be touched on the
            // UI thread.
            BeginInvoke((Action)(() => lblScaleQty.Text = CommFunc.ConvertDBNullToDecimal(weight).ToString()));
        }

        /// <summary>
        /// 退出前记下商品列表的显示方式，下次启动按此显示；关闭电子秤串口
        /// </summary>
        private void A_GetGoodsListType(int iType)
        {
            // Writes 1 when the goods list is visible, which A_GetSysStyle reads at the next
            // start.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFShowGoodsList=@show", new SqlParameter("@show", pnlGoods_List.Visible ? 1 : 0));
            // Closing the port here pairs with A_SetPricingScale opening it.
            if (scalePort != null && scalePort.IsOpen) scalePort.Close();
        }

        /// <summary>
        /// 销售或退货状态：txtGetQty 为负数时为退货
        /// </summary>
        private void txtPOSType_TextChanged(object sender, EventArgs e)
        {
            // Any negative quantity, e.g. -1, switches the input to return mode.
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
            // The code must start with one of the comma-separated, trimmed, non-blank prefixes;
            // otherwise it is not treated as a weighed-goods barcode.
            if (!sInfo.Split(',').Any(p => p.Trim() != "" && sNumber.StartsWith(p.Trim()))) return "";
            // Mode 2 takes the first 6 characters, modes 3, 6 and 7 take 5 characters from index
            // 2, and any other mode takes the first 7; e.g. "2212345000100" in mode 3 gives
            // "12345".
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
            // Only audited adjustments (VSPstate 1) whose mode is null or 0 count, and the highest
            // MEntryID is taken as the latest; if there is none, the price is 0.
            DataTable dt = DataHelperLocal.GetDataTable(@"select top 1 VSPMx_ndj from SalesPriceAdjust
                where MFitemID=@item and VSPstate=1 and (VSPAdjustMode is null or VSPAdjustMode=0) order by MEntryID desc", new SqlParameter("@item", fItemID));
            return dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["VSPMx_ndj"]) : 0;
        }

        /// <summary>
        /// 组合商品：编码为门店有效的打包促销（Pr_LargessK 类型 93）时加入其各商品，不是则返回 false
        /// </summary>
        private bool A_SetLargessPack(string sNumber)
        {
            // The pack must be type 93, active, for this store and within its date range; its
            // lines are added in MEntryID order.
            DataTable dt = DataHelperLocal.GetDataTable(@"select b.MFitemID, b.mFQty from Pr_LargessK a inner join Pr_LargessMx b on b.MInterID=a.KInterID
                where a.PLtype=93 and a.PLstate=1 and a.PLzdm=@code and a.PLstID=@stock and a.BeginDate<=getdate() and a.EndDate>=getdate()
                order by b.MEntryID", new SqlParameter("@code", sNumber), new SqlParameter("@stock", SysVar.iStockID));
            if (dt.Rows.Count == 0) return false;
            decimal dQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
            foreach (DataRow dr in dt.Rows)
            {
                // Each line's quantity is its pack quantity times the entered quantity; e.g. a
                // pack with 2 of one item, entered at quantity 3, adds 6, and a negative entry
                // adds negative lines.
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
            // Category buttons are ordered by lb_zdm and carry LB_ID in their Tag.
            foreach (DataRow dr in DataHelperLocal.GetDataTable("select LB_ID, lb_mc from ProductLb order by lb_zdm").Rows)
            {
                pnlGoods_List.Controls.Add(A_NewGoodsButton(CommFunc.ConvertDBNullToString(dr["lb_mc"]), dr["LB_ID"], btnGoodsType_Click));
            }
        }

        private void btnGoodsType_Click(object sender, EventArgs e)
        {
            // Only goods in the clicked category whose isuse is above 0 and not 3 are listed,
            // ordered by FNumber.
            A_BindGoods(DataHelperLocal.GetDataTable("select FItemID, prmc from ProductK where prlbID=@lb and isuse>0 and isuse<>3 order by FNumber",
                new SqlParameter("@lb", ((KsButton)sender).Tag)));
        }

        /// <summary>
        /// 商品按钮（FItemID、prmc），前面一个返回类别的按钮
        /// </summary>
        private void A_BindGoods(DataTable dt)
        {
            pnlGoods_List.Controls.Clear();
            // The first button, with tag 0, returns to the category list.
            pnlGoods_List.Controls.Add(A_NewGoodsButton("返回", 0, (s, a) => BindGoodsType()));
            foreach (DataRow dr in dt.Rows)
            {
                pnlGoods_List.Controls.Add(A_NewGoodsButton(CommFunc.ConvertDBNullToString(dr["prmc"]), dr["FItemID"], btnGoodsItem_Click));
            }
        }

        private void btnGoodsItem_Click(object sender, EventArgs e)
        {
            // The button's Tag holds FItemID; the current entry quantity is used, and focus
            // returns to the scan box.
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
        /// <summary>
        /// The current cashier's t_PosRights row; it is null when the cashier has none, which makes
        /// every rights check fail.
        /// </summary>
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
            // The cashier's name is left blank when the handlers row is missing.
            this.Text = SysVar.sVersion + "    收银员：" + (dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToString(dt.Rows[0]["hamc"]) : "");
        }

        /// <summary>
        /// 检查当前收银员的权限 sRight；没有时按 bShowMsg 提示，按 bAuthorize 请有此权限的收银员输入编码和密码授权。
        /// bCheckValue 时折扣 dValue 不能低于收银员的最低折扣
        /// </summary>
        public bool A_GetRsPos(string sRight, bool bShowMsg, decimal dValue, bool bAuthorize, bool bCheckValue = false)
        {
            // The current cashier is checked first; the authorization dialog appears only when
            // that fails and bAuthorize is set.
            if (A_HasRsPos(drRsPos, sRight, dValue, bCheckValue)) return true;
            if (bShowMsg) MessageBox.Show("当前收银员没有此操作权限！", "提示");
            if (!bAuthorize) return false;

            frmLogin frm = new frmLogin();
            // In authorize mode frmLogin leaves the logged-in cashier unchanged and only returns
            // the authorizer's ID.
            frm.bAuthorize = true;
            frm.Text = "权限授权";
            // The authorizer's own rights row is checked with the same right and the same discount
            // rule.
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
            // sRight must name a t_PosRights column, and that column must be true in the row.
            if (dr == null || !CommFunc.ConvertDBNullToBool(dr[sRight])) return false;
            // The discount limit applies only when bCheckValue is set and dValue is positive; e.g.
            // with FAgioLimit 0.8, a value of 0.9 passes and 0.7 fails, while 0 always passes.
            return !bCheckValue || dValue <= 0 || dValue >= CommFunc.ConvertDBNullToDecimal(dr["FAgioLimit"]);
        }
        #endregion

        #region 行与单据操作
        private void btnAmount_Click(object sender, EventArgs e)
        {
            // The number passed with the prompt selects the input kind in A_ShowInputForm: 3 here,
            // 5 for the whole-bill discount.
            A_ShowInputForm("请输入金额", 3);
        }

        private void btnDisAll_Click(object sender, EventArgs e)
        {
            A_ShowInputForm("请输入整单折扣", 5);
        }

        /// <summary>
        /// 取消整张单据
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // An empty bill has nothing to cancel.
            if (binDetail.Count == 0) return;
            if (MessageBox.Show("确定要取消当前单据吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
            // Logged before A_SetNewBill, so lbMoney and the master row still hold the cancelled
            // bill.
            SysFunction.A_SetUserLog("mDeleteARow", (DataTable)binMaster.DataSource, null, null, "取消单据=>金额" + lbMoney.Text);
            A_SetNewBill();
        }

        /// <summary>
        /// 其他功能菜单
        /// </summary>
        private void btnOther_Click(object sender, EventArgs e)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("参数设置", null, (s, a) => A_SetParaSetup());
            menu.Show(btnOther, new Point(0, 0));
        }

        /// <summary>
        /// 参数设置，需要 mParaSetup 权限
        /// </summary>
        private void A_SetParaSetup()
        {
            // Needs the mParaSetup right, with a message and the chance of authorization by
            // another cashier.
            if (!A_GetRsPos("mParaSetup", true, 0, true)) return;
            frmParaSetup frm = new frmParaSetup();
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// 帮助：功能键一览
        /// </summary>
        private void A_GetHelpFrm()
        {
            MessageBox.Show("Enter 确定/结算  * 数量  Home 单价  End 金额  / 折扣  = 整单折扣  Del 删除  + 重打小票\r\n" +
                "F2 整单退货  F3 单品退货  F4 赠送  F5 选择商品  F6 取消单据  F7 会员  F8 开钱箱  F9 付款\r\n" +
                "F10 数据交换  F11 暂存单据  F12 取出暂存  PgUp 交班  PgDn 营业员  Ins 其他功能  Esc 退出", "帮助");
        }

        /// <summary>
        /// 按小票退货：输入原小票单号，mode 0 退整单，mode 1 再输入商品编码退单品；
        /// 退货行数量金额为负，表头 FSourceInterID 为原单，明细 mFScEntryID 为原单明细
        /// </summary>
        private void A_SetDataReback(int mode)
        {
            // A blank or cancelled entry stops the return.
            string sBillNo = A_InputText("请输入退货小票单号：");
            if (sBillNo == "") return;
            DataTable dtSource = DataHelperLocal.GetDataTable("select KInterID from Pr_PosK where PBillNo=@no", new SqlParameter("@no", sBillNo));
            if (dtSource.Rows.Count == 0)
            {
                MessageBox.Show("没有此小票,请检查!", "提示");
                return;
            }
            // Lines with mFPOSType -1 are themselves returns and are not offered again.
            string sql = "select * from Pr_PosMx where MInterID=@id and mFPOSType<>-1";
            string sCode = mode == 1 ? A_InputText("请输入退货商品编码：") : "";
            if (mode == 1) sql += " and (mFNumber=@code or mFCode=@code)";
            // @code is always supplied but is only used in mode 1, where it matches either
            // mFNumber or mFCode.
            DataTable dtLines = DataHelperLocal.GetDataTable(sql, new SqlParameter("@id", dtSource.Rows[0]["KInterID"]), new SqlParameter("@code", sCode));
            if (dtLines.Rows.Count == 0)
            {
                MessageBox.Show("原小票中没有可退的商品!", "提示");
                return;
            }

            // The new bill is created only after lines were found, so a failed lookup keeps the
            // current bill.
            A_SetNewBill();
            ((DataRowView)binMaster.Current).Row["FSourceInterID"] = dtSource.Rows[0]["KInterID"];
            DataTable dtDetail = (DataTable)binDetail.DataSource;
            foreach (DataRow drSource in dtLines.Rows)
            {
                // Each line is copied whole, then unlinked from the original bill and pointed at
                // the original line through mFScEntryID.
                DataRow dr = dtDetail.Rows.Add(drSource.ItemArray);
                dr["MInterID"] = 0;
                dr["mFScEntryID"] = drSource["MEntryID"];
                dr["mFPOSType"] = -1;
                foreach (string col in new[] { "mFQty", "mFAmount", "mFActualAmount", "mFDisAmount", "mFReduceAmount" })
                    dr[col] = -CommFunc.ConvertDBNullToDecimal(drSource[col]);
            }
            // Sets the entry quantity to -1, which txtPOSType_TextChanged reads as a return.
            txtGetQty.Text = "-1";
        }

        private string A_InputText(string sText)
        {
            frmInputTxt frm = new frmInputTxt();
            frm.lbFlag.Text = sText;
            // Cancel and an all-blank entry both yield "", which the callers here treat as giving
            // up.
            string sResult = frm.ShowDialog() == DialogResult.OK ? frm.txtSendKey.Text.Trim() : "";
            frm.Dispose();
            return sResult;
        }

        /// <summary>
        /// 暂存单据（t_PosHand），最多 Parameter_Pos.PosTemp_Max 张
        /// </summary>
        private void A_SetDataHand()
        {
            if (binDetail.Count == 0)
            {
                MessageBox.Show("没有要暂存的商品!", "提示");
                return;
            }
            // Parameter_Pos must have a row; its PosTemp_Max caps held bills for all cashiers
            // together, because the count below does not filter by user.
            int iMax = CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetDataTable("select PosTemp_Max from Parameter_Pos").Rows[0][0]);
            // For example, with a cap of 5 and 5 bills already held, holding is refused.
            if (DataHelperLocal.GetDataTable("select FHandID from t_PosHand").Rows.Count >= iMax)
            {
                MessageBox.Show("暂存单据已达上限(" + iMax + "张)!", "提示");
                return;
            }
            // Both tables are stored as XML text together with the displayed total, then a fresh
            // bill is started.
            DataHelperLocal.ExecuteSQL("insert into t_PosHand (FUserID, FHandDate, FAmount, FMasterXml, FDetailXml) values (@user, getdate(), @amount, @master, @detail)",
                new SqlParameter("@user", SysVar.iUserID), new SqlParameter("@amount", CommFunc.ConvertDBNullToDecimal(lbMoney.Text)),
                new SqlParameter("@master", A_GetXml((DataTable)binMaster.DataSource)), new SqlParameter("@detail", A_GetXml((DataTable)binDetail.DataSource)));
            A_SetNewBill();
        }

        /// <summary>
        /// 取出最近暂存的单据
        /// </summary>
        private void A_GetDataHand()
        {
            // Restoring calls A_SetNewBill, which would wipe a bill in progress, so the detail
            // list must be empty.
            if (binDetail.Count > 0)
            {
                MessageBox.Show("当前单据未结帐，不能取出暂存单据!", "提示");
                return;
            }
            // Held bills come back newest first.
            DataTable dt = DataHelperLocal.GetDataTable("select top 1 FHandID, FMasterXml, FDetailXml from t_PosHand order by FHandID desc");
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("没有暂存的单据!", "提示");
                return;
            }
            A_SetNewBill();
            DataTable dtMaster = (DataTable)binMaster.DataSource;
            // The master row A_SetNewBill just made is discarded, so the restored bill keeps its
            // own FBatchID.
            dtMaster.Rows.Clear();
            dtMaster.ReadXml(new StringReader(CommFunc.ConvertDBNullToString(dt.Rows[0]["FMasterXml"])));
            // Moves binMaster to the restored row so that Current points at it.
            binMaster.MoveFirst();
            ((DataTable)binDetail.DataSource).ReadXml(new StringReader(CommFunc.ConvertDBNullToString(dt.Rows[0]["FDetailXml"])));
            // The held copy is deleted after loading, so it cannot be restored twice.
            DataHelperLocal.ExecuteSQL("delete from t_PosHand where FHandID=@id", new SqlParameter("@id", dt.Rows[0]["FHandID"]));
        }

        private static string A_GetXml(DataTable dt)
        {
            StringWriter sw = new StringWriter();
            // Only data is written, no schema; ReadXml relies on the target table already having
            // the matching columns.
            dt.WriteXml(sw);
            return sw.ToString();
        }

        /// <summary>
        /// 选择商品：切换到商品列表，列出编码、条码或名称符合的商品，点选后加入单据；没有条件时列出类别
        /// </summary>
        private void A_GetGoods(string sFilter)
        {
            // An empty filter only shows the list and stops.
            if (!pnlGoods_List.Visible) A_SetGoodsSel(false);
            if (sFilter == "") return;
            // The entry must equal FNumber or the barcode prtm exactly, or appear anywhere in the
            // name.
            A_BindGoods(DataHelperLocal.GetDataTable("select FItemID, prmc from ProductK where isuse>0 and isuse<>3 and (FNumber=@code or prtm=@code or prmc like @name) order by FNumber",
                new SqlParameter("@code", sFilter), new SqlParameter("@name", "%" + sFilter + "%")));
        }
        #endregion

        #region 总部数据
        private static Thread upThread = null;

        /// <summary>
        /// 探测总部（SysVar.NetState），再启动后台线程循环上传结算方式、交班、交款单与销售单据（FcInterfaces.upClassAndMoneyData），线程每个进程只启动一次
        /// </summary>
        private void A_SetDataExStar()
        {
            // setRmo runs on every call, while the upload thread starts only the first time,
            // because upThread is static.
            RmoWebService.setRmo();
            if (upThread != null) return;
            upThread = new Thread(FcInterfaces.upClassAndMoneyData);
            // A background thread does not keep the process alive after the main window closes.
            upThread.IsBackground = true;
            upThread.Start();
        }
        #endregion

        #region 促销
        /// <summary>
        /// 搭赠：按单上买够的主商品，把赠品促销（类型 0/1/2）的赠品以促销明细的价格加入单据（mFDataType 88），
        /// 先去掉上次加入的赠品行，取消付款后再结算时不重复。结算时调用为 (false, false)，两个参数不用
        /// </summary>
        private void A_SetLargess(bool manual, bool rebuild)
        {
            DataTable dt = (DataTable)binDetail.DataSource;
            // Earlier gift rows are dropped first, so each settlement starts again from the bought
            // goods only.
            foreach (DataRow dr in dt.Select("mFDataType = 88 and mFPromType = -1")) dt.Rows.Remove(dr);
            // With all three promotion types off, no gift rows are rebuilt.
            if (SysVar.aLargess_Type[0] == 0 && SysVar.aLargess_Type[1] == 0 && SysVar.aLargess_Type[2] == 0) return;
            SysLargessMade slm = new SysLargessMade();
            // slm receives the current detail table before SetLargessMade runs.
            slm.SetLargessData(dt);
            slm.SetLargessMade();
            // Each gift line (mFGiftFlag 1) is joined to its promotion; FParentID is that
            // promotion's first non-gift item by MEntryID.
            DataTable dtLg = DataHelperLocal.GetDataTable(@"select s.FLgBillID, s.mFItemID, s.mFQty, b.mFPrice,
                (select top 1 m.MFitemID from Pr_LargessMx m where m.MInterID=s.FLgBillID and m.mFGiftFlag=0 order by m.MEntryID) as FParentID
                from t_FL_LargessSets s inner join Pr_LargessMx b on b.MInterID=s.FLgBillID and b.MFitemID=s.mFItemID and b.mFGiftFlag=1");
            foreach (DataRow dr in dtLg.Rows)
            {
                int lgID = CommFunc.ConvertDBNullToInt32(dr["FLgBillID"]);
                // The promotion ID is passed twice, and each gift row gets data type 88.
                AddDataRow_Lg(dr["mFItemID"].ToString(), CommFunc.ConvertDBNullToDecimal(dr["mFQty"]), CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]),
                    88, lgID, CommFunc.ConvertDBNullToInt32(dr["FParentID"]), lgID);
            }
        }
        #endregion

        #region 会员、营业员、赠品
        /// <summary>
        /// 会员（F7）：输入会员卡号或手机号，单据按会员价重算；已选会员时询问后取消会员。
        /// 平台会员（mFMemberRmoFlag 为 3、4）从总部的 VIP_UserInfo 取，记在 SysVar.member
        /// </summary>
        private void btnVIP_Click(object sender, EventArgs e)
        {
            // Link types 3 and 4 read members from head office instead of the local table.
            bool bPlatform = SysVar.mVIP_LinkType == 3 || SysVar.mVIP_LinkType == 4;
            // A filled card box means a member is already on the bill, so the button offers to
            // remove them.
            if (txtCardNo.Text != "")
            {
                if (MessageBox.Show("要取消会员选择吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                if (bPlatform)
                {
                    // Platform members are cleared from SysVar.member; other members are removed
                    // through A_GetVipDataUn.
                    SysVar.member = null;
                    A_CancelMemberData(null);
                }
                else A_GetVipDataUn();
                A_SetMemberCustDisp(false, 3);
                return;
            }
            string sCode = A_InputText("请输入会员卡号或手机号：");
            if (sCode == "") return;
            string sSql = "select VIP_InterID, Telephone, UserName, mSpareFs, VIP_VGID from VIP_UserInfo where CardState=0 and (CardNo=@code or Telephone=@code)";
            // The remote call takes plain SQL, so the code is inlined as a string literal with its
            // single quotes doubled.
            DataTable dt = bPlatform ? RmoWebService.GetPosDataTableBySql(sSql.Replace("@code", "'" + sCode.Replace("'", "''") + "'"))
                : DataHelperLocal.GetDataTable(sSql, new SqlParameter("@code", sCode));
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show(this, "没此会员卡号,请检查!", "提示");
                return;
            }
            // When several active cards match the code, the first row returned is used.
            DataRow dr = dt.Rows[0];
            if (bPlatform)
            {
                // Platform members are held as a CoreCmsUser built from the head-office row.
                SysVar.member = new Model.CoreCmsUser
                {
                    id = CommFunc.ConvertDBNullToInt32(dr["VIP_InterID"]),
                    mobile = CommFunc.ConvertDBNullToString(dr["Telephone"]),
                    nickName = CommFunc.ConvertDBNullToString(dr["UserName"]),
                    point = CommFunc.ConvertDBNullToDecimal(dr["mSpareFs"]),
                    grade = CommFunc.ConvertDBNullToInt32(dr["VIP_VGID"])
                };
                A_GetMemberData(SysVar.member);
            }
            else A_GetVipData(CommFunc.ConvertDBNullToInt32(dr["VIP_InterID"]));
            A_SetMemberCustDisp(true, 3);
        }

        /// <summary>
        /// 营业员（PgDn，结帐时 FSelEmpType 为 1）：输入营业员编码，A_GetEmployee 设到单据上
        /// </summary>
        private void lblSeller_Click(object sender, EventArgs e)
        {
            frmInputTxt frm = new frmInputTxt();
            frm.lbFlag.Text = "请输入营业员编码：";
            // The code is trimmed, and nothing happens on Cancel.
            if (frm.ShowDialog() == DialogResult.OK) A_GetEmployee(frm.txtSendKey.Text.Trim(), 0);
            frm.Dispose();
        }

        /// <summary>
        /// 赠送（F4）：当前商品行改为赠品（成交价、金额为 0，类型 88），需要改价权限 mChangeDjBz
        /// </summary>
        private void btnAmount_Gift_Click(object sender, EventArgs e)
        {
            // CaneEditRowData must allow editing of the current row first.
            if (!CaneEditRowData()) return;
            DataRow drCur = ((DataRowView)binDetail.Current).Row;
            // Only plain goods rows (mFDataType 1) can be given away; pack and promotion rows are
            // refused.
            if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
            {
                MessageBox.Show("打包促销，不能直接修改");
                return;
            }
            // dValue 0 with bCheckValue set means the discount limit never blocks a gift.
            if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) return;
            // Logged before the change, so the log shows the row's original paid amount.
            SysFunction.A_SetUserLog("mChangeDjBz", (DataTable)binMaster.DataSource, null, drCur, "赠送=>金额" + CommFunc.ConvertDBNullToString(drCur["mFActualAmount"]));
            drCur["mFActualPrice"] = 0;
            drCur["mFDiscount"] = 0;
            drCur["mFActualAmount"] = 0;
            // The whole line amount moves into the discount, e.g. an amount of 15.00 becomes 0
            // paid and 15.00 discount.
            drCur["mFDisAmount"] = drCur["mFAmount"];
            drCur["mFReduceAmount"] = 0;
            drCur["mFDataType"] = 88;
            // EndEdit commits the row, so the change to the detail list recalculates the totals.
            binDetail.EndEdit();
        }

        /// <summary>
        /// 买赠：按商品的赠品依据 przdm 在 t_GoodsGift 中的有效活动，每买满 FMinQty 送 FGiftQty 个赠品，赠品行挂在 sourceRowId 行下；
        /// rebuild 时先去掉该行原有的赠品行
        /// </summary>
        private void AddGiftRow(decimal qty, int przdm, long sourceRowId, bool rebuild)
        {
            DataTable dtDetail = (DataTable)binDetail.DataSource;
            if (rebuild)
            {
                // Only gift rows (type 88) attached to this source row are removed; gifts on other
                // rows stay.
                foreach (DataRow dr in dtDetail.Select("mFDataType = 88 and sourceRowId = " + sourceRowId)) dtDetail.Rows.Remove(dr);
            }
            // FMinQty>0 in the query keeps the division below from dividing by zero.
            DataTable dt = DataHelperLocal.GetDataTable(@"select FGiftItemID, FMinQty, FGiftQty from t_GoodsGift
                where FPrzdm=@przdm and FStockID=@stock and FMinQty>0 and FBeginDate<=getdate() and FEndDate>=getdate()",
                new SqlParameter("@przdm", przdm), new SqlParameter("@stock", SysVar.iStockID));
            // Saved so that after the loop the three last-added fields hold the values they had
            // before the gift rows.
            int iPrzdm = currentAddPrzdm;
            decimal dQty = currentAddPrzdmQty;
            long lRowId = currentRowId;
            foreach (DataRow dr in dt.Rows)
            {
                // Gift quantity is the number of whole multiples of the minimum times the gift
                // count; e.g. 7 bought with FMinQty 3 and FGiftQty 2 gives 2 × 2 = 4, and a return
                // of -7 also gives 4.
                decimal dGiftQty = Math.Floor(Math.Abs(qty) / CommFunc.ConvertDBNullToDecimal(dr["FMinQty"])) * CommFunc.ConvertDBNullToDecimal(dr["FGiftQty"]);
                // Each gift row is added with sourceRowId, so a later rebuild can find and remove
                // it.
                if (dGiftQty > 0) AddDataRow(CommFunc.ConvertDBNullToString(dr["FGiftItemID"]), 1, dGiftQty, false, true, sourceRowId);
            }
            currentAddPrzdm = iPrzdm;
            currentAddPrzdmQty = dQty;
            currentRowId = lRowId;
        }

        /// <summary>
        /// 会员与客显：show 时客显按指示灯 kind 显示会员价下的应收金额；否则清除界面上的会员（取消会员、结帐后）
        /// </summary>
        private void A_SetMemberCustDisp(bool show, int kind)
        {
            if (show)
            {
                // Shows the current bill total from lbMoney with two decimals.
                new SysClass().SetLedShow(CommFunc.ConvertDBNullToDecimal(lbMoney.Text).ToString("#0.00"), kind);
                return;
            }
            lblVIP.Text = "会  员:";
            txtCardNo.Text = "";
            txtCardNo.Tag = 0;
            txtVipName.Text = "";
            txtSpareFs.Text = "";
            lbpoint.Text = "积分余额(门店):";
        }
        #endregion
    }
}
