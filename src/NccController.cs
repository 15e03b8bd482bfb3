/*
 * Links the POS to the NC5 finance system. The upload methods return true at once unless
 * SysVar.financeID equals the NC5 enum value, so callers can go on as if the step succeeded.
 * Receipts and shift orders are sent through RmoWebService and GALVOVIKService, and their outcome
 * is written back to local Pr_PosClass flags and shown in message boxes. Local t_FC_Interface
 * settings are merged into the server's NC tables in one SaveDataEx call. Coupon code filters
 * offered coupons by date and minimum spend, and turns one unit of a sale line into a free line
 * for each exchange coupon.
 */
using Model;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// NC5接口
    /// </summary>
    public static class NccController
    {
        /// <summary>
        /// 处理收款单上传至NC
        /// </summary>
        /// <param name="mDataType"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool SetReceiveData(int mDataType, ref string msg)
        {
            // For any other finance system this reports success without sending anything.
            if (SysVar.financeID != Convert.ToInt32(sysEnum.enumFinance.NC5))
            {
                return true;
            }

            try
            {
                // The select reads no table. It only shapes the current user, stock, identity and
                // data type into a one-row data set.
                string strSQL = "Select {0} as FUserID,{1} as FStockID,'{2}' as FIdentify,{3} as FDataType";
                strSQL = string.Format(strSQL, SysVar.iUserID, SysVar.iStockID, SysVar.sFIdentify,mDataType);
                DataSet dsMaster = DataHelperLocal.GetDataSet(strSQL);
                DataSet ds = RmoWebService.SetReceiveData(dsMaster);
                // A null reply returns false without setting msg.
                if (ds == null)
                    return false;

                DataTable dtRet = ds.Tables[0];
                if (dtRet.Rows.Count == 0)
                {
                    msg = "交款单提交失败。";
                    return false;
                }
                DataRow dr = dtRet.Rows[0];
                // A positive FBillID marks success. Otherwise FMassge carries the server's text
                // back to the caller through msg.
                if (CommFunc.ConvertDBNullToInt32(dr["FBillID"]) <= 0)
                {
                    msg = CommFunc.ConvertDBNullToString(dr["FMassge"]);
                    return false;
                }
                msg = "交款单提交成功。";
                return true;
            }
            catch (Exception ex)
            {
                // The error is shown here and msg is left as it was.
                MessageBox.Show("NC提交订单错误，" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// NC接口写向服务器
        /// </summary>
        /// <returns></returns>
        public static bool SaveInterfaceToSvr()
        {
            try {
                // Reads the server's existing payment rows for this stock, so that matches are
                // updated rather than duplicated.
                string strSvrSQL = string.Format("SELECT * FROM  dbo.t_NC_Interface where FDataType = 2 and FStockID = {0}", SysVar.iStockID);
                DataTable dtSvr = RmoWebService.GetPosDataTableBySql(strSvrSQL);
                // The names "1" and "2" are reused as the keys in ht below.
                dtSvr.TableName = "1";
                string sFilter = "";
                //修改收款主表
                string strSQL = @"SELECT {0} AS FStockID, FPayID, FDataType, FCode, FName, FVales, FExplanation, 0 AS FAmount, FRemark, FChecked, FIsDetail FROM  dbo.t_FC_Interface WHERE (FDataType = 2)";
                strSQL = string.Format(strSQL, SysVar.iStockID);
                DataTable dtMasMaster = DataHelperLocal.GetDataTable(strSQL);
                foreach (DataRow drLoc in dtMasMaster.Rows)
                {
                    // Matching is by FPayID. With no match a new server row is built, and
                    // otherwise the first match is overwritten. Only columns present in both
                    // tables are copied, so FAmount is sent as 0.
                    sFilter = "FPayID = " + CommFunc.ConvertDBNullToInt32(drLoc["FPayID"]);
                    DataRow[] drchks = dtSvr.Select(sFilter);
                    if (drchks.Length == 0)
                    {
                        DataRow dr = dtSvr.NewRow();
                        foreach (DataColumn col in dtMasMaster.Columns)
                        {
                            if (dtSvr.Columns.Contains(col.ColumnName))
                            {
                                dr[col.ColumnName] = drLoc[col.ColumnName];
                            }
                        }
                        dtSvr.Rows.Add(dr);
                    }
                    else
                    { 
                        DataRow dr = drchks[0];
                        foreach (DataColumn col in dtMasMaster.Columns)
                        {
                            if (dtSvr.Columns.Contains(col.ColumnName))
                            {
                                dr[col.ColumnName] = drLoc[col.ColumnName];
                            }
                        }
                    }
                }

                string strParamSQL = string.Format("SELECT * FROM  dbo.t_NC_Parameter where FStockID = {0}", SysVar.iStockID);
                DataTable dtParam = RmoWebService.GetPosDataTableBySql(strParamSQL);
                dtParam.TableName = "2";
                strSQL = @"SELECT FItemID,FCode, FVales FROM  dbo.t_FC_Interface WHERE (FDataType = 1)";
                strSQL = string.Format(strSQL, SysVar.iStockID);
                DataTable dtLocParam = DataHelperLocal.GetDataTable(strSQL);
                // When the stock has no parameter row, one with only FStockID is added, so that
                // Rows[0] below always exists.
                if (dtParam.Rows.Count == 0)
                {
                    DataRow dr0 = dtParam.NewRow();
                    dr0["FStockID"] = SysVar.iStockID;
                    dtParam.Rows.Add(dr0);
                }

                DataRow drParam = dtParam.Rows[0];
                string strFCode = "";
                // Each local FDataType 1 row is a name and value pair: FCode names a
                // t_NC_Parameter column and FVales is its value. Codes with no such column are
                // skipped.
                foreach (DataRow dr1 in dtLocParam.Rows)
                {
                    strFCode = CommFunc.ConvertDBNullToString(dr1["FCode"]);
                    strSQL = CommFunc.ConvertDBNullToString(dr1["FVales"]);
                    if (dtParam.Columns.Contains(strFCode))
                    {
                        drParam[strFCode] = strSQL;
                    }
                }
                
                // Copies are added so that dtSvr and dtParam themselves stay outside the DataSet.
                DataSet dso = new DataSet();
                dso.Tables.Add(dtSvr.Copy());
                dso.Tables.Add(dtParam.Copy());
                Hashtable ht = new Hashtable();
                ht.Add("1",strSvrSQL);
                ht.Add("2",strParamSQL);
                // A zero result means the server saved nothing.
                if (RmoWebService.SaveDataEx(dso, ht) == 0)
                {
                    return false;
                }
                // This returns true only when head office saved the rows. A failed save or an exception gives false.
                return true;
            } catch (Exception ex) {
                // Errors are shown to the user, and false is returned.
                MessageBox.Show("错误SaveInterfaceToSvr;" + ex.Message);
                return false;
            }
            
        }

        /// <summary>
        /// 交班时推送数据生成NC订单
        /// </summary>
        /// <param name="mClassID"></param>
        /// <returns></returns>
        public static bool SetClassOrderToAPI(int mClassID) {
            // The bill check comes before the finance check, so an empty result fails even for
            // systems other than NC5.
            string strClassJson = SysFunction.GetClassBillNo(mClassID);
            if (string.IsNullOrWhiteSpace(strClassJson))
            {
                return false;
            }
            
            if (SysVar.financeID != Convert.ToInt32(sysEnum.enumFinance.NC5))
            {
                return true;
            }
            try {
                // Registers pending shifts with the server first. The count update below then
                // touches only open shifts that have a server key.
                SysFunction.SetHeaQClassID();

                // Stores on each open shift the number of Pr_PosK bills recorded under it.
                string sSQL = @"Update Pr_PosClass set FBillCount = b.FBillCount FROM dbo.Pr_PosClass AS a INNER JOIN
                    (SELECT mClassID, COUNT(KInterID) AS FBillCount FROM dbo.Pr_PosK
                    GROUP BY mClassID) AS b ON a.KInterID = b.mClassID
                    WHERE (ISNULL(a.FOffWorkFlag, 0) = 0) AND (a.FHeaQ_InterID > 0)";
                DataHelperLocal.ExecuteSQL(sSQL);

                // The shift's bill text is sent as BillNo in an anonymous object.
                GALVOVIKResp resp = GALVOVIKService.PushNccOrder(new { BillNo = strClassJson });
                if(resp == null)
                {
                    MessageBox.Show("销售订单上传返回失败！");
                    // The log and the hasPushToNc flag use SysVar.iClassID, the current shift, not
                    // mClassID.
                    SysFunction.WriteTRServiceLog(SysVar.iClassID.ToString(), "1001", "", string.Empty, 0);
                    string sqlClassDate = "update Pr_PosClass set hasPushToNc=1 where KInterID=" + SysVar.iClassID.ToString();
                    DataHelperLocal.ExecuteSQL(sqlClassDate);
                    SysVar.hasPushToNc = 1;
                    return false;
                }
                else if (resp != null && resp.code != 0)
                {
                    MessageBox.Show(resp.msg);
                    string msg = resp.msg;
                    string NcCode = string.Empty;
                    if (msg.Contains("系统中已经存在来源"))
                    {
                        // The order number is taken as everything from the first capital S to the
                        // end, trimmed. An earlier S in the text would be included.
                        int pos = msg.IndexOf('S');
                        if (pos == -1)
                        {
                            MessageBox.Show("未能正确提取NC单号");
                            return false;
                        }
                        NcCode = msg.Substring(pos).Trim();
                        if (string.IsNullOrEmpty(NcCode))
                        {
                            MessageBox.Show("未能正确提取NC单号");
                            return false;
                        }
                        // Cancel stops the handover. OK treats the existing NC order as this
                        // shift's result.
                        if (MessageBox.Show("该班次的销售数据已同步至NC系统，生成了销售订单：" + NcCode + "。\r\n" +
                            "请您核对：\r\n请您按以下步骤操作：\r\n1." +
                            "  登录NC系统，核对上述订单金额与本次交班金额是否一致。\r\n2." +
                            "  核对无误后，请返回本界面点击【确定】，并继续完成【交班】。",
                            "询问",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        {
                            return false;
                        }
                        // Putting the number in resp.data lets the common success path below
                        // record it.
                        resp.data = NcCode;
                    }
                    else if (msg.Contains("可用量不足"))
                    {
                        // A stock-shortage reply sets hasPushToNc to 0, while every other failure
                        // here sets it to 1.
                        string sqlClassDate = "update Pr_PosClass set hasPushToNc=0 where KInterID=" + SysVar.iClassID.ToString();
                        DataHelperLocal.ExecuteSQL(sqlClassDate);
                        SysVar.hasPushToNc = 0;
                        return false;
                    }
                    else
                    {
                        string sqlClassDate = "update Pr_PosClass set hasPushToNc=1 where KInterID=" + SysVar.iClassID.ToString();
                        DataHelperLocal.ExecuteSQL(sqlClassDate);
                        SysVar.hasPushToNc = 1;
                        return false;
                    }
                }
                
                sSQL = "Update Pr_PosClass set FBillcode = '{0}',FStepsFlag01 = 1 where KInterID = {1}";
                // Quotes in the returned order number are doubled before it goes into the SQL
                // literal.
                sSQL = string.Format(sSQL, ((object)resp.data).ToString().Replace("'", "''"), mClassID);
                DataHelperLocal.ExecuteSQL(sSQL);
                MessageBox.Show("NC提交订单成功，NC订单号:" + CommFunc.ConvertDBNullToString(resp.data));
                return true;
            } catch (Exception ex) {
                MessageBox.Show("NC提交订单错误，" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// 筛选当前有效的优惠券供选择
        /// </summary>
        /// <param name="mCouponList"></param>
        /// <param name="dBillAmount">订单总价(应收)</param>
        /// <returns></returns>
        public static bool GetCouponList_Ncc(ref ArrayList mCouponList, decimal dBillAmount)
        {
            // Returns true without a dialog when no coupon qualifies, and mCouponList is then left
            // unchanged.
            bool bResult = false;
            DateTime dtDateTime = DateTime.Now;
            ArrayList arrCouponList = new ArrayList();
            foreach (Hashtable hash in mCouponList)
            {
                // Keeps coupons whose effect and expiry dates cover now and whose start_amount,
                // read as an integer, does not exceed the bill. For example, a start amount of 100
                // on a bill of 99.50 is dropped.
                if ((CommFunc.ConvertDBNullToDateTime(hash["effect_date"]) <= dtDateTime && CommFunc.ConvertDBNullToDateTime(hash["exp_date"]) >= dtDateTime)
                    && (decimal)CommFunc.ConvertDBNullToInt32(hash["start_amount"]) <= dBillAmount)
                {
                    arrCouponList.Add(hash);
                }
            }

            if (arrCouponList.Count == 0)
                return true;

            frmSelCoupon frm = new frmSelCoupon();
            frm.rows_data = arrCouponList;
            frm.sBillAmount = dBillAmount;
            // On OK the dialog's rows replace the caller's list. Any other result keeps the list
            // and returns false.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                mCouponList = frm.rows_data;
                bResult = true;
            }
            frm.Dispose();
            return bResult;
        }

        /// <summary>
        /// 根据Ncc赠券回写POS 商品数量
        /// </summary>
        /// <param name="mCouponList"></param>
        /// <param name="dtSlaver"></param>
        /// <returns></returns>
        public static bool SetCouponToPOS_Ncc(ArrayList mCouponList, DataTable dtSlaver)
        {
            // Returns true when at least one exchange coupon found a matching sale line.
            bool bResult = false;
            string sGoodCode = "";
            double dDisAmount = 0;
            double dPrice = 0;
            foreach (Hashtable hash in mCouponList)
            {
                // Only coupons with FType 6 are handled, and every other type is skipped.
                if(CommFunc.ConvertDBNullToInt32(hash["FType"]) != 6) //非促销换购
                {
                    continue;
                }
                sGoodCode = CommFunc.ConvertDBNullToString(hash["FGoodsNumber"]);
                // The goods code is placed unquoted into the filter. Only the first line sold in
                // unit mode 1 with that number is used.
                DataRow[] rows = dtSlaver.Select("mFUnitXS = 1 and mFNumber = " + sGoodCode);
                if (rows.Length == 0)
                {
                    continue;
                }
                bResult = true;
                DataRow dr = rows[0];

                dDisAmount = CommFunc.ConvertDBNullToDouble(dr["mFActualAmount"]);
                dPrice = CommFunc.ConvertDBNullToDouble(dr["mFActualPrice"]);
                // With a quantity of 1 the line itself becomes free: its former actual amount
                // moves to the discount amount, and price, amount and discount are zeroed.
                if (CommFunc.ConvertDBNullToDouble(dr["mFQty"]) == 1)
                {
                    dr["mFDisAmount"] = dDisAmount;
                    dr["mFActualPrice"] = 0;
                    dr["mFActualAmount"] = 0;
                    dr["mFDiscount"] = 0;
                }
                else
                {
                    // With a larger quantity one unit is split off. For example, a line of 3 keeps
                    // 2, and a new free line of 1 is appended.
                    dr["mFQty"] = CommFunc.ConvertDBNullToDouble(dr["mFQty"]) - 1;
                    DataRow drNew = dtSlaver.NewRow();
                    foreach (DataColumn dc in dtSlaver.Columns)
                    {
                        drNew[dc.ColumnName] = dr[dc.ColumnName];
                    }
                    // The entry number is the row count before the add, for example 4 when the
                    // table holds 4 rows.
                    drNew["mEntryNO"] = dtSlaver.Rows.Count;
                    drNew["mFPriceFor"] = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]);
                    // The new line records the original line's list price, actual price and
                    // discount in its "For" fields.
                    drNew["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]);
                    drNew["mFDiscountFor"] = CommFunc.ConvertDBNullToDecimal(dr["mFDiscount"]);
                    drNew["mFPOSType"] = 0;
                    drNew["mFDataType"] = 0;
                    drNew["mFDiscount2"] = 0;
                    drNew["mFActualPrice"] = 0;
                    drNew["mFDiscount"] = 0;
                    drNew["mFDis_Count"] = 0;
                    drNew["mFQty"] = 1;
                    drNew["mFPromType"] = -1;
                    drNew["mFActualAmount"] = 0;
                    drNew["mFDisAmount"] = 0;
                    // mFAmount keeps the list price, while the actual amount charged is zero.
                    drNew["mFAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]);
                    drNew["mFReduceAmount"] = 0;
                    dtSlaver.Rows.Add(drNew);
                }
            }
            return bResult;
        }

    }
}
