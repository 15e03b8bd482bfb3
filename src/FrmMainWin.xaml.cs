/*
 * Adds goods to the current POS sale's detail table and keeps each row's price, discount and
 * amounts consistent. btnOK_Click passes the typed code and the typed or scale quantity to
 * AddDataRow. AddDataRow looks the product up, applies the store's current price adjustment, and
 * then either merges the quantity into an existing plain row or appends a new row. A new row is
 * priced through promotion, member and minimum-price rules, and group goods are expanded into
 * child rows. AddPriceDataRow appends a row at a price the caller supplies, and AddDataRow_Lg
 * appends a gift-calculation row and then calls A_SetRestorePrice to reprice the matching main
 * goods rows. These methods write rows through binDetail and read the sale header from binMaster;
 * AddDataRow and AddPriceDataRow also store the last row they touched in currentAddPrzdm,
 * currentAddPrzdmQty and currentRowId.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.Data.SqlClient;
using BaseLib;
using Model;
using Microsoft.Win32;
using System.Media;
using KSSecurity;
using ControlLib;
using Newtonsoft.Json;


namespace POS
{
    public partial class frmMainWin : BaseForm
    {
        /// <summary>
        /// Adds one product to the sale. When mItemidFlag is 0, sNumber is matched against code,
        /// barcode or name; otherwise sNumber is an item id. isGiftRow makes a zero-price row of
        /// data type 88, and sourceId is stored as the new row's sourceRowId. Any exception is
        /// caught at the end and shown to the cashier. Rows already added before the failure stay
        /// in the table.
        /// </summary>
        void AddDataRow(string sNumber, int mItemidFlag, decimal hQty, bool mScaleFlag,bool isGiftRow=false,long sourceId=0 )
        {
            try
            {
                // While the NC push flag is 1, no goods can be added: the cashier is told to retry
                // the handover, and A_setClassTo is opened instead.
                if (SysVar.hasPushToNc == 1)
                {
                    MessageBox.Show("NC交班失败，无法继续下单。如果需要继续下单，请重试交班后选择手动交班。");
                    A_setClassTo();
                    return;
                }

                // A visible change panel means the previous sale has just been paid, so a new bill
                // is started before the scan is handled. This also happens when the input is
                // empty.
                if (pnlChange.Visible) A_SetNewBill();
                if (sNumber.Length == 0) return;

                SysVar.sGetPriceLog += "商品扫描：" + sNumber;


                string sSql = "";

                // Codes of length 13 or 18 may carry an embedded weight or price. If
                // A_GetBalanceCode extracts a non-empty code, AddDataRow_Bl handles the whole scan
                // and none of the lookup below runs.
                if (sNumber.Length == 13 || sNumber.Length == 18)
                {
                    if (A_GetBalanceCode(sNumber) != "")
                    {
                        AddDataRow_Bl(sNumber, mItemidFlag);
                        return;
                    }
                }

                if (mItemidFlag == 0)
                {
                    // Single quotes are doubled because the text is pasted into SQL string
                    // literals. The match is an exact code, an exact barcode, or a name that
                    // contains the text. Only sellable items qualify: isuse above 0 but not 3,
                    // with a goodsScope of shop or one containing the store id.
                    string sNumberSql = sNumber.Replace("'", "''");
                    sSql = @"SELECT dbo.ProductK.*, dbo.ProductLb.lb_zdm AS lb_zdm, dbo.ProductLb.lb_mc AS lb_mc, 
                          dbo.ProductLb.lb_jb AS lb_jb, dbo.ProductLb.lb_fl AS lb_fl, 
                          dbo.ProductUnit.UnitName AS UnitName INTO #DATA
                          FROM dbo.ProductK INNER JOIN
                          dbo.ProductLb ON dbo.ProductK.prlbID = dbo.ProductLb.LB_ID INNER JOIN
                          dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID where 
                          (dbo.ProductK.isuse > 0) and (dbo.ProductK.isuse <> 3) and 
                          (dbo.ProductK.goodsScope='shop' or dbo.ProductK.goodsScope like'%shop%' or dbo.ProductK.goodsScope like '%" + SysVar.userStoreId.ToString() + "%') and " +
                           " (dbo.ProductK.FNumber = '" + sNumberSql +
                           "' or dbo.ProductK.prtm = '" + sNumberSql + "' or  dbo.ProductK.prmc like '%" + sNumberSql + "%' ";
                    // With bLookNameFlag set, a partial pinyin code also matches, which makes
                    // multiple hits more likely.
                    if (SysVar.bLookNameFlag) sSql = sSql + " or  dbo.ProductK.prpym like '%" + sNumberSql + "%' or dbo.ProductK.prmc like '%" + sNumberSql + "%'";
                    sSql = sSql + ")";
                }
                else
                    sSql = @"SELECT dbo.ProductK.*, dbo.ProductLb.lb_zdm AS lb_zdm, dbo.ProductLb.lb_mc AS lb_mc, 
                          dbo.ProductLb.lb_jb AS lb_jb, dbo.ProductLb.lb_fl AS lb_fl, 
                          dbo.ProductUnit.UnitName AS UnitName,'' as code INTO #DATA
                          FROM dbo.ProductK INNER JOIN
                          dbo.ProductLb ON dbo.ProductK.prlbID = dbo.ProductLb.LB_ID INNER JOIN
                          dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID where 
                          (dbo.ProductK.isuse > 0) and (dbo.ProductK.isuse <> 3) 
                          and (dbo.ProductK.goodsScope='shop' or dbo.ProductK.goodsScope like  '%shop%' or dbo.ProductK.goodsScope like '%" + SysVar.userStoreId.ToString() + "%') and (dbo.ProductK.FItemID = " + Convert.ToInt64(sNumber) + ")";


                // In the same batch, lsj is replaced by VSPMx_ndj from the newest active
                // adjustment (highest MEntryID) for this stock whose start and end window covers
                // the current time. The batch then returns the rows ordered by FNumber and drops
                // #Data. Items with no such adjustment keep their catalogue lsj.
                sSql = sSql +
                 @"Update #Data set lsj = b.VSPMx_ndj
                FROM #Data INNER JOIN
                (SELECT MFitemID, VSPMx_ndj, VSP_stid
                FROM dbo.SalesPriceAdjust INNER JOIN
		        (SELECT MAX(MEntryID) AS MEntryID FROM dbo.SalesPriceAdjust AS a
		        WHERE (VSPAdjustMode is null or VSPAdjustMode = 0) and (VSPstate = 1) AND (VSP_StarDt <= GETDATE()) AND (VSP_EndDt >= GETDATE()) 
		        AND (VSP_stid = " + SysVar.iStockID.ToString() + ") group by MFitemID, VSP_stid) AS b ON " +
                @" dbo.SalesPriceAdjust.MEntryID = b.MEntryID
                WHERE (VSPstate = 1) and (VSP_StarDt <= GETDATE()) AND (VSP_EndDt >= GETDATE()) AND (VSP_stid = " + SysVar.iStockID.ToString() + ")) AS b ON #Data.FItemID = b.MFitemID" +
                 @"
                select * from #Data order by Fnumber drop table #Data ";

                // In the item-id branch, a non-numeric sNumber makes Convert.ToInt64 throw while
                // the query text is being built, so the catch block reports it.
                DataTable DT_Data = DataHelperLocal.GetDataTable(sSql);
                // When nothing matches, the code is tried as a pack through A_SetLargessPack. If
                // that fails, the input is selected so the cashier can retype it; if it succeeds,
                // the input is cleared.
                if (DT_Data.Rows.Count == 0)
                {
                    //检查一下是不是组合商品
                    if (!A_SetLargessPack(sNumber))
                    {
                        MessageBox.Show("没此商品编码或条码,请检查!", "提示");
                        txtSendKey.SelectAll();
                        txtSendKey.Focus();
                        return; 
                    }
                    txtSendKey.Text = "";
                    txtSendKey.Focus();
                    return;
                }
                //分单但不合并，选择

                if (DT_Data.Rows.Count > 1)
                {
                    // When more than one product matches, for example a name fragment shared by
                    // several goods, A_GetGoods lets the cashier choose and no row is added here.
                    A_GetGoods(sNumber);
                    return;
                }


                DataRow Row_Data= DT_Data.Rows[0];

                // Items with FPriceMode 1 ignore the scale flag and keep the quantity passed in.
                // When the flag survives, the quantity is re-read from txtGetQty, replacing the
                // value passed in.
                if (CommFunc.ConvertDBNullToInt32(Row_Data["FPriceMode"]) == 1) mScaleFlag = false;

                if (mScaleFlag) {
                    hQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text.ToString());
                }
                int iPricemode = CommFunc.ConvertDBNullToInt32(Row_Data["FPriceMode"]);

                // For FPriceMode 0 the quantity must pass SysFunction.VerifyQtyScale with a scale
                // argument of 0. A failing check shows a message and adds nothing.
                if (iPricemode == 0) //非生鲜商品数量小数位符不匹配
                {
                    if (!SysFunction.VerifyQtyScale(CommFunc.ConvertDBNullToDouble(hQty), 0))
                    {
                        MessageBox.Show("非生鲜商品数量小数位不匹配.");
                        return;
                    }
                }

                int iPromType = 0;
                SysFunction sFun = new SysFunction();

                SysLargessMade sysLargessMade = new SysLargessMade();

                // The current master row is the sale header; its mVIP_ID decides later whether
                // member pricing applies.
                DataRow Row_MasterItem = ((DataRowView)binMaster.Current).Row;


                //不合并则增加新的

                DataTable b_Detail = (DataTable)binDetail.DataSource;

                // Only rows of data type 1 are merge targets. Gift (88), group (199), priced (150)
                // and discounted (111) rows never absorb a later scan of the same item.
                DataRow[] DR_Scan = b_Detail.Select("mFDataType = 1 and mFItemID = " + Row_Data["FItemID"].ToString());

                decimal DiscountRate = 0;

                int minrate = 0;
                decimal DiscountRate_Rt = 0;
                string strcode = "";
                bool isGroup = (CommFunc.ConvertDBNullToInt32(Row_Data["isGroup"])) == 1?true:false;

                DataRow Row_NewDetail;


                // The merge path needs an existing plain row, the merge setting on, and a non-gift
                // scan. It adds the quantity to the first matching row and reprices that row on
                // the new total, so quantity-based promotions are evaluated again.
                if (DR_Scan.Length >0 && SysVar.bMergedRowFlag && !isGiftRow)  //合并时叠加数量
                {
                    DataRow DR_Detail = DR_Scan[0];
                    DR_Detail.BeginEdit();
                    DR_Detail["mFQty"] = CommFunc.ConvertDBNullToDecimal(DR_Detail["mFQty"]) + hQty;  //重算小计及金额
                    string code = DR_Detail["code"].ToString();
                    decimal hQty_Edit = CommFunc.ConvertDBNullToDecimal(DR_Detail["mFQty"]);
                    decimal dPrice_Edit = CommFunc.ConvertDBNullToDecimal(DR_Detail["mFPrice"]);
                    decimal dNewPrice_Edit = CommFunc.ConvertDBNullToDecimal(DR_Detail["mFActualPrice"]);
                    decimal dActualPrice_Edit = dPrice_Edit;
                    int mItemID_Edit = Convert.ToInt32(DR_Detail["mFItemID"]);
                    int mPrzdm_Edit = Convert.ToInt32(DR_Detail["mF_Przdm"]);
                    if (!isGiftRow)
                    {
                        // The row's current actual price is passed as the price to improve on. A
                        // GOODS_NUM_DISCOUNT result takes the promotion price and rate directly
                        // and retypes the row to 111.
                        dActualPrice_Edit = sFun.GetPromotionPriceByConditon(SysVar.iStockID, mItemID_Edit, hQty_Edit, dPrice_Edit, dNewPrice_Edit, mPrzdm_Edit, ref iPromType, ref DiscountRate, ref minrate, ref strcode);
                        if (strcode == "GOODS_NUM_DISCOUNT")  //商品购买折扣
                        {
                            DR_Detail["mFActualPrice"] = dActualPrice_Edit;
                            DR_Detail["mFDiscount"] = DiscountRate;
                            DR_Detail["mFDataType"] = 111;
                        }
                    }
                    if (strcode != "GOODS_NUM_DISCOUNT")
                    {
                        // For other results, a promotion price above the current actual price is
                        // discarded, so merging never raises the price. Otherwise the discount is
                        // the promotion rate if one was returned, else actual over list rounded to
                        // 3 places; for example, 8.5 over 10 gives 0.85.
                        if (dActualPrice_Edit > dNewPrice_Edit)
                        {
                            dActualPrice_Edit = dNewPrice_Edit;
                        }
                        else
                        {
                            decimal dDiscount_Edit = 1m;
                            if (dPrice_Edit != 0m)
                            {
                                if (DiscountRate > 0m)//实际折扣取，否则按折让算
                                {
                                    DR_Detail["mFDiscount"] = DiscountRate;
                                }
                                else
                                {
                                    dDiscount_Edit = Math.Round(dActualPrice_Edit / dPrice_Edit, 3);
                                    DR_Detail["mFDiscount"] = dDiscount_Edit;
                                }
                            }
                        }
                    }
                    // The actual price is rounded to 2 places away from zero, for example 2.345
                    // becomes 2.35. The three amounts are rebuilt from it.
                    dActualPrice_Edit = Math.Round(dActualPrice_Edit, 2, MidpointRounding.AwayFromZero);
                    DR_Detail["mFActualPrice"] = dActualPrice_Edit;
                    // For example, with qty 3, list 10 and actual 8.5, mFAmount is 30.
                    // mFActualAmount is 25.5 after GetRealAmountRow and rounding, and mFDisAmount
                    // is their difference. Any earlier reduction amount is cleared to 0.
                    DR_Detail["mFActualAmount"] = Math.Round(sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(hQty_Edit * dActualPrice_Edit)),
                        2, MidpointRounding.AwayFromZero);
                    DR_Detail["mFAmount"] = Math.Round(hQty_Edit * dPrice_Edit, 2, MidpointRounding.AwayFromZero);
                    DR_Detail["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(DR_Detail["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(DR_Detail["mFActualAmount"]);
                    DR_Detail["mFReduceAmount"] = 0;
                    DR_Detail.EndEdit();

                    // Records the merged row, as the new-row path below does, in the form fields
                    // that hold the last added item's przdm, quantity and rowId.
                    currentAddPrzdm = mPrzdm_Edit;
                    currentAddPrzdmQty = hQty_Edit;
                    currentRowId = Convert.ToInt64(DR_Detail["rowId"]);   
                    txtSendKey.Text = "";
                    txtSendKey.Focus();
                    return;
                }

                SysVar.sGetPriceLog += ";商品ID：" + Row_Data["FItemID"].ToString();

                #region 增加新的一行
                // Gift rows take type 88, group goods take 199 with promotion type 199, and all
                // others take 1.
                int dataType = isGiftRow ? 88 : isGroup ? 199 : 1;
                iPromType = isGroup ? 199 : iPromType;
                Row_NewDetail = ((DataRowView)binDetail.AddNew()).Row;
                // BindingSource.Count already includes the row just added, so entry numbers run
                // from 1. With 3 existing rows the new one gets 4.
                Row_NewDetail["mEntryNO"] = binDetail.Count;
                Row_NewDetail["mFItemID"] = Row_Data["FItemID"];
                Row_NewDetail["mFNumber"] = Row_Data["FNumber"];
                Row_NewDetail["mFCode"] = Row_Data["prtm"];
                Row_NewDetail["mFName"] = Row_Data["prmc"];
                Row_NewDetail["ggxh"] = Row_Data["ggxh"];
                Row_NewDetail["mFUnitID"] = Row_Data["UnitID"];
                Row_NewDetail["mUnitName"] = Row_Data["UnitName"];
                Row_NewDetail["mFUnitXS"] = Row_Data["UnitXS"];
                Row_NewDetail["mF_Przdm"] = Row_Data["Przdm"];
                Row_NewDetail["mFPOSType"] = txtGetQty.Text;
                Row_NewDetail["mFDataType"] = (int)dataType;
                Row_NewDetail["mFPromType"] = iPromType;
                Row_NewDetail["mFPrice"] = Row_Data["lsj"];
                // A gift row starts with an actual price of 0 and skips the promotion, member and
                // minimum-price steps below.
                Row_NewDetail["mFActualPrice"] = isGiftRow ? 0 : Row_Data["lsj"];
                if (DiscountRate_Rt > 0)
                {
		         Row_NewDetail["mFActualPrice"] =DiscountRate_Rt;
                 Row_NewDetail["mFDataType"] = 77;
                }
                Row_NewDetail["minpfj"] = Row_Data["minpfj"];
                Row_NewDetail["mFDiscount"] = 1;
                Row_NewDetail["mFDiscount2"] = 1;
                Row_NewDetail["mFQty"] = hQty;
                Row_NewDetail["Mx_UpBz"] = false;
                Row_NewDetail["mlb_ID"] = Row_Data["prlbID"];
                Row_NewDetail["FCouponType"] = CommFunc.ConvertDBNullToInt32(Row_Data["FCouponType"]);
                Row_NewDetail["FPriceMode"] = (int)CommFunc.ConvertDBNullToInt32(Row_Data["FPriceMode"]);
                Row_NewDetail["Fcompagesflag"] = (int)CommFunc.ConvertDBNullToInt32(Row_Data["Fcompagesflag"]);
                // rowId comes from SysFunction.GetBillNo. Group child rows use it as their
                // sourceRowId.
                Row_NewDetail["rowId"] = Convert.ToInt64(SysFunction.GetBillNo());
                Row_NewDetail["sourceRowId"] = sourceId;
                binDetail.EndEdit();
                #endregion

                SysVar.sGetPriceLog += "\r\n商品取价：" + Row_Data["lsj"].ToString();
                
                // A zero list price asks the cashier for a unit price, which becomes both the list
                // and actual price. If the dialog is cancelled, the row stays at zero.
                if (Convert.ToDouble(Row_Data["lsj"]) == 0)
                {
                    frmInputTxt frm = new frmInputTxt();
                    frm.lbFlag.Text = "请输入单价：";
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Row_NewDetail["mFPrice"]= CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        Row_NewDetail["mFActualPrice"]= CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        SysVar.sGetPriceLog += "\r\n输入单价：" + Row_NewDetail["mFActualPrice"];
                    }
                    frm.Dispose();
                }
                //重新格式化新增加的行实际单价

                int mItemID = Convert.ToInt32(Row_NewDetail["mFItemID"]);
                int mPrzdm = Convert.ToInt32(Row_NewDetail["mF_Przdm"]);  //取满送商品刷新条件
                currentAddPrzdm = mPrzdm;
                decimal mFQty = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFQty"]);
                currentAddPrzdmQty = mFQty;
                decimal dPrice = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFPrice"]);
                decimal dActualPrice = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFActualPrice"]);
                currentRowId = Convert.ToInt64(Row_NewDetail["rowId"]);
                // The promotion lookup fills iPromType, DiscountRate, minrate and strcode through
                // its ref arguments. Those values are written to the row and used by the steps
                // that follow.
                if (!isGiftRow)
                    Row_NewDetail["mFActualPrice"] = sFun.GetPromotionPriceByConditon(SysVar.iStockID, mItemID, mFQty, dPrice, dActualPrice, mPrzdm, ref iPromType, ref DiscountRate, ref minrate, ref strcode);//---非优惠单，满足优惠条件的，按优惠价计算
                

                Row_NewDetail["mFPromType"] = iPromType;
                Row_NewDetail["code"] = strcode;
                int iMemberId = Convert.ToInt32(Row_MasterItem["mVIP_ID"]);
                // Member pricing needs a member on the sale and a non-gift row, and applies to
                // every item when mFScaleVipPrice is 1, otherwise only to FPriceMode 0 items. It
                // only lowers the price, and only when the member price is positive. DiscountRate
                // is reset so A_SetCaltRow is given no promotion rate.
                if (iMemberId > 0 && !isGiftRow && (SysVar.mFScaleVipPrice == 1 || iPricemode == 0))
                {
                    decimal dVipPrice = sFun.GetVipPrice(iMemberId, mItemID, dPrice, ref iPromType);
                    if (CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFActualPrice"]) > dVipPrice && dVipPrice > 0)
                    {
                        Row_NewDetail["mFActualPrice"] = dVipPrice;
                        Row_NewDetail["mFPromType"] = iPromType;
                        DiscountRate = 0;
                    }
                }

                //会员定价也有最低价控制问题

                decimal oldPrice = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFPrice"]);
                decimal newPrice = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFActualPrice"]);
                decimal minpDis = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["minpfj"]);
                // The minimum price rule: if actual over list falls below minpfj, the price is
                // raised to list × minpfj. For example, list 10, promotion 6, minpfj 0.7 gives 7
                // with discount 0.7. A zero list price and a free gift row skip this check.
                if (oldPrice != 0 && !isGiftRow)
                {
                    if (newPrice / oldPrice < minpDis)
                    {
                        Row_NewDetail["mFDiscount"] = minpDis;
                        Row_NewDetail["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFPrice"]) * minpDis;
                    }
                }
                // Items with Fcompagesflag 3 are forced to zero prices. This runs after the
                // minimum-price check, so it overrides that check.
                if (CommFunc.ConvertDBNullToInt32(Row_Data["Fcompagesflag"]) == 3)
                {
                    Row_NewDetail["mFPrice"] = 0;
                    Row_NewDetail["mFActualPrice"] = 0;
                }

                //验算金额
                A_SetCaltRow(2, DiscountRate);



                txtSendKey.Text = "";
                txtSendKey.Focus();

                // A group item is expanded into child rows taken from corecmsgoodsdetailgroup,
                // where mainGoodsId equals the main item's przdm. The children are added after
                // A_SetCaltRow has run for the main row.
                if (isGroup) {
                    string strSql = string.Format(@"
                    SELECT c.FItemID, c.FNumber, c.prtm, c.prmc, c.ggxh, u.UnitName, c.przdm,
                           b.quantity as  FQty, c.lsj, 1, b.price as  mFActualPrice ,b.amount as mFActualAmount
                    FROM corecmsgoodsdetailgroup b
                    JOIN ProductK c ON b.productsId = c.FItemID
                    JOIN ProductUnit u ON c.UnitID = u.FUnitID
                    WHERE b.mainGoodsId = {0}", Row_Data["przdm"]);
                    DataTable dts = DataHelperLocal.GetDataTable(strSql);
                    foreach (DataRow row in dts.Rows)
                    {
                        Row_NewDetail = ((DataRowView)binDetail.AddNew()).Row;
                        Row_NewDetail["mEntryNO"] = binDetail.Count;
                        Row_NewDetail["mFItemID"] = row["FItemID"];
                        Row_NewDetail["mFNumber"] = row["FNumber"];
                        Row_NewDetail["mFCode"] = row["prtm"];
                        // The full-width spaces and tree glyph indent the child's name under its
                        // parent in the grid.
                        Row_NewDetail["mFName"] = string.Format("　└─{0}", row["prmc"]);
                        Row_NewDetail["ggxh"] = row["ggxh"];
                        Row_NewDetail["mUnitName"] = row["UnitName"];
                        Row_NewDetail["mFQty"] = row["FQty"];
                        Row_NewDetail["mFPrice"] = row["lsj"];
                        Row_NewDetail["mFActualPrice"] = row["mFActualPrice"];
                        Row_NewDetail["mFDiscount"] = 1;
                        // mFAmount and mFActualAmount both take the group's stored amount, so the
                        // discount amount is 0. Promotion type 99 is what gridPos_CellFormatting
                        // draws in gray italic.
                        Row_NewDetail["mFActualAmount"] = Convert.ToDecimal(row["mFActualAmount"]);
                        Row_NewDetail["mFAmount"] = Convert.ToDecimal(row["mFActualAmount"]);
                        Row_NewDetail["mFDisAmount"] = 0;
                        Row_NewDetail["mFPromType"] = 99;
                        Row_NewDetail["rowId"] = Convert.ToInt64(SysFunction.GetBillNo());
                        Row_NewDetail["Mx_UpBz"] = false;
                        // Each child is linked to its parent through the rowId recorded for the
                        // main row above.
                        Row_NewDetail["sourceRowId"] = Convert.ToInt64(currentRowId);
                        Row_NewDetail["FPriceMode"] = (int)CommFunc.ConvertDBNullToInt32(Row_Data["FPriceMode"]);
                        Row_NewDetail["mF_Przdm"] = row["Przdm"];
                        binDetail.EndEdit();
                    }
                }

               
            }
            catch (System.Exception e)
            {
                MessageBox.Show("应用程序异常！" + e.Message, "系统消息");
            }
        }

        /// <summary>
        /// One italic font is created with the form and shared by every group child cell, rather
        /// than being created on each formatting call.
        /// </summary>
        private readonly System.Drawing.Font groupRowFont = new System.Drawing.Font("宋体", 13, System.Drawing.FontStyle.Italic);

        /// <summary>
        /// Header cells have a row or column index of -1 and are skipped. The ?. operator treats a
        /// missing promotion type as an ordinary row.
        /// </summary>
        private void gridPos_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)//去掉标题行
                return;

            if (gridPos.Rows[e.RowIndex].Cells["mFPromType"].Value?.ToString() == "99")
            {
                e.CellStyle.ForeColor = System.Drawing.Color.Gray;
                e.CellStyle.Font = groupRowFont;
            }
        }

        /// <summary>
        /// Appends a row at a price the caller supplies, with data type and promotion type 150.
        /// Unlike AddDataRow, it does no NC check or scale-barcode handling and never merges into
        /// an existing row. It applies no promotion, member or minimum-price rule.
        /// </summary>
        void AddPriceDataRow(string sNumber, int mItemidFlag, decimal hQty, bool mScaleFlag, decimal price)
        {
            try
            {
                if (pnlChange.Visible) A_SetNewBill();
                if (sNumber.Length == 0) return;

                SysVar.sGetPriceLog += "商品扫描：" + sNumber;


                string sSql = "";

                if (mItemidFlag == 0)
                {
                    string sNumberSql = sNumber.Replace("'", "''");
                    sSql = @"SELECT dbo.ProductK.*, dbo.ProductLb.lb_zdm AS lb_zdm, dbo.ProductLb.lb_mc AS lb_mc, 
                          dbo.ProductLb.lb_jb AS lb_jb, dbo.ProductLb.lb_fl AS lb_fl, 
                          dbo.ProductUnit.UnitName AS UnitName INTO #DATA
                          FROM dbo.ProductK INNER JOIN
                          dbo.ProductLb ON dbo.ProductK.prlbID = dbo.ProductLb.LB_ID INNER JOIN
                          dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID where 
                          (dbo.ProductK.isuse > 0) and (dbo.ProductK.isuse <> 3) and 
						  (dbo.ProductK.goodsScope='shop' or dbo.ProductK.goodsScope like'%shop%' or dbo.ProductK.goodsScope like '%" + SysVar.userStoreId.ToString() + "%') and " +
                           " (dbo.ProductK.FNumber = '" + sNumberSql +
                           "' or dbo.ProductK.prtm = '" + sNumberSql + "' or  dbo.ProductK.prmc like '%" + sNumberSql + "%' ";
                    if (SysVar.bLookNameFlag) sSql = sSql + " or  dbo.ProductK.prpym like '%" + sNumberSql + "%' or dbo.ProductK.prmc like '%" + sNumberSql + "%'";
                    sSql = sSql + ")";
                }
                else
                    sSql = @"SELECT dbo.ProductK.*, dbo.ProductLb.lb_zdm AS lb_zdm, dbo.ProductLb.lb_mc AS lb_mc, 
                          dbo.ProductLb.lb_jb AS lb_jb, dbo.ProductLb.lb_fl AS lb_fl, 
                          dbo.ProductUnit.UnitName AS UnitName INTO #DATA
                          FROM dbo.ProductK INNER JOIN
                          dbo.ProductLb ON dbo.ProductK.prlbID = dbo.ProductLb.LB_ID INNER JOIN
                          dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID where 
                          (dbo.ProductK.isuse > 0) and (dbo.ProductK.isuse <> 3) 
                          and (dbo.ProductK.goodsScope='shop' or dbo.ProductK.goodsScope like  '%shop%' or dbo.ProductK.goodsScope like '%" + SysVar.userStoreId.ToString() + "%') and (dbo.ProductK.FItemID = " + Convert.ToInt64(sNumber) + ")";

                sSql = sSql +
     @"Update #Data set lsj = b.VSPMx_ndj
                FROM #Data INNER JOIN
                (SELECT MFitemID, VSPMx_ndj, VSP_stid
                FROM dbo.SalesPriceAdjust INNER JOIN
		        (SELECT MAX(MEntryID) AS MEntryID FROM dbo.SalesPriceAdjust AS a
		        WHERE (VSPAdjustMode is null or VSPAdjustMode = 0) and (VSPstate = 1) AND (VSP_StarDt <= GETDATE()) AND (VSP_EndDt >= GETDATE()) 
		        AND (VSP_stid = " + SysVar.iStockID.ToString() + ") group by MFitemID, VSP_stid) AS b ON " +
                    @" dbo.SalesPriceAdjust.MEntryID = b.MEntryID
                WHERE (VSPstate = 1) and (VSP_StarDt <= GETDATE()) AND (VSP_EndDt >= GETDATE()) AND (VSP_stid = " + SysVar.iStockID.ToString() + ")) AS b ON #Data.FItemID = b.MFitemID" +
                     @"
                select * from #Data order by Fnumber drop table #Data ";

                DataTable DT_Data = DataHelperLocal.GetDataTable(sSql);
                if (DT_Data.Rows.Count == 0)
                {
                    //检查一下是不是组合商品
                    if (!A_SetLargessPack(sNumber))
                    {
                        MessageBox.Show("没此商品编码或条码,请检查!", "提示");
                        txtSendKey.SelectAll();
                        txtSendKey.Focus();
                        return;
                    }
                    txtSendKey.Text = "";
                    txtSendKey.Focus();
                    return;
                }
                //分单但不合并，选择
                if (DT_Data.Rows.Count > 1)
                {
                    // Here several matches are refused with a message, where AddDataRow would open
                    // a picker instead.
                    MessageBox.Show("存在多个规格商品，请检查");
                    return;
                }


                DataRow Row_Data = DT_Data.Rows[0];

                if (CommFunc.ConvertDBNullToInt32(Row_Data["FPriceMode"]) == 1) mScaleFlag = false;

                if (mScaleFlag)
                {
                    hQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text.ToString());
                }

                int iPromType = 150;//赠送商品类别
                SysFunction sFun = new SysFunction();

                SysLargessMade sysLargessMade = new SysLargessMade();

                DataRow Row_MasterItem = ((DataRowView)binMaster.Current).Row;


                //不合并则增加新的

                DataTable b_Detail = (DataTable)binDetail.DataSource;

                DataRow[] DR_Scan = b_Detail.Select("mFDataType = 1 and mFItemID = " + Row_Data["FItemID"].ToString());

                decimal DiscountRate = 0;

                SysVar.sGetPriceLog += ";商品ID：" + Row_Data["FItemID"].ToString();

                #region 增加新的一行

                DataRow Row_NewDetail = ((DataRowView)binDetail.AddNew()).Row;
                Row_NewDetail["mEntryNO"] = binDetail.Count;
                Row_NewDetail["mFItemID"] = Row_Data["FItemID"];
                Row_NewDetail["mFNumber"] = Row_Data["FNumber"];
                Row_NewDetail["mFCode"] = Row_Data["prtm"];
                Row_NewDetail["mFName"] = Row_Data["prmc"];
                Row_NewDetail["ggxh"] = Row_Data["ggxh"];
                Row_NewDetail["mFUnitID"] = Row_Data["UnitID"];
                Row_NewDetail["mUnitName"] = Row_Data["UnitName"];
                Row_NewDetail["mFUnitXS"] = Row_Data["UnitXS"];
                Row_NewDetail["mF_Przdm"] = Row_Data["Przdm"];
                Row_NewDetail["mFPOSType"] = txtGetQty.Text;
                Row_NewDetail["mFDataType"] = (int)150;
                Row_NewDetail["mFPromType"] = iPromType;
                Row_NewDetail["mFPrice"] = Row_Data["lsj"];
                // The list price is kept from lsj, and the caller's price becomes the actual
                // price.
                Row_NewDetail["mFActualPrice"] = price;

                Row_NewDetail["minpfj"] = Row_Data["minpfj"];
                Row_NewDetail["mFDiscount"] = 1;
                Row_NewDetail["mFDiscount2"] = 1;
                Row_NewDetail["mFQty"] = hQty;
                Row_NewDetail["Mx_UpBz"] = false;
                Row_NewDetail["mlb_ID"] = Row_Data["prlbID"];
                Row_NewDetail["FCouponType"] = CommFunc.ConvertDBNullToInt32(Row_Data["FCouponType"]);
                Row_NewDetail["FPriceMode"] = (int)CommFunc.ConvertDBNullToInt32(Row_Data["FPriceMode"]);
                Row_NewDetail["Fcompagesflag"] = (int)CommFunc.ConvertDBNullToInt32(Row_Data["Fcompagesflag"]);
                // rowId comes from YitIdHelper here, not from GetBillNo, and sourceRowId is left
                // unset.
                Row_NewDetail["rowId"] = Yitter.IdGenerator.YitIdHelper.NextId();
                binDetail.EndEdit();
                #endregion

                SysVar.sGetPriceLog += "\r\n商品取价：" + Row_Data["lsj"].ToString();

                //重新格式化新增加的行实际单价

                int mItemID = Convert.ToInt32(Row_NewDetail["mFItemID"]);
                int mPrzdm = Convert.ToInt32(Row_NewDetail["mF_Przdm"]);  //取满送商品刷新条件
                currentAddPrzdm = mPrzdm;
                decimal mFQty = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFQty"]);
                currentAddPrzdmQty = mFQty;
                decimal dPrice = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFPrice"]);
                decimal dActualPrice = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFActualPrice"]);
                currentRowId = Convert.ToInt64(Row_NewDetail["rowId"]);

                Row_NewDetail["mFPromType"] = iPromType;

                int iMemberId = Convert.ToInt32(Row_MasterItem["mVIP_ID"]);


                decimal oldPrice = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFPrice"]);
                decimal newPrice = CommFunc.ConvertDBNullToDecimal(Row_NewDetail["mFActualPrice"]);


                // Fcompagesflag 3 still zeroes both prices, the same rule as in AddDataRow.
                if (CommFunc.ConvertDBNullToInt32(Row_Data["Fcompagesflag"]) == 3)
                {
                    Row_NewDetail["mFPrice"] = 0;
                    Row_NewDetail["mFActualPrice"] = 0;
                }

                //验算金额
                A_SetCaltRow(2, DiscountRate);



                txtSendKey.Text = "";
                txtSendKey.Focus();


            }
            catch (System.Exception e)
            {
                MessageBox.Show("应用程序异常！" + e.Message, "系统消息");
            }
        }

        /// <summary>
        /// Appends a row produced by a gift calculation. mAdPrice is the price to charge, iDataType
        /// is the row type, iSourceID is stored in mFDis_Count, and mFParentID with lgKInterID are
        /// passed on for repricing the main goods. There is no try/catch here, so exceptions reach
        /// the caller.
        /// </summary>
        void AddDataRow_Lg(string sFItemID, decimal dQty, decimal mAdPrice, int iDataType, int iSourceID, int mFParentID, int lgKInterID)
        {
            if (pnlChange.Visible) A_SetNewBill();
            if (sFItemID.Length == 0) return;


            string sSqlW = "";

            // The only filter is isuse above 0. The isuse 3 and goodsScope filters used by
            // AddDataRow are not applied, and no price adjustment is read.
            sSqlW = @"SELECT dbo.ProductK.*, dbo.ProductLb.lb_zdm AS lb_zdm, dbo.ProductLb.lb_mc AS lb_mc, 
                        dbo.ProductLb.lb_jb AS lb_jb, dbo.ProductLb.lb_fl AS lb_fl, 
                        dbo.ProductUnit.UnitName AS UnitName
                        FROM dbo.ProductK INNER JOIN
                        dbo.ProductLb ON dbo.ProductK.prlbID = dbo.ProductLb.LB_ID INNER JOIN
                        dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID where 
                        (dbo.ProductK.isuse > 0) and (dbo.ProductK.FItemID = " + Convert.ToInt64(sFItemID) + ")";


            DataTable DT_Data = DataHelperLocal.GetDataTable(sSqlW);
            if (DT_Data.Rows.Count == 0)
            {
                MessageBox.Show("没此商品编码或条码,请检查!", "提示");
                txtSendKey.SelectAll();
                txtSendKey.Focus();
                return;
            }

            SysFunction sFun = new SysFunction();

            DataRow Row_Data = DT_Data.Rows[0];

            decimal dPrice = CommFunc.ConvertDBNullToDecimal(Row_Data["lsj"]);

            // The list price is the higher of lsj and mAdPrice, so the discount never exceeds 1.
            // For example, lsj 10 with mAdPrice 6 gives a discount of 0.6, while mAdPrice 12
            // raises the list price to 12 with a discount of 1.
            if (mAdPrice > dPrice) dPrice = mAdPrice;

            DataRow Row_NewDetail = ((DataRowView)binDetail.AddNew()).Row;
            Row_NewDetail["mEntryNO"] = binDetail.Count;
            Row_NewDetail["mFItemID"] = Row_Data["FItemID"];
            Row_NewDetail["mFNumber"] = Row_Data["FNumber"];
            Row_NewDetail["mFCode"] = Row_Data["prtm"];
            Row_NewDetail["mFName"] = Row_Data["prmc"];
            Row_NewDetail["ggxh"] = Row_Data["ggxh"];
            Row_NewDetail["mFUnitID"] = Row_Data["UnitID"];
            Row_NewDetail["mUnitName"] = Row_Data["UnitName"];
            Row_NewDetail["mFUnitXS"] = Row_Data["UnitXS"];
            Row_NewDetail["mF_Przdm"] = Row_Data["Przdm"];
            Row_NewDetail["mFPOSType"] = 0;
            Row_NewDetail["mFDataType"] = iDataType;
            Row_NewDetail["mFPromType"] = -1;
            Row_NewDetail["mFDiscount2"] = 0;
            Row_NewDetail["mFPrice"] = dPrice;
            Row_NewDetail["mFActualPrice"] = mAdPrice;

            decimal DisAmount = 1; //折占比 成交价 除以 单价
            if (dPrice != 0) DisAmount = Math.Round(mAdPrice / dPrice, 2);
            Row_NewDetail["mFDiscount"] = DisAmount;

            Row_NewDetail["mFDis_Count"] = iSourceID;//存储用于赠送计算单的商品主键

            // The quantity is stored as text formatted to at most one decimal, for example 2.24
            // becomes 2.2. The amounts below still use the unformatted dQty.
            Row_NewDetail["mFQty"] = dQty.ToString("#.#");

            Row_NewDetail["Mx_UpBz"] = false;
            Row_NewDetail["mlb_ID"] = Row_Data["prlbID"];
            Row_NewDetail["FCouponType"] = CommFunc.ConvertDBNullToInt32(Row_Data["FCouponType"]);

            Row_NewDetail["mFActualAmount"] = sFun.GetRealAmountRow(dQty * mAdPrice);
            Row_NewDetail["mFDisAmount"] = (dPrice - mAdPrice) * dQty;
            Row_NewDetail["mFAmount"] = dQty * dPrice;
            Row_NewDetail["mFReduceAmount"] = 0;
            Row_NewDetail["FPriceMode"] = (int)CommFunc.ConvertDBNullToInt32(Row_Data["FPriceMode"]);
            Row_NewDetail["Fcompagesflag"] = (int)CommFunc.ConvertDBNullToInt32(Row_Data["Fcompagesflag"]);
            binDetail.EndEdit();

            //把促销计算的价格赋给主商品
            A_SetRestorePrice(CommFunc.ConvertDBNullToInt32(Row_NewDetail["mEntryNO"]), mFParentID, iSourceID, lgKInterID);




        }

        /// <summary>
        /// Reprices every detail row of item hFItemID except the row numbered mEntryNO. It does
        /// nothing unless Parameter_Pos has a row whose mFLgDisFlag is not 1, and the first such
        /// row decides how prices are set.
        /// </summary>
        void A_SetRestorePrice(int mEntryNO, int hFItemID, int iSourceID, int lgKInterID)
        {
            //mFNotTranOnLargess  1 - 满赠减价商品主商品收缩不生效

            string sSqlW = "SELECT mFLgDisFlag FROM Parameter_Pos Where mFLgDisFlag <> 1";

            DataTable DT_Column = DataHelperLocal.GetDataTable(sSqlW);
            if (DT_Column.Rows.Count == 0) return;

            SysFunction sFun = new SysFunction();

            DataTable b_Detail = (DataTable)binDetail.DataSource;


            foreach (DataRow Row_Data in b_Detail.Rows)
            {
                if (CommFunc.ConvertDBNullToInt32(Row_Data["mFItemID"]) == hFItemID && CommFunc.ConvertDBNullToInt32(Row_Data["mEntryNO"]) != mEntryNO)
                {
                    decimal dPrice = CommFunc.ConvertDBNullToDecimal(Row_Data["mFPrice"]);
                    decimal mFQty = CommFunc.ConvertDBNullToDecimal(Row_Data["mFQty"]);
                    decimal DisAmount = 1;
                    decimal dPrice_Price = dPrice;
                    // A flag of 0 takes the main goods price from GetLgMainGoodsPrice for this
                    // gift calculation. Any other flag value resets the actual price to the list
                    // price.
                    if (CommFunc.ConvertDBNullToInt32(DT_Column.Rows[0]["mFLgDisFlag"]) == 0)
                    {
                        dPrice_Price = SysFunction.GetLgMainGoodsPrice(lgKInterID, dPrice);
                    }
                    // For example, list 10, qty 2 and a main goods price of 8 give a discount of
                    // 0.8. mFAmount is 20, mFActualAmount is GetRealAmountRow of 16, and
                    // mFDisAmount is 4.
                    if (dPrice != 0) DisAmount = Math.Round(dPrice_Price / dPrice, 2);
                    Row_Data["mFActualPrice"] = dPrice_Price;
                    Row_Data["mFDiscount"] = DisAmount;
                    Row_Data["mFActualAmount"] = sFun.GetRealAmountRow(dPrice_Price * mFQty);
                    Row_Data["mFAmount"] = dPrice * mFQty;
                    Row_Data["mFDisAmount"] = (dPrice - dPrice_Price) * mFQty;
                    Row_Data["mFReduceAmount"] = 0;
                    Row_Data["mFDiscount2"] = 0;
                    binDetail.EndEdit();
                }
            }
        }


        /// <summary>
        /// The quantity comes from txtGetQty unless the scale label shows a positive number while
        /// the footer quantity panel is visible. In that case the scale reading is used and the
        /// scale flag is set.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            //电子称
            bool mScaleFlag = false;
            decimal hQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text.ToString());
            if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible)
            {
                decimal iQty;
                if (decimal.TryParse(lblScaleQty.Text, out iQty))
                {
                    if (iQty > 0)
                    {
                        hQty = iQty;
                        mScaleFlag = true;
                    }
                }
            }
            // mItemidFlag 0 means the typed text is searched as a code, barcode or name, not as an
            // item id.
            AddDataRow(txtSendKey.Text, 0, hQty, mScaleFlag,false,0);
        }

    
    }
}
