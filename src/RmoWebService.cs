using System;
using System.Collections;
using System.Data;

namespace POS
{
    /// <summary>
    /// 总部服务（Parameter_Pos.FWebServiceUrl）的客户端
    /// </summary>
    public static class RmoWebService
    {
        public static string SetPosExecuteSQL(string sql)
        {
            throw new NotImplementedException("issue 8");
        }

        public static DataTable GetPosDataTableBySql(string sql)
        {
            throw new NotImplementedException("issue 8");
        }

        public static DataSet GetPosDataSetBySql(string sql)
        {
            throw new NotImplementedException("issue 8");
        }

        public static int SaveDataEx(DataSet ds, Hashtable tableSql)
        {
            throw new NotImplementedException("issue 8");
        }

        public static DataSet SetReceiveData(DataSet request)
        {
            throw new NotImplementedException("issue 8");
        }

        public static DataSet GetMemberBalance(int memberId)
        {
            throw new NotImplementedException("issue 8");
        }

        public static ArrayList GetCouponBudget(DataTable dtSlaver, int mallMemberId, string billNo, decimal payAmt, decimal realAmt)
        {
            throw new NotImplementedException("issue 8");
        }

        public static bool SetCouponBudget(ArrayList coupons, int mallMemberId, string billNo, decimal payAmt, decimal realAmt)
        {
            throw new NotImplementedException("issue 8");
        }

        public static DataTable GetCouponWithdraw(int memberId, string couponNo, decimal payAmt, decimal billAmount)
        {
            throw new NotImplementedException("issue 8");
        }

        public static void setRmo()
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
