/*
 * Sends POS data held in the local database to the POS server, by reading rows through
 * DataHelperLocal and building T-SQL text that RmoWebService runs on the server.
 * upClassAndMoneyData runs a cycle of passes. Each pass rewrites this stock's payment-method
 * totals from getMoneyDataSelect, then sends pending shift closings, deposit slips with their
 * details, and sales bills. After each pass it waits ten minutes before the next.
 * SetClassAndMoneyMore runs the same cycle without the shift-ID registration and the sales bills.
 * Local upload flags are set only after the server reply shows success, so failed rows are picked
 * up again on a later pass.
 */
using POS;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;

namespace POS
{
    public static class FcInterfaces
    {
        /// <summary>
        /// It blocks the calling thread for as long as it loops, and it returns only after an
        /// exception in some pass.
        /// </summary>
        public static void upClassAndMoneyData()
        {
            // No exit condition: only the break in the catch block leaves this loop.
            while (true)
            {
                try {

                    // Reused for every statement built in the pass, both local and server ones.
                    string strSQL = "";

                    #region 上传结算方式数据
                    //读取本地数据
                    var dtMoney = getMoneyDataSelect();
                    // Only pay IDs the server accepted (empty reply) are listed. The delete that
                    // follows removes this stock's server rows that are not in the list (all of
                    // them when the list is empty).
                    string sPayIDs = "";
                    // Each statement is an upsert: a bare key row is inserted when the stock and
                    // pay ID pair is missing, and then every field is updated. Resending a row
                    // therefore leaves one server row with the latest values.
                    foreach (DataRow dr in dtMoney.Rows) {
                        strSQL = string.Format(@"
                        declare @FInterID int
                        if not exists(select 1 from t_PosAccount where FStockID={0} and FPayID={1})
                            begin 
                                insert into t_PosAccount(
                                FStockID,FPayID
                                )
                                values
                                (
                                {0},{1}
                                ) 
                            end

                        update t_PosAccount set 
                        FPay='{2}',Fpj_jsfs='{3}',Fbfyhzh='{4}',FAmount={5},Fzy='{6}'
                        where FStockID={0} and FPayID={1}
                        ", SysVar.iStockID, SysFunction.ConvertToInt(dr["FPayID"]), SqlText(dr["FPay"]), SqlText(dr["pj_jsfs"]), SqlText(dr["bfyhzh"]), SysFunction.ConvertToDecimal(dr["FAmount"]), SqlText(dr["zy"]));

                        //写入POS服务器
                        string msg = RmoWebService.SetPosExecuteSQL(strSQL);
                        // An empty reply counts as success. Any other text is taken as an error,
                        // and that pay ID is left out of the list.
                        if (msg == "")
                        {
                            // Builds a comma list, for example replies for pay IDs 1 and 3
                            // succeeding give "1,3".
                            sPayIDs += (sPayIDs == "" ? "" : ",") + SysFunction.ConvertToInt(dr["FPayID"]).ToString();
                        }
                    }

                    //删除服务器多余的数据
                    strSQL = string.Format("delete t_PosAccount where FStockID={0}" + (sPayIDs == "" ? "" : " and FPayID not in ({1})"), SysVar.iStockID, sPayIDs);
                    // With "1,3" and stock 5 the text becomes "delete t_PosAccount where
                    // FStockID=5 and FPayID not in (1,3)". The reply is not checked, so a failed
                    // delete leaves those rows until a later pass.
                    RmoWebService.SetPosExecuteSQL(strSQL);
                    #endregion
                    // Shifts opened while head office could not be reached are registered there first.
                    SysFunction.SetHeaQClassID();
                    #region 上传交班数据
                    // Picks shifts that already have a bill code but are not yet flagged as sent.
                    strSQL = "select * from Pr_PosClass where ISNULL(FBillcode,'')!='' and ISNULL(FStepsFlag08,0)=0";
                    var dtPosClass = DataHelperLocal.GetDataTable(strSQL);

                    foreach (DataRow dr in dtPosClass.Rows) {
                        // The server row is addressed by FHeaQ_InterID, the shift's server key,
                        // not the local KInterID.
                        strSQL = string.Format(@"update Pr_PosClass set FBillcode='{0}',FCheckAmount={1},FCheckNumber='{2}' where KInterID={3}",
                            SqlText(dr["FBillcode"]), SysFunction.ConvertToDecimal(dr["FCheckAmount"]), SqlText(dr["FCheckNumber"]), CommFunc.ConvertDBNullToInt32(dr["FHeaQ_InterID"]));
                        string msg = RmoWebService.SetPosExecuteSQL(strSQL);
                        // The flag is set only once head office took the update and a check number
                        // exists, so a shift without one, or one head office refused, is resent every cycle.
                        if (msg == "" && SysFunction.ConvertToString(dr["FCheckNumber"]) != "")
                        {
                            //修改
                            strSQL = string.Format("update Pr_PosClass set FStepsFlag08=1 where KInterID={0}", dr["KInterID"]);
                            DataHelperLocal.ExecuteSQL(strSQL);
                        }
                    }
                    #endregion
                    #region 上传交款单
                    // Slips with a null or zero upload flag are still pending.
                    strSQL = "select * from t_PosDeposit where ISNULL(K_UpBz,0)=0";
                    dtMoney = DataHelperLocal.GetDataTable(strSQL);
                    foreach (DataRow dr in dtMoney.Rows) {
                        // On the server a slip is found by FInterID, which holds the local
                        // KInterID, together with FStockID. The batch inserts a key row when it is
                        // missing, reads that row's server KInterID into @KInterID, and updates
                        // every field through that key.
                        strSQL = string.Format(@"
                        declare @KInterID int
                        if not exists(select 1 from t_PosDeposit where FInterID={0} and FStockID={2})
                        begin 
                            insert into t_PosDeposit(
                            FInterID,FStockID
                            )
                            values
                            (
                            {0},{2}
                            ) 
                        end

                        select @KInterID=isnull(KInterID,0) from t_PosDeposit where FInterID={0} and FStockID={2}

                        update t_PosDeposit set
                        FInterID={0},FBillNo='{1}',FStockID={2},FUserID={3},FDate='{4}',FAmount={5},FCheckNumber='{6}'
                        where KInterID=@KInterID
                        ",
                            SysFunction.ConvertToInt(dr["KInterID"]), SqlText(dr["FBillNo"]), SysFunction.ConvertToInt(dr["FStockID"]),
                            SysFunction.ConvertToInt(dr["FUserID"]), SqlText(dr["FDate"]), SysFunction.ConvertToDecimal(dr["FAmount"]), SqlText(dr["FCheckNumber"]));

                        string msg = RmoWebService.SetPosExecuteSQL(strSQL);
                        // Details are sent only after the header was accepted, because they need
                        // the header's server key.
                        if (msg == "")
                        {
                            //获取服务器主键
                            strSQL = string.Format("select isnull(KInterID,0) as KInterID from t_PosDeposit where FInterID={0} and FStockID={1}", SysFunction.ConvertToInt(dr["KInterID"]), SysFunction.ConvertToInt(dr["FStockID"]));
                            // The server key is read back by a separate query, since the upsert
                            // batch returns only a message. It stays "0" when no row comes back.
                            DataTable dtSvr = RmoWebService.GetPosDataTableBySql(strSQL);
                            string KInterID = "0";
                            if (dtSvr.Rows.Count > 0)
                            {
                                KInterID = CommFunc.ConvertDBNullToString(dtSvr.Rows[0]["KInterID"]);
                            }
                            //清理主表
                            strSQL = string.Format("delete t_PosDepositMaster where ISNULL(FInterID,0)={0}", KInterID);
                            // Replies are appended to msg, so any non-empty reply from the clear
                            // or the inserts leaves the text non-empty and keeps the slip
                            // unflagged.
                            msg += RmoWebService.SetPosExecuteSQL(strSQL);
                            //查询数据
                            strSQL = string.Format(@"select t_PosDepositMaster.*,dbo.t_Fc_Interface.FExplanation from t_PosDepositMaster
                                INNER JOIN dbo.PayTypeInfo ON dbo.t_PosDepositMaster.FPayID = dbo.PayTypeInfo.mpayid INNER JOIN
                                dbo.t_Fc_Interface ON dbo.t_Fc_Interface.FPayID = dbo.PayTypeInfo.mpayid
                                where ISNULL(t_PosDepositMaster.MInterID,0)={0}", SysFunction.ConvertToInt(dr["KInterID"]));
                            // Reassigning dtMoney does not disturb the outer foreach, which
                            // already holds the first table's row collection.
                            dtMoney = DataHelperLocal.GetDataTable(strSQL);
                            foreach (DataRow dr1 in dtMoney.Rows) {
                                // FInterID is set to the server header key, while MInterID keeps
                                // the local slip key.
                                strSQL = string.Format(@"insert into t_PosDepositMaster(
                                    FInterID,MEntryID,MInterID,FEntryNo,FPayID,FAmount,FRemark,FExplanation
                                    )
                                    values
                                    (
                                    {0},{1},{2},{3},{4},{5},'{6}','{7}'
                                    )", KInterID, SysFunction.ConvertToInt(dr1["MEntryID"]), SysFunction.ConvertToInt(dr1["MInterID"]), SysFunction.ConvertToInt(dr1["FEntryNo"]), SysFunction.ConvertToInt(dr1["FPayID"]), SysFunction.ConvertToDecimal(dr1["FAmount"]), SqlText(dr1["FRemark"]), SqlText(dr1["FExplanation"]));
                                msg += RmoWebService.SetPosExecuteSQL(strSQL);
                            }
                            // The slip is marked uploaded only once head office took the header, the
                            // clearing of its old details and every detail insert; else the next pass resends it.
                            strSQL = string.Format("update t_PosDeposit set K_UpBz=1 where KInterID={0}", dr["KInterID"]);
                            if (msg == "") DataHelperLocal.ExecuteSQL(strSQL);
                        }
                    }
                    #endregion
                    #region 上传销售单据
                    // Each bill not yet uploaded (K_Upbz 0) is saved at head office with its lines and
                    // payments in one call, then it and its lines are marked uploaded.
                    string[] aBillTables = { "Pr_PosK", "Pr_PosMx", "Pr_PosPay" };
                    // The loop runs on a fresh query result, so a bill is read by its key and
                    // handled on its own.
                    foreach (DataRow dr in DataHelperLocal.GetDataTable("select KInterID from Pr_PosK where K_Upbz=0").Rows) {
                        // One batch returns three result sets in the order of aBillTables. The
                        // loop below names them by that index.
                        DataSet dsBill = DataHelperLocal.GetDataSet("select * from Pr_PosK where KInterID=@id select * from Pr_PosMx where MInterID=@id select * from Pr_PosPay where MInterID=@id",
                            new SqlParameter("@id", dr["KInterID"]));
                        Hashtable htBill = new Hashtable();
                        for (int i = 0; i < aBillTables.Length; i++) {
                            dsBill.Tables[i].TableName = aBillTables[i];
                            // Rows come back from the load as Unchanged. Marking them Added makes
                            // them read as new rows when the data set is saved.
                            foreach (DataRow drBill in dsBill.Tables[i].Rows) drBill.SetAdded();
                            // Each table name is paired with a select over that table, and the
                            // pairs go with the data set to SaveDataEx.
                            htBill.Add(aBillTables[i], "select * from " + aBillTables[i]);
                        }
                        // A positive result counts as success. Zero or less leaves K_Upbz at 0, so
                        // the bill is sent again on a later pass.
                        if (RmoWebService.SaveDataEx(dsBill, htBill) > 0) {
                            DataHelperLocal.ExecuteSQL("update Pr_PosK set K_Upbz=1 where KInterID=@id update Pr_PosMx set Mx_UpBz=1 where MInterID=@id", new SqlParameter("@id", dr["KInterID"]));
                        }
                    }
                    #endregion
                }
                catch (Exception ex) {
                    // Only the message text is passed on, not the stack trace.
                    SysClass.HandlerErr("\r\n 错误信息:" + ex.Message);
                    // Stops the cycle for good, so nothing more is uploaded until the method is
                    // called again.
                    break;
                }
                // 600 one-second sleeps give a ten-minute pause between passes.
                for (int i = 0; i < 600; i++)
                {
                    Thread.Sleep(1000);

                }

            }

        }

        /// <summary>
        /// 循环上传结算方式、交班及交款单数据
        /// </summary>
        /// <param name="mDate"></param>
        /// <param name="iType"></param>
        public static void SetClassAndMoneyMore(string mDate, int iType)
        {

            // Same pass as upClassAndMoneyData, except that SetHeaQClassID is not called and sales
            // bills are not sent. Shift updates therefore use whatever FHeaQ_InterID already
            // holds. mDate and iType are not read here.
            while (true)
            {
                try
                {

                    string strSQL = "";

                    #region 上传结算方式数据
                    //读取本地数据
                    var dtMoney = getMoneyDataSelect();
                    // Collects the pay IDs the server accepted, which the delete below keeps.
                    string sPayIDs = "";
                    foreach (DataRow dr in dtMoney.Rows)
                    {
                        strSQL = string.Format(@"
                        declare @FInterID int
                        if not exists(select 1 from t_PosAccount where FStockID={0} and FPayID={1})
                            begin 
                                insert into t_PosAccount(
                                FStockID,FPayID
                                )
                                values
                                (
                                {0},{1}
                                ) 
                            end

                        update t_PosAccount set 
                        FPay='{2}',Fpj_jsfs='{3}',Fbfyhzh='{4}',FAmount={5},Fzy='{6}'
                        where FStockID={0} and FPayID={1}
                        ", SysVar.iStockID, SysFunction.ConvertToInt(dr["FPayID"]), SqlText(dr["FPay"]), SqlText(dr["pj_jsfs"]), SqlText(dr["bfyhzh"]), SysFunction.ConvertToDecimal(dr["FAmount"]), SqlText(dr["zy"]));

                        //写入POS服务器
                        string msg = RmoWebService.SetPosExecuteSQL(strSQL);
                        if (msg == "")
                        {
                            sPayIDs += (sPayIDs == "" ? "" : ",") + SysFunction.ConvertToInt(dr["FPayID"]).ToString();
                        }
                    }

                    //删除服务器多余的数据
                    strSQL = string.Format("delete t_PosAccount where FStockID={0}" + (sPayIDs == "" ? "" : " and FPayID not in ({1})"), SysVar.iStockID, sPayIDs);
                    // With no accepted pay IDs, the delete removes every t_PosAccount row for this
                    // stock.
                    RmoWebService.SetPosExecuteSQL(strSQL);
                    #endregion
                    #region 上传交班数据
                    strSQL = "select * from Pr_PosClass where ISNULL(FBillcode,'')!='' and ISNULL(FStepsFlag08,0)=0";
                    var dtPosClass = DataHelperLocal.GetDataTable(strSQL);

                    foreach (DataRow dr in dtPosClass.Rows)
                    {
                        strSQL = string.Format(@"update Pr_PosClass set FBillcode='{0}',FCheckAmount={1},FCheckNumber='{2}' where KInterID={3}",
                            SqlText(dr["FBillcode"]), SysFunction.ConvertToDecimal(dr["FCheckAmount"]), SqlText(dr["FCheckNumber"]), CommFunc.ConvertDBNullToInt32(dr["FHeaQ_InterID"]));
                        string msg = RmoWebService.SetPosExecuteSQL(strSQL);
                        // A shift with no check number, or one the server refused, stays unflagged
                        // and is resent next pass.
                        if (msg == "" && SysFunction.ConvertToString(dr["FCheckNumber"]) != "")
                        {
                            //修改
                            strSQL = string.Format("update Pr_PosClass set FStepsFlag08=1 where KInterID={0}", dr["KInterID"]);
                            DataHelperLocal.ExecuteSQL(strSQL);
                        }
                    }
                    #endregion
                    #region 上传交款单
                    // Pending deposit slips are those with a null or zero K_UpBz.
                    strSQL = "select * from t_PosDeposit where ISNULL(K_UpBz,0)=0";
                    dtMoney = DataHelperLocal.GetDataTable(strSQL);
                    foreach (DataRow dr in dtMoney.Rows)
                    {
                        strSQL = string.Format(@"
                        declare @KInterID int
                        if not exists(select 1 from t_PosDeposit where FInterID={0} and FStockID={2})
                        begin 
                            insert into t_PosDeposit(
                            FInterID,FStockID
                            )
                            values
                            (
                            {0},{2}
                            ) 
                        end

                        select @KInterID=isnull(KInterID,0) from t_PosDeposit where FInterID={0} and FStockID={2}

                        update t_PosDeposit set
                        FInterID={0},FBillNo='{1}',FStockID={2},FUserID={3},FDate='{4}',FAmount={5},FCheckNumber='{6}'
                        where KInterID=@KInterID
                        ",
                            SysFunction.ConvertToInt(dr["KInterID"]), SqlText(dr["FBillNo"]), SysFunction.ConvertToInt(dr["FStockID"]),
                            SysFunction.ConvertToInt(dr["FUserID"]), SqlText(dr["FDate"]), SysFunction.ConvertToDecimal(dr["FAmount"]), SqlText(dr["FCheckNumber"]));

                        string msg = RmoWebService.SetPosExecuteSQL(strSQL);
                        if (msg == "")
                        {
                            //获取服务器主键
                            strSQL = string.Format("select isnull(KInterID,0) as KInterID from t_PosDeposit where FInterID={0} and FStockID={1}", SysFunction.ConvertToInt(dr["KInterID"]), SysFunction.ConvertToInt(dr["FStockID"]));
                            // The server key is read back here because the upsert batch returns
                            // only a message text.
                            DataTable dtSvr = RmoWebService.GetPosDataTableBySql(strSQL);
                            string KInterID = "0";
                            if (dtSvr.Rows.Count > 0)
                            {
                                KInterID = CommFunc.ConvertDBNullToString(dtSvr.Rows[0]["KInterID"]);
                            }
                            //清理主表
                            strSQL = string.Format("delete t_PosDepositMaster where ISNULL(FInterID,0)={0}", KInterID);
                            // From here on msg gathers every reply, and it must stay empty for the
                            // slip to be flagged.
                            msg += RmoWebService.SetPosExecuteSQL(strSQL);
                            //查询数据
                            strSQL = string.Format(@"select t_PosDepositMaster.*,dbo.t_Fc_Interface.FExplanation from t_PosDepositMaster
                                INNER JOIN dbo.PayTypeInfo ON dbo.t_PosDepositMaster.FPayID = dbo.PayTypeInfo.mpayid INNER JOIN
                                dbo.t_Fc_Interface ON dbo.t_Fc_Interface.FPayID = dbo.PayTypeInfo.mpayid
                                where ISNULL(t_PosDepositMaster.MInterID,0)={0}", SysFunction.ConvertToInt(dr["KInterID"]));
                            // Only detail rows whose pay ID joins both PayTypeInfo and
                            // t_Fc_Interface are sent.
                            dtMoney = DataHelperLocal.GetDataTable(strSQL);
                            foreach (DataRow dr1 in dtMoney.Rows)
                            {
                                strSQL = string.Format(@"insert into t_PosDepositMaster(
                                    FInterID,MEntryID,MInterID,FEntryNo,FPayID,FAmount,FRemark,FExplanation
                                    )
                                    values
                                    (
                                    {0},{1},{2},{3},{4},{5},'{6}','{7}'
                                    )", KInterID, SysFunction.ConvertToInt(dr1["MEntryID"]), SysFunction.ConvertToInt(dr1["MInterID"]), SysFunction.ConvertToInt(dr1["FEntryNo"]), SysFunction.ConvertToInt(dr1["FPayID"]), SysFunction.ConvertToDecimal(dr1["FAmount"]), SqlText(dr1["FRemark"]), SqlText(dr1["FExplanation"]));
                                msg += RmoWebService.SetPosExecuteSQL(strSQL);
                            }
                            strSQL = string.Format("update t_PosDeposit set K_UpBz=1 where KInterID={0}", dr["KInterID"]);
                            // Flagging is local and happens only when every server reply for this
                            // slip was empty.
                            if (msg == "") DataHelperLocal.ExecuteSQL(strSQL);
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    SysClass.HandlerErr("\r\n 错误信息:" + ex.Message);
                    break;
                }
                for (int i = 0; i < 600; i++)
                {
                    Thread.Sleep(1000);

                }
            }
        }

        /// <summary>
        /// 获取单据统计信息
        /// </summary>
        /// <returns></returns>
        public static DataTable getMoneyDataSelect()
        {
            // Lists each configured payment method (FDatatype 2) with its name from PayTypeInfo.
            // FAmount starts as a 0.00 placeholder that is filled in below.
            string strSql = @"
                SELECT FPayID,(select top 1 mpaylbmc from dbo.PayTypeInfo where mpayid=FPayID) FPay,FCode pj_jsfs,FVales bfyhzh,0.00 FAmount,FChecked,FExplanation zy FROM dbo.t_FC_Interface where FDatatype=2 order by FPayID
                ";
            var dtUpdate = DataHelperLocal.GetDataTable(strSql); //结算方式
            strSql = @"
                SELECT FPayID, SUM(FAmount-FCheckAmount) AS FUnCheckAmount FROM t_PosClassAccount
                WHERE (FAmount <> FCheckAmount) GROUP BY FPayID
                ";
            // Sums FAmount minus FCheckAmount per pay ID, over rows where the two differ.
            var dtMoney = DataHelperLocal.GetDataTable(strSql);
            for (int i = 0; i < dtUpdate.Rows.Count; i++)
            {
                // The direct cast needs FPayID to come back as a non-null int column.
                dtUpdate.Rows[i]["FAmount"] = getMoneyData(dtMoney, (int)dtUpdate.Rows[i]["FPayID"]);
            }
            return dtUpdate;
        }

        private static decimal getMoneyData(DataTable dt, int FPayID)
        {
            // Example: unchecked rows of 100 and 20.50 for pay ID 3 give one row with 120.50, and
            // that value is returned. A pay ID with no differing rows gets 0.
            DataRow[] drArray = dt.Select(string.Format("FPayID={0}", FPayID));
            if (drArray.Length > 0)
            {
                return SysFunction.ConvertToDecimal(drArray[0]["FUnCheckAmount"]);
            }
            return 0;
        }

        /// <summary>
        /// 转为SQL字符串常量内容（单引号转义）
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(object value)
        {
            // Doubles each single quote so the text stays inside a quoted SQL literal, for example
            // it's becomes it''s. A null converted value becomes an empty string.
            return (SysFunction.ConvertToString(value) ?? "").Replace("'", "''");
        }
    }
}
