/*
 * Exercises cashier login, shift opening and handover, and granting a missing right through
 * another cashier, using the real forms and the shared test database. xUnit runs the constructor
 * afresh for each test, so every test starts with the listed tables cleared and one cashier, 001
 * with password 123, who holds only CanGoodsDiscount. Results are read from the static SysVar
 * fields, which is why the class joins the "db" collection. Ui.Answer runs the code that opens a
 * dialog, passes the forms that open to the given callbacks and returns the texts of the messages
 * shown.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// Test classes in the same xUnit collection never run in parallel, so they cannot disturb each
    /// other's database rows or SysVar state.
    /// </summary>
    [Collection("db")]
    public class LoginTests
    {
        public LoginTests()
        {
            Shop.Clear("handlers", "t_PosRights", "Pr_PosClass", "t_PosClassAccount", "Pr_PosK", "Pr_PosPay");
            Shop.AddCashier(1, "001", "123", "CanGoodsDiscount=1");
        }

        [Fact]
        public void CashierLogsInWithCodeAndPasswordAndGetsRightsAndOpenShift()
        {
            // The shift row for user 1 has FOffWorkFlag 0, so the login is expected to take it as
            // the current shift, with iClassID 7 and bill number BC7.
            DataHelperLocal.ExecuteSQL("insert into Pr_PosClass (KInterID, FClassBillNo, FUserID, FOffWorkFlag) values (7, 'BC7', 1, 0)");

            Shop.Login("001", "123");

            Assert.Equal(1, SysVar.iUserID);
            Assert.Equal(1, SysVar.userRights.CanGoodsDiscount);
            // CanEditPosPrice is not in the rights string given to AddCashier, so it is expected
            // to be 0.
            Assert.Equal(0, SysVar.userRights.CanEditPosPrice);
            Assert.Equal(7, SysVar.iClassID);
            Assert.Equal("BC7", SysVar.iClassBillNo);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheWindowStaysOpen()
        {
            // iUserID is reset first, so the last assertion shows that the failed login set no
            // user, not merely that it kept an earlier test's value.
            SysVar.iUserID = 0;
            var login = new frmLogin();
            DialogResult afterOk = DialogResult.None;
            var messages = Ui.Answer(() => login.ShowDialog(), f =>
            {
                Ui.Find<TextBox>(f, "txtCode").Text = "001";
                Ui.Find<TextBox>(f, "txtPassword").Text = "999";
                Ui.Find<Button>(f, "btnOK").PerformClick();
                // The result is read right after OK and before the callback sets Cancel to close
                // the window; None means the refused login left the form open.
                afterOk = f.DialogResult;
                f.DialogResult = DialogResult.Cancel;
            }, Ui.Ok);

            // The trailing Ui.Ok answers the error message raised by the wrong password.
            Assert.Equal(new[] { "收银员编码或密码错误！" }, messages);
            Assert.Equal(DialogResult.None, afterOk);
            Assert.Equal(0, SysVar.iUserID);
        }

        [Fact]
        public void ShiftOpensAndIsHandedOverWithItsBillsPerPaymentType()
        {
            Shop.Login("001", "123");
            // After login the cashier has no open shift, so iClassID is 0 and frmClassBegin must
            // open a new one.
            Assert.Equal(0, SysVar.iClassID);
            var begin = new frmClassBegin();
            Ui.Answer(() => begin.ShowDialog(), f =>
            {
                Ui.Find<TextBox>(f, "txtBeginBoxMoney").Text = "200";
                Ui.Find<Button>(f, "btnOK").PerformClick();
            });
            int classId = SysVar.iClassID;
            Assert.NotEqual(0, classId);
            // One 63.5 bill in the new shift, paid with pay type 0, is expected to give one
            // account row at handover with amount 63.5, taken from POS_PayJe and not from the 100
            // in FPayAmount.
            DataHelperLocal.ExecuteSQL(string.Format(@"insert into Pr_PosK (KInterID, PBillNo, mClassID, pAmount, PRealAmount) values (1, 'POSDH1', {0}, 63.5, 63.5)
                insert into Pr_PosPay (MInterID, POS_PayID, POS_PayJe, FPayAmount) values (1, 0, 63.5, 100)", classId));

            var handover = new frmSetClass();
            handover.BindData(classId.ToString());
            DialogResult result = DialogResult.None;
            Ui.Answer(() => result = handover.ShowDialog(), f => Ui.Find<Button>(f, "btnOK").PerformClick());

            Assert.Equal(DialogResult.OK, result);
            // Handover clears iClassID and marks the stored shift as off work, with its bill
            // count, opening cash and end time filled in.
            Assert.Equal(0, SysVar.iClassID);
            DataRow shift = DataHelperLocal.GetDataTable("select * from Pr_PosClass where KInterID=" + classId).Rows[0];
            Assert.Equal(1, shift["FOffWorkFlag"]);
            Assert.Equal(1, shift["FBillCount"]);
            Assert.Equal(200m, shift["BeginBoxMoney"]);
            Assert.False(shift.IsNull("FDate_End"));
            DataTable account = DataHelperLocal.GetDataTable("select FPayID, FAmount from t_PosClassAccount where FClassID=" + classId);
            Assert.Single(account.Rows);
            Assert.Equal(0, account.Rows[0]["FPayID"]);
            Assert.Equal(63.5m, account.Rows[0]["FAmount"]);
        }

        [Fact]
        public void RightIsRefusedWithoutItAndGrantedByAnAuthorisingCashier()
        {
            Shop.AddCashier(2, "002", "456", "mDeleteARow=1");
            Shop.Login("001", "123");
            var win = Shop.OpenSales();
            try
            {
                // With the last argument false, no authorisation window opens, so a cashier
                // without mDeleteARow is simply refused.
                Assert.False(win.A_GetRsPos("mDeleteARow", false, 0, false));

                bool granted = false;
                // With the last argument true, a login window opens; cashier 002, who holds
                // mDeleteARow, grants the right for this one call.
                Ui.Answer(() => granted = win.A_GetRsPos("mDeleteARow", false, 0, true), f =>
                {
                    Ui.Find<TextBox>(f, "txtCode").Text = "002";
                    Ui.Find<TextBox>(f, "txtPassword").Text = "456";
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.True(granted);
                // The authorising cashier only grants the right; the logged-in user stays cashier
                // 1.
                Assert.Equal(1, SysVar.iUserID);
            }
            finally
            {
                // The window is closed in finally so that a failed assertion does not leave it
                // open for the next test.
                win.Close();
            }
        }
    }
}
