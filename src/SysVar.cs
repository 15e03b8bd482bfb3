/*
 * Process-wide static state shared by the POS classes: connection and version details, the
 * logged-in user and current shift, till parameters, promotion switches and the result of the
 * latest payment. Until loaded, every field holds the initializer shown, such as 2 for iPrDecimal.
 * SysFunction reads several of these in its queries, rounding and logs, and SysMemberService
 * writes mVIP_SpareJeID.
 */
namespace POS
{
    /// <summary>
    /// 系统全局变量：参数由 SysClass.GetSysPara 从 Parameter_Pos / Parameter 读入，登录、当班和支付时写入其余项
    /// </summary>
    public static class SysVar
    {
        #region 连接与版本
        public static string sLocalCon = "";
        public static string sVersion = "POS收银系统";
        public static bool NetState = false;
        public static string sFIdentify = "";
        #endregion

        #region 登录与当班
        public static int iUserID = 0;
        public static int userStoreId = 0;
        public static UserRights userRights = new UserRights();
        public static int iClassID = 0;
        public static string iClassBillNo = "";
        public static int hasPushToNc = 0;
        public static Model.CoreCmsUser member = null;
        #endregion

        #region 前台参数 Parameter_Pos
        /// <summary>
        /// The store filter for the add-on price lookup and the store written to t_UserLog.
        /// </summary>
        public static int iStockID = 0;
        public static int iClientPosID = 0;
        public static int financeID = 0;
        public static int iCashBoxID = 0;
        public static string sCashBoxPort = "";
        public static int iPrinPaperSpec = 0;
        public static int iPrinMode = 0;
        public static int iFBillPrintPcs = 1;
        public static int mFScaleSpPrice = 0;
        public static int mFScaleVipPrice = 0;
        public static int iCodeBarVerify = 0;
        public static int iDcPointQty = 0;
        /// <summary>
        /// The number of decimal places VerifyQtyScale allows; 0 permits whole quantities only.
        /// </summary>
        public static int iDcPointQtyUn = 0;
        /// <summary>
        /// The number of decimal places used by GetRealAmountRow and GetRealAmount; it starts at 2
        /// until the parameters are read.
        /// </summary>
        public static int iPrDecimal = 2;
        public static int iSelEmpType = 0;
        public static int iFSelLgType = 0;
        public static bool mFRefundPosFlag = false;
        public static int sSysStyle = 0;
        public static bool bLookNameFlag = false;
        public static bool bMergedRowFlag = false;
        public static int iFSendPayAmt = 0;
        public static int bGetCouponID = 0;
        public static int iFSelPayType = 0;
        public static int mbPay_type = 0;
        public static int IPComPort = 0;
        public static int POSTypeID = 0;
        public static string POSID = "";
        public static bool iDepositFlag = false;
        public static bool bRebateCvtFlag = false;
        public static int iCardReaderID = 0;
        public static int mVIP_LinkType = 0;
        public static int iFIntegralFlag = 0;
        public static int iFReduceType = 0;
        #endregion

        #region 系统参数 Parameter
        public static int iBalanceMode = 0;
        public static decimal iScaleConvert = 1;
        #endregion

        #region 促销开关，下标为 Pr_LargessK.PLtype
        /// <summary>
        /// Holds 100 slots, so a PLtype outside 0 to 99 throws IndexOutOfRangeException.
        /// </summary>
        public static int[] aLargess_Type = new int[100];
        #endregion

        #region 最近一次支付结果
        public static int mPOS_PayIndex = 0;
        public static string mPOS_Refno = "";
        public static string mPOS_Trace = "";
        public static string mPOS_POSID = "";
        public static string mPOS_CardType = "";
        /// <summary>
        /// Set by A_SaveSpareJe to the ledger ID of the latest successful stored-value change.
        /// </summary>
        public static int mVIP_SpareJeID = 0;
        #endregion

        public static string sGetPriceLog = "";
    }

    /// <summary>
    /// 收银员的前台权限
    /// </summary>
    public class UserRights
    {
        public int CanGoodsDiscount = 0;
        public int CanEditPosPrice = 0;
    }
}
