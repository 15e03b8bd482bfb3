/*
 * Drives the sales window's scan box and checks the bill lines it builds. It covers plain and
 * merged scans, unknown codes, price adjustments, weighed (scale) barcodes and group products.
 * Each test gets a fresh window holding product 101 (number 1001, a barcode, price 3.5). Merging,
 * barcode check digits and scale-barcode parsing are all switched off unless the test turns them
 * on. Bill rows are read from the window's private BindingSource, and the total is read from its
 * label.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class ScanTests : IDisposable
    {
        private readonly frmMainWin win;

        public ScanTests()
        {
            // Price adjustments, promotions, group components and largess rows are cleared, so a
            // product's price comes only from what each test inserts.
            Shop.Clear("handlers", "t_PosRights", "ProductK", "SalesPriceAdjust", "corecmsgoodsdetailgroup", "t_GoodsPromotion", "Pr_LargessK", "Pr_LargessMx");
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFMergedRowFlag=0, mFCodeBarVerify=0 update Parameter set BalanceMode=0, BalanceInfo=''");
            Shop.AddCashier(1, "001", "123");
            Shop.AddProduct(101, "1001", "可乐", 3.5m, "6901234567892");
            Shop.Login("001", "123");
            win = Shop.OpenSales();
        }

        public void Dispose()
        {
            win.Close();
            // The parameters are written back without a reload. The next test's Login and
            // OpenSales each call GetSysPara, which picks them up.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFMergedRowFlag=0, mFCodeBarVerify=0 update Parameter set BalanceMode=0, BalanceInfo=''");
        }

        /// <summary>
        /// This is the DataTable behind the grid, so its rows are exactly the bill lines the window
        /// holds.
        /// </summary>
        private DataTable Lines => (DataTable)Ui.Field<BindingSource>(win, "binDetail").DataSource;

        private string Total => Ui.Find<Label>(win, "lbMoney").Text;

        [Fact]
        public void ScannedBarcodeGivesALineWithNamePriceAndAmountAndTheTotal()
        {
            Shop.Key(win, "6901234567892");
            Shop.Key(win, "1001");

            // Merging is off, so the barcode scan and the number scan of the same product make two
            // separate lines. The total is 2 × 3.50 = 7.00.
            Assert.Equal(2, Lines.Rows.Count);
            DataRow line = Lines.Rows[0];
            Assert.Equal("可乐", line["mFName"]);
            Assert.Equal(3.5m, line["mFActualPrice"]);
            Assert.Equal(1m, line["mFQty"]);
            Assert.Equal(3.5m, line["mFActualAmount"]);
            Assert.Equal("7.00", Total);
            // After a successful scan the input box is cleared, ready for the next code.
            Assert.Equal("", Ui.Find<TextBox>(win, "txtSendKey").Text);
        }

        [Fact]
        public void RepeatedScanMergesIntoItsLineWhenMergingIsOn()
        {
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFMergedRowFlag=1");
            // Parameters are cached in SysVar, so the update takes effect only after this reload.
            new SysClass().GetSysPara();

            Shop.Key(win, "1001");
            // The quantity box applies to the next scan. The merged line ends at 1 + 2 = 3 units,
            // and 3 × 3.5 = 10.5.
            Ui.Find<TextBox>(win, "txtGetQty").Text = "2";
            Shop.Key(win, "1001");

            Assert.Single(Lines.Rows);
            Assert.Equal(3m, Lines.Rows[0]["mFQty"]);
            Assert.Equal(10.5m, Lines.Rows[0]["mFActualAmount"]);
            Assert.Equal("10.50", Total);
        }

        [Fact]
        public void UnknownCodeIsRefusedAndTheBillStaysAsItWas()
        {
            Shop.Key(win, "1001");
            // The unknown code raises one message box, which Ui.Ok closes. The line from the first
            // scan and its 3.50 total are left as they were.
            var messages = Ui.Answer(() => Shop.Key(win, "999999"), Ui.Ok);

            Assert.Equal(new[] { "没此商品编码或条码,请检查!" }, messages);
            Assert.Single(Lines.Rows);
            Assert.Equal("3.50", Total);
        }

        [Fact]
        public void PriceAdjustmentAndALowerSpecialPriceAreTaken()
        {
            Shop.AddProduct(102, "1002", "雪碧", 4m);
            // Entry 1 (mode 0, 3.2) replaces product 101's list price as well as its selling
            // price. Entry 2 (mode 1, 2.5) changes only the selling price of 102. Entry 3 ended
            // two days ago, so it must be ignored.
            DataHelperLocal.ExecuteSQL(@"insert into SalesPriceAdjust (MEntryID, MFitemID, VSP_stid, VSPMx_ndj, VSPAdjustMode, VSPstate, VSP_StarDt, VSP_EndDt)
                values (1, 101, 1, 3.2, 0, 1, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()))
                insert into SalesPriceAdjust (MEntryID, MFitemID, VSP_stid, VSPMx_ndj, VSPAdjustMode, VSPstate, VSP_StarDt, VSP_EndDt)
                values (2, 102, 1, 2.5, 1, 1, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()))
                insert into SalesPriceAdjust (MEntryID, MFitemID, VSP_stid, VSPMx_ndj, VSPAdjustMode, VSPstate, VSP_StarDt, VSP_EndDt)
                values (3, 101, 1, 1.0, 0, 1, dateadd(day, -9, getdate()), dateadd(day, -2, getdate()))");

            Shop.Key(win, "1001");
            Shop.Key(win, "1002");

            Assert.Equal(3.2m, Lines.Rows[0]["mFPrice"]);
            Assert.Equal(3.2m, Lines.Rows[0]["mFActualPrice"]);
            Assert.Equal(4m, Lines.Rows[1]["mFPrice"]);
            Assert.Equal(2.5m, Lines.Rows[1]["mFActualPrice"]);
            // The discount is the selling price over the list price: 2.5 / 4 = 0.625. The total is
            // 3.2 + 2.5 = 5.70.
            Assert.Equal(0.625m, Lines.Rows[1]["mFDiscount"]);
            Assert.Equal("5.70", Total);
        }

        [Fact]
        public void ScaleBarcodeGivesTheWeightFromItsAmountAndABadCheckDigitIsRefused()
        {
            // BalanceInfo '20' is the prefix that marks a scale barcode, and mFCodeBarVerify=1
            // turns on the check-digit test.
            DataHelperLocal.ExecuteSQL("update Parameter set BalanceMode=0, BalanceInfo='20' update Parameter_Pos set mFCodeBarVerify=1");
            new SysClass().GetSysPara();
            // priceMode 1 makes product 103 a weighed item, so its quantity comes from the
            // barcode.
            Shop.AddProduct(103, "2000001", "猪肉", 25m, priceMode: 1);

            // 2000001 item, 01234 = 12.34 yuan, check digit 5
            var messages = Ui.Answer(() => Shop.Key(win, "2000001012346"), Ui.Ok);
            Assert.Equal(new[] { "生鲜商品条码有误！" }, messages);
            Assert.Empty(Lines.Rows);

            Shop.Key(win, "2000001012345");
            Assert.Single(Lines.Rows);
            Assert.Equal("猪肉", Lines.Rows[0]["mFName"]);
            // The weight is the amount over the unit price: 12.34 / 25 = 0.4936, stored as 0.494.
            Assert.Equal(0.494m, Lines.Rows[0]["mFQty"]);
            Assert.Equal(12.34m, Lines.Rows[0]["mFActualAmount"]);
        }

        [Fact]
        public void ScaleBarcodeInQuantityModeKeepsTheLowerShelfPriceAndTooShortACodeIsRefused()
        {
            DataHelperLocal.ExecuteSQL("update Parameter set BalanceMode=1, BalanceInfo='20'");
            new SysClass().GetSysPara();
            Shop.AddProduct(103, "2000001", "猪肉", 25m, priceMode: 1);
            DataHelperLocal.ExecuteSQL(@"insert into SalesPriceAdjust (MEntryID, MFitemID, VSP_stid, VSPMx_ndj, VSPAdjustMode, VSPstate, VSP_StarDt, VSP_EndDt)
                values (1, 103, 1, 30, 1, 1, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()))");

            // 2000001 item, 01500 = 1.5 kg
            Shop.Key(win, "2000001015000");
            // The active adjustment of 30 is above the list price of 25, and the line keeps 25.
            Assert.Equal(25m, Lines.Rows[0]["mFActualPrice"]);

            // Mode 3 reads the amount from the thirteenth to the seventeenth character.
            DataHelperLocal.ExecuteSQL("update Parameter set BalanceMode=3");
            new SysClass().GetSysPara();
            var messages = Ui.Answer(() => Shop.Key(win, "2000001015000"), Ui.Ok);
            // The code has only 13 characters, so it cannot reach the amount field this mode
            // reads. The scan is refused and the first line stays the only one.
            Assert.Equal(new[] { "生鲜商品条码错误！" }, messages);
            Assert.Single(Lines.Rows);
        }

        [Fact]
        public void GroupProductAddsItsComponentLines()
        {
            // The group product's przdm is 0, the same value as the mainGoodsId of the two
            // component rows inserted below.
            Shop.AddProduct(104, "1004", "早餐套餐", 10m, isGroup: 1, przdm: 0);
            Shop.AddProduct(105, "1005", "豆浆", 3m);
            Shop.AddProduct(106, "1006", "油条", 8m);
            DataHelperLocal.ExecuteSQL(@"insert into corecmsgoodsdetailgroup (id, mainGoodsId, productsId, quantity, price, amount) values (1, 0, 105, 1, 3, 3)
                insert into corecmsgoodsdetailgroup (id, mainGoodsId, productsId, quantity, price, amount) values (2, 0, 106, 1, 7, 7)");

            Shop.Key(win, "1004");

            // Component lines follow their group line, and their names are prefixed with a
            // full-width space and a tree mark.
            Assert.Equal(new[] { "早餐套餐", "　└─豆浆", "　└─油条" }, Lines.Rows.Cast<DataRow>().Select(r => (string)r["mFName"]));
            // Type 199 marks the group line and 99 its components.
            Assert.Equal(new[] { 199, 99, 99 }, Lines.Rows.Cast<DataRow>().Select(r => (int)r["mFPromType"]));
            long parent = (long)Lines.Rows[0]["rowId"];
            // Each component's sourceRowId points back at the group line's rowId.
            Assert.All(Lines.Rows.Cast<DataRow>().Skip(1), r => Assert.Equal(parent, (long)r["sourceRowId"]));
            // The total is only the group's 10.00. The components (3 + 7) are not added on top.
            Assert.Equal("10.00", Total);
        }
    }
}
