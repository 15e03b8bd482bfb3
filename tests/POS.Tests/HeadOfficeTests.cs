/*
 * Exercises the exchange with the head-office web service, which the test database serves. It
 * checks the upload loop's first pass, product download on F10, and the NC order and interface
 * pushes. Helpers send SQL to head office and read its rows back. StopUploads and RunFirstPass
 * control the background upload thread, so that each test runs a single pass and then checks both
 * databases. The constructor clears both sides and sets the store to 1, which the head-office rows
 * are filtered by.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class HeadOfficeTests
    {
        public HeadOfficeTests()
        {
            // The upload thread started by an earlier sales window is stopped first, so that it
            // cannot upload this test's rows before the test checks them.
            StopUploads();
            Shop.Clear("t_FC_Interface", "t_PosClassAccount", "t_PosDeposit", "t_PosDepositMaster", "Pr_PosClass");
            Head("delete from t_PosAccount delete from t_PosDeposit delete from t_PosDepositMaster delete from Pr_PosClass delete from t_NC_Interface delete from t_NC_Parameter");
            SysVar.iStockID = 1;
        }

        /// <summary>
        /// SetPosExecuteSQL returns an empty string when it succeeds and error text when it fails,
        /// so a failing statement fails the test with that text.
        /// </summary>
        private static void Head(string sql) => Assert.Equal("", RmoWebService.SetPosExecuteSQL(sql));

        /// <summary>
        /// A single-column result is flattened into its values, and a wider one into one ItemArray
        /// per row, which is the form the assertions compare against.
        /// </summary>
        private static object[] HeadRows(string sql) => RmoWebService.GetPosDataTableBySql(sql).Rows.Cast<DataRow>().Select(r => r.ItemArray.Length == 1 ? r[0] : r.ItemArray).ToArray();

        /// <summary>The sales window starts the upload loop once per run; it is stopped so that a test runs its own pass.</summary>
        internal static void StopUploads()
        {
            // The thread is held in a private static field of frmMainWin, so it is read through
            // reflection.
            var t = (Thread)typeof(frmMainWin).GetField("upThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (t != null) { t.Abort(); t.Join(); }
        }

        /// <summary>Runs the upload loop (or another) until its first pass has marked the deposit slips (or what pending finds) uploaded, or for tenths of a second, then stops it.</summary>
        internal static void RunFirstPass(string pending = "select 1 from t_PosDeposit where K_UpBz=0", int tenths = 300, ThreadStart loop = null)
        {
            var t = new Thread(loop ?? FcInterfaces.upClassAndMoneyData) { IsBackground = true };
            t.Start();
            // Polls every 100 ms while the pending query still finds rows, and gives up after the
            // given number of tenths; the default of 300 allows 30 seconds.
            for (int i = 0; i < tenths && DataHelperLocal.CheckData(pending); i++) Thread.Sleep(100);
            t.Abort();
            t.Join();
        }

        [Fact]
        public void UploadLoopFirstPassSendsAccountsShiftsAndDepositSlips()
        {
            // Head office starts with a pay-type 9 account row for store 1 and shift BC01, whose
            // generated KInterID is read back so the local shift can refer to it.
            Head("insert into t_PosAccount (FStockID, FPayID, FAmount) values (1, 9, 1) insert into Pr_PosClass (FClassBillNo) values ('BC01')");
            int heaq = (int)HeadRows("select KInterID from Pr_PosClass")[0];
            DataHelperLocal.ExecuteSQL(@"insert into t_FC_Interface (FPayID, FCode, FVales, FChecked, FExplanation, FDatatype) values (0, 'XJ', '1001', 1, N'现金', 2)
                insert into t_FC_Interface (FPayID, FCode, FVales, FChecked, FExplanation, FDatatype) values (5, 'YHK', '1002', 1, N'银行卡', 2)
                insert into t_PosClassAccount (FPayID, FAmount, FCheckAmount) values (5, 100, 80)
                insert into Pr_PosClass (KInterID, FClassBillNo, FHeaQ_InterID, FBillcode, FCheckAmount, FCheckNumber) values (1, 'BC01', " + heaq + @", 'SO1', 180, 'C1')
                insert into t_PosDeposit (KInterID, FBillNo, FStockID, FUserID, FDate, FAmount, FCheckNumber) values (3, 'JK001', 1, 2, '2024-05-06 10:00', 150, 'C9')
                insert into t_PosDepositMaster (MInterID, FEntryNo, FPayID, FAmount, FRemark) values (3, 1, 0, 100, N'备用金')
                insert into t_PosDepositMaster (MInterID, FEntryNo, FPayID, FAmount, FRemark) values (3, 2, 5, 50, N'刷卡')");

            RunFirstPass();

            // Store 1's accounts are replaced by one row per checked pay type: pay type 0 with 0,
            // since it has no account rows, and pay type 5 with 100 − 80 = 20. The pay-type 9 row
            // is gone.
            Assert.Equal(new object[] { new object[] { 0, "现金", 0m }, new object[] { 5, "银行卡", 20m } },
                HeadRows("select FPayID, FPay, FAmount from t_PosAccount where FStockID=1 order by FPayID"));
            Assert.Equal(new object[] { new object[] { "SO1", 180m, "C1" } }, HeadRows("select FBillcode, FCheckAmount, FCheckNumber from Pr_PosClass"));
            // Each deposit-slip line arrives joined to its header under the local KInterID 3, with
            // its pay type's FExplanation filled in.
            Assert.Equal(new object[] { new object[] { "JK001", 2, 150m, "C9", 100m, "现金" }, new object[] { "JK001", 2, 150m, "C9", 50m, "银行卡" } },
                HeadRows(@"select d.FBillNo, d.FUserID, d.FAmount, d.FCheckNumber, m.FAmount, m.FExplanation from t_PosDeposit d
                    join t_PosDepositMaster m on m.FInterID=d.KInterID where d.FInterID=3 and d.FStockID=1 order by m.FEntryNo"));
            Assert.Equal(new object[] { new System.DateTime(2024, 5, 6, 10, 0, 0) }, HeadRows("select FDate from t_PosDeposit"));
            // Both local rows are flagged as uploaded, which is also the condition that ends
            // RunFirstPass.
            Assert.True(DataHelperLocal.CheckData("select 1 from t_PosDeposit where KInterID=3 and K_UpBz=1"));
            Assert.True(DataHelperLocal.CheckData("select 1 from Pr_PosClass where KInterID=1 and FStepsFlag08=1"));
        }

        [Fact]
        public void UploadWithNoPayTypesClearsTheStoresAccounts()
        {
            // With no local pay types, store 1's head-office account row is expected to be deleted
            // and store 2's kept, while the deposit slip still uploads.
            Head("insert into t_PosAccount (FStockID, FPayID, FAmount) values (1, 0, 5) insert into t_PosAccount (FStockID, FPayID, FAmount) values (2, 0, 7)");
            DataHelperLocal.ExecuteSQL("insert into t_PosDeposit (KInterID, FBillNo, FStockID, FAmount) values (1, 'JK002', 1, 10)");

            RunFirstPass();

            Assert.Equal(new object[] { 2 }, HeadRows("select FStockID from t_PosAccount"));
            Assert.Equal(new object[] { "JK002" }, HeadRows("select FBillNo from t_PosDeposit"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ShiftIsMarkedUploadedOnlyOnceHeadOfficeHasIt(bool more)
        {
            // Both the upload loop and SetClassAndMoreMore's path are run through the same check.
            ThreadStart loop = more ? () => FcInterfaces.SetClassAndMoneyMore("", 0) : (ThreadStart)FcInterfaces.upClassAndMoneyData;
            Head("insert into Pr_PosClass (FClassBillNo) values ('BC01')");
            int heaq = (int)HeadRows("select KInterID from Pr_PosClass")[0];
            string url = (string)DataHelperLocal.GetDataTable("select FWebServiceUrl from Parameter_Pos").Rows[0][0];
            // Port 1 on loopback makes head office unreachable during the first pass, which is
            // given 5 seconds (50 tenths).
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl='http://127.0.0.1:1/' insert into Pr_PosClass (KInterID, FClassBillNo, FHeaQ_InterID, FBillcode, FCheckAmount, FCheckNumber) values (1, 'BC01', "
                + heaq + ", 'SO1', 180, 'C1')");
            string pending = "select 1 from Pr_PosClass where ISNULL(FStepsFlag08,0)=0";
            RunFirstPass(pending, 50, loop);
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl=@url", new SqlParameter("@url", url));
            // While head office cannot be reached, the shift must stay unflagged so that a later
            // pass retries it.
            Assert.True(DataHelperLocal.CheckData(pending));

            // With the URL restored, the retry is expected to push the shift's values and flag it.
            RunFirstPass(pending, 300, loop);
            Assert.Equal(new object[] { new object[] { "SO1", "C1" } }, HeadRows("select FBillcode, FCheckNumber from Pr_PosClass"));
            Assert.False(DataHelperLocal.CheckData(pending));
        }

        [Fact]
        public void HeadOfficeErrorsComeBackAsTextOrNull()
        {
            // A failing statement is expected to return error text that names the bad table, while
            // a failing query returns null.
            Assert.Contains("nosuch", RmoWebService.SetPosExecuteSQL("delete nosuch where FStockID=1"));
            Assert.Null(RmoWebService.GetPosDataTableBySql("select * from nosuch"));
        }

        [Fact]
        public void F10BringsDownTheProductsOfHeadOffice()
        {
            Shop.Clear("handlers", "t_PosRights", "ProductK");
            Shop.AddCashier(1, "001", "123");
            Shop.AddProduct(5, "OLD", "旧商品", 1m);
            Head("delete from ProductK insert into ProductK (FItemID, FNumber, prtm, prmc, lsj) values (77, 'HQ77', '6900077', N'总部新品', 12.5)");
            Shop.Login("001", "123");
            var win = Shop.OpenSales();

            // F10 asks for confirmation, and the expected message says the exchange is complete.
            // The window is closed and its upload thread stopped so that neither outlives the
            // test.
            var texts = Ui.Answer(() => Shop.Key(win, "", Keys.F10), f => Ui.Find<Button>(f, "btnOK").PerformClick(), Ui.Ok);
            win.Close();
            StopUploads();

            Assert.Equal(new[] { "数据交换完成！" }, texts);
            // The local ProductK is expected to hold only head office's product, with the local
            // OLD product gone.
            Assert.Equal(new object[] { 77, "总部新品", 12.5m }, DataHelperLocal.GetDataTable("select FItemID, prmc, lsj from ProductK").Rows.Cast<DataRow>().Single().ItemArray);
        }

        [Fact]
        public void ShiftPushedToNcKeepsTheOrderNumber()
        {
            // The shift is opened as a cashier opens it, which registers it at head office.
            var begin = new frmClassBegin();
            Ui.Answer(() => begin.ShowDialog(), f => Ui.Find<Button>(f, "btnOK").PerformClick());
            int shift = SysVar.iClassID;
            // financeID is static, so it is reset in finally; otherwise later tests would run
            // under NC5.
            SysVar.financeID = (int)sysEnum.enumFinance.NC5;
            try
            {
                var texts = Ui.Answer(() => Assert.True(NccController.SetClassOrderToAPI(shift)), Ui.Ok);
                // The order number is stored in FBillcode once FStepsFlag01 is set, and head
                // office is expected to hold it with ncStatus 2.
                string order = (string)DataHelperLocal.GetDataTable("select FBillcode from Pr_PosClass where KInterID=" + shift + " and FStepsFlag01=1").Rows[0][0];
                Assert.Equal(new[] { "NC提交订单成功，NC订单号:" + order }, texts);
                Assert.Equal(new object[] { new object[] { 2, order } }, HeadRows("select ncStatus, invoiceNo from Pr_PosClass"));

                // Pushed again, NC says the order exists; once confirmed its number is kept.
                texts = Ui.Answer(() => Assert.True(NccController.SetClassOrderToAPI(shift)), Ui.Ok, Ui.Ok, Ui.Ok);
                // A second push raises three messages, and the stored order number is expected to
                // stay the same.
                Assert.Equal(3, texts.Count);
                Assert.Equal(order, DataHelperLocal.GetDataTable("select FBillcode from Pr_PosClass where KInterID=" + shift).Rows[0][0]);
            }
            finally
            {
                SysVar.financeID = 0;
            }
        }

        [Fact]
        public void ShiftOpenedWhileHeadOfficeIsAwayIsRegisteredAtHandover()
        {
            string url = (string)DataHelperLocal.GetDataTable("select FWebServiceUrl from Parameter_Pos").Rows[0][0];
            // The shift is opened while head office cannot be reached, so GetHeaQClassID is
            // expected to return 0 for it.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl='http://127.0.0.1:1/'");
            var begin = new frmClassBegin();
            Ui.Answer(() => begin.ShowDialog(), f => Ui.Find<Button>(f, "btnOK").PerformClick());
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl=@url", new SqlParameter("@url", url));
            Assert.Equal(0, SysFunction.GetHeaQClassID(SysVar.iClassID));
            SysVar.financeID = (int)sysEnum.enumFinance.NC5;
            try
            {
                // The push is expected to register the shift at head office under its bill number
                // and still return an order number.
                var texts = Ui.Answer(() => Assert.True(NccController.SetClassOrderToAPI(SysVar.iClassID)), Ui.Ok);

                var order = (string)HeadRows("select invoiceNo from Pr_PosClass where FClassBillNo='" + SysVar.iClassBillNo + "'").Single();
                Assert.Equal(new[] { "NC提交订单成功，NC订单号:" + order }, texts);
            }
            finally
            {
                SysVar.financeID = 0;
            }
        }

        [Fact]
        public void NcInterfaceSettingsAreSavedAtHeadOfficeOncePerPayType()
        {
            DataHelperLocal.ExecuteSQL(@"insert into t_FC_Interface (FPayID, FCode, FVales, FChecked, FExplanation, FDatatype) values (5, 'YHK', '1002', 1, N'银行卡', 2)
                insert into t_FC_Interface (FCode, FVales, FDatatype) values ('FOrgCode', 'ORG1', 1)");
            // Saving twice checks that the second save updates the row for pay type 5 rather than
            // adding one, taking the new value 2002.
            Assert.True(NccController.SaveInterfaceToSvr());
            DataHelperLocal.ExecuteSQL("update t_FC_Interface set FVales='2002'");
            Assert.True(NccController.SaveInterfaceToSvr());

            Assert.Equal(new object[] { new object[] { 1, 5, "YHK", "2002", true } }, HeadRows("select FStockID, FPayID, FCode, FVales, FChecked from t_NC_Interface"));
            // The FDatatype 1 row is expected to be saved into t_NC_Parameter as the store's
            // FOrgCode.
            Assert.Equal(new object[] { new object[] { 1, "2002" } }, HeadRows("select FStockID, FOrgCode from t_NC_Parameter"));
        }
    }
}
