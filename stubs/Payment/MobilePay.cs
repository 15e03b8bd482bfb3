// Stand-ins for the mobile payment gateways (WeChat Pay micropay, the aggregators, Ping An Bank),
// services that can't be had here: unpaid unless a test set PayGateway.NextTransactionID.
using System;
using System.Data;

namespace POS
{
    public class PingAnBankService
    {
        public class PAResp
        {
            public string Code;
            public string Message;
            public PAData Data;
        }

        public class PAData
        {
            public int OrderStatus;
            public string BankOrderNo;
        }

        /// <summary>
        /// Unlike a real payment call, authCode, amount and payCode are ignored. The result is only
        /// what QuerySingleOrder reports from PayGateway.Take.
        /// </summary>
        public static PAResp Pay(string authCode, decimal amount, string payCode, string billNo, string sendTime)
        {
            return QuerySingleOrder(billNo, sendTime);
        }

        public static PAResp QuerySingleOrder(string billNo, string sendTime)
        {
            string id = PayGateway.Take();
            if (id == "") return new PAResp { Code = "4", Message = "支付未完成", Data = new PAData { OrderStatus = 4 } };
            return new PAResp { Code = "", Message = "", Data = new PAData { OrderStatus = 1, BankOrderNo = id } };
        }
    }
}

namespace WxPay
{
    public class frmMicroPay : POS.PayStandInForm
    {
        public string TransactionID = "";

        public frmMicroPay(string body, string totalFee)
        {
        }

        protected override void OnPaid(string id)
        {
            TransactionID = id;
        }
    }
}

namespace MobilePay
{
    public class PayResult
    {
        public string Wosai_No = "";
    }

    public class frmMobilePay : POS.PayStandInForm
    {
        public PayResult Result = new PayResult();
        public string TransactionID = "";
        public decimal DiscountAmount = 0;

        public frmMobilePay(string goodsName, string amount, string billNo, int payType, string payCode, DataTable dtSlaver)
        {
        }

        protected override void OnPaid(string id)
        {
            TransactionID = id;
            Result.Wosai_No = id;
        }
    }

    public class frmMobilePay_AllInPay : frmMobilePay
    {
        public frmMobilePay_AllInPay(string goodsName, string amount, string billNo, int payType) : base(goodsName, amount, billNo, payType, "", null)
        {
        }
    }

    public class frmMobilePay_PA : POS.PayStandInForm
    {
        public int orderStatus = 0;
        public string bankOrderNo = "";

        public frmMobilePay_PA(string amount, string billNo, string sendTime)
        {
        }

        protected override void OnPaid(string id)
        {
            orderStatus = id != "" ? 1 : 4;
            bankOrderNo = id;
        }
    }
}
