/*
 * Tests the parameter window frmParaSetup. Checks that the sales window opens it only for a
 * cashier with mParaSetup, that it shows the stored Parameter_Pos and Parameter values and writes
 * every setting back, that it refuses an empty head-office address, and that it loads NULL
 * columns. Tests that change stored settings take a snapshot with Row and put it back in finally
 * with Restore, which also reloads the in-memory settings through SysClass. The NULL test instead
 * rebuilds the tables from db/schema.sql with Recreate. Settings and State walk the form's control
 * tree, so every input is set and read whichever panel holds it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class ParaSetupTests
    {
        public ParaSetupTests()
        {
            Shop.Clear("handlers", "t_PosRights");
            Shop.AddCashier(1, "001", "123", "mParaSetup=1");
            Shop.AddCashier(2, "002", "456");
            // One interface row mapping pay id 5 to code YHK; the first row of the window's DGV2
            // grid is expected to show it.
            DataHelperLocal.ExecuteSQL("delete from t_FC_Interface insert into t_FC_Interface (FDataType, FPayID, FCode) values (2, 5, 'YHK')");
        }

        [Fact]
        public void OpensFromTheSalesWindowShowsTheStoredRowAndSaves()
        {
            DataRow before = Row("Parameter_Pos");
            Shop.Login("001", "123");
            var win = Shop.OpenSales();
            string shown = null;
            try
            {
                // The expected address is whatever the database holds, so it is read before the
                // window opens.
                string url = (string)Row("Parameter_Pos")["FWebServiceUrl"];
                var messages = Ui.Answer(() => Ui.Call(win, "A_SetParaSetup"), f =>
                {
                    var dgv2 = Ui.Find<DataGridView>(f, "DGV2").Rows[0].Cells;
                    // The texts of five controls, the FOrderBy values of gridList and the first
                    // DGV2 row are joined into one string and checked by one assertion.
                    shown = string.Join("|", new[] { "txtPrinTitle1", "txtWebServiceUrl", "txtStock", "cmbmFBaudRate", "nudComTimeOut" }.Select(n => Ui.Find<Control>(f, n).Text)
                        .Concat(Ui.Find<DataGridView>(f, "gridList").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["FOrderBy"].Value + ""))
                        .Concat(new[] { dgv2["d2PayTypeInfo"].Value + "", dgv2["d2FCode"].Value + "" }));
                    Ui.Find<TextBox>(f, "txtPrinTitle1").Text = "新年快乐";
                    Ui.Find<CheckBox>(f, "chkMergedRowFlag").Checked = true;
                    Ui.Find<Button>(f, "btnSave").PerformClick();
                    Ui.Find<Button>(f, "btnClose").PerformClick();
                }, Ui.Ok);

                Assert.Equal(new[] { "保存成功！" }, messages);
                Assert.Equal("欢迎光临|" + url + "|本店|9600|60|1|2|3|5|YHK", shown);
                Assert.Equal(new object[] { "新年快乐", true }, new[] { "PrinTitle1", "mFMergedRowFlag" }.Select(c => Row("Parameter_Pos")[c]));
                // Saving also updates SysVar.bMergedRowFlag, so the running program uses the new
                // value at once.
                Assert.True(SysVar.bMergedRowFlag);
            }
            finally
            {
                win.Close();
                Restore("Parameter_Pos", before);
            }
        }

        [Fact]
        public void CashierWithoutTheRightDoesNotGetTheForm()
        {
            Shop.Login("002", "456");
            var win = Shop.OpenSales();
            var opened = new List<string>();
            // Each form that opens is recorded by type name and cancelled; with four callbacks
            // available, exactly three forms open: the refusal message, the authorisation login
            // and the failure message.
            Action<Form> answer = f => { opened.Add(f.GetType().Name); f.DialogResult = DialogResult.Cancel; };
            var messages = Ui.Answer(() => Ui.Call(win, "A_SetParaSetup"), answer, answer, answer, answer);
            win.Close();

            Assert.Equal(new[] { "当前收银员没有此操作权限！", "授权不成功！" }, messages);
            Assert.Equal(new[] { "MessageBoxForm", "frmLogin", "MessageBoxForm" }, opened);
        }

        [Fact]
        public void EverySettingIsWrittenBackAndShownAgain()
        {
            DataRow pos = Row("Parameter_Pos"), main = Row("Parameter");
            // The ini value is kept so that finally can write it back.
            string corp = API.IniReadValue("Local", "UserCorp", API.sIniFile);
            Dictionary<string, string> set = null, shown = null;
            try
            {
                var messages = Ui.Answer(Show, f =>
                {
                    // Each editable text box gets a different number from 100 upwards, so a value
                    // shown in the wrong box after reopening breaks the dictionary comparison;
                    // combo boxes take their last item, check boxes are ticked, numeric boxes go
                    // to their maximum and read-only text boxes are left alone.
                    int i = 100;
                    foreach (Control c in Settings(f))
                    {
                        if (c is ComboBox cbo && cbo.Items.Count > 0) cbo.SelectedIndex = cbo.Items.Count - 1;
                        else if (c is CheckBox chk) chk.Checked = true;
                        else if (c is NumericUpDown nud) nud.Value = nud.Maximum;
                        else if (!(c is TextBox txt && txt.ReadOnly)) c.Text = (i++).ToString();
                    }
                    // The state is taken before saving; the second opening must show the same
                    // dictionary.
                    set = State(f);
                    Ui.Find<Button>(f, "btnSave").PerformClick();
                    f.Close();
                }, Ui.Ok);
                Ui.Answer(Show, f => { shown = State(f); f.Close(); });

                Assert.Equal(new[] { "保存成功！" }, messages);
                Assert.Equal(set, shown);
                // Saving is expected to update the payment config's APPID from txtAPPID.
                Assert.Equal(set["txtAPPID"], WxPay.WxPayConfig.APPID);
            }
            finally
            {
                Restore("Parameter_Pos", pos);
                Restore("Parameter", main);
                API.IniWriteValue("Local", "UserCorp", corp, API.sIniFile);
            }
        }

        [Fact]
        public void EmptyHeadOfficeAddressIsRefusedAndNothingIsWritten()
        {
            DataRow before = Row("Parameter_Pos");
            var messages = Ui.Answer(Show, f =>
            {
                Ui.Find<TextBox>(f, "txtWebServiceUrl").Text = "";
                Ui.Find<TextBox>(f, "txtPrinTitle1").Text = "不保存";
                Ui.Find<Button>(f, "btnSave").PerformClick();
                f.Close();
            }, Ui.Ok);

            Assert.Equal(new[] { "后台登录地址不能为空!" }, messages);
            // Whole ItemArrays are compared, so any column changed by the refused save fails the
            // test, not only the title.
            Assert.Equal(before.ItemArray, Row("Parameter_Pos").ItemArray);
        }

        [Fact]
        public void NullFlagsDecimalPlacesAndBalanceModeLoadAsNoneAndTheRestIsStillShown()
        {
            DataRow pos = Row("Parameter_Pos"), main = Row("Parameter");
            string shown = null;
            try
            {
                // A store database whose parameter columns allow NULL, with the flags, decimal places and balance mode NULL
                Recreate("Parameter_Pos", pos, true);
                Recreate("Parameter", main, true);
                // Every bool column of Parameter_Pos and mFPrDecimal become NULL, as does
                // BalanceMode in Parameter, while BalanceInfo gets a value to show that the text
                // settings still load.
                DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFPrDecimal = null, " + string.Join(", ", pos.Table.Columns.Cast<DataColumn>()
                    .Where(c => c.DataType == typeof(bool)).Select(c => c.ColumnName + " = null")) + " update Parameter set BalanceMode = null, BalanceInfo = N'称重'");
                // One callback answers every form: it captures the display only from frmParaSetup
                // and closes each form with Ui.Ok. A message raised by a NULL column would
                // therefore appear in messages, which must stay empty.
                Action<Form> answer = f =>
                {
                    if (f is frmParaSetup) shown = string.Join("|", new[] { "txtStock", "txtBalanceInfo" }.Select(n => Ui.Find<Control>(f, n).Text)
                        .Concat(new[] { "cbomFPrDecimal", "cboBalanceMode" }.Select(n => Ui.Find<ComboBox>(f, n).SelectedIndex + ""))
                        .Concat(new[] { "chkMergedRowFlag", "chkmFullScreeFlag" }.Select(n => Ui.Find<CheckBox>(f, n).Checked + "")));
                    Ui.Ok(f);
                };
                var messages = Ui.Answer(Show, answer, answer, answer);

                Assert.Empty(messages);
                Assert.Equal("本店|称重|0|0|False|False", shown);
            }
            finally
            {
                // With false the tables get their NOT NULL schema back, and the snapshot row is
                // inserted again.
                Recreate("Parameter_Pos", pos, false);
                Recreate("Parameter", main, false);
            }
        }

        private static void Show()
        {
            // The using block disposes the form after the dialog closes, so each Show builds a new
            // window that loads the stored values again.
            using (var frm = new frmParaSetup()) frm.ShowDialog();
        }

        private static IEnumerable<Control> Settings(Control parent)
        {
            // Walks child controls recursively and stops at input controls; a DataGridView's
            // children are skipped, so they are never taken as settings.
            return parent.Controls.Cast<Control>().SelectMany(c => c is ComboBox || c is CheckBox || c is UpDownBase || c is TextBox ? new[] { c }
                : c is DataGridView ? new Control[0] : Settings(c));
        }

        private static Dictionary<string, string> State(Form f)
        {
            // Keyed by control name, so a repeated name makes ToDictionary throw; a NumericUpDown
            // value goes through double so that, for example, 60.00 and 60 give the same text.
            return Settings(f).ToDictionary(c => c.Name, c => c is CheckBox chk ? chk.Checked.ToString()
                : c is NumericUpDown nud ? ((double)nud.Value).ToString() : c.Text);
        }

        private static DataRow Row(string table)
        {
            // Takes the first row of the table as the stored settings row.
            return DataHelperLocal.GetDataTable("select * from " + table).Rows[0];
        }

        /// <summary>Makes the table anew as db/schema.sql has it, or with every column allowing NULL, and puts the row back.</summary>
        private static void Recreate(string table, DataRow row, bool nullable)
        {
            // Singleline lets the lazy match run over lines up to the first line that starts with
            // ")", the end of that table's CREATE statement.
            string create = Regex.Match(File.ReadAllText(Path.Combine(Database.Root, "db", "schema.sql")), "CREATE TABLE " + table + @" \(.*?\n\)", RegexOptions.Singleline).Value;
            var cols = row.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            // Drop, create and insert run as one batch; nullable turns every NOT NULL into NULL,
            // and each column's snapshot value goes in as a parameter.
            DataHelperLocal.ExecuteSQL("drop table " + table + " " + (nullable ? create.Replace("NOT NULL", "NULL") : create) + " insert into " + table
                + " (" + string.Join(", ", cols) + ") values (@" + string.Join(", @", cols) + ")", cols.Select(c => new SqlParameter("@" + c, row[c])).ToArray());
        }

        private static void Restore(string table, DataRow row)
        {
            var cols = row.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            // The update has no where clause, so the snapshot is written to every row of the
            // table.
            DataHelperLocal.ExecuteSQL("update " + table + " set " + string.Join(", ", cols.Select(c => c + " = @" + c)),
                cols.Select(c => new SqlParameter("@" + c, row[c])).ToArray());
            // Reloads the LED and system parameters so that the static settings match the restored
            // rows for the tests that follow.
            new SysClass().SetLedPara();
            new SysClass().GetSysPara();
        }
    }
}
