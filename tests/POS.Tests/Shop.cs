/*
 * Helpers shared by the test classes. Some seed shop data into the local database: cashiers with
 * their rights, and products with the category and unit they need. Others start the program the
 * way a cashier would: log in, open the sales window and press keys in its input box. Login and
 * OpenSales each reload the parameters first, so settings a test has written take effect.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS.Tests
{
    /// <summary>
    /// Shop data that the tests insert (no shop data ships with the schema), and the program's
    /// own ways in: the login window and the sales window.
    /// </summary>
    public static class Shop
    {
        public static void Clear(params string[] tables)
        {
            // Each statement deletes every row of the table, and the table name is inserted into
            // the SQL as given.
            foreach (string table in tables) DataHelperLocal.ExecuteSQL("delete from " + table);
        }

        public static void AddCashier(int id, string code, string password, string rights = "")
        {
            // Values are passed as parameters. The cashier's name is "收银员" followed by the code,
            // which the receipts print.
            DataHelperLocal.ExecuteSQL("insert into handlers (haID, hazdm, hamc, hapwd) values (@id, @code, @name, @pwd)",
                new SqlParameter("@id", id), new SqlParameter("@code", code), new SqlParameter("@name", "收银员" + code), new SqlParameter("@pwd", password));
            DataHelperLocal.ExecuteSQL("insert into t_PosRights (haID) values (@id)", new SqlParameter("@id", id));
            // rights is inserted verbatim as a SET list such as "mOpenMoneyBox=1". Every other
            // right keeps the column default from the insert above.
            if (rights != "") DataHelperLocal.ExecuteSQL("update t_PosRights set " + rights + " where haID=@id", new SqlParameter("@id", id));
        }

        public static void AddProduct(int id, string number, string name, decimal price, string barcode = "", int priceMode = 0, int isGroup = 0, int przdm = 0)
        {
            // Category 1 and unit 1 are created only if missing, so several products can share
            // them. The barcode is stored as an empty string when none is given.
            DataHelperLocal.ExecuteSQL(@"if not exists (select 1 from ProductLb where LB_ID=1) insert into ProductLb (LB_ID, lb_zdm, lb_mc) values (1, '01', N'食品')
                if not exists (select 1 from ProductUnit where FUnitID=1) insert into ProductUnit (FUnitID, UnitName) values (1, N'个')
                insert into ProductK (FItemID, FNumber, prtm, prmc, UnitID, UnitXS, Przdm, lsj, minpfj, prlbID, FPriceMode, isGroup, isuse, goodsScope)
                values (@id, @number, @barcode, @name, 1, 1, @przdm, @price, 0, 1, @mode, @group, 1, 'shop')",
                new SqlParameter("@id", id), new SqlParameter("@number", number), new SqlParameter("@barcode", barcode), new SqlParameter("@name", name),
                new SqlParameter("@przdm", przdm), new SqlParameter("@price", price), new SqlParameter("@mode", priceMode), new SqlParameter("@group", isGroup));
        }

        /// <summary>Loads the parameters and logs in through frmLogin, as the program starts.</summary>
        public static void Login(string code, string password)
        {
            new SysClass().GetSysPara();
            var login = new frmLogin();
            // The login dialog is modal; the answer fills in the code and password and presses OK.
            Ui.Answer(() => login.ShowDialog(), f =>
            {
                Ui.Find<TextBox>(f, "txtCode").Text = code;
                Ui.Find<TextBox>(f, "txtPassword").Text = password;
                Ui.Find<Button>(f, "btnOK").PerformClick();
            });
            // The form is disposed explicitly because it was shown with ShowDialog.
            login.Dispose();
        }

        /// <summary>Opens the sales window as the program does after login.</summary>
        public static frmMainWin OpenSales()
        {
            new SysClass().GetSysPara();
            var win = new frmMainWin();
            // Show is not modal, so this returns at once, and the caller must close the window.
            win.Show();
            // Pumps messages so that the window's Load work has run before it is used.
            for (int i = 0; i < 20; i++) Application.DoEvents();
            return win;
        }

        /// <summary>Types a code into the input box and presses a key there.</summary>
        public static void Key(frmMainWin win, string text, Keys key = Keys.Enter)
        {
            TextBox input = Ui.Find<TextBox>(win, "txtSendKey");
            input.Text = text;
            // Invokes the window's private key handler directly, without sending a real keystroke.
            // Enter is the default key.
            Ui.Call(win, "txtInput_KeyDown", input, new KeyEventArgs(key));
        }
    }
}
