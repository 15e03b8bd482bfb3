/*
 * Settles a one-line bill (milk, 63.50) through the settlement window and checks the bill, lines
 * and payments saved locally and at head office. It covers cash, short payment, a declined card,
 * mobile payment, whole-yuan rounding, member stored value and coupons. The constructor opens
 * shift 3 for cashier 1, logs in and scans the milk. Each test then calls btnBalance_Click inside
 * Ui.Answer. Pay answers the settlement window, and further answers take any message boxes or
 * dialogs in the order they open. Dispose restores the payment types, the parameters and the
 * gateway's next transaction id.
 */
using System;
using System.Data;
using System.Linq;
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
            // Only pay types 0 and 5 remain, so each test adds exactly the extra types it needs.
            DataHelperLocal.ExecuteSQL("delete from PayTypeInfo where mpayid not in (0, 5)");
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFPay_type=0, mFUPOSComPort=0, mFUPOS_Type=0");
            Shop.AddCashier(1, "001", "123", "CanGoodsDiscount=1, mOnePr_Agio=1, mReturnPrs=1");
            // This open shift (FOffWorkFlag 0) for user 1 is the class the saved bill is tied to;
            // see the mClassID check.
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
            DataHelperLocal.ExecuteSQL("delete from PayTypeInfo where mpayid not in (0, 5) update Parameter_Pos set mFPay_type=0, mFUPOSComPort=0, mFUPOS_Type=0, mFiled_05=0, mFPrDecimal=2");
            new SysClass().GetSysPara();
        }

        /// <summary>
        /// Pay fills this in from inside the settlement window. It still holds the count after that
        /// window has closed and Ui.Answer has returned.
        /// </summary>
        private int paidLines;

        /// <summary>
        /// Pays in the settlement window as a cashier types: each entry is an amount followed by
        /// Enter, or a pay type's key (F1, F2 …). Then it notes the payment lines and leaves.
        /// </summary>
        private Action<Form> Pay(params string[] keys)
        {
            return f =>
            {
                // Pumps messages so the window finishes loading before its controls are used.
                for (int i = 0; i < 10; i++) Application.DoEvents();
                TextBox input = Ui.Find<TextBox>(f, "txtSendKey");
                foreach (string key in keys)
                {
                    // Entries starting with "F" are parsed as key names, and anything else is
                    // typed and confirmed with Return. An empty entry presses Return on an empty
                    // box.
                    bool isKey = key.StartsWith("F");
                    if (!isKey) input.Text = key;
                    Ui.Call(f, "txtMoney_KeyDown", input, new KeyEventArgs(isKey ? (Keys)Enum.Parse(typeof(Keys), key) : Keys.Return));
                }
                paidLines = ((DataTable)Ui.Find<DataGridView>(f, "gridBalace").DataSource).Rows.Count;
                // If the keys did not close the window, it is cancelled here so that the modal
                // ShowDialog returns.
                if (f.Visible && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel;
            };
        }

        [Fact]
        public void CashPaymentSavesTheBillAndShowsTheChange()
        {
            // The final empty entry confirms the payment after 100 has been tendered.
            var messages = Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("100", ""));

            Assert.Empty(messages);
            DataTable bill = DataHelperLocal.GetDataTable("select * from Pr_PosK");
            Assert.Single(bill.Rows);
            Assert.Equal(63.5m, bill.Rows[0]["PRealAmount"]);
            // The change is the tendered amount minus the amount due: 100 − 63.5 = 36.5.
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
            // POS_PayJe is the part of the bill this payment covers, and FPayAmount is what was
            // handed over.
            Assert.Equal(100m, pay["FPayAmount"]);
            Assert.Contains("找零:36.50", Ui.Find<Label>(win, "lblChange").Text);
            Assert.Equal(bill.Rows[0]["PBillNo"], Ui.Find<TextBox>(win, "txtBillNo").Text);
        }

        [Fact]
        public void PaidBillIsUploadedToHeadOfficeWithItsLinesAndPayments()
        {
            HeadOfficeTests.StopUploads();
            // SetPosExecuteSQL returns "" on success, so this both clears head office's bill
            // tables and asserts that the clear worked.
            Assert.Equal("", RmoWebService.SetPosExecuteSQL("delete from Pr_PosK delete from Pr_PosMx delete from Pr_PosPay"));
            Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("100", ""));

            // The argument selects bills not yet uploaded (K_Upbz=0). Afterwards both the bill and
            // its lines must be flagged 1.
            HeadOfficeTests.RunFirstPass("select 1 from Pr_PosK where K_Upbz=0");

            Assert.True(DataHelperLocal.CheckData("select 1 from Pr_PosK where K_Upbz=1"));
            Assert.True(DataHelperLocal.CheckData("select 1 from Pr_PosMx where Mx_UpBz=1"));
            DataTable bill = RmoWebService.GetPosDataTableBySql(@"select k.PBillNo, k.PRealAmount, m.mFName, p.POS_PayJe from Pr_PosK k
                join Pr_PosMx m on m.MInterID=k.KInterID join Pr_PosPay p on p.MInterID=k.KInterID");
            // The join gives exactly one row: one bill, one line and one payment.
            Assert.Equal(new object[] { DataHelperLocal.GetDataTable("select PBillNo from Pr_PosK").Rows[0][0], 63.5m, "牛奶", 63.5m }, bill.Rows.Cast<DataRow>().Single().ItemArray);
        }

        [Fact]
        public void PaymentBelowTheAmountDueDoesNotSave()
        {
            // The answers are used in order: Pay fills the settlement window, then Ui.Ok closes
            // the shortfall message raised by the final Enter.
            var messages = Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("50", ""), Ui.Ok);

            Assert.Equal(new[] { "支付金额不足，无法结算!" }, messages);
            Assert.Empty(DataHelperLocal.GetDataTable("select * from Pr_PosK").Rows);
        }
    

        [Fact]
        public void BankCardDeclinedByTheTerminalAddsNoPayment()
        {
            // These settings enable the card terminal on port 1. In this test it declines the
            // card, so no payment line is added.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFUPOSComPort=1, mFUPOS_Type=1");
            new SysClass().GetSysPara();

            // There is no final empty entry, so Pay cancels the window itself and nothing is
            // saved.
            Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("F2", "63.5"));

            Assert.Equal(0, paidLines);
            Assert.Empty(DataHelperLocal.GetDataTable("select * from Pr_PosK").Rows);
        }

        [Theory]
        [InlineData(1, "WX4200001")]
        [InlineData(0, "00")]   // 不启用移动支付: the payment is only recorded
        public void MobilePaymentThatTheGatewayPaysOrThatNoGatewayTakesIsSaved(int mode, string cardNo)
        {
            // Adds pay type 9 on key F3. mFPay_type selects whether a payment gateway handles that
            // payment: 1 uses it, 0 does not.
            DataHelperLocal.ExecuteSQL(@"insert into PayTypeInfo (mpayid, mpayname, mKeyChr, mKeyWord, mpayindex) values (9, N'微信', 'F3', 114, 9)
                update Parameter_Pos set mFPay_type=" + mode);
            new SysClass().GetSysPara();
            // This is the transaction id the gateway reports next. In mode 1 it is stored as the
            // card number; in mode 0 the fixed "00" is stored instead.
            PayGateway.NextTransactionID = "WX4200001";

            var messages = Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("F3", "63.5", ""));

            Assert.Empty(messages);
            DataTable pays = DataHelperLocal.GetDataTable("select * from Pr_PosPay");
            Assert.Single(pays.Rows);
            Assert.Equal(9, pays.Rows[0]["POS_PayID"]);
            Assert.Equal(cardNo, pays.Rows[0]["POS_CardNo"]);
            Assert.Equal(63.5m, pays.Rows[0]["POS_PayJe"]);
        }
    

        [Fact]
        public void WholeYuanRoundingIsSharedByTheLinesInProportionToTheirListAmounts()
        {
            // Setting the decimal places to 0 makes the bill round to whole yuan.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFPrDecimal=0");
            new SysClass().GetSysPara();
            Shop.AddProduct(102, "1002", "面包", 63.5m);
            Shop.AddProduct(103, "1003", "蛋糕", 96m);
            // Bills rounded to whole yuan. An exchange: the milk at 5% off (60.33), bread at the milk's
            // list price, a cake taken back; 28.33 is due as 28.
            Shop.Key(win, "0.95", Keys.Divide);
            Shop.Key(win, "1002");
            Shop.Key(win, "1003");
            Shop.Key(win, "", Keys.F3);

            Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("28", ""));

            Assert.Equal(0.33m, DataHelperLocal.GetDataTable("select PReduceAmount from Pr_PosK").Rows[0][0]);
            decimal[] shares = DataHelperLocal.GetDataTable("select mFReduceAmount from Pr_PosMx order by mEntryNO").Rows.Cast<DataRow>().Select(r => (decimal)r[0]).ToArray();
            // Milk and bread have the same list price, 63.5, so they take equal shares of the 0.33
            // reduction.
            Assert.Equal(shares[0], shares[1]);
            Assert.Equal(0.33m, shares.Sum());
        }

        [Fact]
        public void MembersStoredValuePaymentLowersTheBalanceAtHeadOffice()
        {
            // The encrypted balance goes into head office's FAmountStr beside the plain 200, and
            // both are checked after payment.
            string balance = KSSecurity.Security.Encrypt("200");
            DataHelperLocal.ExecuteSQL(@"delete from VIP_UserInfo delete from VIP_Group
                insert into VIP_Group (VGItemID, VG_mc, VIPCardLx) values (1, N'储值卡', 1)
                insert into PayTypeInfo (mpayid, mpayname, mKeyChr, mKeyWord, mpayindex) values (1, N'储值卡', 'F4', 115, 1)
                insert into VIP_UserInfo (VIP_InterID, CardNo, UserName, VIP_VGID, CardType, mSpareJe) values (1, '8001', N'王芳', 1, 1, 200)");
            Assert.Equal("", RmoWebService.SetPosExecuteSQL("delete from VIP_SpareJe delete from VIP_UserInfo " +
                "insert into VIP_UserInfo (VIP_InterID, CardNo, UserName, VIP_VGID, CardType, mSpareJe, FAmountStr) values (1, '8001', N'王芳', 1, 1, 200, '" + balance + "')"));
            // F7 opens the member dialog, and the answer enters card 8001 and confirms it.
            Ui.Answer(() => Shop.Key(win, "", Keys.F7), f =>
            {
                Ui.Find<TextBox>(f, "txtSendKey").Text = "8001";
                Ui.Find<Button>(f, "btnOK").PerformClick();
            });

            var messages = Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("63.50", ""));

            Assert.Empty(messages);
            DataRow member = RmoWebService.GetPosDataTableBySql("select mSpareJe, FAmountStr from VIP_UserInfo where VIP_InterID=1").Rows[0];
            // Both the plain and the encrypted balance become 200 − 63.5 = 136.5.
            Assert.Equal(136.5m, member["mSpareJe"]);
            Assert.Equal(136.5m, KSSecurity.Security.DecryptToDecimal((string)member["FAmountStr"]));
            DataTable moves = RmoWebService.GetPosDataTableBySql("select KInterID, mVIPSpareJe from VIP_SpareJe where mVIPID=1");
            Assert.Equal(-63.5m, moves.Rows[0]["mVIPSpareJe"]);
            DataRow pay = DataHelperLocal.GetDataTable("select * from Pr_PosPay").Rows[0];
            Assert.Equal(1, pay["POS_PayID"]);
            // The payment line points at the head office balance movement it caused.
            Assert.Equal(moves.Rows[0]["KInterID"], pay["FVIP_SpareJeID"]);
            // The store's member row, which the receipt and the next sale read, holds the same balance.
            Assert.Equal(136.5m, DataHelperLocal.GetDataTable("select mSpareJe from VIP_UserInfo where VIP_InterID=1").Rows[0][0]);
        }

        [Fact]
        public void CouponFoundByNumberPaysItsAmountAndAWrongPasswordIsRefused()
        {
            // Pay type 13 is the coupon on key F5. mFiled_05=2 is the setting under which the
            // coupon is looked up by its number.
            DataHelperLocal.ExecuteSQL(@"insert into PayTypeInfo (mpayid, mpayname, mKeyChr, mKeyWord, mpayindex) values (13, N'购物券', 'F5', 116, 3)
                update Parameter_Pos set mFiled_05=2");
            new SysClass().GetSysPara();
            Assert.Equal("", RmoWebService.SetPosExecuteSQL("delete from VIP_CouponSend insert into VIP_CouponSend (FCouSendNo, FVIP_ID, FCouponType, FAmount1, FPassword) " +
                "values ('Q001', 0, 2, 20, '" + KSSecurity.Security.Encrypt("888") + "')"));
            // Giving every product coupon type 2 matches the coupon's FCouponType, which lets the
            // milk be paid with it.
            DataHelperLocal.ExecuteSQL("update ProductK set FCouponType=2");
            // F6 raises one message box, which Ui.Ok closes, before the milk is scanned again.
            Ui.Answer(() => Shop.Key(win, "", Keys.F6), Ui.Ok);
            Shop.Key(win, "1001");
            Action<Form> couponNo = f => { Ui.Find<TextBox>(f, "txtSendKey").Text = "Q001"; Ui.Find<Button>(f, "btnOK").PerformClick(); };
            Action<Form> password = f => { Ui.Find<TextBox>(f, "txtSendKey").Text = "111"; Ui.Find<Button>(f, "btnOK").PerformClick(); };

            // The first F5 asks for the coupon number and then a password; the wrong 111 yields
            // two messages, each closed with Ok. The second F5 uses the right password and pays
            // the coupon's 20. F1 covers the remaining 63.5 − 20 = 43.5, and the empty entry
            // settles.
            var messages = Ui.Answer(() => Ui.Call(win, "btnBalance_Click", null, null), Pay("F5", "63.50", "F5", "63.50", "F1", "43.5", ""),
                couponNo, password, Ui.Ok, Ui.Ok,
                couponNo, f => { Ui.Find<TextBox>(f, "txtSendKey").Text = "888"; Ui.Find<Button>(f, "btnOK").PerformClick(); });

            Assert.Equal(new[] { "密码错误!", "购物券支付失败！" }, messages);
            DataTable pays = DataHelperLocal.GetDataTable("select POS_PayID, POS_PayJe, POS_CardNo from Pr_PosPay order by POS_PayID");
            // Only the successful coupon and the F1 payment are saved. Ordered by pay id, the
            // coupon's 13 comes second.
            Assert.Equal(2, pays.Rows.Count);
            Assert.Equal(20m, pays.Rows[1]["POS_PayJe"]);
            Assert.Equal("Q001", pays.Rows[1]["POS_CardNo"]);
            // The used coupon's status at head office becomes 1.
            Assert.Equal(1, RmoWebService.GetPosDataTableBySql("select Fstatus from VIP_CouponSend where FCouSendNo='Q001'").Rows[0][0]);
        }
    }
}
