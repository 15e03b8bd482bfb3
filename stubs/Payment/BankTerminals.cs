// Stand-ins for the bank-card terminals (UnionPay MIS, Allinpay, PF) and the IC card reader, devices
// that can't be had here: a terminal declines unless a test set PayGateway.NextTransactionID; the
// card reader finds no card.
using System;

namespace POS
{
    public class frmSetBankCard : PayStandInForm
    {
        public string sUnitPayInfo = "";

        public frmSetBankCard(string amount)
        {
        }

        protected override void OnPaid(string id)
        {
            sUnitPayInfo = TerminalReply(id);
        }
    }

    public class frmSetAllInPay : frmSetBankCard
    {
        public frmSetAllInPay(string amount, string refNo = "", string transType = "02") : base(amount)
        {
        }
    }

    public class frmSetBankCardPF : frmSetBankCard
    {
        public frmSetBankCardPF(string amount, string transCode, int payType) : base(amount)
        {
        }
    }
}

namespace CardInteface
{
    public static class mwrf32
    {
        public static bool ReadMemberCard(ref string code, ref decimal amount, ref decimal balance, ref decimal spareJe, ref string message)
        {
            message = "没有读到会员卡";
            return false;
        }

        public static bool WriteMemberCard(string cardNo, ref decimal amount, ref decimal delta, ref string message, int mode)
        {
            message = "没有读到会员卡";
            return false;
        }
    }
}
