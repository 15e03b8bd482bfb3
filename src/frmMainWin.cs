/*
 * Drives the checkout screen of a point-of-sale form: it scans weighed-goods barcodes into the
 * bill's detail rows, recomputes bill totals and shows them on labels and the customer display,
 * shows paid and change amounts, and handles startup and exit. The master row (binMaster.Current)
 * and the detail table behind binDetail are the shared state; AddDataRow_Bl appends a detail row,
 * A_CalTotal renumbers rows and writes pAmount back to the master row, and checkExit reads the
 * detail count and the change panel. MainForm_Shown runs the startup steps in a fixed order and
 * leaves focus on txtSendKey, the input box that scans are typed or pasted into.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using BaseLib;
using Newtonsoft.Json;
using Model;
using ControlLib;

namespace POS
{
    public partial class frmMainWin : BaseForm
    {
        #region 单据控制
        /// <summary>
        /// Renumbers the detail rows, sums quantity and amounts, stores the list total on the
        /// master row and refreshes the labels. A missing or empty detail table returns at once, so
        /// the labels and pAmount keep whatever they showed before.
        /// </summary>
        private void A_CalTotal()
        {
            // Kept so the customer display is only sent a new total when the payable amount
            // actually changed.
            string sOldNumber = txtTotalAmt.Text;
            decimal dQty = 0;
        
            DataTable dtResult = (DataTable)binDetail.DataSource;
            if (dtResult == null) return;

            if (dtResult.Rows.Count == 0) return;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                // Entry numbers are rewritten from 1 on every call, so removing a row closes the
                // gap in the numbering.
                dtResult.Rows[i]["mEntryNO"] = i + 1;
                // Rows with FPriceMode 1 count as one piece whatever their weight. Example: one
                // such row with mFQty 0.35 plus a normal row with mFQty 2 gives 3, shown as "3件".
                if (CommFunc.ConvertDBNullToInt32(dtResult.Rows[i]["FPriceMode"]) == 1)
                {
                    dQty = dQty + 1;
                }
                else
                {
                    dQty = dQty + CommFunc.ConvertDBNullToDecimal(dtResult.Rows[i]["mFQty"]);
                }
            }

            // Rows whose mFPromType is 99 are left out of both sums; Compute yields DBNull when no
            // rows match, which the conversions below receive as the value to convert.
            object objRealMoney = dtResult.Compute("sum(mFActualAmount)", "mFPromType <> 99");
            object objTotalMoney = dtResult.Compute("sum(mFAmount)", "mFPromType <> 99");

            // The list total (before discounts) goes to pAmount on the current master row, while
            // the payable total is only put into the labels and txtTotalAmt.
            DataRow dr = ((DataRowView)binMaster.Current).Row;
            dr.BeginEdit();
            dr["pAmount"] = objTotalMoney;
            dr.EndEdit();

            lbQty.Text = CommFunc.ConvertDBNullToDecimal(dQty).ToString("#0.##") + "件";
            lblAmount.Text = CommFunc.ConvertDBNullToDecimal(objTotalMoney).ToString("#0.00");
            lbMoney.Text = CommFunc.ConvertDBNullToDecimal(objRealMoney).ToString("#0.00");
            txtTotalAmt.Text = CommFunc.ConvertDBNullToDecimal(objRealMoney).ToString();

            if (sOldNumber != txtTotalAmt.Text && txtTotalAmt.Text != "")
            {
                // The display gets the amount with two decimals, e.g. a total of 12.5 is sent as
                // "12.50"; the 3 passed with it is the display's mode argument.
                sOldNumber = CommFunc.ConvertDBNullToDecimal(txtTotalAmt.Text).ToString("#0.00");
                SysClass sf = new SysClass();
                sf.SetLedShow(sOldNumber, 3);
            }

        }
        /// <summary>
        /// Shows the change panel for the first master row with its bill number, paid amount and
        /// change, both in "N" format with group separators. Making pnlChange visible is also what
        /// lets checkExit allow exit while detail rows remain.
        /// </summary>
        private void A_CalChange()
        {
            DataTable dtMaster = (DataTable)binMaster.DataSource;

            txtBillNo.Text = dtMaster.Rows[0]["PBillNo"].ToString();
            pnlChange.Visible = true;
            lblChange.Text = "支付:" + string.Format("{0:N}", dtMaster.Rows[0]["PPayAmount"]) +
                "    找零:" + string.Format("{0:N}", dtMaster.Rows[0]["PChangeAmount"]);

        }

        #endregion
        #region 系统菜单
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Exit is refused while an unpaid bill still has rows; focus returns to the scan box
            // so selling can continue.
            if (!checkExit())
            {
                MessageBox.Show("有未结帐的明细，不能退出，请取消单据数据后退出！");
                txtSendKey.Focus();
                return;
            }

            // The default button is No. Only Cancel stops here; both Yes and No go on to the two
            // calls below.
            DialogResult dr = MessageBox.Show("退出系统后直接关机吗？选择：[是]-关机，[否]-退出系统，[取消]-不退出系统。", "提示：", MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton .Button2);
            if (dr == DialogResult.Cancel)
            {
                return;
            }

            A_GetGoodsListType(0);
            // Environment.Exit ends the process directly with the current exit code instead of
            // closing the form normally.
            Environment.Exit(Environment.ExitCode);
        }
        #endregion
        #region 控制函数

        /// <summary>
        /// Returns false only when the change panel is hidden and the detail table has at least one
        /// row. With the panel visible (a bill was just settled) exit is allowed even though its
        /// rows are still listed.
        /// </summary>
        public bool checkExit()
        {
            if (!pnlChange.Visible)
            {
                DataTable dt = (DataTable)binDetail.DataSource;
                if (dt.Rows.Count > 0)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 事件
        /// <summary>
        /// Shows the member-birthday dialog only when the Parameter table has mVIP_Link = 1 and
        /// SysVar.NetState is true, and only if the bound dtGoods has rows; the form is disposed
        /// either way. Any exception, including from the query, is shown in a message box rather
        /// than stopping startup.
        /// </summary>
        private void ShowBirthdayMember()
        {
            try
            {
                String sSQL = "SELECT mVIP_Link FROM Parameter WHERE (mVIP_Link = 1)";
                if (DataHelperLocal.CheckData(sSQL) == true && SysVar.NetState == true)
                {
                    frmVIPBirthdayInfo vip = new frmVIPBirthdayInfo();
                    vip.WindowState = FormWindowState.Normal;  // 不是maxi
                    vip.SetLoadDataPage(); // 设置加载数据页面属性
                    vip.BindData();

                    if (vip.dtGoods.Rows.Count > 0)
                    {
                        vip.ShowDialog();
                    }
                    vip.Dispose();
                }

            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }
        /// <summary>
        /// Startup order: title, goods categories, pricing scale, a new bill, screen style and
        /// receipt printer, then focus and A_SetDataExStar, the birthday check and the POS type
        /// handler. A_SetNewBill runs before anything reads the bill bindings.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.Text = SysVar.sVersion;
            //加载商品类别
            BindGoodsType();
            //定价秤
            A_SetPricingScale();
            //建立新单据
            A_SetNewBill();
            //销售界面样式
            A_GetSysStyle();
            //加载小票打印机并设置相应字体
            BindRsPos();

            ActiveControl = txtSendKey;
            txtSendKey.Focus();
            A_SetDataExStar();

                     
            //生日会员
            ShowBirthdayMember();

            // Calls the text-changed handler directly with null arguments so its effect is applied
            // for the value txtPOSType already holds at startup.
            txtPOSType_TextChanged(null, null);
            //中间库推送失败
            if (SysVar.hasPushToNc == 1)
            {
                MessageBox.Show("NC交班失败，无法继续下单。如果需要继续下单，请重试交班后选择手动交班。");
                A_setClassTo();
            }
        }
        #endregion

        /// <summary>
        /// Puts the text on the system clipboard and pastes it into txtSendKey, so it arrives as if
        /// typed; whatever the clipboard held before is replaced.
        /// </summary>
        private void SetText(string sChar)
        {
            Clipboard.SetText(sChar);
            txtSendKey.Paste();
        }

        #region 按钮操作
        //生鲜流水条码返回表头函数
        private void AddDataRow_Bl(string sNumber, int iTag)
        {
            // Instance used for the special-price, member-price and amount-rounding calls below.
            SysFunction sf=new SysFunction();

            // Thirteen characters is the minimum for every mode. Modes 3 and 6 read the second
            // field up to the seventeenth character.
            if (sNumber.Length < (SysVar.iBalanceMode == 3 || SysVar.iBalanceMode == 6 ? 17 : 13))
            {
                MessageBox.Show("生鲜商品条码错误！");
                return;
            }

            // The check-digit test runs only when SysVar.iCodeBarVerify is 1; otherwise any
            // barcode long enough is accepted.
            if (SysVar.iCodeBarVerify == 1)
            {
                if (!SysFunction.GetCodeBarVerify(sNumber))
                {
                    MessageBox.Show("生鲜商品条码有误！");
                    return;
                }
            }

           
            // Copies active products (isuse above 0 and not 3) that have a price mode above 0,
            // with their category and unit, into a temporary table so the price update below can
            // adjust lsj before the single result is read.
            String sSQL = @"SELECT dbo.ProductK.*, dbo.ProductLb.lb_zdm AS lb_zdm, dbo.ProductLb.lb_mc AS lb_mc, 
                        dbo.ProductLb.lb_jb AS lb_jb, dbo.ProductLb.lb_fl AS lb_fl, 
                        dbo.ProductUnit.UnitName AS UnitName INTO #Data FROM dbo.ProductK INNER JOIN
                        dbo.ProductLb ON dbo.ProductK.prlbID = dbo.ProductLb.LB_ID INNER JOIN
                        dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID where 
                        (dbo.ProductK.isuse > 0) and (dbo.ProductK.isuse <> 3) and (dbo.ProductK.FPriceMode > 0)";
            string sCode = "";
            // The product key is cut from the barcode by scale mode: mode 2 takes six characters
            // against FNumber, modes 3, 6 and 7 get it from A_GetBalanceCode against FNumber,
            // modes 8 and 9 take seven characters against prtm, and every other mode takes seven
            // characters against FNumber. Single quotes are doubled before the key is put into the
            // SQL text.
            switch (SysVar.iBalanceMode)
            {
                case 2:
                    //编码前6位
                    sCode = sNumber.Substring(0, 6);
                    sSQL = sSQL + " and (dbo.ProductK.FNumber = '" + sCode.Replace("'", "''") + "')";
                    break;
                case 3:
                case 6:
                case 7://2013-02-27 编码2+5
                    //编码前7位
                    sCode = A_GetBalanceCode(sNumber);
                    sSQL = sSQL + " and (dbo.ProductK.FNumber = '" + sCode.Replace("'", "''") + "')";
                    break;
                case 8:
                case 9:
                    sCode = sNumber.Substring(0, 7);
                    sSQL = sSQL + " and (dbo.ProductK.prtm = '" + sCode.Replace("'", "''") + "')";
                    break;
                default:
                    // SysVar.iBalanceMode = 0 或1
                    //编码前7位
                    sCode = sNumber.Substring(0, 7);
                    sSQL = sSQL + " and (dbo.ProductK.FNumber = '" + sCode.Replace("'", "''") + "')";
                    break;
            }
            // Replaces lsj with the current store's price adjustment: for each item the highest
            // MEntryID among active records (VSPstate 1, today inside the start and end dates,
            // adjust mode null or 0) is taken. Items with no such record keep their product price.
            // The temporary table is dropped in the same batch.
            sSQL = sSQL + @" Update #Data set lsj = b.VSPMx_ndj
                FROM #Data INNER JOIN
                (SELECT MFitemID, VSPMx_ndj, VSP_stid
                FROM dbo.SalesPriceAdjust INNER JOIN
		        (SELECT MAX(MEntryID) AS MEntryID FROM dbo.SalesPriceAdjust AS a
		        WHERE (VSPAdjustMode is null or VSPAdjustMode = 0) and (VSPstate = 1) AND (VSP_StarDt <= GETDATE()) AND (VSP_EndDt >= GETDATE()) 
		        AND (VSP_stid = " + SysVar.iStockID.ToString() + @") group by MFitemID, VSP_stid) AS b ON 
		        dbo.SalesPriceAdjust.MEntryID = b.MEntryID
                WHERE (VSPstate = 1) and (VSP_StarDt <= GETDATE()) AND (VSP_EndDt >= GETDATE()) AND (VSP_stid = " + SysVar.iStockID.ToString() + @")) AS b ON #Data.FItemID = b.MFitemID
                select * from #Data order by Fnumber drop table #Data ";

            DataTable dt = DataHelperLocal.GetDataTable(sSQL);
            // No match leaves the scan text selected so the next scan overwrites it.
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("没有商编码为[" + sCode + "]的生鲜商品,请检查!", "提示");
                txtSendKey.SelectAll();
                txtSendKey.Focus();
            }
            else
            {
                // Only the first row is used; the result is ordered by Fnumber, so with several
                // matches the lowest code wins.
                DataRow drGoods = dt.Rows[0];

                SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n商品档案价格：" + drGoods["lsj"].ToString();
        
                // A zero lsj falls back to A_GetSAdjustPrice; the replaced lsj is also the base
                // later used for mFDiscount.
                if (CommFunc.ConvertDBNullToDecimal(drGoods["lsj"])==0)
                {
                    drGoods["lsj"] = A_GetSAdjustPrice(Convert.ToInt32(drGoods["FItemID"]));
                }

                int PromType = 0;
                int goodsid = System.Convert.ToInt32(drGoods["FItemID"]);
                // odj stays the shelf price written to mFPrice; djs is the actual price and is
                // only lowered by the special and member price checks.
                decimal odj = CommFunc.ConvertDBNullToDecimal(drGoods["lsj"]);
                decimal djs=odj;
                
                decimal goodsAmt=0;
                decimal goodsQty=0;
                string ss="";
                decimal dLowestPrice;
                dLowestPrice = 0;

                // Mode 0 has no statements of its own and falls through to the mode 7 and 8
                // branch.
                switch(SysVar.iBalanceMode)
                {
                    case 0:
                        //做特价判断
                    case 7:
                    case 8:
                        //按实际金额称重
                        //OldFrom = 2 and iBalanceMode = 1
                        //NewFrom = 2 and iBalanceMode = 7
                        ss = sNumber.Substring(7, 5);
                        if (!decimal.TryParse(ss,out goodsAmt))
                        {
                            MessageBox.Show("生鲜条码金额段有问题");
                            return;
                        }
                        goodsAmt = CommFunc.ConvertDBNullToDecimal(ss) / 100;
                        if (djs == 0)
                        {
                            MessageBox.Show("生鲜商品选择金额时价格不能为0");
                            return;
                        }
                        goodsQty = Math.Round(goodsAmt / djs, SysVar.iDcPointQty);
                        dLowestPrice = goodsAmt;
                        //判断是否有特价
                        if (SysVar.mFScaleSpPrice == 1)
                        {
                            decimal dTemp = sf.GetSpPrice(SysVar.iStockID, goodsid, 1, djs, djs, ref PromType);
                            if (djs > dTemp && dTemp > 0)
                            {
                                djs = dTemp;
                                dLowestPrice = goodsQty * djs;
                            }
                        }
                        break;

                    case 1:
                    case 9:
                        //传数量，按数量和系统单价算       
                        //OldForm = 1 and iBalanceMode  = 1
                        //NewForm = 1 and iBalanceMode = 9
                        ss = sNumber.Substring(7, 5);
                        if (!decimal.TryParse(ss, out goodsQty))
                        {
                            MessageBox.Show("生鲜条码数量段有问题");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]) == 2) //标准秤称重
                            goodsQty = CommFunc.ConvertDBNullToDecimal(ss);
                        else
                            goodsQty = CommFunc.ConvertDBNullToDecimal(ss) / 1000*SysVar.iScaleConvert;
                        goodsAmt = goodsQty * odj;
                        dLowestPrice = goodsQty * djs;
                        // Unlike the other modes, this lookup runs whatever SysVar.mFScaleSpPrice
                        // is set to.
                        decimal dTemp1 = sf.GetSpPrice(SysVar.iStockID, goodsid, 1, djs, djs, ref PromType);
                        // A special price replaces the shelf price only when it is positive and
                        // lower. The line amount stays quantity times the shelf price.
                        if (djs > dTemp1 && dTemp1 > 0)
                        {
                            djs = dTemp1;
                            dLowestPrice = goodsQty * djs;
                        }
                        break;

                    case 2:
                        //传金额，按金额算
                        //OldForm = 2 and iBalanceMode = 2
                        //NewForm = 2 and iBalanceMode = 2
                        ss = sNumber.Substring(6, 6);
                        if (!decimal.TryParse(ss, out goodsAmt))
                        {
                            MessageBox.Show("生鲜条码金额段有问题");
                            return;
                        }
                        goodsAmt = CommFunc.ConvertDBNullToDecimal(ss) / 100;
                        if (djs == 0)
                        {
                            MessageBox.Show("生鲜商品选择金额时价格不能为0");
                            return;
                        }
                        goodsQty = Math.Round(goodsAmt / djs, SysVar.iDcPointQty);
                        dLowestPrice = goodsAmt;
                        //判断是否有特价
                        if (SysVar.mFScaleSpPrice == 1)
                        {
                            decimal dTemp = sf.GetSpPrice(SysVar.iStockID, goodsid, 1, djs, djs, ref PromType);
                            if (djs > dTemp && dTemp > 0)
                            {
                                djs = dTemp;
                                dLowestPrice = djs * goodsQty;
                            }
                        }
                        break;
                    case 3:
                        //传数量和金额，且在同一个条码上
                        //OldForm = 3 iBalanceMode=3
                        //NewFrom = 3 iBalanceMode=3
                        //截取重量位置
                        ss = sNumber.Substring(7, 5);
                        if (!decimal.TryParse(ss, out goodsQty))
                        {
                            MessageBox.Show("生鲜条码重量段有误");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]) == 2)
                            goodsQty = CommFunc.ConvertDBNullToDecimal(ss) / 1000;
                        else
                            goodsQty = CommFunc.ConvertDBNullToDecimal(ss) / 1000 * SysVar.iScaleConvert;

                        ss = sNumber.Substring(12, 5);
                        if (!decimal.TryParse(ss, out goodsAmt))
                        {
                            MessageBox.Show("生鲜条码金额段有误");
                            return;
                        }

                        goodsAmt = CommFunc.ConvertDBNullToDecimal(ss) / 100;
                        // A zero or negative weight is rejected here, before it is used as a
                        // divisor.
                        if (goodsQty <= 0)
                        {
                            MessageBox.Show("生鲜条码重量段有误");
                            return;
                        }
                        // The actual price is derived from the barcode, e.g. 12.50 over 0.5 gives
                        // 25.0000 per unit; the shelf price odj is only kept as mFPrice.
                        djs = Math.Round(goodsAmt /goodsQty, 4);
                        dLowestPrice = goodsAmt;
                        //判断是否有特价
                        if (SysVar.mFScaleSpPrice == 1)
                        {
                            decimal dTemp = sf.GetSpPrice(SysVar.iStockID, goodsid, 1, djs, djs, ref PromType);
                            if (djs > dTemp && dTemp > 0)
                            {
                                djs = dTemp;
                                dLowestPrice = djs * goodsQty;
                            }
                        }
                        break;
                    case 6:
                        //传数量和金额
                        // OldFrom = 3 and iBalanceMode = 1
                        // NewForm = 3 and iBalanceMode = 6
                        //截取金额
                        ss = sNumber.Substring(7, 5);
                        if (!decimal.TryParse(ss, out goodsAmt))
                        {
                            MessageBox.Show("生鲜条码金额段有误");
                            return;
                        }
                        goodsAmt = CommFunc.ConvertDBNullToDecimal(ss) / 100;

                        //截取重量位置
                        ss = sNumber.Substring(12, 5);
                        if (!decimal.TryParse(ss, out goodsQty))
                        {
                            MessageBox.Show("生鲜条码重量段有误");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]) == 2)
                            goodsQty = CommFunc.ConvertDBNullToDecimal(ss) / 1000;
                        else
                            goodsQty = CommFunc.ConvertDBNullToDecimal(ss) / 1000 * SysVar.iScaleConvert;

                        if (goodsQty <= 0)
                        {
                            MessageBox.Show("生鲜条码重量段有误");
                            return;
                        }
                        djs = Math.Round(goodsAmt / goodsQty, 4);
                        dLowestPrice = goodsAmt;
                        //判断是否有特价
                        if (SysVar.mFScaleSpPrice == 1)
                        {
                            decimal dTemp = sf.GetSpPrice(SysVar.iStockID, goodsid, 1, djs, djs, ref PromType);
                            if (djs > dTemp && dTemp > 0)
                            {
                                djs = dTemp;
                                dLowestPrice = djs * goodsQty;
                            }
                        }
                        break;
                    // Any scale mode not handled above rejects the barcode before a row is added.
                    default:
                        MessageBox.Show("生鲜条码错误！");
                        return;
                        
                }

                DataRow m_row = ((DataRowView)binMaster.Current).Row;
                int m_iVipID = Convert.ToInt32(m_row["mVIP_ID"]);
                // A member on the bill with SysVar.mFScaleVipPrice set to 1 can lower the price
                // further; the member lookup is given the shelf price odj, and its result is kept
                // only when positive and below the current djs.
                if (m_iVipID>0 && SysVar.mFScaleVipPrice == 1)
                {
                    decimal dTemp = sf.GetVipPrice(m_iVipID, goodsid, odj, ref PromType);
                    if (djs > dTemp && dTemp > 0)
                    {
                        djs = dTemp;
                        dLowestPrice = djs * goodsQty;
                    }
                }

                // The price log accumulates over time; the product price was appended earlier and
                // the item id is added now.
                SysVar.sGetPriceLog = SysVar.sGetPriceLog + ";商品ID：" + drGoods["FItemID"].ToString();
                //明细表增加行
                
                DataRow pRow = ((DataRowView)binDetail.AddNew()).Row;

              
             
                // AddNew already counts the new row, so with three rows on the bill this one gets
                // 4.
                pRow["mEntryNO"] = binDetail.Count ;//序号
                pRow["mFItemID"] = drGoods["FItemID"];
                pRow["mFNumber"] = drGoods["FNumber"];
                pRow["mFCode"] = sNumber;
                pRow["mFName"] = drGoods["prmc"];
                pRow["ggxh"] = drGoods["ggxh"];
                pRow["mFUnitID"] = drGoods["UnitID"];
                pRow["mFUnitXS"] = drGoods["UnitXS"];
                pRow["mF_Przdm"] = drGoods["Przdm"];
                pRow["mUnitName"] = drGoods["UnitName"];
                pRow["mFPrice"] = odj;
                pRow["mFActualPrice"] = djs;
                pRow["mFDiscount"] = 1;
                pRow["mFDiscount2"] = 1;
                // Discount is the actual price over the product price, e.g. 4.00 over 5.00 gives
                // 0.8; with no product price it stays 1.
                if (CommFunc.ConvertDBNullToDecimal(drGoods["lsj"]) != 0)
                    pRow["mFDiscount"] = djs / CommFunc.ConvertDBNullToDecimal(drGoods["lsj"]);
                pRow["mFQty"] = goodsQty;
                pRow["mFAmount"] = goodsAmt;
                //实际金额由于是条码参与，所以实际金额要依据条码中的金额进行计算
                pRow["mFActualAmount"] = sf.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(dLowestPrice));
                pRow["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(pRow["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(pRow["mFActualAmount"]);
                pRow["mFReduceAmount"] = 0;
                pRow["mlb_ID"] = drGoods["prlbID"];
                pRow["FCouponType"] = CommFunc.ConvertDBNullToInt32(drGoods["FCouponType"]);
                //销售类型标示
                pRow["mFPOSType"] = txtGetQty.Text;
                pRow["mFDataType"] = 1;//0 正常 1 比例秤 2 定价称
                // Holds the value left by the last price lookup that received PromType by
                // reference, or 0 when none ran.
                pRow["mFPromType"] = PromType;
                pRow["minpfj"] = CommFunc.ConvertDBNullToDecimal(drGoods["minpfj"]);
                pRow["Mx_UpBz"] = false;
                pRow["FPriceMode"] = CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]);
                pRow["Fcompagesflag"] = CommFunc.ConvertDBNullToInt32(drGoods["Fcompagesflag"]);
               

                // Commits the new row to the bound table; the scan box is then cleared and focused
                // for the next item.
                binDetail.EndEdit();
                txtSendKey.Text = "";
                txtSendKey.Focus();
            }
        }
        #endregion

    }
}
