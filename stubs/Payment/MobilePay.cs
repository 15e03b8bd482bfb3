// Stand-ins for the mobile payment gateways (WeChat Pay micropay, the aggregators, Ping An Bank),
// services that can't be had here.
using System;
using System.Data;
using System.Windows.Forms;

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

        public static PAResp Pay(string authCode, decimal amount, string payCode, string billNo, string sendTime)
        {
            throw new NotImplementedException("issue 9");
        }

        public static PAResp QuerySingleOrder(string billNo, string sendTime)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}

namespace WxPay
{
    public class frmMicroPay : Form
    {
        public string TransactionID = "";

        public frmMicroPay(string body, string totalFee)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}

namespace MobilePay
{
    public class PayResult
    {
        public string Wosai_No = "";
    }

    public class frmMobilePay : Form
    {
        public PayResult Result = new PayResult();
        public string TransactionID = "";
        public decimal DiscountAmount = 0;

        public frmMobilePay(string goodsName, string amount, string billNo, int payType, string payCode, DataTable dtSlaver)
        {
            throw new NotImplementedException("issue 9");
        }
    }

    public class frmMobilePay_AllInPay : Form
    {
        public string TransactionID = "";

        public frmMobilePay_AllInPay(string goodsName, string amount, string billNo, int payType)
        {
            throw new NotImplementedException("issue 9");
        }
    }

    public class frmMobilePay_PA : Form
    {
        public int orderStatus = 0;
        public string bankOrderNo = "";

        public frmMobilePay_PA(string amount, string billNo, string sendTime)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
