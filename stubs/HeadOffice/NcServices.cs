// Stand-ins for the NC middleware (GALVOVIK) and the head office's shift API (TRLY), servers that
// can't be had here; they answer from the head-office replacement (stubs/SqlServer --http, its
// procedures PushNccOrder and GetPosClass in db/headoffice.sql) through RmoWebService.
using System;
using System.Data;

namespace POS
{
    public class GALVOVIKResp
    {
        public int code { get; set; }
        public string msg { get; set; }
        public object data { get; set; }
    }

    public static class GALVOVIKService
    {
        /// <summary>
        /// 为班次（order.BillNo 班次单号）生成NC销售订单：code 0 时 data 为订单号；连接失败返回 null
        /// </summary>
        public static GALVOVIKResp PushNccOrder(object order)
        {
            try
            {
                DataRow dr = RmoWebService.Call("PushNccOrder", "BillNo", order.GetType().GetProperty("BillNo").GetValue(order, null)).Tables[0].Rows[0];
                return new GALVOVIKResp { code = Convert.ToInt32(dr["code"]), msg = Convert.ToString(dr["msg"]), data = dr["data"] is DBNull ? null : dr["data"] };
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("PushNccOrder: " + ex.Message);
                return null;
            }
        }
    }

    public static class TRLYService
    {
        /// <summary>
        /// 总部班次的NC状态（data 为 Model.CoreCmsPosClass）；连接失败时 code -1，msg 为错误信息
        /// </summary>
        public static Model.TRLYResp GetPosClass(string classBillNo)
        {
            try
            {
                DataRow dr = RmoWebService.Call("GetPosClass", "BillNo", classBillNo).Tables[0].Rows[0];
                return new Model.TRLYResp
                {
                    code = Convert.ToInt32(dr["code"]),
                    msg = Convert.ToString(dr["msg"]),
                    data = new Model.CoreCmsPosClass { ncStatus = Convert.ToInt32(dr["ncStatus"]), invoiceNo = Convert.ToString(dr["invoiceNo"]) },
                };
            }
            catch (Exception ex)
            {
                return new Model.TRLYResp { code = -1, msg = ex.Message };
            }
        }
    }
}
