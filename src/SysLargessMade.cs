/*
 * Applies promotion and gift pricing to the lines of a sale held in a DataTable, by staging those
 * lines into local work tables, running stored procedures on them and writing the results back
 * into the matching rows by mEntryNO. Most public methods first read a switch in
 * SysVar.aLargess_Type and return when it is zero, and several then check Pr_LargessK for a rule
 * whose date window covers now. The work tables t_FL_LargessSome and t_FL_LargessMade are shared,
 * so each staging call wipes whatever an earlier call left there. Rows that a promotion only
 * partly covers are split, and the split-off part is appended as a new row numbered Rows.Count +
 * 1. SetLargessSomeFor saves each row's price, amount and discount in the "For" columns and sets
 * mFSendForFlag, and SetLargessSomeUn copies those values back on flagged rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Model;
using NPOI.SS.Util;

namespace POS
{
    /// <summary>
    /// Holds no fields, so each method works only on the DataTable passed in, on SysVar settings
    /// and on the local database reached through DataHelperLocal and SysVar.sLocalCon.
    /// </summary>
    class SysLargessMade
    {
        #region 支持单据组包
        /// <summary>
        /// 调用存储过程,对支持单据组包的记录重新赋值
        /// </summary>
        public void SetLargessPack(DataTable dtSlaver, int mBatchID)
        {
            // Rebuilds gift-pack pricing in two phases: first each qualifying line is staged into
            // Pr_LargessMx and t_FL_LargessSome, then the pr_GetLargessPack result is applied back
            // onto dtSlaver. Nothing is done when switch 93 is zero.
            if (SysVar.aLargess_Type[93] == 0) return;

            // 将完整的行重新排序
            SysClass.setSlaverDtEntryNo(dtSlaver);

            // The first batch resets the temporary columns on this store's active PLtype 93 rules
            // and empties t_FL_LargessSome. This is needed because the staging update below adds
            // to mFTmp_mFQty, so totals from an earlier call would otherwise carry over.
            string sql = @"Update Pr_LargessMx Set mFTmp_mFQty = 0, mFTmp_mFEntryNo = 0, mFTmp_mFAmount = 0,mFTmp_mFInterID = 0,mFTmp_mFLgFlag = 0
                            From Pr_LargessMx as b INNER JOIN Pr_LargessK as a ON a.KInterID = b.MInterID
                            where (a.BeginDate <= GETDATE()) AND (GETDATE() <= a.EndDate) and (a.PLtype = 93)
                            and (a.PLKshbz = 1) and (a.PLstate = 1) and (a.PLstID = {0})
                            Update Pr_LargessK Set FTmp_FInterID = 0, EndJe = 0 
                            where (BeginDate <= GETDATE()) AND (GETDATE() <= EndDate) and (PLtype = 93)
                            and (PLKshbz = 1) and (PLstate = 1) and (PLstID ={0})
                            Delete From t_FL_LargessSome";
            // The store id fills both {0} placeholders, limiting the reset to this store's rules.
            sql = string.Format(sql, SysVar.iStockID);
            // This runs on its own and outside the transaction opened below, so the reset stays in
            // place even if the staging rolls back.
            DataHelperLocal.ExecuteSQL(sql);

            SqlConnection con = new SqlConnection(SysVar.sLocalCon);
            con.Open();
            // All per-line statements share one transaction, so an exception part way through
            // rolls back every line staged so far rather than leaving half a pack in the tables.
            SqlTransaction transaction = con.BeginTransaction();
            
            try
            {
                // 处理赠品信息
                sql = @"Update Pr_LargessMx Set mFTmp_mFQty = IsNull(mFTmp_mFQty,0) + @mFQty, mFTmp_mFEntryNo = @mEntryNo,
                        mFTmp_mFAmount = @mFAmount,mFTmp_mFInterID = @mBatchID
                        From Pr_LargessMx as b INNER JOIN Pr_LargessK as a ON a.KInterID = b.MInterID
                        where (a.BeginDate <= GETDATE()) AND (GETDATE() <= a.EndDate) and (a.PLtype = 93)
                        and (a.PLKshbz = 1) and (a.PLstate = 1) and (a.PLstID = @mFStockID) and (b.MFitemID = @mFItemID)
                        Insert into dbo.t_FL_LargessSome(mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount,mFActualAmount, mFRealAmt,  
                        mFLgFlag, mFDataType, mFInterID, mFConvert, mFLgQty, mFLgPrice,FLgBillID,bSourceEntryID)values(@mEntryNo,
                        @mFItemID,@mFQty,@mFPrice,@mFActualPrice,@mFAmount,@mFActualAmount,@mFActualAmount,0,0,@mBatchID,1,0,0,0,@mEntryNo)";

                // Each command carries two statements. The update adds the line's quantity to the
                // rule row for the same item, and the insert writes one t_FL_LargessSome row whose
                // mEntryNO and bSourceEntryID both equal the line's entry number.
                foreach (DataRow dr in dtSlaver.Rows)
                {
                    // Lines with any other mFDataType are written to neither table.
                    if (CommFunc.ConvertDBNullToInt32(dr["mFDataType"]) == 1)   // 只更新满组做赠活动
                    {
                        // Example: two lines of the same item with quantities 2 and 3 leave
                        // mFTmp_mFQty at 5, while mFTmp_mFEntryNo and mFTmp_mFAmount hold the
                        // values of whichever line ran last.
                        SqlCommand spcom = new SqlCommand(sql, con);
                        spcom.Connection = con;
                        spcom.Transaction = transaction;
                        spcom.Parameters.Clear();
                        spcom.Parameters.Add("@mEntryNo", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(dr["mEntryNO"]);
                        spcom.Parameters.Add("@mBatchID", SqlDbType.Decimal).Value = mBatchID;
                        spcom.Parameters.Add("@mFQty", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                        spcom.Parameters.Add("@mFAmount", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]);
                        spcom.Parameters.Add("@mFItemID", SqlDbType.Int).Value = CommFunc.ConvertDBNullToInt32(dr["mFitemID"]);
                        spcom.Parameters.Add("@mFStockID", SqlDbType.Int).Value = SysVar.iStockID;
                        spcom.Parameters.Add("@mFPrice", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]);
                        spcom.Parameters.Add("@mFActualPrice", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]);
                        spcom.Parameters.Add("@mFActualAmount", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
                        spcom.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
            }
            finally
            {
                // The connection is closed whether the transaction committed or rolled back. The
                // procedure call below still runs after a rollback.
                con.Close(); con = null;
            }

            // Each result row supplies mEntryNO, bSourceEntryID, mFQty, mFLgFlag, mFLgPrice and
            // FLgBillID, which drive the second phase.
            sql = string.Format("Exec pr_GetLargessPack {0}", mBatchID);
            DataTable dtbat = DataHelperLocal.GetDataTable(sql);

            // 小计赠品未组的数量,计算赠品的实收金额
            if (dtbat.Rows.Count == 0) return;
            // dActPrice is the line's actual price over its list price; a line whose mFPrice is 0
            // keeps its own discount.
            decimal dQty = 0, dAMt = 0, dPrice = 0, dActPrice = 1;
            int iEntryNo = 0;
            SysFunction SFunc = new SysFunction();
            foreach (DataRow dr in dtbat.Rows)
            {
                // 赠品行
                iEntryNo = CommFunc.ConvertDBNullToInt32(dr["mEntryNO"]);
                // The filter string is built from the integer, so an entry number of 4 gives
                // "mEntryNO = 4". Only the first match is used.
                DataRow[] drsl = dtSlaver.Select("mEntryNO = " + iEntryNo.ToString());
                DataRow drow = null;
                // If a line with this entry number exists, it is edited in place. Otherwise the
                // code falls back to bSourceEntryID and clones that line. If neither is found,
                // drow stays null and the result row is skipped.
                if (drsl.Length != 0)
                {
                    drow = drsl[0];
                }
                else
                {
                    // 没找到相关赠品记录,添加记录
                    iEntryNo = CommFunc.ConvertDBNullToInt32(dr["bSourceEntryID"]);
                    DataRow[] drsl1 = dtSlaver.Select("mEntryNO = " + iEntryNo.ToString());
                    if (drsl1.Length != 0)
                    {
                        // 原商品行
                        DataRow drSell = drsl1[0];
                        // 添加新赠品行
                        drow = dtSlaver.NewRow();
                        // Every column is copied from the source line, so the new gift row starts
                        // with that line's prices, discount and "For" values before the quantity
                        // and pricing below replace them.
                        foreach (DataColumn dc in dtSlaver.Columns)
                        {
                            drow[dc.ColumnName] = drSell[dc.ColumnName];
                        }
                        // The new entry number follows the last one (the lines run 1..Count).
                        drow["mEntryNO"] = dtSlaver.Rows.Count + 1;
                        // The clone's quantity comes from the result row, so the cap at the next
                        // step leaves it unchanged.
                        drow["mFQty"] = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                        dtSlaver.Rows.Add(drow);
                    }
                }

                // 计算改赠品后的信息
                if(drow != null)
                {
                    // 取调取的赠组数量
                    dQty = CommFunc.ConvertDBNullToDecimal(drow["mFQty"]);
                    // The quantity is capped at the result's quantity. Example: a line of 5 with a
                    // result quantity of 3 is priced for 3, and a line of 2 with a result of 3
                    // keeps 2.
                    if (dQty > CommFunc.ConvertDBNullToDecimal(dr["mFQty"])) 
                    {
                        dQty = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                    }
                    // When mFLgFlag is 1 the gift price from the result is used. Any other value
                    // keeps the line's current actual price.
                    if (CommFunc.ConvertDBNullToInt32(dr["mFLgFlag"]) == 1)
                    {
                        dPrice = CommFunc.ConvertDBNullToDecimal(dr["mFLgPrice"]);
                    }
                    else
                    {
                        dPrice = CommFunc.ConvertDBNullToDecimal(drow["mFActualPrice"]);
                    }
                    // Example: quantity 3 at price 8 gives 24 before it passes through
                    // GetRealAmountRow, the same routine used for mFAmount below.
                    dAMt = SFunc.GetRealAmountRow(dQty * dPrice);
                    // 取折扣
                    dActPrice = CommFunc.ConvertDBNullToDecimal(drow["mFDiscount"]);
                    // Example: a gift price of 8 on a list price of 10 gives 0.8, which is stored
                    // as 0.80.
                    if (CommFunc.ConvertDBNullToDecimal(drow["mFPrice"]) != 0)
                        dActPrice = dPrice / CommFunc.ConvertDBNullToDecimal(drow["mFPrice"]);

                    drow.BeginEdit();
                    // This reads mFActualPrice before the next few assignments replace it with
                    // dPrice, so mFAmountFor keeps the pre-gift price times the new quantity.
                    // Moving this line below the price assignment would change its result.
                    drow["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(drow["mFActualPrice"]) * dQty;
                    // The quantity is written as text with at most two decimals, so 3.456 becomes
                    // "3.46" and 3 becomes "3". The column's own type converts it.
                    drow["mFQty"] = dQty.ToString("0.##");
                    drow["mFAmount"] = SFunc.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(drow["mFPrice"]) * dQty);
                    drow["mFActualAmount"] = dAMt;
                    drow["mFActualPrice"] = dPrice;
                    drow["mFDiscount"] = Math.Round(dActPrice, 2);
                    // This uses the mFAmount set two lines above. Example: list price 10 and
                    // quantity 3 give 30, and an actual amount of 24 leaves a discount amount of
                    // 6.
                    drow["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drow["mFAmount"]) - dAMt;
                    drow["mFDis_Count"] = CommFunc.ConvertDBNullToInt32(dr["FLgBillID"]);   // 活动套系编号
                    // The flag marks the row as one that SetLargessSomeUn will restore from its
                    // "For" columns.
                    drow["mFSendForFlag"] = 1;
                    drow.EndEdit();
                }
            }
        }
        #endregion
        #region 获取赠品数据 新版
        /// <summary>
        /// Merges dtSlaver lines by item into t_FL_LargessMade, then lets SQL fill in product
        /// attributes from ProductK and regroup the table. It writes nothing back to dtSlaver and
        /// does nothing when switches 0, 1 and 2 are all zero.
        /// </summary>
        public void SetLargessData(DataTable dtSlaver)
        {
            if (SysVar.aLargess_Type[0] == 0 && SysVar.aLargess_Type[1] == 0 && SysVar.aLargess_Type[2] == 0) return;
            SysFunction SFun = new SysFunction();
            // The maximum id is read before the delete, and every new row gets this same
            // mFInterID.
            int MaxFInterID = SFun.GetMaxID("t_FL_LargessMade", "mFInterID");

            // Both work tables are emptied, so only the current sale's lines end up in
            // t_FL_LargessMade.
            string sql = "DELETE FROM t_FL_LargessMade DELETE FROM t_FL_LargessSets";
            DataHelperLocal.ExecuteSQL(sql);


            SqlConnection conn = null;
            sql = "Select * From t_FL_LargessMade";
            DataTable dt = DataHelperLocal.GetDataTable(sql);
            conn = new SqlConnection(SysVar.sLocalCon);
            SqlDataAdapter dadp = new SqlDataAdapter();
            dadp.SelectCommand = new SqlCommand(sql, conn);
            // The command builder derives insert and update commands from the select text, which
            // lets dadp.Update write the rows added to dt. Fill appends into the dt already loaded
            // by GetDataTable.
            SqlCommandBuilder thisSqlCommandBulider = new SqlCommandBuilder(dadp);
            conn.Open();
            dadp.Fill(dt);
            try
            {
                foreach (DataRow drow in dtSlaver.Rows)
                {
                    // Lines are merged on item alone. Example: lines of the same item with
                    // quantity 1 and amount 10, and quantity 2 and amount 20, become one row with
                    // quantity 3 and amount 30. The list and actual prices are taken from
                    // whichever line was seen first.
                    DataRow[] drow1 = dt.Select("mFitemID = " + drow["mFitemID"].ToString());
                    if (drow1.Length != 0)
                    {
                        DataRow drow2 = drow1[0];
                        drow2.BeginEdit();
                        drow2["mFAmount"] = CommFunc.ConvertDBNullToDecimal(drow2["mFAmount"]) + CommFunc.ConvertDBNullToDecimal(drow["mFAmount"]);
                        drow2["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(drow2["mFActualAmount"]) + CommFunc.ConvertDBNullToDecimal(drow["mFActualAmount"]);
                        drow2["mFQty"] = CommFunc.ConvertDBNullToDecimal(drow2["mFQty"]) + CommFunc.ConvertDBNullToDecimal(drow["mFQty"]);
                        drow2.EndEdit();
                    }
                    else
                    {
                        DataRow dr = dt.NewRow();
                        dr["mFItemID"] = drow["mFitemID"];
                        dr["mFPrice"] = drow["mFPrice"];
                        dr["mFActualPrice"] = drow["mFActualPrice"];
                        dr["mFAmount"] = drow["mFAmount"];
                        dr["mFActualAmount"] = drow["mFActualAmount"];
                        dr["mFQty"] = drow["mFQty"];
                        dr["mFDataType"] = drow["mFDataType"];
                        // The sale line's mlb_ID is stored as mFClassID. The SQL below replaces it
                        // with ProductK.prlbID for items that exist in ProductK.
                        dr["mFClassID"] = drow["mlb_ID"];
                        dr["mFInterID"] = MaxFInterID;
                        dt.Rows.Add(dr);
                    }
                }
                // Update sends the added rows to the database, and AcceptChanges then marks them
                // as unchanged in dt.
                dadp.Update(dt);
                dt.AcceptChanges();

                // The batch first copies class, mPrB_ID, mghdwID and mPrA_ID from ProductK, then
                // rebuilds the table through #DATA. The grouping is by item, price, data type and
                // those fields, and it sums quantity, actual price and both amounts. Because the
                // C# loop already merged rows by item, each item enters the grouping as a single
                // row.
                sql = @"Update t_FL_LargessMade set mFClassID=ProductK.prlbID,mPrB_ID=ProductK.mPrB_ID,mghdwID = ProductK.mghdwID,
                    mPrA_ID = ProductK.mPrA_ID FROM dbo.t_FL_LargessMade INNER JOIN 
                    dbo.ProductK ON dbo.t_FL_LargessMade.mFItemID = dbo.ProductK.FItemID 
                    Set nocount on Select * Into #DATA From t_FL_LargessMade where 1 = 0 
                    Insert into #DATA(mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID) 
                    Select mFItemID, Sum(mFQty) as mFQty, mFPrice, Sum(mFActualPrice) as mFActualPrice,Sum(mFAmount) as mFAmount,
                    Sum(mFActualAmount) as mFActualAmount, mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID From t_FL_LargessMade 
                    Group by mFItemID,mFPrice,mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID Delete From t_FL_LargessMade 
                    Insert into t_FL_LargessMade(mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID) 
                    Select mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID
                    From #DATA Drop table #DATA";
                DataHelperLocal.ExecuteSQL(sql);
            }
            catch (SqlException ex1)
            {
                string sErr1 = ex1.Message;
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion
        #region 获取赠品数据
        #region 获取前缀促销4
        /// <summary>
        /// Runs pr_GetLargessSome2 for this store with 0 as its first argument, unless switches 0,
        /// 1 and 2 are all zero. Any exception from the call is swallowed.
        /// </summary>
        public void SetLargessMade()
        {
            if (SysVar.aLargess_Type[0] == 0 && SysVar.aLargess_Type[1] == 0 && SysVar.aLargess_Type[2] == 0) return;
            string sql = string.Format("Exec pr_GetLargessSome2 0,{0}", SysVar.iStockID);
            try
            {
                DataHelperLocal.ExecuteSQL(sql);
            }
            catch
            {
            }
        }
        #endregion
        #region 获取前缀促销4
        /// <summary>
        /// 按某单品的某个数量优惠或赠送
        /// </summary>
        ///调用临时表
        ///删除临时表
        public void GetLargessSome4(DataTable dtSlaver)
        {
            // Applies the single-item quantity promotion: each line named in the
            // pr_GetLargessSome4 result is either made entirely free or split into a paid part and
            // a free part. Nothing is done when switch 4 is zero.
            if (SysVar.aLargess_Type[4] == 0) return;
            // The OR joins two complete date-and-type conditions, and PLstate = 1 applies to both.
            // So this returns any active rule of PLtype 90 or 4 whose window covers now, and the
            // method stops when there is none.
            string sql = @"SELECT KInterID FROM Pr_LargessK WHERE ((BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 90)
                     OR (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 4)) and (PLstate = 1)";
            DataTable dtTemp = DataHelperLocal.GetDataTable(sql);
            if (dtTemp.Rows.Count == 0) return;
            SysFunction SFun = new SysFunction();
            try
            {
                //先把积分消费和赠品入到临时表中
                SaveLargessSome(dtSlaver, 0);
                //前缀促销4传入参数组织id和会员id
                sql = string.Format("Exec pr_GetLargessSome4 {0},0", SysVar.iStockID);
                // The store id is the first argument and 0 the second. Each result row names a
                // line by mEntryNO and the quantity to give away.
                DataTable dt = DataHelperLocal.GetDataTable(sql);

                decimal vMFQty = 0;
                decimal mFQty = 0;
                int vEntryNo = 0;
                foreach (DataRow drow in dt.Rows)
                {
                    vEntryNo = CommFunc.ConvertDBNullToInt32(drow["mEntryNO"]);
                    DataRow[] drow1 = dtSlaver.Select("mEntryNO = " + vEntryNo);
                    if (drow1.Length != 0)
                    {
                        
                        DataRow drow2 = drow1[0];
                        vMFQty = CommFunc.ConvertDBNullToDecimal(drow["mFQty"]);
                        // When the free quantity equals the whole line quantity, the line keeps
                        // its quantity and list amount but its actual price, amount and discount
                        // become 0. mFDisAmount is set to the full mFAmount.
                        if (CommFunc.ConvertDBNullToDecimal(drow2["mFQty"]) == vMFQty)
                        {                        
                            drow2.BeginEdit();
                            drow2["mFActualAmount"] = 0;
                            drow2["mFActualPrice"] = 0;
                            drow2["mFDiscount"] = 0;
                            drow2["mFDataType"] = 0;//打印小票时将此行不打
                            drow2["mFPromType"] = 124;
                            drow2["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drow2["mFAmount"]);
                            drow2.EndEdit();
                        }
                        else
                        {
                            // Otherwise the line is cut to the paid remainder. Example: a line of
                            // 5 at list price 10 and actual price 8 with 2 free becomes quantity
                            // 3, amount 30, actual amount 24, discount amount 6 and discount 0.80.
                            mFQty = CommFunc.ConvertDBNullToDecimal(drow2["mFQty"]) - vMFQty;
                            drow2.BeginEdit();
                            drow2["mFQty"] = mFQty;
                            drow2["mFAmount"] = CommFunc.ConvertDBNullToDecimal(drow2["mFPrice"]) * mFQty;
                            drow2["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(drow2["mFActualPrice"]) * mFQty;
                            drow2["mFPromType"] = 124;
                            drow2["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drow2["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drow2["mFActualAmount"]);
                            // When the amount is zero, the discount keeps its old value and is
                            // only rounded at the next step.
                            if (CommFunc.ConvertDBNullToDecimal(drow2["mFAmount"]) != 0)
                                drow2["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(drow2["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(drow2["mFAmount"]);
                            drow2["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(drow2["mFDiscount"]), 2);
                            drow2["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(drow2["mFActualPrice"]) * mFQty;
                            drow2.EndEdit();

                            // The copy is made after EndEdit, so the free row starts from the
                            // reduced line. mFPriceFor and mFDiscountFor therefore take that
                            // line's actual price and recomputed discount.
                            DataRow dr = dtSlaver.NewRow();
                            foreach (DataColumn dc in dtSlaver.Columns)
                            {
                                dr[dc.ColumnName] = drow2[dc.ColumnName];
                            }
                            // The new line's number follows the last one, the same rule as in
                            // SetLargessPack.
                            dr["mEntryNO"] = dtSlaver.Rows.Count + 1;
                            dr["mFSendForFlag"] = 1;
                            dr["mFPriceFor"] = CommFunc.ConvertDBNullToDecimal(drow2["mFActualPrice"]);
                            // Continuing the example, the free row of 2 gets mFAmountFor 16,
                            // mFAmount 20 and mFDisAmount 20, with actual price and amount set to
                            // 0.
                            dr["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(drow2["mFActualPrice"]) * vMFQty;
                            dr["mFDiscountFor"] = CommFunc.ConvertDBNullToDecimal(drow2["mFDiscount"]);
                            dr["mFPOSType"] = 0;
                            dr["mFDataType"] = 0;
                            dr["mFDiscount2"] = 0;
                            dr["mFActualPrice"] = 0;
                            dr["mFDiscount"] = 0;
                            dr["mFDis_Count"] = 0;
                            dr["mFQty"] = vMFQty;
                            // The new row gets mFPromType -1, while the paid remainder above keeps
                            // 124.
                            dr["mFPromType"] = -1;
                            dr["mFActualAmount"] = 0;
                            dr["mFDisAmount"] = vMFQty * CommFunc.ConvertDBNullToDecimal(drow2["mFPrice"]);
                            dr["mFAmount"] = vMFQty * CommFunc.ConvertDBNullToDecimal(drow2["mFPrice"]);
                            dr["mFReduceAmount"] = 0;
                            dtSlaver.Rows.Add(dr);
                        }
                        
                    }
                }
            }
            catch (SqlException ex1)
            {
                string sErr1 = ex1.Message;
            }
        }
        #endregion

        #region 最前缀促销5
        /// <summary>
        /// 最前缀促销5 非会员
        /// </summary>
        /// <param name="dtSlaver">商品表</param>
        public void SetLargessSomeFor(DataTable dtSlaver)
        {
            // Snapshots every row's actual price, amount and discount into the "For" columns and
            // flags it with mFSendForFlag 1. These are the values SetLargessSomeUn copies back.
            try
            {
                foreach (DataRow drow in dtSlaver.Rows)
                {
                    drow.BeginEdit();
                    drow["mFSendForFlag"] = 1;
                    drow["mFPriceFor"] = drow["mFActualPrice"];
                    drow["mFAmountFor"] = drow["mFActualAmount"];
                    drow["mFDiscountFor"] = drow["mFDiscount"];
                    drow.EndEdit();
                }
            }
            catch (SqlException ex1)
            {
                string sErr1 = ex1.Message;
            }
        }
        #endregion

        #region 保存数据到临时表
        /// <summary>
        /// 保存数据到临时表
        /// </summary>
        public void SaveLargessSome(DataTable dtSlaver, int iVip_ID)
        {
            // Stages every dtSlaver line into an emptied t_FL_LargessSome for the
            // pr_GetLargessSome procedures to read. Each row gets the maximum mFInterID read
            // before the delete.
            SysFunction SFun = new SysFunction();
            int MaxFInterID = SFun.GetMaxID("t_FL_LargessSome", "mFInterID");

            string sql = "DELETE FROM t_FL_LargessSome";
            DataHelperLocal.ExecuteSQL(sql);

            SqlConnection conn = null;
            sql = "Select * From t_FL_LargessSome";
            DataTable dt = DataHelperLocal.GetDataTable(sql);

            conn = new SqlConnection(SysVar.sLocalCon);
            SqlDataAdapter dadp = new SqlDataAdapter();
            dadp.SelectCommand = new SqlCommand(sql, conn);
            SqlCommandBuilder thisSqlCommandBulider = new SqlCommandBuilder(dadp);
            conn.Open();
            dadp.Fill(dt);

            try
            {
                // iGroupID is never changed, so every staged row gets mFGroupID 0.
                int iGroupID = 0;
                foreach (DataRow drow in dtSlaver.Rows)
                {
                    DataRow dr = dt.NewRow();

                    // The entry number is carried over so that result rows can be matched back to
                    // dtSlaver lines.
                    dr["mEntryNO"] = drow["mEntryNO"];

                    dr["mFInterID"] = MaxFInterID;
                    dr["mFItemID"] = drow["mFitemID"];
                    dr["mFQty"] = drow["mFQty"];
                    dr["mFPrice"] = drow["mFPrice"];
                    dr["mFAmount"] = drow["mFAmount"];
                    // With a member id above 0, the actual price, actual amount and mFRealAmt are
                    // staged from the list price and list amount, ignoring any discount already on
                    // the line. Otherwise the line's current actual values are staged.
                    if (iVip_ID > 0)
                    {
                        dr["mFActualPrice"] = drow["mFPrice"];
                        dr["mFActualAmount"] = drow["mFAmount"];
                        dr["mFRealAmt"] = drow["mFAmount"];
                    }
                    else
                    {
                        dr["mFActualPrice"] = drow["mFActualPrice"];
                        dr["mFActualAmount"] = drow["mFActualAmount"];
                        dr["mFRealAmt"] = drow["mFActualAmount"];
                    }
                    dr["mFDataType"] = drow["mFDataType"];
                    dr["mFClassID"] = drow["mlb_ID"];

                    // Every row is staged with mFLgFlag 0 and mFConvert 1. The readers in
                    // SetLargessSome and SetLargessSome1 select only rows whose mFLgFlag is 1.
                    dr["mFLgFlag"] = 0;
                    dr["mFGroupID"] = iGroupID;
                    dr["mFConvert"] = 1;



                    dt.Rows.Add(dr);
                }
                // The adapter inserts the new rows through the command builder's insert command.
                // After any SqlException the connection is still closed in finally.
                dadp.Update(dt);
                dt.AcceptChanges();
            }
            catch (SqlException ex1)
            {
                string sErr1 = ex1.Message;
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion
        #region 赠品--给予会员打折 3会员价
        /// <summary>
        ///  赠品--给予会员打折
        /// </summary>
        public void SetLargessSome(DataTable dtSlaver, int iVip_ID, decimal dAmount)
        {
            // Applies member pricing from pr_GetLargessSome, but only where it lowers a line's
            // actual amount. Nothing is done when switches 90 and 91 are both zero or when no
            // active PLtype 90 or 91 rule covers now.
            if (SysVar.aLargess_Type[90] == 0 && SysVar.aLargess_Type[91] == 0) return;

            string sql = "";//执行两个优惠
            sql = @"SELECT KInterID FROM Pr_LargessK WHERE ((BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 90)
                     OR (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 91)) and (PLstate = 1)";
            DataTable dtTemp = DataHelperLocal.GetDataTable(sql);
            if (dtTemp.Rows.Count == 0) return;
            //先把积分消费和赠品入到临时表中
            SaveLargessSome(dtSlaver, iVip_ID);
            try
            {
                SysFunction SFun = new SysFunction();
                // The store id and member id are passed, and the procedure's output is then read
                // back from t_FL_LargessSome.
                sql = string.Format("Exec pr_GetLargessSome {0},{1}", SysVar.iStockID, iVip_ID);
                DataHelperLocal.ExecuteSQL(sql);

                sql = "select * from dbo.t_FL_LargessSome where mFLgFlag = 1";
                DataTable dtbl = DataHelperLocal.GetDataTable(sql);

                decimal dActAmount = 0;

                foreach (DataRow dr1 in dtbl.Rows)
                {
                    DataRow[] drsl = dtSlaver.Select("mEntryNO=" + dr1["mEntryNO"]);
                    if (drsl.Length != 0)
                    {
                        DataRow dr = dtSlaver.Select("mEntryNO=" + dr1["mEntryNO"])[0];
                        // mFRealAmt from the result passes through GetRealAmountRow before it is
                        // compared.
                        dActAmount = SFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(dr1["mFRealAmt"]));
                        dr.BeginEdit();
                        // The change is applied only when it lowers the amount. Example: a line
                        // with amount 100, actual amount 90 and a result of 85 becomes actual
                        // amount 85, discount 0.85 and discount amount 15. A result of 95 leaves
                        // the line unchanged.
                        if (dActAmount < CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]))
                        {
                            dr["mFActualAmount"] = dActAmount;
                            if (CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]) != 0)
                                dr["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]);
                            dr["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(dr["mFDiscount"]), 2);
                            // The actual price is taken from the new amount and then rounded.
                            // Example: 85 over quantity 3 gives 28.333…, stored as 28.33, while
                            // the actual amount stays 85.
                            if (CommFunc.ConvertDBNullToDecimal(dr["mFQty"]) != 0)
                                dr["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                            dr["mFActualPrice"] = Math.Round(CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]), 2);
                            dr["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
                            // Lines repriced here are tagged with mFPromType 190.
                            dr["mFPromType"] = 190;
                            dr.EndEdit();
                        }
                    }
                }
            }
            catch (SqlException ex1)
            {
                string sErr1 = ex1.Message;
            }
        }
        #endregion

        #region 赠品--不用兑换到的券，折后商品打折(第1种)
        /// <summary>
        ///  赠品--折后商品打折
        /// </summary>
        public void SetLargessSome1(DataTable dtSlaver, int iVip_ID, decimal dAmount)
        {
            // Applies a limited-quantity promotion price from pr_GetLargessSome1. When the
            // promoted quantity covers only part of a line, the line is split; otherwise the whole
            // line is repriced. Nothing is done when switches 1 and 90 are both zero or no
            // matching rule is active.
            if (SysVar.aLargess_Type[1] == 0 && SysVar.aLargess_Type[90] == 0) return;

            string sql = "";//执行两个优惠
            sql = @"SELECT KInterID FROM Pr_LargessK WHERE ((BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 90)
                     OR (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 1)) and (PLstate = 1)";
            DataTable dtTemp = DataHelperLocal.GetDataTable(sql);
            if (dtTemp.Rows.Count == 0) return;

            SysFunction SFun = new SysFunction();
            // The table is emptied and an adapter opened here as well, but the staging that
            // pr_GetLargessSome1 reads comes from SaveLargessSome inside the try, which clears and
            // refills t_FL_LargessSome again.
            int MaxFInterID = SFun.GetMaxID("t_FL_LargessSome", "mFInterID");

            sql = "DELETE FROM t_FL_LargessSome";
            DataHelperLocal.ExecuteSQL(sql);

            SqlConnection conn = null;
            sql = "Select * From t_FL_LargessSome";
            DataTable dt = DataHelperLocal.GetDataTable(sql);

            conn = new SqlConnection(SysVar.sLocalCon);
            SqlDataAdapter dadp = new SqlDataAdapter();
            dadp.SelectCommand = new SqlCommand(sql, conn);
            SqlCommandBuilder thisSqlCommandBulider = new SqlCommandBuilder(dadp);
            conn.Open();
            dadp.Fill(dt);

            try
            {
                //先把积分消费和赠品入到临时表中
                SaveLargessSome(dtSlaver, iVip_ID);
                sql = string.Format("Exec pr_GetLargessSome1 {0},{1}", SysVar.iStockID, iVip_ID);
                DataHelperLocal.ExecuteSQL(sql);

                // Only result rows that carry a promotion flag and a positive promoted quantity
                // are applied.
                sql = "Select * from t_FL_LargessSome where mFLgFlag = 1 and mFLgQty > 0";
                DataTable dtbl = DataHelperLocal.GetDataTable(sql);

                decimal dRQty = 0;
                decimal dPrice = 0;
                decimal dAQty = 0;

                foreach (DataRow dr in dtbl.Rows)
                {
                    DataRow[] drsl = dtSlaver.Select("mEntryNO=" + dr["mEntryNO"]);
                    if (drsl.Length != 0)
                    {
                        DataRow dr1 = dtSlaver.Select("mEntryNO=" + dr["mEntryNO"])[0];
                        dAQty = CommFunc.ConvertDBNullToDecimal(dr["mFLgQty"]);
                        dPrice = CommFunc.ConvertDBNullToDecimal(dr["mFLgPrice"]);
                        DecimalFormat df = new DecimalFormat("#");
                        // A promoted quantity smaller than the line splits it. Example: a line of
                        // 5 at list price 10 and actual price 9, with 2 promoted at 6, keeps 3
                        // with amount 30, actual amount 27, discount amount 3 and discount 0.90.
                        if (dAQty < CommFunc.ConvertDBNullToDecimal(dr1["mFQty"]))
                        {
                            dRQty = CommFunc.ConvertDBNullToDecimal(dr1["mFQty"]) - dAQty;
                            dr1.BeginEdit();
                            dr1["mFQty"] = dRQty.ToString("0.##");
                            dr1["mFAmount"] = dRQty * CommFunc.ConvertDBNullToDecimal(dr1["mFPrice"]);
                            dr1["mFActualAmount"] = SFun.GetRealAmountRow(dRQty * CommFunc.ConvertDBNullToDecimal(dr1["mFActualPrice"]));
                            dr1["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr1["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr1["mFActualAmount"]);
                            if (CommFunc.ConvertDBNullToDecimal(dr1["mFAmount"]) != 0)
                                dr1["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(dr1["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(dr1["mFAmount"]);
                            dr1["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(dr1["mFDiscount"]), 2);
                            dr1["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(dr1["mFActualPrice"]) * dRQty;
                            dr1.EndEdit();

                            DataRow drow = dtSlaver.NewRow();
                            foreach (DataColumn dc in dtSlaver.Columns)
                            {
                                drow[dc.ColumnName] = dr1[dc.ColumnName];
                            }
                            drow["mFSendForFlag"] = 1;
                            drow["mFPriceFor"] = CommFunc.ConvertDBNullToDecimal(drow["mFActualPrice"]);//全部商品的价格还原
                            drow["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(drow["mFActualPrice"]) * dAQty;
                            drow["mFDiscountFor"] = CommFunc.ConvertDBNullToDecimal(drow["mFDiscount"]);
                            drow["mFPromType"] = 121; // 3会员价
                            
                            // The new line number follows the last one, the same rule as above.
                            drow["mEntryNO"] = dtSlaver.Rows.Count + 1;
                            // Continuing the example, the new row of 2 gets amount 20, actual
                            // price 6, actual amount 12, discount amount 8, discount 0.60 and
                            // mFAmountFor 18.
                            drow["mFQty"] = dAQty.ToString("0.##");
                            drow["mFAmount"] = dAQty * CommFunc.ConvertDBNullToDecimal(drow["mFPrice"]);
                            drow["mFActualPrice"] = dPrice;
                            drow["mFActualAmount"] = dAQty * dPrice;
                            drow["mFDisAmount"] = dAQty * CommFunc.ConvertDBNullToDecimal(drow["mFPrice"]) - dAQty * dPrice;
                            if (CommFunc.ConvertDBNullToDecimal(drow["mFAmount"]) != 0)
                                drow["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(drow["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(drow["mFAmount"]);
                            drow["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(drow["mFDiscount"]), 2);
                            dtSlaver.Rows.Add(drow);
                        }
                        else
                        {
                            // When the promoted quantity is equal to or larger than the line, the
                            // whole line keeps its quantity and list amount and is repriced at the
                            // promotion price. Example: 2 units at 6 give an actual amount of 12
                            // before GetRealAmountRow.
                            dRQty = CommFunc.ConvertDBNullToDecimal(dr1["mFQty"]);
                            dr1.BeginEdit();
                            dr1["mFActualPrice"] = dPrice;
                            dr1["mFActualAmount"] = SFun.GetRealAmountRow(dRQty * CommFunc.ConvertDBNullToDecimal(dr1["mFActualPrice"]));
                            dr1["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr1["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr1["mFActualAmount"]);
                            if (CommFunc.ConvertDBNullToDecimal(dr1["mFAmount"]) != 0)
                                dr1["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(dr1["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(dr1["mFAmount"]);
                            dr1["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(dr1["mFDiscount"]), 2);
                            dr1.EndEdit();
                        }
                    }
                }
            }
            catch (SqlException ex1)
            {
                string sErr1 = ex1.Message;
            }
            finally
            {
                // This closes the connection opened by this method. SaveLargessSome opens and
                // closes its own.
                conn.Close();
            }
        }
        #endregion


        /// <summary>
        /// 最前缀促销5 非会员
        /// </summary>
        /// <param name="dtSlaver">商品表</param>
        public void SetLargessSomeUn(DataTable dtSlaver)
        {
            // Undoes what SetLargessSomeFor saved: each row flagged with mFSendForFlag 1 gets its
            // actual price, amount and discount back from the "For" columns. Unflagged rows are
            // left alone.
            try
            {
                foreach (DataRow drow in dtSlaver.Rows)
                {
                    if (CommFunc.ConvertDBNullToInt32(drow["mFSendForFlag"]) == 1)
                    {
                        drow.BeginEdit();
                        drow["mFActualPrice"] = drow["mFPriceFor"];
                        drow["mFActualAmount"] = drow["mFAmountFor"];
                        drow["mFDiscount"] = drow["mFDiscountFor"];
                        drow["mFDiscount"] = drow["mFDiscountFor"];
                        // The discount amount is recomputed from the list amount and the restored
                        // actual amount. Example: an amount of 30 with a restored actual amount of
                        // 27 gives 3.
                        drow["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drow["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drow["mFActualAmount"]);
                        // Clearing the flag means a second call leaves already restored rows
                        // unchanged.
                        drow["mFSendForFlag"] = 0;
                        drow.EndEdit();
                    }
                }
            }
            catch (SqlException ex1)
            {
                string sErr1 = ex1.Message;
            }
        }

        #endregion
    }
}
