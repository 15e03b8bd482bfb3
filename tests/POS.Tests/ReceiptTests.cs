/*
 * Checks what the program prints for a stored bill and for a member top-up, and the drawer
 * sequence it sends. The checks cover different printer settings and the sales window's keys. Each
 * printer port is an ordinary file in the working folder, so a test reads back what the program
 * wrote. The constructor seeds one paid bill and one top-up, then deletes the port files. Each
 * test calls Settings, which writes the printer parameters and reloads them, and only then
 * triggers printing. Dispose puts the command line back, deletes the files again and zeroes the
 * printer parameters.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// Receipts and the cash drawer. The printer ports are files of the port's name in the
    /// working folder; each test removes the ones it made.
    /// </summary>
    [Collection("db")]
    public class ReceiptTests : IDisposable
    {
        /// <summary>
        /// The first three entries are relative names, so they resolve against the working folder.
        /// The last one is anchored to the base folder, because the program looks for Report beside
        /// its executable.
        /// </summary>
        private static readonly string[] Files = { "LPT1", "COM1", "PRN", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report", "PrinDataPOS.txt") };
        /// <summary>
        /// Field initialisers run before the constructor body, so this holds the test host's real
        /// arguments before they are replaced. Dispose uses it to restore them.
        /// </summary>
        private readonly string[] args = Environment.GetCommandLineArgs();

        /// <summary>Mono's own call that sets the process's command line (argv[0] gives Application.StartupPath).</summary>
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        public ReceiptTests()
        {
            // The test host runs from the SDK's folder; the program runs as POS.exe with Report\ beside it.
            mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "POS.exe") });
            // Shop.Clear empties each listed table completely, so the ids inserted below cannot
            // clash with rows left by another test class.
            Shop.Clear("handlers", "t_PosRights", "Employee", "ProductK", "Pr_PosK", "Pr_PosMx", "Pr_PosPay", "VIP_UserInfo", "VIP_SpareJe");
            Shop.AddCashier(1, "001", "123", "mOpenMoneyBox=1");
            // The bill adds up: 2 × 3.50 = 7 plus 1 × 5 = 5 gives 12. Paid 20 leaves 8 change, and
            // the payments 15 + 5 also make 20. Top-up record 3 is the one SetPrinMemberDeposit
            // reads below; it links member 1 (card V001, balance 150) to cashier 1.
            DataHelperLocal.ExecuteSQL(@"insert into Employee (EmID, emzdm, emmc) values (1, 'E01', N'张三')
                insert into Pr_PosK (KInterID, PBillNo, mczyID, mywyID, PPosDate, PPosTime, pAmount, PRealAmount, PPayAmount, PChangeAmount)
                values (9, 'POS0009', 1, 1, '2026-01-02', '2026-01-02 10:30:00', 12, 12, 20, 8)
                insert into Pr_PosMx (MInterID, mEntryNO, mFItemID, mFNumber, mFName, mUnitName, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount)
                values (9, 1, 101, '1001', N'可乐', N'个', 2, 3.5, 3.5, 7, 7)
                insert into Pr_PosMx (MInterID, mEntryNO, mFItemID, mFNumber, mFName, mUnitName, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount)
                values (9, 2, 102, '1002', N'面包', N'个', 1, 5, 5, 5, 5)
                insert into Pr_PosPay (MInterID, POS_PayID, POS_PayJe) values (9, 0, 15)
                insert into Pr_PosPay (MInterID, POS_PayID, POS_PayJe) values (9, 5, 5)
                insert into VIP_UserInfo (VIP_InterID, CardNo, mSpareJe) values (1, 'V001', 150)
                insert into VIP_SpareJe (KInterID, mVIPID, mHandlersID, FPayTypeID, mVIPSpareJe, mDate) values (3, 1, 1, 0, 100, getdate())");
            // Deleting after seeding ensures the port files hold only what this test prints.
            // File.Delete does not throw when a file is absent.
            Cleanup();
        }

        public void Dispose()
        {
            // Restores the host's own argv, so later test classes see their real startup path
            // again.
            mono_runtime_set_main_args(args.Length, args);
            Cleanup();
            Settings("PrinterSpec=0, PrinterMode=0, FPrinterPortID=0, PrinPaperSpec=0, MoneyBoxOut=0");
        }

        private static void Cleanup()
        {
            foreach (string file in Files) File.Delete(file);
        }

        private static void Settings(string set)
        {
            // There is no where clause, so every Parameter_Pos row changes. GetSysPara must run
            // afterwards; without it the program keeps the values it loaded earlier.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set " + set);
            new SysClass().GetSysPara();
        }

        private static string[] Port(string name)
        {
            // The receipt text is read as code page 936 (GBK) so that its Chinese lines compare
            // equal to the literals.
            return File.ReadAllLines(name, Encoding.GetEncoding(936));
        }

        [Fact]
        public void PaidBillPrintsA58mmReceiptOnLpt1AfterTheDrawerKick()
        {
            Settings("PrinterSpec=1, FPrinterPortID=0, PrinPaperSpec=0, MoneyBoxOut=1");

            new SysPrint().setPrinDataPos("POS0009", true);

            // Only the first four bytes are compared, so the drawer sequence must come before any
            // receipt text in the LPT1 file.
            Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x3C }, File.ReadAllBytes("LPT1").Take(4));
            string[] lines = Port("LPT1");
            Assert.Contains("单号：POS0009", lines);
            Assert.Contains("时间:2026-01-02 10:30:00", lines);
            Assert.Contains("1 可乐/个", lines);
            // On this paper the quantity × price column is right-aligned to 24 characters and the
            // amount to 8, giving a 32-character line, for example "2*3.50" then "7.00".
            Assert.Contains("2*3.50".PadLeft(24) + "7.00".PadLeft(8), lines);
            Assert.Contains("2 面包/个", lines);
            Assert.Contains("1*5.00".PadLeft(24) + "5.00".PadLeft(8), lines);
            Assert.Contains("件数:3件; 合计:12.00", lines);
            Assert.Contains("支付金额:20.00", lines);
            Assert.Contains("找零金额:8.00", lines);
            // The trailing space is part of the printed line; Contains compares whole lines
            // exactly.
            Assert.Contains("付款方式:现金:15.00 银行卡:5.00 ", lines);
        }

        /// <summary>
        /// The three settings choose the 80 mm paper, or the template path with PrinterMode 2 or 5,
        /// and each sends its output to a different port file. Layout and widths differ between
        /// them, so the whole file is joined and searched for fragments, not for exact lines.
        /// </summary>
        [Theory]
        [InlineData("PrinterSpec=1, FPrinterPortID=3, PrinPaperSpec=1", "COM1")]
        [InlineData("PrinterSpec=0, PrinterMode=2, PrinPaperSpec=0", "LPT1")]
        [InlineData("PrinterSpec=0, PrinterMode=5, PrinPaperSpec=1", "COM1")]
        public void ReceiptOn80mmOrThroughTheTemplateReachesItsPortWithTheSameLines(string set, string port)
        {
            Settings(set);

            new SysPrint().setPrinDataPos("POS0009", false);

            string text = string.Join("\n", Port(port));
            foreach (string part in new[] { "单号：POS0009", "1 可乐", "2*3.50", "7.00", "2 面包", "1*5.00", "5.00", "支付金额:20.00", "找零金额:8.00", "现金:15.00 银行卡:5.00" })
                Assert.Contains(part, text);
        }

        /// <summary>
        /// With PrinterSpec=1 and port 0 the slip goes to LPT1; with PrinterSpec=0 it goes through
        /// the template to PRN.
        /// </summary>
        [Theory]
        [InlineData("PrinterSpec=1, FPrinterPortID=0", "LPT1")]
        [InlineData("PrinterSpec=0", "PRN")]
        public void MemberTopUpSlipGoesToItsPortOrThroughItsTemplate(string set, string port)
        {
            Settings(set);

            // "3" is the KInterID of the VIP_SpareJe row seeded in the constructor.
            new SysPrint().SetPrinMemberDeposit("3", 0);

            // PRN is written in the platform default encoding, the other ports in code page 936.
            string[] lines = File.ReadAllLines(port, port == "PRN" ? Encoding.Default : Encoding.GetEncoding(936));
            // Only label lines with a full-width colon are kept. The top-up time comes from
            // getdate(), so its line would differ from run to run and is dropped. The cashier name
            // is the one AddCashier builds from the code.
            Assert.Equal(new[] { "会员卡号：V001", "充值金额：100.00", "付款方式：现金", "充值后余额：150.00", "收 银 员：收银员001" },
                lines.Where(l => l.Contains("：") && !l.StartsWith("充值时间")));
        }

        [Fact]
        public void F8OpensTheDrawerAndPlusReprintsTheLastBill()
        {
            // MoneyBoxOut=4 points the drawer at COM1, as SysParaTests checks, while
            // FPrinterPortID=0 keeps receipts on LPT1. The two outputs therefore land in separate
            // files.
            Settings("PrinterSpec=1, FPrinterPortID=0, MoneyBoxOut=4");
            Shop.Login("001", "123");
            var win = Shop.OpenSales();
            try
            {
                Shop.Key(win, "", Keys.F8);
                Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x3C }, File.ReadAllBytes("COM1").Take(4));

                Ui.Find<TextBox>(win, "txtBillNo").Text = "POS0009";
                // Keys.Add reprints the bill whose number is in txtBillNo. The bill number is set
                // just before the key so that the seeded bill is the one reprinted.
                Shop.Key(win, "", Keys.Add);
                Assert.Contains("单号：POS0009", Port("LPT1"));
            }
            finally
            {
                // The sales window is shown without a modal loop, so it stays open until closed
                // here, even when an assertion fails.
                win.Close();
            }
        }
    }
}
