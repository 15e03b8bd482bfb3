using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class SettlementTests : IDisposable
    {
        private readonly frmMainWin win;

        public SettlementTests()
        {
            Shop.Clear("handlers", "t_PosRights", "ProductK", "Pr_PosClass", "Pr_PosK", "Pr_PosMx", "Pr_PosPay", "t_UserLog");
            DataHelperLocal.ExecuteSQL("delete from PayTypeInfo where mpayid not in (0, 5)");
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFPay_type=0, mFUPOSComPort=0, mFUPOS_Type=0");
            Shop.AddCashier(1, "001", "123");
            DataHelperLocal.ExecuteSQL("insert into Pr_PosClass (KInterID, FClassBillNo, FUserID, FOffWorkFlag) values (3, 'BC3', 1, 0)");
            Shop.AddProduct(101, "1001", "牛奶", 63.5m);
            Shop.Login("001", "123");
            win = Shop.OpenSales();
            Shop.Key(win, "1001");
        }

        public void Dispose()
        {
            win.Close();
            PayGateway.NextTransactionID = "";
            DataHelperLocal.ExecuteSQL("delete from PayTypeInfo where mpayid not in (0, 5) update Parameter_Pos set mFPay_type=0, mFUPOSComPort=0, mFUPOS_Type=0");
            new SysClass().GetSysPara();
        }

        private int paidLines;

        /// <summary>
        /// Pays in the settlement window as a cashier types: each entry is an amount followed by
        /// Enter, or a pay type's key (F1, F2 …). Then it notes the payment lines and leaves.
        /// </summary>
        private Action<Form> Pay(params string[] keys)
        {
            return f =>
            {
                for (int i = 0; i < 10; i++) Application.DoEvents();
                TextBox input = Ui.Find<TextBox>(f, "txtSendKey");
                foreach (string key in keys)
                {
                    bool isKey = key.StartsWith("F");
                    if (!isKey) input.Text = key;
                    Ui.Call(f, "txtMoney_KeyDown", input, new KeyEventArgs(isKey ? (Keys)Enum.Parse(typeof(Keys), key) : Keys.Return));
                }
                paidLines = ((DataTable)Ui.Find<DataGridView>(f, "gridBalace").DataSource).Rows.Count;
                if (f.Visible && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel;
            };
        }

        [Fact]
        public void CashPaymentSavesTheBillAndShowsTheChange()
        {
            var messages = Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("100", ""));

            Assert.Empty(messages);
            DataTable bill = DataHelperLocal.GetDataTable("select * from Pr_PosK");
            Assert.Single(bill.Rows);
            Assert.Equal(63.5m, bill.Rows[0]["PRealAmount"]);
            Assert.Equal(36.5m, bill.Rows[0]["PChangeAmount"]);
            Assert.Equal(3, bill.Rows[0]["mClassID"]);
            int billId = (int)bill.Rows[0]["KInterID"];
            DataTable lines = DataHelperLocal.GetDataTable("select * from Pr_PosMx where MInterID=" + billId);
            Assert.Single(lines.Rows);
            Assert.Equal("牛奶", lines.Rows[0]["mFName"]);
            DataTable pays = DataHelperLocal.GetDataTable("select * from Pr_PosPay where MInterID=" + billId);
            Assert.Single(pays.Rows);
            DataRow pay = pays.Rows[0];
            Assert.Equal(0, pay["POS_PayID"]);
            Assert.Equal(63.5m, pay["POS_PayJe"]);
            Assert.Equal(100m, pay["FPayAmount"]);
            Assert.Contains("找零:36.50", Ui.Find<Label>(win, "lblChange").Text);
            Assert.Equal(bill.Rows[0]["PBillNo"], Ui.Find<TextBox>(win, "txtBillNo").Text);
        }

        [Fact]
        public void PaymentBelowTheAmountDueDoesNotSave()
        {
            var messages = Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("50", ""), Ui.Ok);

            Assert.Equal(new[] { "支付金额不足，无法结算!" }, messages);
            Assert.Empty(DataHelperLocal.GetDataTable("select * from Pr_PosK").Rows);
        }
    

        [Fact]
        public void BankCardDeclinedByTheTerminalAddsNoPayment()
        {
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFUPOSComPort=1, mFUPOS_Type=1");
            new SysClass().GetSysPara();

            Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("F2", "63.5"));

            Assert.Equal(0, paidLines);
            Assert.Empty(DataHelperLocal.GetDataTable("select * from Pr_PosK").Rows);
        }

        [Fact]
        public void MobilePaymentThatTheGatewayPaysIsSavedWithItsTransactionNumber()
        {
            DataHelperLocal.ExecuteSQL(@"insert into PayTypeInfo (mpayid, mpayname, mKeyChr, mKeyWord, mpayindex) values (9, N'微信', 'F3', 114, 9)
                update Parameter_Pos set mFPay_type=1");
            new SysClass().GetSysPara();
            PayGateway.NextTransactionID = "WX4200001";

            var messages = Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("F3", "63.5", ""));

            Assert.Empty(messages);
            DataTable pays = DataHelperLocal.GetDataTable("select * from Pr_PosPay");
            Assert.Single(pays.Rows);
            Assert.Equal(9, pays.Rows[0]["POS_PayID"]);
            Assert.Equal("WX4200001", pays.Rows[0]["POS_CardNo"]);
            Assert.Equal(63.5m, pays.Rows[0]["POS_PayJe"]);
        }
    }
}
