using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace POS
{
    /// <summary>
    /// 总部服务（Parameter_Pos.FWebServiceUrl）的客户端：每次调用以 HTTP POST 发往 地址/调用名（表单参数），
    /// 总部以带架构的 DataSet XML 应答，出错时以状态 500 返回错误信息；每次调用各用自己的请求，可在后台线程中调用
    /// </summary>
    public static class RmoWebService
    {
        /// <summary>
        /// 在总部执行SQL：成功返回空串，否则返回错误信息
        /// </summary>
        public static string SetPosExecuteSQL(string sql)
        {
            try
            {
                Call("sql", "sql", sql);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 总部查询，返回第一个结果集；出错返回 null
        /// </summary>
        public static DataTable GetPosDataTableBySql(string sql)
        {
            DataSet ds = GetPosDataSetBySql(sql);
            if (ds == null) return null;
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// 总部查询，返回全部结果集；出错返回 null
        /// </summary>
        public static DataSet GetPosDataSetBySql(string sql)
        {
            return TryCall("sql", "sql", sql);
        }

        /// <summary>
        /// 按表名对应的查询语句把数据集中新增、修改、删除的行存入总部（一个事务）；返回保存的行数，出错返回 0
        /// </summary>
        public static int SaveDataEx(DataSet ds, Hashtable tableSql)
        {
            StringWriter schema = new StringWriter(), data = new StringWriter();
            ds.WriteXmlSchema(schema);
            ds.WriteXml(data, XmlWriteMode.DiffGram);
            ArrayList args = new ArrayList { "schema", schema.ToString(), "data", data.ToString() };
            foreach (DictionaryEntry de in tableSql)
            {
                args.Add("sql." + de.Key);
                args.Add(de.Value);
            }
            DataSet dsRet = TryCall("SaveDataEx", args.ToArray());
            return dsRet == null ? 0 : CommFunc.ConvertDBNullToInt32(dsRet.Tables[0].Rows[0]["FCount"]);
        }

        /// <summary>
        /// NC5收款单：请求的第一行（FUserID, FStockID, FIdentify, FDataType）交总部生成收款单，应答 FBillID、FMassge；出错返回 null
        /// </summary>
        public static DataSet SetReceiveData(DataSet request)
        {
            DataRow dr = request.Tables[0].Rows[0];
            ArrayList args = new ArrayList();
            foreach (DataColumn col in dr.Table.Columns)
            {
                args.Add(col.ColumnName);
                args.Add(dr[col]);
            }
            return TryCall("SetReceiveData", args.ToArray());
        }

        /// <summary>
        /// 会员储值余额（VIP_InterID, mSpareJe, FAmountStr, FVIP_Type）；会员不存在或出错返回 null
        /// </summary>
        public static DataSet GetMemberBalance(int memberId)
        {
            DataSet ds = TryCall("GetMemberBalance", "memberId", memberId);
            return ds == null || ds.Tables[0].Rows.Count == 0 ? null : ds;
        }

        /// <summary>
        /// 商城会员本单可用的优惠券（每张一个 Hashtable：CouponID, CouponNo, Amount, FType, FTimestamp, effect_date, exp_date, start_amount, FGoodsNumber）；出错返回 null
        /// </summary>
        public static ArrayList GetCouponBudget(DataTable dtSlaver, int mallMemberId, string billNo, decimal payAmt, decimal realAmt)
        {
            string goods = ",";
            foreach (DataRow dr in dtSlaver.Rows)
            {
                if (dr.RowState != DataRowState.Deleted) goods += CommFunc.ConvertDBNullToString(dr["mFNumber"]) + ",";
            }
            DataSet ds = TryCall("GetCouponBudget", "memberId", mallMemberId, "billNo", billNo, "payAmt", payAmt, "realAmt", realAmt, "goods", goods);
            if (ds == null) return null;
            ArrayList list = new ArrayList();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                Hashtable ht = new Hashtable();
                foreach (DataColumn col in ds.Tables[0].Columns) ht[col.ColumnName] = dr[col];
                list.Add(ht);
            }
            return list;
        }

        /// <summary>
        /// 核销商城优惠券（Hashtable 的 CouponID），全部核销成功返回 true，否则一张也不核销
        /// </summary>
        public static bool SetCouponBudget(ArrayList coupons, int mallMemberId, string billNo, decimal payAmt, decimal realAmt)
        {
            string ids = ",";
            foreach (Hashtable ht in coupons) ids += CommFunc.ConvertDBNullToInt32(ht["CouponID"]) + ",";
            DataSet ds = TryCall("SetCouponBudget", "memberId", mallMemberId, "billNo", billNo, "ids", ids, "count", coupons.Count);
            return ds != null && CommFunc.ConvertDBNullToInt32(ds.Tables[0].Rows[0]["FCount"]) == coupons.Count;
        }

        /// <summary>
        /// 按编号查未使用的购物券（FCouponLowAmount, FBillTLAmount, FCouSendNo, FCouSendID, FPassword, FCouponType, FAmount1）；没有时为空表，出错返回 null
        /// </summary>
        public static DataTable GetCouponWithdraw(int memberId, string couponNo, decimal payAmt, decimal billAmount)
        {
            DataSet ds = TryCall("GetCouponWithdraw", "memberId", memberId, "couponNo", couponNo, "payAmt", payAmt, "billAmount", billAmount);
            return ds == null ? null : ds.Tables[0];
        }

        /// <summary>
        /// 在总部登记门店新开的班次，返回总部的班次 ID（门店记在 Pr_PosClass.FHeaQ_InterID）；出错返回 0
        /// </summary>
        public static int SetPosClass(string classBillNo, string className, int userId, int stockId, decimal beginBoxMoney)
        {
            DataSet ds = TryCall("SetPosClass", "FClassBillNo", classBillNo, "FClassName", className, "FUserID", userId, "FStockID", stockId, "BeginBoxMoney", beginBoxMoney);
            return ds == null ? 0 : CommFunc.ConvertDBNullToInt32(ds.Tables[0].Rows[0]["KInterID"]);
        }

        /// <summary>
        /// 探测总部服务，设置联网状态 SysVar.NetState
        /// </summary>
        public static void setRmo()
        {
            SysVar.NetState = TryCall("sql", "sql", "select 1") != null;
        }

        private static DataSet TryCall(string name, params object[] args)
        {
            try
            {
                return Call(name, args);
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("总部服务 " + name + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 调用总部服务：args 为参数名、值交替；返回应答的数据集，总部报错时抛出其错误信息
        /// </summary>
        internal static DataSet Call(string name, params object[] args)
        {
            DataTable dt = DataHelperLocal.GetDataTable("select FWebServiceUrl from Parameter_Pos");
            string url = dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToString(dt.Rows[0][0]).Trim() : "";
            if (url == "") throw new InvalidOperationException("未设置后台登录地址");
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                sb.Append(i == 0 ? "" : "&").Append(WebUtility.UrlEncode(args[i].ToString())).Append('=')
                    .Append(WebUtility.UrlEncode(Convert.ToString(args[i + 1], CultureInfo.InvariantCulture)));
            }
            byte[] body = Encoding.UTF8.GetBytes(sb.ToString());
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + "/" + name);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.Timeout = 30000;
            try
            {
                using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
                using (WebResponse resp = req.GetResponse())
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(resp.GetResponseStream(), XmlReadMode.ReadSchema);
                    ds.AcceptChanges();
                    return ds;
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (StreamReader r = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    throw new InvalidOperationException(r.ReadToEnd());
            }
        }
    }
}
