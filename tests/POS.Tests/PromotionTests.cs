/*
 * Tests promotion settlement with SysLargessMade on bills built in the real sales window:
 * buy-N-free, bundles, member promotions, tie-in gifts and gift-price lines, and undoing them when
 * payment is cancelled. The constructor clears the promotion tables, sets mFMergedRowFlag,
 * mFSelLgType and mFLgDisFlag to 0, adds three products and opens the window. Dispose closes the
 * window and sets mFSelLgType back, because some tests change it. Promo writes a promotion, Scan
 * enters a quantity and a code, Settle runs the settlement steps on the window's detail table, and
 * Line and Sum read the result.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class PromotionTests : IDisposable
    {
        private readonly frmMainWin win;

        public PromotionTests()
        {
            Shop.Clear("handlers", "t_PosRights", "ProductK", "SalesPriceAdjust", "t_GoodsPromotion", "Pr_LargessK", "Pr_LargessMx", "t_FL_LargessSome", "t_FL_LargessMade", "t_FL_LargessSets", "VIP_UserInfo");
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFMergedRowFlag=0, mFSelLgType=0, mFLgDisFlag=0");
            Shop.AddCashier(1, "001", "123");
            Shop.AddProduct(101, "1001", "可乐", 3.5m);
            Shop.AddProduct(102, "1002", "薯片", 6m);
            Shop.AddProduct(103, "1003", "杯子", 2m);
            Shop.Login("001", "123");
            win = Shop.OpenSales();
        }

        public void Dispose()
        {
            win.Close();
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFSelLgType=0");
        }

        private DataTable Lines => (DataTable)Ui.Field<BindingSource>(win, "binDetail").DataSource;

        /// <summary>
        /// Each promotion is active for stock 1 from yesterday to tomorrow, with the given PLtype
        /// and PLDiscount. Each goods tuple gives item, quantity, price and gift flag, and its
        /// entry id is id*10 plus its index, so promotion 9's goods get 90 and 91.
        /// </summary>
        private static void Promo(int id, int type, decimal discount, params (int item, decimal qty, decimal price, int gift)[] goods)
        {
            DataHelperLocal.ExecuteSQL(string.Format(@"insert into Pr_LargessK (KInterID, PLtype, PLstID, PLKshbz, PLstate, BeginDate, EndDate, PLDiscount, PLzdm)
                values ({0}, {1}, 1, 1, 1, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()), {2}, 'P{0}')", id, type, discount));
            foreach (var g in goods)
                DataHelperLocal.ExecuteSQL(string.Format("insert into Pr_LargessMx (MEntryID, MInterID, MFitemID, mFQty, mFPrice, mFGiftFlag) values ({0}, {1}, {2}, {3}, {4}, {5})",
                    id * 10 + Array.IndexOf(goods, g), id, g.item, g.qty, g.price, g.gift));
        }

        private void Scan(string code, decimal qty)
        {
            // The quantity box is filled before the code is keyed, so the scan adds that many
            // units.
            Ui.Find<TextBox>(win, "txtGetQty").Text = qty.ToString();
            Shop.Key(win, code);
        }

        /// <summary>SysLargessMade over the bill's lines in A_SetBalance's order, up to where frmSetBalance opens.</summary>
        private SysLargessMade Settle(int vip = 0)
        {
            new SysClass().GetSysPara();
            DataRow master = ((DataRowView)Ui.Field<BindingSource>(win, "binMaster").Current).Row;
            var slm = new SysLargessMade();
            slm.SetLargessSomeFor(Lines);
            slm.SetLargessSome(Lines, vip, 0);
            if (SysVar.iFSelLgType == 1) Ui.Call(win, "A_SetLargess", false, false);
            else if (SysVar.iFSelLgType == 2) slm.SetLargessSome1(Lines, vip, 0);
            slm.GetLargessSome4(Lines);
            slm.SetLargessPack(Lines, Convert.ToInt32(master["FBatchID"]));
            return slm;
        }

        private object[] Line(int i, params string[] cols) => cols.Select(c => Lines.Rows[i][c]).ToArray();

        private decimal Sum(string col) => Lines.Rows.Cast<DataRow>().Sum(r => Convert.ToDecimal(r[col]));

        [Fact]
        public void BuyTwoOneFreeMakesOneUnitFree()
        {
            // Type 4 with quantity 2 of item 101: 3 units at 3.5 split into 2 charged units (7,
            // type 124) and 1 free unit with amount 0 that keeps mFAmount 3.5, type -1.
            Promo(1, 4, 1, (101, 2, 0, 0));
            Scan("1001", 3);

            Settle();

            Assert.Equal(new object[] { 1, 2m, 7m, 124 }, Line(0, "mEntryNO", "mFQty", "mFActualAmount", "mFPromType"));
            Assert.Equal(new object[] { 2, 1m, 0m, 3.5m, -1 }, Line(1, "mEntryNO", "mFQty", "mFActualAmount", "mFAmount", "mFPromType"));
        }

        [Fact]
        public void BundleTakesItsPriceAndTheRestOfALineIsSplitOff()
        {
            Promo(9, 93, 1, (101, 1, 3m, 0), (102, 1, 5m, 0));
            Scan("1001", 3);
            Scan("1002", 1);

            SysLargessMade slm = Settle();

            Assert.Equal(new object[] { 1, 1m, 3m, 3m, 9 }, Line(0, "mEntryNO", "mFQty", "mFActualPrice", "mFActualAmount", "mFDis_Count"));
            Assert.Equal(new object[] { 2, 1m, 5m, 5m, 9 }, Line(1, "mEntryNO", "mFQty", "mFActualPrice", "mFActualAmount", "mFDis_Count"));
            Assert.Equal(new object[] { 3, 101, 2m, 3.5m, 7m }, Line(2, "mEntryNO", "mFItemID", "mFQty", "mFActualPrice", "mFActualAmount"));

            slm.SetLargessSomeUn(Lines);   // 取消付款
            // After undoing, the bundle lines are back at list price, and the total is 3.5 + 6 + 7
            // = 16.5.
            Assert.Equal(new object[] { 3.5m, 3.5m }, Line(0, "mFActualPrice", "mFActualAmount"));
            Assert.Equal(new object[] { 6m, 6m }, Line(1, "mFActualPrice", "mFActualAmount"));
            Assert.Equal(16.5m, Sum("mFActualAmount"));
        }

        [Fact]
        public void MemberPromotionsLowerAMembersLinesAndNotANonMembers()
        {
            // Without a member, no promotion applies, so the total is 2 × 3.5 + 2 × 6 = 19. With
            // member 7, both lines get 0.8 of list price, 3.5 to 2.8 and 6 to 4.8, with type 190.
            Promo(2, 90, 1, (102, 0, 5m, 0));
            Promo(3, 91, 0.8m, (101, 0, 0, 0), (102, 0, 0, 0));
            Scan("1001", 2);
            Scan("1002", 2);

            Settle(0);
            Assert.Equal(19m, Sum("mFActualAmount"));

            Settle(7);
            Assert.Equal(new object[] { 5.6m, 2.8m, 190 }, Line(0, "mFActualAmount", "mFActualPrice", "mFPromType"));
            Assert.Equal(new object[] { 9.6m, 4.8m, 190 }, Line(1, "mFActualAmount", "mFActualPrice", "mFPromType"));
        }

        [Fact]
        public void CancelledPaymentRestoresTheFreeAndTheMembersLines()
        {
            // mFSelLgType 1 routes Settle through A_SetLargess, and member 7 is the card later
            // given with F7.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFSelLgType=1 insert into VIP_UserInfo (VIP_InterID, CardNo, UserName) values (7, '8007', N'王芳')");
            Promo(1, 4, 1, (101, 2, 0, 0));
            Promo(2, 90, 1, (102, 0, 5m, 0));
            // Type 0: buying 2 of item 104 earns item 103 at gift price 0.5. GetSysPara follows so
            // that the changed mFSelLgType is loaded.
            Promo(4, 0, 1, (104, 2, 0, 0), (103, 1, 0.5m, 1));
            Shop.AddProduct(104, "1004", "面包", 4m);
            new SysClass().GetSysPara();
            Scan("1001", 3);
            Scan("1002", 2);
            Scan("1004", 2);
            Ui.Answer(() => Shop.Key(win, "", Keys.F7), f => { Ui.Find<TextBox>(f, "txtSendKey").Text = "8007"; Ui.Find<Button>(f, "btnOK").PerformClick(); });
            string Bill() => string.Join(";", Lines.Rows.Cast<DataRow>().Select(r => string.Join(",", r["mFItemID"], r["mFQty"], r["mFActualPrice"], r["mFActualAmount"], r["mFDataType"])));
            string before = Bill();

            // Enter opens the payment window at the promotions' amount, Esc closes it: the bill is as it was.
            var due = new string[2];
            // Enter and cancel are done twice; each time the bill and the 30.50 total (10.5 + 12 +
            // 8) must be unchanged, and the payment window must show 25.50, so the first
            // cancellation has fully undone the promotions.
            for (int i = 0; i < 2; i++)
            {
                Ui.Answer(() => Shop.Key(win, ""), f => { due[i] = Ui.Find<Label>(f, "lblRealAmt").Text; f.DialogResult = DialogResult.Cancel; });
                Assert.Equal(before, Bill());
                Assert.Equal("30.50", Ui.Find<Label>(win, "lbMoney").Text);
            }
            Assert.Equal(new[] { "25.50", "25.50" }, due);
        }

        [Fact]
        public void TieInGiftIsAddedOnceAndTheBoughtGoodsTakeThePromotionPrice()
        {
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFSelLgType=1");
            // Type 2 at 0.9: each 2 units of 101 earn one 103. Five colas at 3.15 give 15.75, and
            // the gift line is quantity 2 with amount 0, mFAmount 4 (2 × 2) and type 88.
            Promo(4, 2, 0.9m, (101, 2, 0, 0), (103, 1, 0, 1));
            Scan("1001", 5);

            // Settling, undoing and settling again must still leave two lines, so the gift line is
            // not added twice.
            Settle().SetLargessSomeUn(Lines);
            Settle();

            Assert.Equal(2, Lines.Rows.Count);
            Assert.Equal(new object[] { 3.15m, 15.75m }, Line(0, "mFActualPrice", "mFActualAmount"));
            Assert.Equal(new object[] { 103, 2m, 0m, 4m, 88 }, Line(1, "mFItemID", "mFQty", "mFActualAmount", "mFAmount", "mFDataType"));
        }

        [Fact]
        public void TypeOneGivesTheGiftPriceToTheScannedGiftsTheBoughtGoodsEarn()
        {
            // With mFSelLgType 2, the 2 colas earn one scanned cup at 0.5. The 3 cups split into 2
            // at list price (4) and a new entry 3 of 1 cup at 0.5 with type 121.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFSelLgType=2");
            Promo(5, 1, 1, (101, 2, 0, 0), (103, 1, 0.5m, 1));
            Scan("1001", 2);
            Scan("1003", 3);

            Settle();

            Assert.Equal(new object[] { 2m, 2m, 4m }, Line(1, "mFQty", "mFActualPrice", "mFActualAmount"));
            Assert.Equal(new object[] { 3, 1m, 0.5m, 0.5m, 121 }, Line(2, "mEntryNO", "mFQty", "mFActualPrice", "mFActualAmount", "mFPromType"));
        }
    }
}
