// Stand-ins for the bank-card terminals (UnionPay MIS, Allinpay, PF) and the IC card reader, devices
// that can't be had here.
using System;
using System.Windows.Forms;

namespace POS
{
    public class frmSetBankCard : Form
    {
        public string sUnitPayInfo = "";

        public frmSetBankCard(string amount)
        {
            throw new NotImplementedException("issue 9");
        }
    }

    public class frmSetAllInPay : Form
    {
        public string sUnitPayInfo = "";

        public frmSetAllInPay(string amount, string refNo = "", string transType = "02")
        {
            throw new NotImplementedException("issue 9");
        }
    }

    public class frmSetBankCardPF : Form
    {
        public string sUnitPayInfo = "";

        public frmSetBankCardPF(string amount, string transCode, int payType)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}

namespace CardInteface
{
    public static class mwrf32
    {
        public static bool ReadMemberCard(ref string code, ref decimal amount, ref decimal balance, ref decimal spareJe, ref string message)
        {
            throw new NotImplementedException("issue 9");
        }

        public static bool WriteMemberCard(string cardNo, ref decimal amount, ref decimal delta, ref string message, int mode)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
