/*
 * Drives the sales window through keyboard edits on a bill and checks the detail rows behind
 * binDetail and the total label. Each test starts from cleared tables, two cashiers and one
 * product at 3.5 with minpfj 0.8. It then logs in as cashier 001 and opens a fresh window, which
 * Dispose closes. Keys go in through Shop.Key, and the dialogs a key raises are answered in turn
 * by the handlers given to Ui.Answer, whose returned messages the tests assert. Because the tests
 * share the db collection's database, they run one after another.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class EditTests : IDisposable
    {
        private readonly frmMainWin win;

        public EditTests()
        {
            // Every table the tests write to is emptied first, so each test sees the same state
            // whatever ran before it on the shared database.
            Shop.Clear("handlers", "t_PosRights", "ProductK", "SalesPriceAdjust", "corecmsgoodsdetailgroup", "t_GoodsPromotion", "t_GoodsGift", "t_PosHand", "Pr_PosK", "Pr_PosMx", "t_UserLog");
            // Cashier 001 holds the editing rights, with a discount limit of 0.6; cashier 002
            // serves only as the authoriser in the tests that need one.
            Shop.AddCashier(1, "001", "123", "CanGoodsDiscount=1, CanEditPosPrice=1, mChanegelsj=1, mOnePr_Agio=1, mDeleteARow=1, mField_09=1, mOrderAgio=1, FAgioLimit=0.6");
            Shop.AddCashier(2, "002", "456", "mChangeDjBz=1");
            Shop.AddProduct(101, "1001", "可乐", 3.5m);
            // Sets the product's minpfj to 0.8, the floor that a 0.7 discount falls below in the
            // discount tests.
            DataHelperLocal.ExecuteSQL("update ProductK set minpfj=0.8 where FItemID=101");
            Shop.Login("001", "123");
            win = Shop.OpenSales();
        }

        public void Dispose()
        {
            win.Close();
        }

        /// <summary>
        /// Returns the live DataTable rather than a copy, so a DataRow fetched earlier shows later
        /// edits, as the reuse of line in the first test relies on.
        /// </summary>
        private DataTable Lines => (DataTable)Ui.Field<BindingSource>(win, "binDetail").DataSource;

        private string Total => Ui.Find<Label>(win, "lbMoney").Text;

        [Fact]
        public void QuantityChangeRepricesTheLineAndTheTotals()
        {
            // Adds a promotion for product 101 at stock 1, from a minimum quantity of 3 at 0.8,
            // valid from yesterday to tomorrow so that it is active now.
            DataHelperLocal.ExecuteSQL("insert into t_GoodsPromotion (FItemID, FStockID, FMinQty, FDiscount, FBeginDate, FEndDate) values (101, 1, 3, 0.8, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()))");
            Shop.Key(win, "1001");

            // Quantity 3 meets the promotion's minimum, so the price becomes 3.5 × 0.8 = 2.8 and
            // the amount 3 × 2.8 = 8.4.
            Shop.Key(win, "3", Keys.Multiply);

            DataRow line = Lines.Rows[0];
            Assert.Equal(3m, line["mFQty"]);
            Assert.Equal(2.8m, line["mFActualPrice"]);
            Assert.Equal(111, line["mFDataType"]);
            Assert.Equal(8.4m, line["mFActualAmount"]);
            Assert.Equal("8.40", Total);

            // A second change on the discounted line takes it back to the list price.
            Assert.Empty(Ui.Answer(() => Shop.Key(win, "1", Keys.Multiply)));
            Assert.Equal(1m, line["mFQty"]);
            Assert.Equal(1, line["mFDataType"]);
            Assert.Equal(3.5m, line["mFActualPrice"]);
            Assert.Equal("3.50", Total);
        }

        [Fact]
        public void DiscountBelowTheLinesFloorOrTheCashiersLimitIsRefused()
        {
            Shop.Key(win, "1001");

            // The test expects the 0.7 discount to be refused because it is below the line's floor
            // of 0.8; the single Ui.Ok closes that message.
            var messages = Ui.Answer(() => Shop.Key(win, "0.7", Keys.Divide), Ui.Ok);
            Assert.Equal(new[] { "输入的折扣不能小于最低折扣" }, messages);

            DataHelperLocal.ExecuteSQL("update ProductK set minpfj=0 where FItemID=101");
            DataHelperLocal.ExecuteSQL("update Pr_PosMx set minpfj=0");
            // The bill row keeps its own minpfj, so zeroing the tables alone would leave the 0.8
            // floor in force on the line already scanned.
            Lines.Rows[0]["minpfj"] = 0m;
            // With no floor left, 0.5 is still below cashier 001's limit of 0.6. The authorisation
            // dialog is cancelled, which gives the two expected messages.
            messages = Ui.Answer(() => Shop.Key(win, "0.5", Keys.Divide), Ui.Ok, f => f.DialogResult = DialogResult.Cancel, Ui.Ok);
            Assert.Equal(new[] { "当前收银员没有此操作权限！", "授权不成功！" }, messages);
            // Keys.Oemplus is checked against the same limit and the same refusal.
            messages = Ui.Answer(() => Shop.Key(win, "0.5", Keys.Oemplus), Ui.Ok, f => f.DialogResult = DialogResult.Cancel, Ui.Ok);
            Assert.Equal(new[] { "当前收银员没有此操作权限！", "授权不成功！" }, messages);

            // After both refusals the line keeps discount 1 and amount 3.5.
            Assert.Equal(1m, Lines.Rows[0]["mFDiscount"]);
            Assert.Equal(3.5m, Lines.Rows[0]["mFActualAmount"]);
        }

        [Fact]
        public void PopupEditsWithTheGoodsListShownKeepTheLinesFloorAndTakeAnAmountOnAZeroQuantity()
        {
            Shop.Key(win, "", Keys.F5);
            Shop.Key(win, "1001");

            // Even through the popup, the 0.7 discount is held back by the 0.8 floor, so the price
            // stays at 3.5.
            Ui.Answer(() => Shop.Key(win, "", Keys.Oemplus), f => Input(f, "0.7"));
            Assert.Equal(1m, Lines.Rows[0]["mFDiscount"]);
            Assert.Equal(3.5m, Lines.Rows[0]["mFActualPrice"]);

            Ui.Answer(() => Shop.Key(win, "", Keys.Multiply), f => Input(f, "0"));
            // With the quantity at 0, Keys.End asks for an amount of 5. A message follows, and the
            // change only goes through once cashier 002 authorises it.
            Ui.Answer(() => Shop.Key(win, "", Keys.End), f => Input(f, "5"), Ui.Ok, f =>
            {
                Ui.Find<TextBox>(f, "txtCode").Text = "002";
                Ui.Find<TextBox>(f, "txtPassword").Text = "456";
                Ui.Find<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(5m, Lines.Rows[0]["mFActualAmount"]);
        }

        /// <summary>
        /// Fills the popup's txtSendKey box and confirms it, the way a cashier types a value into
        /// it.
        /// </summary>
        private static void Input(Form form, string text)
        {
            Ui.Find<TextBox>(form, "txtSendKey").Text = text;
            Ui.Find<Button>(form, "btnOK").PerformClick();
        }

        [Fact]
        public void PriceChangeIsRefusedWithoutTheRightAndAcceptedWhenAuthorised()
        {
            Shop.Key(win, "1001");

            // The test expects cashier 001 to be refused the price change. Cancelling the
            // authorisation dialog leaves the price at 3.5.
            var messages = Ui.Answer(() => Shop.Key(win, "3.2", Keys.Home), Ui.Ok, f => f.DialogResult = DialogResult.Cancel, Ui.Ok);
            Assert.Equal(new[] { "当前收银员没有此操作权限！", "授权不成功！" }, messages);
            Assert.Equal(3.5m, Lines.Rows[0]["mFActualPrice"]);

            // When cashier 002 authorises, the price becomes 3.2 and the total becomes 3.20.
            Ui.Answer(() => Shop.Key(win, "3.2", Keys.Home), Ui.Ok, f =>
            {
                Ui.Find<TextBox>(f, "txtCode").Text = "002";
                Ui.Find<TextBox>(f, "txtPassword").Text = "456";
                Ui.Find<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(3.2m, Lines.Rows[0]["mFActualPrice"]);
            Assert.Equal("3.20", Total);
        }

        [Fact]
        public void DeletingALineWithLinkedLinesRemovesThemAllAfterConfirmation()
        {
            Shop.AddProduct(104, "1004", "早餐套餐", 10m, isGroup: 1);
            Shop.AddProduct(105, "1005", "豆浆", 3m);
            // Links product 105 to a group entry. After the delete, only the 可乐 line is expected
            // to remain, so the lines added with 1004 go with it.
            DataHelperLocal.ExecuteSQL("insert into corecmsgoodsdetailgroup (id, mainGoodsId, productsId, quantity, price, amount) values (1, 0, 105, 1, 3, 3)");
            Shop.Key(win, "1001");
            Shop.Key(win, "1004");
            // Position 1 selects the 1004 line, the second row, before the delete.
            Ui.Field<BindingSource>(win, "binDetail").Position = 1;

            var messages = Ui.Answer(() => Shop.Key(win, "", Keys.Delete), Ui.Ok);

            Assert.Equal(new[] { "发现存在关联赠品/活动数据，是否一并删除？" }, messages);
            Assert.Equal(new[] { "可乐" }, Lines.Rows.Cast<DataRow>().Select(r => (string)r["mFName"]));
            // The confirmed delete is expected to write one t_UserLog entry under the mDeleteARow
            // right.
            Assert.Equal(1, DataHelperLocal.GetDataTable("select * from t_UserLog where FRightCode='mDeleteARow'").Rows.Count);
        }

        [Fact]
        public void F2FlipsTheSignsOfTheBillAndASecondF2RestoresThem()
        {
            Shop.Key(win, "1001");

            Shop.Key(win, "", Keys.F2);
            Assert.Equal(-1m, Lines.Rows[0]["mFQty"]);
            Assert.Equal(-3.5m, Lines.Rows[0]["mFActualAmount"]);
            Assert.Equal(-1, Lines.Rows[0]["mFPOSType"]);
            Assert.Equal("-3.50", Total);

            Shop.Key(win, "", Keys.F2);
            Assert.Equal(1m, Lines.Rows[0]["mFQty"]);
            Assert.Equal(3.5m, Lines.Rows[0]["mFActualAmount"]);
            Assert.Equal("3.50", Total);
        }

        [Fact]
        public void HeldBillComesBackWithItsLines()
        {
            // The value in txtGetQty gives the next scanned line a quantity of 2, so the amount is
            // 2 × 3.5 = 7.00.
            Ui.Find<TextBox>(win, "txtGetQty").Text = "2";
            Shop.Key(win, "1001");

            Shop.Key(win, "", Keys.F11);
            Assert.Empty(Lines.Rows);

            Shop.Key(win, "", Keys.F12);
            Assert.Single(Lines.Rows);
            Assert.Equal(2m, Lines.Rows[0]["mFQty"]);
            Assert.Equal("7.00", Total);
            // Recalling the held bill is expected to empty t_PosHand.
            Assert.Empty(DataHelperLocal.GetDataTable("select * from t_PosHand").Rows);
        }

        [Fact]
        public void BillRecalledByItsNumberComesBackAsANegativeReturnLinkedToTheSource()
        {
            DataHelperLocal.ExecuteSQL(@"insert into Pr_PosK (KInterID, PBillNo, pAmount, PRealAmount) values (5, 'POSDH202601010001', 7, 7)
                insert into Pr_PosMx (MInterID, mEntryNO, mFItemID, mFNumber, mFName, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType, mFPOSType)
                values (5, 1, 101, '1001', N'可乐', 2, 3.5, 3.5, 7, 7, 1, 1)");
            // MEntryID is generated by the database, so it is read back here to compare with the
            // returned line's mFScEntryID.
            int sourceEntry = (int)DataHelperLocal.GetDataTable("select MEntryID from Pr_PosMx where MInterID=5").Rows[0][0];

            // On an empty bill, F2 opens a prompt for a bill number instead of flipping signs.
            Ui.Answer(() => Shop.Key(win, "", Keys.F2), f =>
            {
                Ui.Find<TextBox>(f, "txtSendKey").Text = "POSDH202601010001";
                Ui.Find<Button>(f, "btnOK").PerformClick();
            });

            DataRow line = Lines.Rows.Cast<DataRow>().Single();
            Assert.Equal(-2m, line["mFQty"]);
            Assert.Equal(-7m, line["mFActualAmount"]);
            Assert.Equal(-1, line["mFPOSType"]);
            Assert.Equal(sourceEntry, line["mFScEntryID"]);
            // The bill's master row records the source bill's KInterID, 5.
            Assert.Equal(5, ((DataRowView)Ui.Field<BindingSource>(win, "binMaster").Current).Row["FSourceInterID"]);
            Assert.Equal("-7.00", Total);
        }

        [Fact]
        public void CancelEmptiesTheBill()
        {
            Shop.Key(win, "1001");

            // F6 asks for confirmation, and Ui.Ok gives it.
            Ui.Answer(() => Shop.Key(win, "", Keys.F6), Ui.Ok);

            Assert.Empty(Lines.Rows);
            Assert.Equal("0.00", Total);
        }
    }
}
