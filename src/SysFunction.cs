/*
 * Shared business helpers for the till: DBNull-tolerant conversions, day-based bill numbers and
 * sequence IDs, rounding to the configured money and quantity precision, EAN-13 check-digit
 * validation, promotion price lookups and writes to the user, service and payment logs. Most work
 * is a query on the local database through DataHelperLocal, while the headquarters variants go
 * through RmoWebService. Several helpers read static SysVar settings (iPrDecimal, iDcPointQtyUn,
 * iStockID, iUserID, iClassID), so those must be loaded first. GetPromotionPriceByConditon builds
 * on GetSpPrice, and both day-based bill-number methods share NextBillNo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace POS
{
    /// <summary>
    /// 业务公用函数：取价、单号、金额精度、日志
    /// </summary>
    public class SysFunction
    {
        #region 类型转换
        /// <summary>
        /// Thin wrappers so callers can read DataRow cells without handling DBNull themselves; what
        /// a null or DBNull becomes is decided by the matching CommFunc converter.
        /// </summary>
        public static int ConvertToInt(object value)
        {
            return CommFunc.ConvertDBNullToInt32(value);
        }

        public static decimal ConvertToDecimal(object value)
        {
            return CommFunc.ConvertDBNullToDecimal(value);
        }

        public static string ConvertToString(object value)
        {
            return CommFunc.ConvertDBNullToString(value);
        }
        #endregion

        #region 单号与流水号
        /// <summary>
        /// 明细行的唯一行号 rowId
        /// </summary>
        public static string GetBillNo()
        {
            // Ids come from the Yitter generator, so they differ between calls without a database
            // round-trip; the string is the decimal form of the generated long.
            return Yitter.IdGenerator.YitIdHelper.NextId().ToString();
        }

        /// <summary>
        /// 当天的下一个单号：前缀 + yyyyMMdd + 4位流水
        /// </summary>
        public string GetBillNo(string prefix, string table, string field)
        {
            // The head is the prefix followed by eight date digits, so the numbering restarts at
            // 0001 on each new day.
            string head = prefix + DateTime.Now.ToString("yyyyMMdd");
            // The like filter restricts max() to numbers with today's head; table and field are
            // placed into the SQL text exactly as passed.
            DataTable dt = DataHelperLocal.GetDataTable("select max(" + field + ") from " + table + " where " + field + " like @head",
                new SqlParameter("@head", head + "%"));
            return NextBillNo(head, dt);
        }

        /// <summary>
        /// 总部库中当天的下一个单号
        /// </summary>
        public static string GetBillNo_Rmo(string prefix, string table, string field)
        {
            string head = prefix + DateTime.Now.ToString("yyyyMMdd");
            // A null table means the headquarters service gave no answer, and the method then
            // returns an empty string instead of a number.
            DataTable dt = RmoWebService.GetPosDataTableBySql("select max(" + field + ") as FBillNo from " + table + " where " + field + " like '" + head + "%'");
            return dt == null ? "" : NextBillNo(head, dt);
        }

        /// <summary>
        /// Turns the day's highest existing number into the next one; dtMax must hold at least one
        /// row, which a max() query always returns.
        /// </summary>
        private static string NextBillNo(string head, DataTable dtMax)
        {
            string last = CommFunc.ConvertDBNullToString(dtMax.Rows[0][0]);
            // With no rows for today, max() is NULL and becomes "", so seq is 0 and the result
            // ends in 0001. Example: head length 9, last = head + "0042", so Substring(9, 4) is
            // "0042", seq is 42 and the result is head + "0043"; after 9999 the format yields the
            // five digits 10000.
            int seq = last.Length >= head.Length + 4 ? CommFunc.ConvertDBNullToInt32(last.Substring(head.Length, 4)) : 0;
            return head + (seq + 1).ToString("0000");
        }

        /// <summary>
        /// 下一个流水号：最大值 + 1
        /// </summary>
        public int GetMaxID(string table, string field)
        {
            // isnull turns an empty table into 0 + 1, so the first ID is 1; with a current max of
            // 15 the result is 16.
            DataTable dt = DataHelperLocal.GetDataTable("select isnull(max(" + field + "),0)+1 from " + table);
            return CommFunc.ConvertDBNullToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 班次单号 Pr_PosClass.FClassBillNo；没有该班次时返回空串
        /// </summary>
        public static string GetClassBillNo(int classId)
        {
            DataTable dt = DataHelperLocal.GetDataTable("select FClassBillNo from Pr_PosClass where KInterID=@id", new SqlParameter("@id", classId));
            // An unknown class ID gives an empty string rather than an exception.
            return dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToString(dt.Rows[0][0]) : "";
        }

        /// <summary>
        /// 班次在总部的 ID（Pr_PosClass.FHeaQ_InterID）
        /// </summary>
        public static int GetHeaQClassID(int classId)
        {
            DataTable dt = DataHelperLocal.GetDataTable("select FHeaQ_InterID from Pr_PosClass where KInterID=@id", new SqlParameter("@id", classId));
            // 0 means the class is unknown or has no headquarters ID yet, the same value
            // SetHeaQClassID looks for.
            return dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToInt32(dt.Rows[0][0]) : 0;
        }

        /// <summary>
        /// 在总部登记还没有总部 ID 的班次（总部连不上时开的班，FHeaQ_InterID 为 0），记下总部的班次 ID；总部不应答时留待下次
        /// </summary>
        public static void SetHeaQClassID()
        {
            // Selects every local class still marked 0, meaning it has not been registered at
            // headquarters.
            DataTable dt = DataHelperLocal.GetDataTable("select KInterID, FClassBillNo, FClassName, FUserID, FStockID, BeginBoxMoney from Pr_PosClass where FHeaQ_InterID=0");
            foreach (DataRow dr in dt.Rows)
            {
                int heaqId = RmoWebService.SetPosClass(CommFunc.ConvertDBNullToString(dr["FClassBillNo"]), CommFunc.ConvertDBNullToString(dr["FClassName"]),
                    CommFunc.ConvertDBNullToInt32(dr["FUserID"]), CommFunc.ConvertDBNullToInt32(dr["FStockID"]), CommFunc.ConvertDBNullToDecimal(dr["BeginBoxMoney"]));
                // A 0 reply means headquarters did not register the class; the loop stops there,
                // leaving this class and any later ones at 0 for the next call.
                if (heaqId == 0) return;
                // Storing the headquarters ID removes the row from the selection above on the next
                // run.
                DataHelperLocal.ExecuteSQL("update Pr_PosClass set FHeaQ_InterID=@heaq where KInterID=@id", new SqlParameter("@heaq", heaqId), new SqlParameter("@id", dr["KInterID"]));
            }
        }
        #endregion

        #region 金额精度
        /// <summary>
        /// 行金额按金额精度（Parameter_Pos.mFPrDecimal）四舍五入
        /// </summary>
        public decimal GetRealAmountRow(decimal amount)
        {
            // AwayFromZero rounds a midpoint up in magnitude: with iPrDecimal 2, 2.345 becomes
            // 2.35, where the default banker's rounding would give 2.34.
            return Math.Round(amount, SysVar.iPrDecimal, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 单据应收金额按金额精度（Parameter_Pos.mFPrDecimal）四舍五入
        /// </summary>
        public decimal GetRealAmount(decimal amount)
        {
            return Math.Round(amount, SysVar.iPrDecimal, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 四舍五入
        /// </summary>
        public decimal ChinaRound(decimal value, int digits)
        {
            // Math.Round throws if digits is outside 0 to 28; for example, -2.5 with 0 digits
            // gives -3.
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 非生鲜商品的数量小数位不能多于 Parameter_Pos.mFDcPointQtyUn
        /// </summary>
        public static bool VerifyQtyScale(double qty, int priceMode)
        {
            decimal dQty = (decimal)qty;
            // The quantity passes only if rounding to iDcPointQtyUn places leaves it unchanged:
            // with 2 places, 1.25 passes and 1.234 fails because it rounds to 1.23.
            return dQty == Math.Round(dQty, SysVar.iDcPointQtyUn);
        }

        /// <summary>
        /// 条码前13位的 EAN-13 校验位
        /// </summary>
        public static bool GetCodeBarVerify(string barcode)
        {
            // Strings shorter than 13 characters fail; characters after the thirteenth are
            // ignored.
            if (barcode.Length < 13) return false;
            int sum = 0;
            for (int i = 0; i < 12; i++)
            {
                if (!char.IsDigit(barcode[i])) return false;
                // Even indexes (positions 1, 3, 5 …) weigh 1 and odd indexes weigh 3.
                sum += (barcode[i] - '0') * (i % 2 == 0 ? 1 : 3);
            }
            // The outer % 10 maps a sum that is a multiple of 10 to check digit 0. Example:
            // 123456789012 sums to 92, so the check digit is (10 - 2) % 10 = 8. A non-digit in
            // position 13 yields a value outside 0–9 and fails.
            return barcode[12] - '0' == (10 - sum % 10) % 10;
        }
        #endregion

        #region 取价
        /// <summary>
        /// 特价：门店当前有效的调价单中调价方式为 1 的最新价格，promType 为 2；没有特价时返回当前价
        /// </summary>
        public decimal GetSpPrice(int stockId, int itemId, decimal qty, decimal listPrice, decimal currentPrice, ref int promType)
        {
            // Of the adjustments active on the database server's clock, the one with the highest
            // MEntryID wins.
            DataTable dt = DataHelperLocal.GetDataTable(@"select top 1 VSPMx_ndj from SalesPriceAdjust
                where MFitemID=@item and VSP_stid=@stock and VSPAdjustMode=1 and VSPstate=1 and VSP_StarDt<=getdate() and VSP_EndDt>=getdate()
                order by MEntryID desc", new SqlParameter("@item", itemId), new SqlParameter("@stock", stockId));
            decimal spPrice = dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["VSPMx_ndj"]) : 0;
            // Without a positive special price, the current price comes back and promType keeps
            // its value.
            if (spPrice <= 0) return currentPrice;
            promType = 2;
            return spPrice;
        }

        /// <summary>
        /// 会员价：t_VipPrice 中该商品对会员所在会员组（VIP_VGID，FVGID 为 0 时对所有会员）的最低价，promType 为 3；没有时返回 0
        /// </summary>
        public decimal GetVipPrice(int vipId, int itemId, decimal listPrice, ref int promType)
        {
            // The OR join lets a price row with FVGID 0 match any member; an unknown member or
            // item matches nothing.
            DataTable dt = DataHelperLocal.GetDataTable(@"select min(a.FPrice) from t_VipPrice a inner join VIP_UserInfo b on a.FVGID=b.VIP_VGID or a.FVGID=0
                where b.VIP_InterID=@vip and a.FItemID=@item and a.FPrice>0", new SqlParameter("@vip", vipId), new SqlParameter("@item", itemId));
            // min() over no rows still returns one NULL row, so Rows[0] exists and the result
            // becomes 0.
            decimal price = CommFunc.ConvertDBNullToDecimal(dt.Rows[0][0]);
            if (price > 0) promType = 3;
            return price;
        }

        /// <summary>
        /// 满足优惠条件的按优惠价计算：取特价与数量折扣（t_GoodsPromotion，数量达到 FMinQty 时按 FDiscount 打折，
        /// code 为 GOODS_NUM_DISCOUNT）中较低者，都不低于当前价时返回当前价；discountRate 为最终价格相对零售价的折扣
        /// </summary>
        public decimal GetPromotionPriceByConditon(int stockId, int itemId, decimal qty, decimal listPrice, decimal currentPrice, int przdm, ref int promType, ref decimal discountRate, ref int promNo, ref string code)
        {
            // GetSpPrice gets a copy of promType because it sets 2 whenever a special exists, even
            // one above the current price. Example: current 8, special 9, so Min keeps 8 and
            // promType stays unchanged.
            int spPromType = promType;
            decimal price = Math.Min(currentPrice, GetSpPrice(stockId, itemId, qty, listPrice, currentPrice, ref spPromType));
            if (price < currentPrice) promType = spPromType;
            code = "";

            // FMinQty <= qty keeps only the tiers the quantity has reached, and ordering by
            // FDiscount then taking top 1 picks the deepest discount.
            DataTable dt = DataHelperLocal.GetDataTable(@"select top 1 FID, FDiscount from t_GoodsPromotion
                where FItemID=@item and FStockID=@stock and FMinQty<=@qty and FBeginDate<=getdate() and FEndDate>=getdate()
                order by FDiscount", new SqlParameter("@item", itemId), new SqlParameter("@stock", stockId), new SqlParameter("@qty", qty));
            if (dt.Rows.Count > 0)
            {
                decimal discount = CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["FDiscount"]);
                // Example: list 10.00 × 0.85 = 8.50, which beats a price of 9.00, so 8.50 is
                // returned with discountRate 0.85; a tie keeps the earlier price.
                decimal qtyPrice = Math.Round(listPrice * discount, 2, MidpointRounding.AwayFromZero);
                if (qtyPrice < price)
                {
                    promNo = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FID"]);
                    code = "GOODS_NUM_DISCOUNT";
                    discountRate = discount;
                    return qtyPrice;
                }
            }
            // Example: price 8.00 against list 12.00 gives 0.667; a zero list price gives 1 so
            // nothing is divided by zero.
            discountRate = listPrice != 0 ? Math.Round(price / listPrice, 3) : 1;
            return price;
        }

        /// <summary>
        /// 加价购：单据中有赠品依据为 FPrzdm 的商品时，门店当前有效的 t_GoodsAddPrice 活动可按 FPrice 加购商品 FItemID；
        /// 单据中已有的商品不再列出
        /// </summary>
        public List<ConditonParam> GetPromotionPriceByConditon_addPrice(List<int> przdmList, List<int> itemIds)
        {
            List<ConditonParam> result = new List<ConditonParam>();
            // With no qualifying gift rules, the method returns an empty list without querying.
            if (przdmList.Count == 0) return result;
            List<SqlParameter> ps = new List<SqlParameter> { new SqlParameter("@stock", SysVar.iStockID) };
            // Adds one parameter per value to the shared ps list, named prefix plus index (@p0,
            // @p1 …), and returns those names comma-joined for an IN clause. Both calls build the
            // SQL string before ps.ToArray() is evaluated, so every parameter is included.
            Func<string, List<int>, string> inList = (name, values) =>
            {
                for (int i = 0; i < values.Count; i++) ps.Add(new SqlParameter(name + i, values[i]));
                return string.Join(",", values.Select((v, i) => name + i));
            };
            DataTable dt = DataHelperLocal.GetDataTable(@"select distinct a.FItemID, a.FPrice, b.prmc from t_GoodsAddPrice a inner join ProductK b on b.FItemID=a.FItemID
                where a.FStockID=@stock and a.FBeginDate<=getdate() and a.FEndDate>=getdate() and b.isuse>0
                and a.FPrzdm in (" + inList("@p", przdmList) + ") and a.FItemID not in (" + inList("@i", itemIds) + ") order by a.FItemID", ps.ToArray());
            foreach (DataRow dr in dt.Rows)
            {
                result.Add(new ConditonParam { FItemID = CommFunc.ConvertDBNullToInt32(dr["FItemID"]), Price = CommFunc.ConvertDBNullToDecimal(dr["FPrice"]), FName = CommFunc.ConvertDBNullToString(dr["prmc"]) });
            }
            return result;
        }

        /// <summary>
        /// 改数量前把行的单价恢复为零售价，重新计算从零售价开始
        /// </summary>
        public void GetPriceRecover(DataRow row)
        {
            // Copies mFPrice over the actual price and resets the discount to 1 and promType to 0,
            // so the next price lookup starts from the list price.
            row["mFActualPrice"] = row["mFPrice"];
            row["mFDiscount"] = 1;
            row["mFPromType"] = 0;
        }

        /// <summary>
        /// 赠品促销中主商品的价格：零售价乘促销单的折扣 Pr_LargessK.PLDiscount，保留两位；没有此促销单时为零售价
        /// </summary>
        public static decimal GetLgMainGoodsPrice(int lgKInterID, decimal listPrice)
        {
            DataTable dt = DataHelperLocal.GetDataTable("select PLDiscount from Pr_LargessK where KInterID=@id", new SqlParameter("@id", lgKInterID));
            // Without this gift promotion the list price comes back unrounded. Example: 25.00 ×
            // 0.9 gives 22.50.
            if (dt.Rows.Count == 0) return listPrice;
            return Math.Round(listPrice * CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["PLDiscount"]), 2, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region 会员与日志
        /// <summary>
        /// 积分抵现：从总部和本地的会员积分中扣除抵现所用的积分，失败返回 0
        /// </summary>
        public int SetMemberInt_Amt(int memberId, string cardNo, decimal payAmount, decimal pointsConverted, decimal realAmount, string remark)
        {
            // Headquarters is updated first; a non-empty reply counts as an error and returns 0
            // before the local row is touched.
            string sql = string.Format("update VIP_UserInfo set mSpareFs = mSpareFs - {0} where VIP_InterID = {1}", pointsConverted, memberId);
            if (RmoWebService.SetPosExecuteSQL(sql) != "") return 0;
            DataHelperLocal.ExecuteSQL("update VIP_UserInfo set mSpareFs = mSpareFs - @points where VIP_InterID = @id",
                new SqlParameter("@points", pointsConverted), new SqlParameter("@id", memberId));
            return 1;
        }

        /// <summary>
        /// 记录收银员的操作日志 t_UserLog；单据的 FBatchID 取自表头，没有表头时取自明细表（A_SetNewBill 记在其 ExtendedProperties 中）
        /// </summary>
        public static void A_SetUserLog(string rightCode, DataTable master, DataTable detail, DataRow row, string content)
        {
            // The batch ID stays 0 when neither the master table nor the row's table carries one.
            object batchId = 0;
            if (master != null && master.Rows.Count > 0) batchId = master.Rows[0]["FBatchID"];
            else if (row != null && row.Table.ExtendedProperties.ContainsKey("FBatchID")) batchId = row.Table.ExtendedProperties["FBatchID"];
            // When a row is given, its product name is appended to the log text.
            if (row != null) content += CommFunc.ConvertDBNullToString(row["mFName"]);
            // User, class and store come from SysVar, so login and shift opening must set them
            // before this is called.
            DataHelperLocal.ExecuteSQL(@"insert into t_UserLog (FRightCode, FUserID, FClassID, FStockID, FDate, FContent, FBatchID)
                values (@right, @user, @class, @stock, getdate(), @content, @batch)",
                new SqlParameter("@right", rightCode), new SqlParameter("@user", SysVar.iUserID), new SqlParameter("@class", SysVar.iClassID),
                new SqlParameter("@stock", SysVar.iStockID), new SqlParameter("@content", content), new SqlParameter("@batch", batchId));
        }

        /// <summary>
        /// 记录对NC中间库等外部服务的调用（t_TRServiceLog），如推送失败的班次
        /// </summary>
        public static void WriteTRServiceLog(string key, string code, string request, string response, int status)
        {
            // Null request or response text is stored as an empty string.
            DataHelperLocal.ExecuteSQL("insert into t_TRServiceLog (FKey, FCode, FRequest, FResponse, FStatus, FDate) values (@key, @code, @req, @resp, @status, getdate())",
                new SqlParameter("@key", key), new SqlParameter("@code", code), new SqlParameter("@req", request ?? ""),
                new SqlParameter("@resp", response ?? ""), new SqlParameter("@status", status));
        }

        /// <summary>
        /// 记录一笔销售的取价与支付日志（Log\PayLog_yyyyMMdd.txt）
        /// </summary>
        public static void WriteWxPayLog(string text, int kind, int status, bool isError)
        {
            SysClass.WriteLog("PayLog", text);
        }
        #endregion
    }

    /// <summary>
    /// 加价购的可选商品
    /// </summary>
    public class ConditonParam
    {
        /// <summary>
        /// The property names match the DataPropertyName values of frmAddPriceGoods's grid columns,
        /// so a bound list fills the product and price columns.
        /// </summary>
        public int FItemID { get; set; }
        public decimal Price { get; set; }
        public string FName { get; set; }
    }
}
