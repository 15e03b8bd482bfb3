/*
 * Tests member cards, salespeople, gift and add-on promotions and the birthday list in the sales
 * window. The constructor clears the listed tables and adds cashier 001 with mDeleteARow and
 * mChangeDjBz, three products, member card 8001 in group 2, member prices for product 101 in
 * groups 0, 2 and 3, and employee 07. It then logs in and opens the window, which Dispose closes.
 * Tests drive the bill with Shop.Key and function keys, and they read it through the window's
 * private binding sources and its total label.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class MemberTests : IDisposable
    {
        private frmMainWin win;

        public MemberTests()
        {
            Shop.Clear("handlers", "t_PosRights", "ProductK", "SalesPriceAdjust", "t_GoodsPromotion", "t_GoodsGift", "t_GoodsAddPrice", "VIP_UserInfo", "t_VipPrice", "Employee", "t_UserLog");
            Shop.AddCashier(1, "001", "123", "mDeleteARow=1, mChangeDjBz=1");
            // Only this product has przdm 5, the value that the later t_GoodsGift and
            // t_GoodsAddPrice rows match in FPrzdm.
            Shop.AddProduct(101, "1001", "可乐", 10m, przdm: 5);
            Shop.AddProduct(102, "1002", "纸巾", 2m);
            Shop.AddProduct(103, "1003", "购物袋", 1m);
            // Three member prices for 101 let the card test show that the price of the member's
            // own group is used, 8 for group 2, and not 9 or 7. The birthday exactly 30 years
            // before today puts this member in the birthday list.
            DataHelperLocal.ExecuteSQL(@"insert into VIP_UserInfo (VIP_InterID, CardNo, UserName, Telephone, VIP_VGID, Birthday) values (1, '8001', N'王芳', '13900000001', 2, dateadd(year, -30, getdate()))
                insert into t_VipPrice (FItemID, FVGID, FPrice) values (101, 0, 9)
                insert into t_VipPrice (FItemID, FVGID, FPrice) values (101, 2, 8)
                insert into t_VipPrice (FItemID, FVGID, FPrice) values (101, 3, 7)
                insert into Employee (EmID, emzdm, emmc) values (7, '07', N'李明')");
            Shop.Login("001", "123");
            win = Shop.OpenSales();
        }

        public void Dispose()
        {
            win.Close();
        }

        /// <summary>
        /// The binding sources are read by field name; Master is the current row of binMaster, the
        /// bill header.
        /// </summary>
        private DataTable Lines => (DataTable)Ui.Field<BindingSource>(win, "binDetail").DataSource;

        private DataRow Master => ((DataRowView)Ui.Field<BindingSource>(win, "binMaster").Current).Row;

        /// <summary>
        /// The total is compared as displayed text with two decimals, for example "8.00".
        /// </summary>
        private string Total => Ui.Find<Label>(win, "lbMoney").Text;

        /// <summary>
        /// Answers the prompt that F7 and PageDown open by typing into txtSendKey and pressing OK.
        /// </summary>
        private static void Input(Form form, string text)
        {
            Ui.Find<TextBox>(form, "txtSendKey").Text = text;
            Ui.Find<Button>(form, "btnOK").PerformClick();
        }

        [Fact]
        public void MemberCardGivesItsGroupsMemberPriceAndTakingTheMemberOffRestoresTheListPrice()
        {
            Shop.Key(win, "1001");

            // With no member set, F7 opens the card prompt; card 8001 reprices the already scanned
            // line from 10 to the group 2 price 8.
            Ui.Answer(() => Shop.Key(win, "", Keys.F7), f => Input(f, "8001"));
            Assert.Equal(8m, Lines.Rows[0]["mFActualPrice"]);
            Assert.Equal(1, Master["mVIP_ID"]);
            Assert.Equal("8.00", Total);

            // Scanned after the member: the member price too.
            Shop.Key(win, "1001");
            Assert.Equal(8m, Lines.Rows[1]["mFActualPrice"]);
            Assert.Equal("16.00", Total);

            // With a member set, F7 instead asks whether to drop the member; confirming restores
            // list price 10 on both lines, so the total is 20.00.
            var messages = Ui.Answer(() => Shop.Key(win, "", Keys.F7), Ui.Ok);
            Assert.Equal(new[] { "要取消会员选择吗?" }, messages);
            Assert.Equal(10m, Lines.Rows[0]["mFActualPrice"]);
            Assert.Equal(10m, Lines.Rows[1]["mFActualPrice"]);
            Assert.Equal(0, Master["mVIP_ID"]);
            Assert.Equal("20.00", Total);
        }

        [Fact]
        public void UnknownCardIsRefusedAndTheBillIsUnchanged()
        {
            Shop.Key(win, "1001");

            // The prompt is answered with the unknown card 9999, and Ui.Ok then dismisses the
            // not-found message.
            var messages = Ui.Answer(() => Shop.Key(win, "", Keys.F7), f => Input(f, "9999"), Ui.Ok);

            Assert.Equal(new[] { "没此会员卡号,请检查!" }, messages);
            Assert.Equal(10m, Lines.Rows[0]["mFActualPrice"]);
            Assert.Equal(0, Master["mVIP_ID"]);
            Assert.Equal("会  员:", Ui.Find<Label>(win, "lblVIP").Text);
        }

        [Fact]
        public void SalespersonCodeSetsTheSellerAndAnUnknownCodeLeavesNone()
        {
            Ui.Answer(() => Shop.Key(win, "", Keys.PageDown), f => Input(f, "07"));
            Assert.Equal(7, Master["mywyID"]);
            Assert.Equal("营业员:李明", Ui.Find<Label>(win, "lblSeller").Text);

            // An unknown code resets the seller to 0 and does not keep the earlier 7.
            var messages = Ui.Answer(() => Shop.Key(win, "", Keys.PageDown), f => Input(f, "99"), Ui.Ok);
            Assert.Equal(new[] { "没此营业员,请检查!" }, messages);
            Assert.Equal(0, Master["mywyID"]);
        }

        [Fact]
        public void GiftPromotionAddsAFreeGiftLineThatIsDeletedWithItsProduct()
        {
            // Buying at least 1 unit of the przdm 5 product in stock 1 earns 1 unit of item 102 as
            // a gift, valid from yesterday to tomorrow.
            DataHelperLocal.ExecuteSQL("insert into t_GoodsGift (FPrzdm, FStockID, FMinQty, FGiftItemID, FGiftQty, FBeginDate, FEndDate) values (5, 1, 1, 102, 1, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()))");
            // The gift's minimum price ratio does not make it charged.
            DataHelperLocal.ExecuteSQL("update ProductK set minpfj=0.5 where FItemID=102");
            Shop.Key(win, "1001");

            // The gift line follows its product at price 0 with type 88, and sourceRowId points to
            // the product line's rowId; that link makes deleting the product offer to delete the
            // gift too.
            DataRow gift = Lines.Rows[1];
            Assert.Equal(102, gift["mFItemID"]);
            Assert.Equal(0m, gift["mFActualPrice"]);
            Assert.Equal(88, gift["mFDataType"]);
            Assert.Equal(Lines.Rows[0]["rowId"], gift["sourceRowId"]);
            Assert.Equal("10.00", Total);

            // Position 0 selects the product line before Delete; confirming the prompt removes
            // both lines.
            Ui.Field<BindingSource>(win, "binDetail").Position = 0;
            var messages = Ui.Answer(() => Shop.Key(win, "", Keys.Delete), Ui.Ok);
            Assert.Equal(new[] { "发现存在关联赠品/活动数据，是否一并删除？" }, messages);
            Assert.Empty(Lines.Rows);
        }

        [Fact]
        public void GiftKeyMakesTheCurrentLineFree()
        {
            Shop.Key(win, "1001");

            // F4 turns the current line into a free line of type 88 with amount 0.
            Shop.Key(win, "", Keys.F4);

            Assert.Equal(0m, Lines.Rows[0]["mFActualAmount"]);
            Assert.Equal(88, Lines.Rows[0]["mFDataType"]);
            Assert.Equal("0.00", Total);

            // A quantity change by End on the free line is refused, and the total stays 0.00.
            var messages = Ui.Answer(() => Shop.Key(win, "5", Keys.End), Ui.Ok);
            Assert.Equal(new[] { "绑定促销，不能直接修改" }, messages);
            Assert.Equal("0.00", Total);
        }

        [Fact]
        public void AddOnOfferChosenOnEnterAddsAnAddOnLineAtTheOfferPrice()
        {
            DataHelperLocal.ExecuteSQL("insert into t_GoodsAddPrice (FPrzdm, FStockID, FItemID, FPrice, FBeginDate, FEndDate) values (5, 1, 103, 0.5, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()))");
            Shop.Key(win, "1001");
            // With no till number, checkout stops after the add-on window with a message, and the
            // add-on line can be checked on the unpaid bill.
            SysVar.iClientPosID = 0;

            var messages = Ui.Answer(() => Shop.Key(win, ""), f => Ui.Find<Button>(f, "btnOK").PerformClick(), Ui.Ok);
            Assert.Equal(new[] { "没有设置本机机台号，不能结帐！" }, messages);

            DataRow line = Lines.Rows[1];
            Assert.Equal(103, line["mFItemID"]);
            // The add-on line has type 150 at the offer price 0.5, so the total is 10 + 0.5 =
            // 10.50.
            Assert.Equal(150, line["mFDataType"]);
            Assert.Equal(0.5m, line["mFActualPrice"]);
            Assert.Equal("10.50", Total);
        }

        [Fact]
        public void MembersWithBirthdayTodayAreListedAtStartWhenMembersAreLinked()
        {
            // The constructor's window is closed because the birthday list appears only when the
            // sales window opens; Dispose closes the new one.
            win.Close();
            // The second member's birthday is tomorrow, so only the first member is expected in
            // the list; mVIP_Link=1 turns on linked members.
            DataHelperLocal.ExecuteSQL(@"insert into VIP_UserInfo (VIP_InterID, CardNo, UserName, Birthday) values (2, '8002', N'赵强', dateadd(day, 1, dateadd(year, -30, getdate())))
                update Parameter set mVIP_Link=1");
            // As at the program's start: the head office has not been probed yet.
            SysVar.NetState = false;
            string[] names = null;
            try
            {
                Ui.Answer(() => win = Shop.OpenSales(), f =>
                {
                    names = Ui.Find<DataGridView>(f, "gridList").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["UserName"].Value).ToArray();
                    f.Close();
                });
            }
            finally
            {
                // Parameter is shared by every test, so the flag is set back even if opening
                // fails.
                DataHelperLocal.ExecuteSQL("update Parameter set mVIP_Link=0");
            }
            Assert.Equal(new[] { "王芳" }, names);
        }
    }
}
