// Stand-in for the payment gateways (WeChat Pay, the mobile-pay aggregators, Ping An Bank) and the
// bank-card terminals, which can't be had here: every payment is declined or left unpaid, unless a
// test's own call puts a transaction number in NextTransactionID; the next payment then succeeds
// with it. The payment windows close themselves as soon as they open.
using System;
using System.Windows.Forms;

namespace POS
{
    public static class PayGateway
    {
        public static string NextTransactionID = "";

        public static string Take()
        {
            string id = NextTransactionID;
            NextTransactionID = "";
            return id;
        }
    }

    /// <summary>
    /// 支付窗口的替代：打开时取支付结果，有交易号为 OK，否则为 Cancel
    /// </summary>
    public class PayStandInForm : Form
    {
        protected string PaidID = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PaidID = PayGateway.Take();
            OnPaid(PaidID);
            DialogResult = PaidID != "" ? DialogResult.OK : DialogResult.Cancel;
        }

        protected virtual void OnPaid(string id)
        {
        }

        /// <summary>
        /// 银行卡终端的定长应答：卡号前6位[4,10)、后4位[10,14)、卡类型[14,24)、参考号[24,36)、流水号[58,64)
        /// </summary>
        protected static string TerminalReply(string refNo)
        {
            return refNo == "" ? "" : ("00  622848" + "0000" + "DEBIT".PadRight(10) + refNo.PadRight(34).Substring(0, 34) + "000001").PadRight(70);
        }
    }
}
