/*
 * Prints sales receipts, cashier shift summaries and member top-up slips, and sends a fixed
 * control string to a cash-box port or printer. Settings come from the first row of Parameter_Pos
 * and choose one of three output routes: text lines written through POS.Class.Print to an LPT or
 * COM port, GDI drawing on a PrintDocument page, or a grproLib report template that runs its own
 * SQL query. setPrinDataPos is the entry point for sales; it reads PrinterSpec and hands off to
 * setPrinReport or setPrinPort, which choose a paper width from SysVar.iPrinPaperSpec and a port
 * name from a numeric ID. PrintPage handlers cannot take extra arguments, so the public methods
 * store the bill number in sBillNumber before calling Print, and the handler reads it back during
 * the call. Almost every route queries the database again at print time through DataHelperLocal,
 * using SqlText to quote values inside SQL literals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// Holds per-job state in instance fields (the shared report object and sBillNumber), so a
    /// PrintPage handler sees whatever value the most recent Set.../setPrin... call stored on this
    /// instance.
    /// </summary>
    public class SysPrint
    {
        /// <summary>
        /// One report object is reused by every report route; each route calls LoadFromFile on it,
        /// which replaces the template and query bound by any earlier call.
        /// </summary>
        protected grproLib.GridppReport Report = new grproLib.GridppReport();
        /// <summary>
        /// Source rows for ReportFetchRecord; each row becomes one detail record of Report.
        /// </summary>
        private DataTable dt_report = new DataTable();
        /// <summary>
        /// Written by setPrinDataPos, setPrinPort99, SetPrinClassDocument and
        /// SetPrinMemberDocument, and read by the PrintPage handlers. For the member top-up route
        /// it holds a complete SQL statement, not a bill number.
        /// </summary>
        protected string sBillNumber = "";

        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in a SQL literal, and
        /// turns null into an empty string; for example O'Neil becomes O''Neil. Every query in this
        /// class that embeds a caller's value uses it, except the member top-up handler, which runs
        /// a statement built elsewhere.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Copies dt_report into the report's detail recordset, one record per row, setting each
        /// report field (named in Chinese) from a database column through the CommFunc converters.
        /// The required fields come first; optional fields sit in separate try blocks so that rows
        /// lacking those columns still produce a record.
        /// </summary>
        private void ReportFetchRecord()
        {
            foreach (DataRow myr_row in dt_report.Rows)
            {
                // Append opens a new record and Post at the end of the loop commits it; every
                // field assignment in between fills that open record, so the two calls must stay
                // paired around them.
                Report.DetailGrid.Recordset.Append();
                Report.FieldByName("单号").AsString = CommFunc.ConvertDBNullToString(myr_row["FBillNo"]);
                Report.FieldByName("开单日期").AsDateTime = CommFunc.ConvertDBNullToDateTime(myr_row["FDate"]);
                Report.FieldByName("收件人").AsString = CommFunc.ConvertDBNullToString(myr_row["FConsignee"]);
                Report.FieldByName("商品编码").AsString = CommFunc.ConvertDBNullToString(myr_row["FNumber"]);
                Report.FieldByName("商品名称").AsString = CommFunc.ConvertDBNullToString(myr_row["prmc"]);
                Report.FieldByName("规格型号").AsString = CommFunc.ConvertDBNullToString(myr_row["ggxh"]);
                Report.FieldByName("单位").AsString = CommFunc.ConvertDBNullToString(myr_row["UnitName"]);
                Report.FieldByName("数量").AsFloat = CommFunc.ConvertDBNullToFloat(myr_row["mFQty"]);
                Report.FieldByName("单价").AsFloat = CommFunc.ConvertDBNullToFloat(myr_row["mFActualPrice"]);
                Report.FieldByName("金额").AsFloat = CommFunc.ConvertDBNullToFloat(myr_row["mFRealAmount"]);
                Report.FieldByName("联系电话").AsString = CommFunc.ConvertDBNullToString(myr_row["FTelephone"]);
                Report.FieldByName("收货地址").AsString = CommFunc.ConvertDBNullToString(myr_row["FAddress"]);
                Report.FieldByName("商品条码").AsString = CommFunc.ConvertDBNullToString(myr_row["prtm"]);
                Report.FieldByName("备注").AsString = CommFunc.ConvertDBNullToString(myr_row["FRemark"]);
                Report.FieldByName("明细备注").AsString = CommFunc.ConvertDBNullToString(myr_row["mFRemark"]);
                Report.FieldByName("订单留言").AsString = CommFunc.ConvertDBNullToString(myr_row["FMessage"]);
                // Shipping and check-date fields are optional as a group. If any column is missing
                // from the row, the DataRow indexer throws ArgumentException. The empty catch
                // swallows it and skips the rest of this block. For example, without FShippingName
                // the store, freight and check-date fields are also left unset. The freight amount
                // is written as a string, not a float.
                try
                {
                    Report.FieldByName("运输方式").AsString = CommFunc.ConvertDBNullToString(myr_row["FShippingName"]);
                    Report.FieldByName("送货店铺").AsString = CommFunc.ConvertDBNullToString(myr_row["FStockName"]);
                    Report.FieldByName("运费").AsString = CommFunc.ConvertDBNullToString(myr_row["FShippingAmt"]);
                    Report.FieldByName("审核时间").AsDateTime = CommFunc.ConvertDBNullToDateTime(myr_row["FCheckDate"]);
                }
                catch { }

                // Kept in its own try so that a missing FStateName column affects only this one
                // field and not the member fields after it.
                try
                {
                    Report.FieldByName("订单状态").AsString = CommFunc.ConvertDBNullToString(myr_row["FStateName"]);
                }
                catch { }

                // Card number and member name are set together; if CardNo is absent, UserName is
                // skipped too.
                try
                {
                    Report.FieldByName("会员卡号").AsString = CommFunc.ConvertDBNullToString(myr_row["CardNo"]);
                    Report.FieldByName("会员姓名").AsString = CommFunc.ConvertDBNullToString(myr_row["UserName"]);
                }
                catch { }
                // Runs even when the optional blocks failed, so each source row still yields a
                // posted record carrying at least the required fields.
                Report.DetailGrid.Recordset.Post();
            }
        }
        /// <summary>
        /// 打开钱箱
        /// </summary>
        public void OpenCashbox()
        {
            // Zero disables the cash box entirely and no command is sent.
            if (SysVar.iCashBoxID == 0) return;
            // IDs below 13 write through POS.Class.Print to the port named in SysVar.sCashBoxPort.
            // IDs of 13 and above send raw data to the Windows default printer through
            // RawPrinterHelper.
            if (SysVar.iCashBoxID < 13)
            {
                POS.Class.Print Printer = new POS.Class.Print(SysVar.sCashBoxPort);
                // The same fixed control string is sent on both routes (compare the string built
                // for the printer route below), so changing one without the other makes the two
                // kinds of cash box behave differently.
                Printer.PrintLine("\x1Bp\0<\xFF");
            }
            else
            {
                PrintDocument Printer = new PrintDocument();
                // A newly created PrintDocument's settings name the system default printer, so
                // this route targets the default printer rather than a configured one.
                string sPrinter = Printer.PrinterSettings.PrinterName;
                string str = "\x1Bp\0<\xFF";
                RawPrinterHelper.SendStringToPrinter(sPrinter, str);
            }
        }
        /// <summary>
        /// 打印文档数据
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sPrinter"></param>
        public void SetPrinClass(DataTable dt, int iPortID, string sPrinter)
        {
            // Port name from the ID: 0 → LPT1, 2 → LPT3, 3 → COM4, 4 → COM5. The ID plus one is
            // used for both families here, whereas setPrinPort maps 3 to COM1.
            string str = "LPT1";
            if (iPortID < 3)
            {
                str = "LPT" + (iPortID + 1).ToString().Trim();
            }
            else
            {
                str = "COM" + (iPortID + 1).ToString().Trim();
            }
            // Pause in milliseconds after each line written to the port.
            int num = 10;
            string prnString = "";
            // The port writer is created once and used for every line of this call.
            POS.Class.Print Printer = new POS.Class.Print(str);
            // Prints one line per row from column mFName, so the caller's table must contain that
            // column; the rows are printed in table order with no other formatting.
            foreach (DataRow r in dt.Rows)
            {
                prnString = r["mFName"].ToString();
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            prnString = "";
            // Five empty lines follow the body.
            for (int i = 1; i <= 5; i++)
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
        }

        /// <summary>
        /// 打印数据处理
        /// </summary>
        /// <param name="sBillNo"></param>
        public void setPrinDataPos(string sBillNo, bool isOpenCashBox)
        {
            // The cash-box command goes out before the print settings are read, so it is sent even
            // if printing later fails or is skipped.
            if (isOpenCashBox)
                OpenCashbox();
            // Stored for the GDI route, which setPrinPort reaches through setPrinPort99 for port
            // IDs of 8 and above.
            sBillNumber = sBillNo;
            string str = "select PrinterSpec,FPrinterPortID,Printer_COM,PrinterMode from Parameter_Pos";
            // Parameter_Pos must contain at least one row; only the first row is used.
            DataTable dt = DataHelperLocal.GetDataTable(str);
            DataRow dr = dt.Rows[0];
            // PrinterSpec is read through CommFunc, but the columns passed on below go through
            // Convert.ToInt32, which throws InvalidCastException on DBNull, so those columns must
            // be filled.
            int i = CommFunc.ConvertDBNullToInt32(dr["PrinterSpec"]);
            // PrinterSpec 0 selects the report route and 1 the port route; any other value prints
            // nothing, although the cash box may already have been triggered above.
            switch (i)
            {
                case 0://报表
                    // Passes PrinterMode and the port ID; setPrinReport decides from the mode
                    // whether the report goes to a Windows printer, to a port, or nowhere.
                    setPrinReport(sBillNo, Convert.ToInt32(dr["PrinterMode"]), Convert.ToInt32(dr["FPrinterPortID"]));
                    break;
                case 1://端口
                    // The Printer_COM text is handed on as the printer name argument.
                    setPrinPort(sBillNo, Convert.ToInt32(dr["FPrinterPortID"]), dr["Printer_COM"].ToString());
                    break;
            }

        }

        /// <summary>
        /// GDI receipt route. The bill number is stored first so the PrintPage handler can find it.
        /// A paper spec of 0 selects the 58 layout; any other value selects the 80 layout.
        /// </summary>
        public void setPrinPort99(string sBillNo)
        {
            sBillNumber = sBillNo;

            PrintDocument pd = new PrintDocument();
            // StandardPrintController prints without the progress dialog that a PrintDocument
            // would otherwise show.
            PrintController pc = new StandardPrintController();
            pd.PrintController = pc;
            // PaperSize is in hundredths of an inch, so the page is 5 inches wide and 30 inches
            // long. All receipt lines land on that one page, and anything drawn past its end is
            // lost because the handlers never set HasMorePages.
            pd.DefaultPageSettings.PaperSize = new PaperSize("Custum", 500, 3000);
            // SysVar.iPrinPaperSpec chooses the handler: 0 → GetPrintDocument58, any other value →
            // GetPrintDocument80.
            if (SysVar.iPrinPaperSpec == 0)
            {
                pd.PrintPage += new PrintPageEventHandler(GetPrintDocument58);
            }
            else
            {
                pd.PrintPage += new PrintPageEventHandler(GetPrintDocument80);
            }

            // Print raises PrintPage on this thread before returning, so sBillNumber is read while
            // this call is still running.
            pd.Print();
        }


        /// <summary>
        /// 打印文档数据
        /// </summary>
        /// <param name="sBillNo"></param>
        public void SetPrinClassDocument(string sBillNo)
        {
            // Here the value is a shift bill number that the handler passes to pr_GetClassData.
            sBillNumber = sBillNo;

            // Same page setup as setPrinPort99: no status dialog, and one 5 by 30 inch page.
            PrintDocument pd = new PrintDocument();
            PrintController pc = new StandardPrintController();
            pd.PrintController = pc;
            pd.DefaultPageSettings.PaperSize = new PaperSize("Custum", 500, 3000);
            // Both branches attach GetPrinClassDocument58, so the shift summary uses the same
            // layout whatever the paper spec is.
            if (SysVar.iPrinPaperSpec == 0)
            {
                pd.PrintPage += new PrintPageEventHandler(GetPrinClassDocument58);
            }
            else
            {
                pd.PrintPage += new PrintPageEventHandler(GetPrinClassDocument58);
            }
            pd.Print();
        }

        /// <summary>
        /// Draws the cashier shift summary. Header totals come from the first row of
        /// pr_GetClassData, followed by one line per payment row, a grand total and PrinNullRows
        /// blank lines. Vertical position accumulates in x and grows by jyh before each line is
        /// drawn.
        /// </summary>
        public void GetPrinClassDocument58(object sender, PrintPageEventArgs e)
        {
            // The shift bill number is quoted with SqlText inside the EXEC literal.
            string str = "EXEC pr_GetClassData '" + SqlText(sBillNumber) + "'";

            DataTable dt = DataHelperLocal.GetDataTable(str);
            // With no rows the handler returns before drawing anything, so the page goes out
            // blank.
            if (dt.Rows.Count <= 0) return;
            // The header fields are read from the first row only; later rows are used only for the
            // payment breakdown.
            DataRow dr = dt.Rows[0];

            int num = 10;
            string prnString = "";
            // left is the fixed x coordinate, top is the font size in points (9), x is the running
            // vertical position, and jyh is the line step. Because each call passes x = x + jyh,
            // the first line lands at 20 and the next at 40.
            int left = 0, top = 9, x = 0, jyh = 20;

            // The title uses a 12-point font (top + 3) and then gets an extra 10 units of gap, so
            // the next line lands at 50 instead of 40.
            prnString = "        收银员清单";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            x = x + 10;

            // Every labelled header line follows the same pattern: label, raw column text, one
            // step of jyh, and a 10 ms pause.
            prnString = "单    号:" + dr["FClassBillNo"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "班    次:" + dr["FClassName"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "收 银 员:" + dr["FHanderName"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "首单时间:" + dr["FDate_begin"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "未单时间:" + dr["FDate_End"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "总 单 数:" + dr["FBillCount"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // Money values use "#0.00", so 1234.5 prints as 1234.50 and 0 as 0.00.
            prnString = "当班时钱箱余额:" + CommFunc.ConvertDBNullToDecimal(dr["BeginBoxMoney"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "会员充值金额:" + CommFunc.ConvertDBNullToDecimal(dr["FVIPSpareAmount"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "应收金额合计:" + CommFunc.ConvertDBNullToDecimal(dr["FAmountTotal"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "实收金额合计:" + CommFunc.ConvertDBNullToDecimal(dr["FRealAmountTotal"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // The column heads are joined by four spaces, matching the separator used in the
            // payment lines below.
            prnString = "收款方式    实收金额";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // One line per row of the result. The name and the amount are joined by four spaces
            // and are not padded into columns, so amounts do not line up when payment names differ
            // in length.
            foreach (DataRow r in dt.Rows)
            {
                // The amount is converted through CommFunc before formatting, so it always prints
                // with two decimals.
                prnString = r["mpayname"].ToString() + "    " + CommFunc.ConvertDBNullToDecimal(r["mPayAmount"]).ToString("#0.00");
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }

            prnString = "折扣金额合计:" + CommFunc.ConvertDBNullToDecimal(dr["FDisAmountTotal"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "优惠金额合计:" + CommFunc.ConvertDBNullToDecimal(dr["FReduceAmount"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // Grand total = opening cash-box balance + real amount total + member top-up amount.
            // For example 200 + 1500.50 + 300 prints 2000.50.
            prnString = "合计总金额：" + (CommFunc.ConvertDBNullToDecimal(dr["BeginBoxMoney"]) + CommFunc.ConvertDBNullToDecimal(dr["FRealAmountTotal"]) + CommFunc.ConvertDBNullToDecimal(dr["FVIPSpareAmount"])).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // The settings are read again here although only PrinNullRows is used by this handler.
            str = @"Select PrinTitle1,PrinUserInfo,PrinTitle2,PrinYwyInfo,PrinCodeMode,PrinVIPInfo,PrinFooter1,
                PrinFooter2,PrinNullRows from Parameter_Pos";
            DataTable dt1 = DataHelperLocal.GetDataTable(str);
            DataRow dr1 = dt1.Rows[0];

            prnString = " ";
            // PrinNullRows must hold an integer. A NULL becomes an empty string, which
            // Convert.ToInt32 rejects with a FormatException. A value of 3 adds three blank lines,
            // moving x down by another 60.
            int i1 = Convert.ToInt32(dr1["PrinNullRows"].ToString());
            for (int i = 1; i <= i1; i++)
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left,
                (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }
        }

        /// <summary>
        /// Draws a narrow sales receipt on the GDI page. The header comes from the first row of
        /// pr_GetPOSPrinData. Each row gives an item line plus a code/quantity/amount line, and a
        /// discount line when the row qualifies. Totals, payment, optional member data, footers and
        /// blank trailer lines follow. Layout flags come from Parameter_Pos.
        /// </summary>
        public void GetPrintDocument58(object sender, PrintPageEventArgs e)
        {
            // Rows are items of one bill; bill-level columns such as PBillNo and PRealAmount are
            // read from the first row only.
            string str = "EXEC pr_GetPOSPrinData '" + SqlText(sBillNumber) + "'";

            DataTable dt = DataHelperLocal.GetDataTable(str);
            // No rows means nothing is drawn and the page prints blank.
            if (dt.Rows.Count == 0) return;
            DataRow dr = dt.Rows[0];


            // Character budget for the code/quantity/amount line; the pad widths below are derived
            // from it.
            int pWidth = 30;
            int num = 10;

            // Layout switches: the title and footer texts, flags for which cashier, salesperson
            // and item columns to show, the VIP flag and the trailer blank-line count. Only the
            // first row is used.
            str = @"Select PrinTitle1,PrinUserInfo,PrinTitle2,PrinYwyInfo,PrinCodeMode,PrinVIPInfo,PrinFooter1,
                PrinFooter2,PrinNullRows from Parameter_Pos";
            DataTable dt1 = DataHelperLocal.GetDataTable(str);
            DataRow dr1 = dt1.Rows[0];

            string prnString = "";
            string prnString11 = "";
            string prnString12 = "";
            string prnString21 = "";
            string prnString22 = "";
            // top is the 9-point font size, not a coordinate; the vertical position is x.
            int left = 0, top = 9, x = 0, jyh = 20;


            // An empty title is skipped entirely and takes no vertical space. A non-empty first
            // title prints in 12 point and adds the extra 10-unit gap.
            prnString = dr1["PrinTitle1"].ToString();
            if (prnString != "")
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
                x = x + 10;
            }
            prnString = dr1["PrinTitle2"].ToString();
            if (prnString != "")
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }
            // The bill number line is always printed.
            prnString = "单号：" + dr["PBillNo"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // Flag values: 0 omits the part, 1 appends column hazdm (or emzdm), and any other
            // nonzero value appends hamc (or emmc). With both flags 0 the line stays empty and is
            // skipped below. Both flags must parse as integers or Convert.ToInt32 throws.
            prnString = "";
            if (Convert.ToInt32(dr1["PrinUserInfo"].ToString()) != 0)
            {
                if (Convert.ToInt32(dr1["PrinUserInfo"].ToString()) == 1)
                {
                    prnString = prnString + @"收银:" + dr["hazdm"].ToString() + "  ";
                }
                else
                {
                    prnString = prnString + @"收银:" + dr["hamc"].ToString() + "  ";
                }
            }
            if (Convert.ToInt32(dr1["PrinYwyInfo"].ToString()) != 0)
            {
                if (Convert.ToInt32(dr1["PrinYwyInfo"].ToString()) == 1)
                {
                    prnString = prnString + @"营业员:" + dr["emzdm"].ToString();
                }
                else
                {
                    prnString = prnString + @"营业员:" + dr["emmc"].ToString();
                }
            }
            // An empty cashier/salesperson line is skipped so that it leaves no gap.
            if (prnString != "")
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }
            // The time is converted to text and parsed back with the current culture, then
            // reformatted as yyyy-MM-dd HH:mm:ss. A NULL or unparseable value throws
            // FormatException and stops the page.
            prnString = "时间:" + Convert.ToDateTime(dr["PPOSTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            // The separator and the column heads are fixed strings and do not change with pWidth.
            prnString = "===============================";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            prnString = "品名/条码    数量*单价  总价";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // Each item produces two lines, plus an optional discount line.
            foreach (DataRow r in dt.Rows)
            {

                // Entry number, name and unit on one line, with no truncation; long names run past
                // the printable width.
                prnString = r["mEntryNO"].ToString() + " " + r["mFName"].ToString() + "/" + r["UnitName"].ToString();
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);

                // Code column: PrinCodeMode 0 leaves it empty, 1 uses mFCode, and any other value
                // uses mFNumber. A trailing space separates the code from the quantity.
                prnString12 = "";
                if (Convert.ToInt32(dr1["PrinCodeMode"].ToString()) != 0)
                {
                    if (Convert.ToInt32(dr1["PrinCodeMode"].ToString()) == 1)
                    {
                        prnString12 = r["mFCode"].ToString() + " ";
                    }
                    else
                    {
                        prnString12 = r["mFNumber"].ToString() + " ";
                    }
                }
                // Codes longer than 14 characters skip padding. This keeps the PadLeft width
                // (pWidth - code length - 9) at 7 or more and never negative.
                if (prnString12.Length > 14)
                {
                    // Quantity uses "#0.##", so 2 prints as 2 and 2.5 as 2.5; price always has two
                    // decimals.
                    prnString21 = CommFunc.ConvertDBNullToDecimal(r["mFQty"]).ToString("#0.##") + "*" + CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]).ToString("#0.00");
                }
                else
                {
                    prnString22 = CommFunc.ConvertDBNullToDecimal(r["mFQty"]).ToString("#0.##") + "*" + CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]).ToString("#0.00");
                    // Example: the code "6901234567890 " has 14 characters, so "2*3.50" is padded
                    // to 30 - 14 - 9 = 7 characters, giving " 2*3.50".
                    prnString21 = prnString22.PadLeft(pWidth - prnString12.Length - 9, ' ');
                }
                // If fewer than 8 characters remain, the amount follows after a single space.
                // Otherwise it is right-aligned in 7 characters. In the example, 30 - 14 - 7 = 9
                // remain, so 7.00 becomes "   7.00" and the whole line is 28 characters.
                if ((pWidth - prnString12.Length - prnString21.Length) < 8)
                {
                    prnString11 = " " + CommFunc.ConvertDBNullToDecimal(r["mFActualAmount"]).ToString("#0.00");
                }
                else
                {
                    prnString22 = CommFunc.ConvertDBNullToDecimal(r["mFActualAmount"]).ToString("#0.00");
                    prnString11 = prnString22.PadLeft(7, ' ');
                }
                // Code, quantity*price and amount are joined into one line; nothing trims it back
                // to pWidth.
                prnString = prnString12 + prnString21 + prnString11;
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);

                // Prints the 已优惠 amount from mFAllDisAmt when the list price mFPrice is above the
                // actual price and the actual price is positive; other rows get no extra line.
                if ((CommFunc.ConvertDBNullToDecimal(r["mFPrice"]) > CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]))
                    && CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]) > 0)
                {
                    if (CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]) == 0)
                    {
                        prnString = "赠送商品";
                    }
                    else
                    {
                        prnString = "已优惠:" + CommFunc.ConvertDBNullToDecimal(r["mFAllDisAmt"]).ToString("#0.00");
                    }
                    e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                    System.Threading.Thread.Sleep(num);
                }

            }

            // Item count comes from mFPacks as raw text, and the total from PRealAmount.
            prnString = "件数:" + dr["mFPacks"].ToString() + "件; 合计:" + CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // Amount due = real amount + discount; for example 90 + 10 prints 100.00.
            prnString = "应收金额:" + (CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]) + CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"])).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // The discount line appears only when PDisAmount is positive.
            if (CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"]) > 0)
            {
                prnString = "折扣金额:" + CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"]).ToString("#0.00");
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }

            prnString = "实收金额:" + CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "支付金额:" + CommFunc.ConvertDBNullToDecimal(dr["PPayAmount"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "找零金额:" + CommFunc.ConvertDBNullToDecimal(dr["PChangeAmount"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            prnString = "===============================";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            // The payment list is printed as the procedure returns it, on a single line.
            prnString = "付款方式:" + dr["mPayList"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // The member block needs both a non-blank CardNo and a nonzero PrinVIPInfo. Within it,
            // the balance line appears only when mSpareJe is positive.
            if (dr["CardNo"].ToString().Trim() != "" && Convert.ToInt32(dr1["PrinVIPInfo"].ToString()) != 0)
            {
                prnString = "会员卡号:" + dr["CardNo"].ToString();
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
                prnString = "本单积分:" + CommFunc.ConvertDBNullToDecimal(dr["VIP_Integral"]).ToString("#0.00");
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
                prnString = "当前积分:" + CommFunc.ConvertDBNullToDecimal(dr["mSpareFs"]).ToString("#0.00");
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
                if (CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]) > 0)
                {
                    prnString = "当前余额:" + CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]).ToString("#0.00");
                    e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                    System.Threading.Thread.Sleep(num);
                }
            }
            // The footers follow the same rule as the titles: empty text prints nothing.
            prnString = dr1["PrinFooter1"].ToString();
            if (prnString != "")
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }
            prnString = dr1["PrinFooter2"].ToString();
            if (prnString != "")
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }
            prnString = " ";
            // Trailing blank lines; PrinNullRows must parse as an integer.
            int i1 = Convert.ToInt32(dr1["PrinNullRows"].ToString());
            for (int i = 1; i <= i1; i++)
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left,
                (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }
        }

        /// <summary>
        /// 打印报表内容
        /// </summary>
        /// <param name="sBillNo">打印编辑单据号</param>
        /// <param name="iPrinterMode"></param>
        /// <param name="iPortID"></param>
        public void setPrinReport(string sBillNo, int iPrinterMode, int iPortID)
        {
            // PrinterMode 0 prints nothing on this route. Mode 1 prints the template to a Windows
            // printer. Every other value goes to setPrinReport1, which also treats the mode number
            // as a port code. iPortID is not used by this method.
            switch (iPrinterMode)
            {
                case 0:
                    //端口
                    break;
                case 1:
                    //报表
                    setPrinReport2(sBillNo);
                    break;
                default:
                    setPrinReport1(sBillNo, iPrinterMode);
                    break;
            }
        }

        /// <summary>
        /// Maps the port ID to a device and a layout. IDs below 3 are parallel ports and IDs 3 to 7
        /// are serial ports; both use the 58 layout when the paper spec is 0 and the 80 layout
        /// otherwise. Every other ID prints through the GDI route.
        /// </summary>
        public void setPrinPort(string sBillNo, int iPortID, string sPrinter)
        {
            //获取打印机端口

            string str = "LPT1";
            // Example mappings: 0 → LPT1 and 2 → LPT3.
            if (iPortID < 3)
            {
                str = "LPT" + (iPortID + 1).ToString().Trim();
                if (SysVar.iPrinPaperSpec == 0)
                {
                    //58mm
                    setPrinPort58(sBillNo, str);
                }
                else
                {
                    //80mm
                    setPrinPort80(sBillNo, str);
                }

            }
            else
            {
                // Serial ports are counted from ID 3, so 3 → COM1 and 7 → COM5.
                if (iPortID > 2 && iPortID < 8)
                {
                    str = "COM" + (iPortID - 2).ToString().Trim();
                    if (SysVar.iPrinPaperSpec == 0)
                    {
                        //58mm
                        setPrinPort58(sBillNo, str);
                    }
                    else
                    {
                        //80mm
                        setPrinPort80(sBillNo, str);
                    }
                }
                else
                {
                    // IDs of 8 and above go to setPrinPort99, which receives only the bill number
                    // and prints to the PrintDocument's default printer.
                    str = sPrinter;
                    setPrinPort99(sBillNo);
                }
            }

        }

        /// <summary>
        /// 打印纸大小 58-35ZH
        /// </summary>
        /// <param name="sBillNo"></param>
        /// <param name="sPortName"></param>
        public void setPrinPort58(string sBillNo, string sPortName)
        {
            // Looks up the bill first and returns before the port is opened if there are no rows,
            // so an unknown bill sends nothing to the printer.
            string str = "EXEC pr_GetPOSPrinData '" + SqlText(sBillNo) + "'";

            DataTable dt = DataHelperLocal.GetDataTable(str);
            if (dt.Rows.Count == 0) return;
            DataRow dr = dt.Rows[0];



            // Character budget for the code/quantity/amount line on the narrow port layout.
            int pWidth = 32;
            int num = 10;
            // A new port writer is created for each receipt.
            POS.Class.Print Printer = new POS.Class.Print(sPortName);

            // This is the only receipt query that also reads PrinNullRowsH, the number of blank
            // lines printed before the header.
            str = @"Select PrinTitle1,PrinUserInfo,PrinTitle2,PrinYwyInfo,PrinCodeMode,PrinVIPInfo,PrinFooter1,
                PrinFooter2,PrinNullRows,PrinNullRowsH from Parameter_Pos";
            DataTable dt1 = DataHelperLocal.GetDataTable(str);
            DataRow dr1 = dt1.Rows[0];

            string prnString = "";

            prnString = " ";
            // PrinNullRowsH must parse as an integer. Its blank lines are printed before the
            // title.
            int i1 = Convert.ToInt32(dr1["PrinNullRowsH"].ToString());
            for (int i = 1; i <= i1; i++)
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }

            string prnString1 = "";
            string prnString2 = "";
            string prnString3 = "";
            string prnString4 = "";
            // Empty titles are skipped. Unlike the GDI route, the first title is printed at the
            // same size as the other lines.
            prnString = dr1["PrinTitle1"].ToString();
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            prnString = dr1["PrinTitle2"].ToString();
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            prnString = "单号：" + dr["PBillNo"].ToString();
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            prnString = "";

            // Same flag rules as the GDI receipt: 0 omits, 1 selects hazdm/emzdm, any other value
            // selects hamc/emmc. Labels here carry leading spaces, so with both flags 0 the line
            // stays empty and is skipped.
            if (Convert.ToInt32(dr1["PrinUserInfo"].ToString()) != 0)
            {
                if (Convert.ToInt32(dr1["PrinUserInfo"].ToString()) == 1)
                {
                    prnString = prnString + @" 收银:" + dr["hazdm"].ToString();
                }
                else
                {
                    prnString = prnString + @" 收银:" + dr["hamc"].ToString();
                }
            }
            if (Convert.ToInt32(dr1["PrinYwyInfo"].ToString()) != 0)
            {
                if (Convert.ToInt32(dr1["PrinYwyInfo"].ToString()) == 1)
                {
                    prnString = prnString + @"  营业员:" + dr["emzdm"].ToString();
                }
                else
                {
                    prnString = prnString + @"  营业员:" + dr["emmc"].ToString();
                }
            }
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            // The time is parsed with the current culture and fails with FormatException on NULL
            // or unparseable text.
            prnString = "时间:" + Convert.ToDateTime(dr["PPOSTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);
            prnString = "-------------------------------";
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);
            prnString = "品名/条码     数量*单价    总价";
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            // Two lines per item, plus a discount line when the row qualifies.
            foreach (DataRow r in dt.Rows)
            {

                prnString = r["mEntryNO"].ToString() + " " + r["mFName"].ToString() + "/" + r["UnitName"].ToString();
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);

                // Code column chosen by PrinCodeMode, as on the GDI route, ending in a separating
                // space.
                prnString3 = "";
                if (Convert.ToInt32(dr1["PrinCodeMode"].ToString()) != 0)
                {
                    if (Convert.ToInt32(dr1["PrinCodeMode"].ToString()) == 1)
                    {
                        prnString3 = r["mFCode"].ToString() + " ";
                    }
                    else
                    {
                        prnString3 = r["mFNumber"].ToString() + " ";
                    }
                }
                // Codes longer than 14 characters skip padding, which keeps the PadLeft width (32
                // - code length - 8) at 10 or more.
                if (prnString3.Length > 14)
                {
                    prnString1 = CommFunc.ConvertDBNullToDecimal(r["mFQty"]).ToString("#0.##") + "*" + CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]).ToString("#0.00");
                }
                else
                {
                    prnString4 = CommFunc.ConvertDBNullToDecimal(r["mFQty"]).ToString("#0.##") + "*" + CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]).ToString("#0.00");
                    // Example: a 14-character code pads "2*3.50" to 32 - 14 - 8 = 10 characters,
                    // giving "    2*3.50". With no code the width is 24.
                    prnString1 = prnString4.PadLeft(pWidth - prnString3.Length - 8, ' ');
                }
                // Remaining room = 32 - code - quantity part. If it is under 8, the amount follows
                // one space. For example, "12.5*1234.00" (12 characters) after a 14-character code
                // leaves 6, so the line overruns.
                if ((pWidth - prnString3.Length - prnString1.Length) < 8)
                {
                    prnString2 = " " + CommFunc.ConvertDBNullToDecimal(r["mFActualAmount"]).ToString("#0.00");
                }
                else
                {
                    prnString4 = CommFunc.ConvertDBNullToDecimal(r["mFActualAmount"]).ToString("#0.00");
                    // In the normal case the amount is right-aligned in 8 characters. 14 + 10 + 8
                    // fills exactly 32.
                    prnString2 = prnString4.PadLeft(8, ' ');
                }
                prnString = prnString3 + prnString1 + prnString2;
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);

                // Discount line printed when mFPrice is above mFActualPrice and mFActualPrice is
                // positive.
                if ((CommFunc.ConvertDBNullToDecimal(r["mFPrice"]) > CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]))
                    && CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]) > 0)
                {
                    if (CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]) == 0)
                    {
                        prnString = "赠送商品";
                    }
                    else
                    {
                        prnString = "已优惠:" + CommFunc.ConvertDBNullToDecimal(r["mFAllDisAmt"]).ToString("#0.00");
                    }
                    Printer.PrintLine(prnString);
                    System.Threading.Thread.Sleep(num);
                }

            }

            // This route prints the item count and total but no amount-due line; the discount line
            // follows only when PDisAmount is positive.
            prnString = "件数:" + dr["mFPacks"].ToString() + "件; 合计:" + CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]).ToString("#0.00");
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            if (CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"]) > 0)
            {
                prnString = "折扣金额:" + CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"]).ToString("#0.00");
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }

            prnString = "实收金额:" + CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]).ToString("#0.00");
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            prnString = "支付金额:" + CommFunc.ConvertDBNullToDecimal(dr["PPayAmount"]).ToString("#0.00");
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            prnString = "找零金额:" + CommFunc.ConvertDBNullToDecimal(dr["PChangeAmount"]).ToString("#0.00");
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            prnString = "-------------------------------";
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);
            prnString = "付款方式:" + dr["mPayList"].ToString();
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);
            // The member block needs a non-blank CardNo and a nonzero PrinVIPInfo; the balance
            // line appears only when mSpareJe is positive.
            if (dr["CardNo"].ToString().Trim() != "" && Convert.ToInt32(dr1["PrinVIPInfo"].ToString()) != 0)
            {
                prnString = "会员卡号:" + dr["CardNo"].ToString();
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
                prnString = "本单积分:" + CommFunc.ConvertDBNullToDecimal(dr["VIP_Integral"]).ToString("#0.00");
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
                prnString = "当前积分:" + CommFunc.ConvertDBNullToDecimal(dr["mSpareFs"]).ToString("#0.00");
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
                if (CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]) > 0)
                {
                    prnString = "当前余额:" + CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]).ToString("#0.00");
                    Printer.PrintLine(prnString);
                    System.Threading.Thread.Sleep(num);
                }
            }
            // Empty footers are skipped.
            prnString = dr1["PrinFooter1"].ToString() ;
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            prnString = dr1["PrinFooter2"].ToString() ;
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            prnString = " ";
            // The leading-count variable is reused for the trailing blank lines taken from
            // PrinNullRows.
            i1 = Convert.ToInt32(dr1["PrinNullRows"].ToString());
            for (int i = 1; i <= i1; i++)
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
        }

        /// <summary>
        /// 打印纸大小 80-45ZH
        /// </summary>
        /// <param name="sBillNo"></param>
        /// <param name="sPortName"></param>
        public void setPrinPort80(string sBillNo, string sPortName)
        {
            // Wide port layout. No rows means an early return before the port is opened. Unlike
            // the 58 port layout it prints no leading blank lines.
            string str = "EXEC pr_GetPOSPrinData '" + SqlText(sBillNo) + "'";

            DataTable dt = DataHelperLocal.GetDataTable(str);
            if (dt.Rows.Count == 0) return;
            DataRow dr = dt.Rows[0];



            // Character budget for the wide layout; the pad widths below keep the
            // code/quantity/amount line to 45 characters.
            int pWidth = 45;
            int num = 10;
            POS.Class.Print Printer = new POS.Class.Print(sPortName);

            // Settings row for titles, display flags, footers and trailer lines; PrinNullRowsH is
            // not read here.
            str = @"Select PrinTitle1,PrinUserInfo,PrinTitle2,PrinYwyInfo,PrinCodeMode,PrinVIPInfo,PrinFooter1,
                PrinFooter2,PrinNullRows from Parameter_Pos";
            DataTable dt1 = DataHelperLocal.GetDataTable(str);
            DataRow dr1 = dt1.Rows[0];

            string prnString = "";
            string prnString1 = "";
            string prnString2 = "";
            string prnString3 = "";
            string prnString4 = "";

            prnString = dr1["PrinTitle1"].ToString();
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            prnString = dr1["PrinTitle2"].ToString();
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            // The bill number, cashier and salesperson share one line. It is always printed
            // because the bill number is always present. Flag rules are the same as on the other
            // layouts.
            prnString = "单号：" + dr["PBillNo"].ToString();
            if (Convert.ToInt32(dr1["PrinUserInfo"].ToString()) != 0)
            {
                if (Convert.ToInt32(dr1["PrinUserInfo"].ToString()) == 1)
                {
                    prnString = prnString + @" 收银:" + dr["hazdm"].ToString();
                }
                else
                {
                    prnString = prnString + @" 收银:" + dr["hamc"].ToString();
                }
            }
            if (Convert.ToInt32(dr1["PrinYwyInfo"].ToString()) != 0)
            {
                if (Convert.ToInt32(dr1["PrinYwyInfo"].ToString()) == 1)
                {
                    prnString = prnString + @" 营业员:" + dr["emzdm"].ToString();
                }
                else
                {
                    prnString = prnString + @" 营业员:" + dr["emmc"].ToString();
                }

            }
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            prnString = "时间:" + Convert.ToDateTime(dr["PPOSTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);
            prnString = "---------------------------------------------";
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);
            prnString = "品名/条码           数量*单价           总价";
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            foreach (DataRow r in dt.Rows)
            {

                // The first item line also includes mggxh between the name and the unit.
                prnString = r["mEntryNO"].ToString() + " " + r["mFName"].ToString() + " " + r["mggxh"].ToString() + "/" + r["UnitName"].ToString();
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);

                prnString3 = "";
                if (Convert.ToInt32(dr1["PrinCodeMode"].ToString()) != 0)
                {
                    if (Convert.ToInt32(dr1["PrinCodeMode"].ToString()) == 1)
                    {
                        prnString3 = r["mFCode"].ToString() + " ";
                    }
                    else
                    {
                        prnString3 = r["mFNumber"].ToString() + " ";
                    }
                }
                // Codes longer than 18 characters skip padding, which keeps the PadLeft width (45
                // - code length - 18) at 9 or more.
                if (prnString3.Length > 18)
                {
                    prnString1 = CommFunc.ConvertDBNullToDecimal(r["mFQty"]).ToString("#0.##") + "*" + CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]).ToString("#0.00");
                }
                else
                {
                    prnString4 = CommFunc.ConvertDBNullToDecimal(r["mFQty"]).ToString("#0.##") + "*" + CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]).ToString("#0.00");
                    // Example: a 14-character code pads "2*3.50" to 45 - 14 - 18 = 13 characters.
                    prnString1 = prnString4.PadLeft(pWidth - prnString3.Length - 18, ' ');
                }
                // Fewer than 18 characters left puts the amount after one space. In the example,
                // 45 - 14 - 13 = 18 remain, so the amount is right-aligned in 18 and the line is
                // exactly 45 characters.
                if ((pWidth - prnString3.Length - prnString1.Length) < 18)
                {
                    prnString2 = " " + CommFunc.ConvertDBNullToDecimal(r["mFActualAmount"]).ToString("#0.00");
                }
                else
                {
                    prnString4 = CommFunc.ConvertDBNullToDecimal(r["mFActualAmount"]).ToString("#0.00");
                    prnString2 = prnString4.PadLeft(18, ' ');
                }
                prnString = prnString3 + prnString1 + prnString2;
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);

                if ((CommFunc.ConvertDBNullToDecimal(r["mFPrice"]) > CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]))
                    && CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]) > 0)
                {
                    if (CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]) == 0)
                    {
                        prnString = "赠送商品";
                    }
                    else
                    {
                        prnString = "已优惠:" + CommFunc.ConvertDBNullToDecimal(r["mFAllDisAmt"]).ToString("#0.00");
                    }
                    Printer.PrintLine(prnString);
                    System.Threading.Thread.Sleep(num);
                }

            }
            prnString = "---------------------------------------------";
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            // Two-column summary line. "件数:3件" (5 characters) is padded right to 18, and
            // "支付金额:100.00" (11 characters) is padded left to 17, giving 35 characters. Widths
            // count string characters, not printed cell widths.
            prnString4 = "件数:" + dr["mFPacks"].ToString() + "件";
            prnString4 = prnString4.PadRight(18, ' ');
            prnString3 = "支付金额:" + CommFunc.ConvertDBNullToDecimal(dr["PPayAmount"]).ToString("#0.00");
            prnString3 = prnString3.PadLeft(17, ' ');
            prnString = prnString4 + prnString3;
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);
            prnString = "";
            if (CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"]) > 0)
            {
                prnString = "折扣金额:" + CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"]).ToString("#0.00");
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }

            // The second pair uses 17 for the left part and 17 for the right part, while the pair
            // above uses 18 and 17.
            prnString4 = "实收金额:" + CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]).ToString("#0.00");
            prnString4 = prnString4.PadRight(17, ' ');
            prnString3 = "找零金额:" + CommFunc.ConvertDBNullToDecimal(dr["PChangeAmount"]).ToString("#0.00");
            prnString3 = prnString3.PadLeft(17, ' ');
            prnString = prnString4 + prnString3;
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);
            prnString = "---------------------------------------------";
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            prnString = "付款方式:" + dr["mPayList"].ToString();
            Printer.PrintLine(prnString);
            System.Threading.Thread.Sleep(num);

            // Member block: the points earned on this bill and the current points share one line,
            // and the balance line appears only when mSpareJe is positive.
            if (dr["CardNo"].ToString().Trim() != "" && Convert.ToInt32(dr1["PrinVIPInfo"].ToString()) != 0)
            {
                prnString = "会员卡号:" + dr["CardNo"].ToString();
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
                prnString = " 本单积分:" + CommFunc.ConvertDBNullToDecimal(dr["VIP_Integral"]).ToString("#0.00");
                prnString = prnString + "  当前积分:" + CommFunc.ConvertDBNullToDecimal(dr["mSpareFs"]).ToString("#0.00");
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);

                if (CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]) > 0)
                {
                    prnString = "当前余额:" + CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]).ToString("#0.00");
                    Printer.PrintLine(prnString);
                    System.Threading.Thread.Sleep(num);
                }
            }
            prnString = dr1["PrinFooter1"].ToString();
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            prnString = dr1["PrinFooter2"].ToString();
            if (prnString != "")
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
            // Trailing blank lines; PrinNullRows must parse as an integer.
            prnString = " ";
            int i = Convert.ToInt32(dr1["PrinNullRows"].ToString());
            for (int a = 1; a <= i; a++)
            {
                Printer.PrintLine(prnString);
                System.Threading.Thread.Sleep(num);
            }
        }

        /// <summary>
        /// Draws the wide receipt on the GDI page for any paper spec other than 0. It mirrors the
        /// wide port layout but uses a 10-point font, a 42-character budget and its own pad widths.
        /// Most lines here are drawn without the 10 ms pause.
        /// </summary>
        public void GetPrintDocument80(object sender, PrintPageEventArgs e)
        {
            // An unknown bill leaves the page blank because the handler returns before drawing.
            string str = "EXEC pr_GetPOSPrinData '" + SqlText(sBillNumber) + "'";

            DataTable dt = DataHelperLocal.GetDataTable(str);
            if (dt.Rows.Count == 0) return;
            DataRow dr = dt.Rows[0];


            // Character budget for the code/quantity/amount line in this layout.
            int pWidth = 42;
            int num = 10;

            str = @"Select PrinTitle1,PrinUserInfo,PrinTitle2,PrinYwyInfo,PrinCodeMode,PrinVIPInfo,PrinFooter1,
                PrinFooter2,PrinNullRows from Parameter_Pos";
            DataTable dt1 = DataHelperLocal.GetDataTable(str);
            DataRow dr1 = dt1.Rows[0];

            string prnString = "";
            string prnString1 = "";
            string prnString2 = "";
            string prnString3 = "";
            string prnString4 = "";
            // Font size 10 points; the title is drawn at 13 points.
            int left = 0, top = 10, x = 0, jyh = 20;



            prnString = dr1["PrinTitle1"].ToString();
            if (prnString != "")
            {
                // A non-empty first title adds an extra 10-unit gap below it.
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
                x = x + 10;
            }
            prnString = dr1["PrinTitle2"].ToString();
            if (prnString != "") e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

            // The bill number, cashier and salesperson share one line, using the same flag rules
            // as the other layouts.
            prnString = "单号：" + dr["PBillNo"].ToString();
            if (Convert.ToInt32(dr1["PrinUserInfo"].ToString()) != 0)
            {
                if (Convert.ToInt32(dr1["PrinUserInfo"].ToString()) == 1)
                {
                    prnString = prnString + @" 收银:" + dr["hazdm"].ToString();
                }
                else
                {
                    prnString = prnString + @" 收银:" + dr["hamc"].ToString();
                }
            }
            if (Convert.ToInt32(dr1["PrinYwyInfo"].ToString()) != 0)
            {
                if (Convert.ToInt32(dr1["PrinYwyInfo"].ToString()) == 1)
                {
                    prnString = prnString + @" 营业员:" + dr["emzdm"].ToString();
                }
                else
                {
                    prnString = prnString + @" 营业员:" + dr["emmc"].ToString();
                }
            }
            // Always drawn because the bill number is always present.
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

            prnString = "时间:" + Convert.ToDateTime(dr["PPOSTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            prnString = "------------------------------------------";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            prnString = "品名/条码         数量*单价        总价";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            foreach (DataRow r in dt.Rows)
            {

                // The item line includes mggxh, as on the wide port layout.
                prnString = r["mEntryNO"].ToString() + " " + r["mFName"].ToString() + " " + r["mggxh"].ToString() + "/" + r["UnitName"].ToString();
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

                prnString3 = "";
                if (Convert.ToInt32(dr1["PrinCodeMode"].ToString()) != 0)
                {
                    if (Convert.ToInt32(dr1["PrinCodeMode"].ToString()) == 1)
                    {
                        prnString3 = r["mFCode"].ToString() + " ";
                    }
                    else
                    {
                        prnString3 = r["mFNumber"].ToString() + " ";
                    }
                }
                // Codes longer than 15 characters skip padding, which keeps the PadLeft width (42
                // - code length - 15) at 12 or more.
                if (prnString3.Length > 15)
                {
                    prnString1 = CommFunc.ConvertDBNullToDecimal(r["mFQty"]).ToString("#0.##") + "*" + CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]).ToString("#0.00");
                }
                else
                {
                    prnString4 = CommFunc.ConvertDBNullToDecimal(r["mFQty"]).ToString("#0.##") + "*" + CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]).ToString("#0.00");
                    // Example: a 14-character code pads "2*3.50" to 42 - 14 - 15 = 13 characters.
                    prnString1 = prnString4.PadLeft(pWidth - prnString3.Length - 15, ' ');
                }
                // With 42 - 14 - 13 = 15 left (12 or more), the amount is right-aligned in 12,
                // giving 39 characters. Under 12 it follows a single space instead.
                if ((pWidth - prnString3.Length - prnString1.Length) < 12)
                {
                    prnString2 = " " + CommFunc.ConvertDBNullToDecimal(r["mFActualAmount"]).ToString("#0.00");
                }
                else
                {
                    prnString4 = CommFunc.ConvertDBNullToDecimal(r["mFActualAmount"]).ToString("#0.00");
                    // In the example, 7.00 becomes eight spaces followed by 7.00.
                    prnString2 = prnString4.PadLeft(12, ' ');
                }
                prnString = prnString3 + prnString1 + prnString2;
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

                if ((CommFunc.ConvertDBNullToDecimal(r["mFPrice"]) > CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]))
                    && CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]) > 0)
                {
                    if (CommFunc.ConvertDBNullToDecimal(r["mFActualPrice"]) == 0)
                    {
                        prnString = "赠送商品";
                    }
                    else
                    {
                        prnString = "已优惠:" + CommFunc.ConvertDBNullToDecimal(r["mFAllDisAmt"]).ToString("#0.00");
                    }
                    e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                }

            }
            prnString = "------------------------------------------";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);


            // Summary pair: the left part is padded right to 16 and the right part padded left to
            // 15.
            prnString4 = "件数:" + dr["mFPacks"].ToString() + "件";
            prnString4 = prnString4.PadRight(16, ' ');
            prnString3 = "支付金额:" + CommFunc.ConvertDBNullToDecimal(dr["PPayAmount"]).ToString("#0.00");
            prnString3 = prnString3.PadLeft(15, ' ');
            prnString = prnString4 + prnString3;
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

            prnString = "";
            if (CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"]) > 0)
            {
                prnString = "折扣金额:" + CommFunc.ConvertDBNullToDecimal(dr["PDisAmount"]).ToString("#0.00");
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
            }
            // The second pair pads both parts to 15.
            prnString4 = "实收金额:" + CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]).ToString("#0.00");
            prnString4 = prnString4.PadRight(15, ' ');
            prnString3 = "找零金额:" + CommFunc.ConvertDBNullToDecimal(dr["PChangeAmount"]).ToString("#0.00");
            prnString3 = prnString3.PadLeft(15, ' ');
            prnString = prnString4 + prnString3;
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

            prnString = "---------------------------------------------";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));


            prnString = "付款方式:" + dr["mPayList"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

            // Member block shown only for a non-blank CardNo and a nonzero PrinVIPInfo; the
            // balance line only when mSpareJe is positive.
            if (dr["CardNo"].ToString().Trim() != "" && Convert.ToInt32(dr1["PrinVIPInfo"].ToString()) != 0)
            {
                prnString = "会员卡号:" + dr["CardNo"].ToString();
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

                prnString = " 本单积分:" + CommFunc.ConvertDBNullToDecimal(dr["VIP_Integral"]).ToString("#0.00");
                prnString = prnString + "  当前积分:" + CommFunc.ConvertDBNullToDecimal(dr["mSpareFs"]).ToString("#0.00");
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

                if (CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]) > 0)
                {
                    prnString = "当前余额:" + CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]).ToString("#0.00");
                    e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));
                }
            }
            prnString = dr1["PrinFooter1"].ToString();
            if (prnString != "") e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

            prnString = dr1["PrinFooter2"].ToString();
            if (prnString != "") e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left, (float)(x = x + jyh));

            prnString = " ";
            // Trailing blank lines take vertical space but no pause.
            int i = Convert.ToInt32(dr1["PrinNullRows"].ToString());
            for (int a = 1; a <= i; a++)
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left,
                (float)(x = x + jyh));
            }

        }

        /// <summary>
        /// 打印报表内容类型2
        /// </summary>
        /// <param name="sBillNo"></param>
        public void setPrinReport2(string sBillNo)
        {
            //获取打印数据
            string str = "EXEC pr_GetPOSPrinData '" + SqlText(sBillNo) + "'";
            //加载报表内容
            string sPrinReportName = Application.StartupPath + "\\Report\\PrinData_58.grf";
            // Paper spec 1 selects the 80 template; any other value keeps the 58 template. Both
            // templates are expected under Report beside the executable.
            if (SysVar.iPrinPaperSpec == 1)
            {
                sPrinReportName = Application.StartupPath + "\\Report\\PrinData_80.grf";
            }
            // Replaces any template and query left on the shared Report by an earlier call.
            Report.LoadFromFile(sPrinReportName);
            // The report runs the query itself over this connection; this class does not fetch the
            // rows.
            Report.DetailGrid.Recordset.ConnectionString = DataHelperLocal.GetReporConStr();
            // The bill number inside the EXEC string is quoted with SqlText.
            Report.DetailGrid.Recordset.QuerySQL = str;

            //获取打印默认机器
            string sPrinter = API.IniReadValue("Printer", "default", API.sIniFile);
            // The INI entry [Printer] default overrides the printer name when it is non-empty;
            // otherwise Report.Printer.PrinterName is left as it was.
            if (!string.IsNullOrEmpty(sPrinter))
            {
                Report.Printer.PrinterName = sPrinter;
            }

            // Prints the prepared report immediately with the data from the bound query.
            Report.Print(false);
        }

        /// <summary>
        /// 打印报表内容类型1
        /// </summary>
        /// <param name="sBillNo"></param>
        public void setPrinReport1(string sBillNo, int iPrinterMode)
        {
            //获取打印数据
            string str = "EXEC pr_GetPOSPrinData '" + SqlText(sBillNo) + "'";
            //加载报表内容
            string sPrinReportName = Application.StartupPath + "\\Report\\PrinData_58.grf";
            // Same template choice as setPrinReport2: paper spec 1 → 80, anything else → 58.
            if (SysVar.iPrinPaperSpec == 1)
            {
                sPrinReportName = Application.StartupPath + "\\Report\\PrinData_80.grf";
            }
            Report.LoadFromFile(sPrinReportName);
            Report.DetailGrid.Recordset.ConnectionString = DataHelperLocal.GetReporConStr();
            Report.DetailGrid.Recordset.QuerySQL = str;
            // The report is rendered to a fixed text file that GetPrintDataTxt reads back below.
            // The export must finish before that read, and each call overwrites the file.
            grproLib.GRExportType ExportType = grproLib.GRExportType.gretTXT;
            grproLib.IGRExportOption gr_ExportOpt = Report.PrepareExport(ExportType);
            string myFileName = Application.StartupPath + "\\Report\\PrinDataPOS.txt";
            gr_ExportOpt.FileName = myFileName;
            // The whole report is exported, headers included, and blank lines are kept in the
            // file; GetPrintDataTxt later drops blank lines when it reads them back.
            gr_ExportOpt.AsE2TXTOption.OnlyExportDetailGrid = false;
            gr_ExportOpt.AsE2TXTOption.SupressEmptyLines = false;
            // UnprepareExport follows Export so the report leaves export mode before the next use
            // of the shared object.
            Report.Export(false);
            Report.UnprepareExport();

            //获取打印机端口
            string sPortName = "LPT1";
            // The mode doubles as the port code: 2 → LPT1, 3 → LPT2, 4 → LPT3, 5 → COM1, 6 → COM2.
            // Modes 0 and 1 never reach this method through setPrinReport.
            if (iPrinterMode < 5)
            {
                sPortName = "LPT" + (iPrinterMode - 1).ToString().Trim();
            }
            else
            {
                sPortName = "COM" + (iPrinterMode - 4).ToString().Trim();
            }


            POS.Class.Print myPrinter = new POS.Class.Print(sPortName);

            // The exported lines are sent one by one with a 10 ms pause after each.
            List<string> list_str = GetPrintDataTxt();
            foreach (string prnString in list_str)
            {
                myPrinter.PrintLine(prnString);
                System.Threading.Thread.Sleep(10);
            }

            // A separate query reads only PrinNullRows for the trailing blank lines.
            str = "Select PrinNullRows from Parameter_Pos";
            DataTable dt1 = DataHelperLocal.GetDataTable(str);
            DataRow dr1 = dt1.Rows[0];
            // PrinNullRows must parse as an integer.
            int i1 = Convert.ToInt32(dr1["PrinNullRows"].ToString());
            for (int i = 1; i <= i1; i++)
            {
                myPrinter.PrintLine("");
                System.Threading.Thread.Sleep(10);
            }

        }

        /// <summary>
        /// 获取打印内容
        /// </summary>
        /// <returns></returns>
        public List<string> GetPrintDataTxt()
        {
            // Reads the text written by setPrinReport1's export and returns its non-blank lines in
            // file order.
            List<string> list = new List<string>();
            // FileMode.Open requires the file to exist; FileNotFoundException is raised if no
            // export has been written yet.
            FileStream objFileStream = new FileStream(Application.StartupPath + "\\Report\\PrinDataPOS.txt", FileMode.Open);

            // Encoding.Default decodes the file with the system's default code page.
            StreamReader objStreamReader = new StreamReader(objFileStream, Encoding.Default);
            string str = objStreamReader.ReadToEnd();
            objStreamReader.Close();
            objStreamReader.Dispose();
            objFileStream.Close();
            objFileStream.Dispose();
            // The split breaks on '\r' and on '\n' separately, so a CRLF leaves empty pieces. For
            // example, "A\r\n\r\nB" splits into A, four empty strings and B.
            string[] strs = str.Split("\r\n".ToCharArray());
            foreach (string s in strs)
            {
                // Pieces that are empty or only whitespace are dropped, so blank report lines are
                // not printed. The kept lines are added untrimmed, preserving their leading
                // spaces.
                if (s.Trim() != "")
                {
                    list.Add(s);
                }
            }
            return list;
        }

        #region 充值单打印
        /// <summary>
        /// 打印单据
        /// </summary>
        /// <param name="sBillNo"></param>
        public void SetPrinMemberDocument(string sBillNo)
        {
            // The value stored here is a complete SELECT statement built by SetPrinMemberDeposit;
            // GetPrinMemberDocument runs it unchanged.
            sBillNumber = sBillNo;

            // Same page setup as the receipt routes: no status dialog, and one 5 by 30 inch page.
            PrintDocument pd = new PrintDocument();
            PrintController pc = new StandardPrintController();
            pd.PrintController = pc;
            pd.DefaultPageSettings.PaperSize = new PaperSize("Custum", 500, 3000);
            // Both branches attach the same handler, so the top-up slip layout does not depend on
            // the paper spec.
            if (SysVar.iPrinPaperSpec == 0)
            {
                pd.PrintPage += new PrintPageEventHandler(GetPrinMemberDocument);
            }
            else
            {
                pd.PrintPage += new PrintPageEventHandler(GetPrinMemberDocument);
            }
            pd.Print();
        }
        /// <summary>
        /// Draws the member top-up slip from the first row of the stored query, every line in 12
        /// point, then PrinNullRows blank lines.
        /// </summary>
        public void GetPrinMemberDocument(object sender, PrintPageEventArgs e)
        {
            // sBillNumber is executed as the whole query text, not embedded in a statement.
            string str = sBillNumber;

            DataTable dt = DataHelperLocal.GetDataTable(str);
            // No rows means nothing is drawn.
            if (dt.Rows.Count <= 0) return;
            DataRow dr = dt.Rows[0];

            int num = 10;
            string prnString = "";
            // Same layout variables as the other handlers: fixed left edge, font size in top,
            // vertical position in x, and jyh as the step.
            int left = 0, top = 9, x = 0, jyh = 20;

            // The title gets an extra 10-unit gap; after that every line advances by 20.
            prnString = "       会员充值小票";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            x = x + 10;
            prnString = "*****************************";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            prnString = "会员卡号：" + dr["CardNo"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            prnString = "充值金额：" + CommFunc.ConvertDBNullToDecimal(dr["mVIPSpareJe"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            prnString = "付款方式：" + dr["mpayname"].ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            prnString = "充值后余额：" + CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]).ToString("#0.00");
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            // A database NULL comes back as DBNull.Value, whose text is empty, so the label prints
            // with no value after it.
            prnString = "收 银 员：" + dr["hamc"]?.ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            prnString = "充值时间：" + dr["mDate"]?.ToString();
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);
            prnString = "******************************";
            e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top + 3), Brushes.Black, (float)left, (float)(x = x + jyh));
            System.Threading.Thread.Sleep(num);

            // Settings are re-read here only for PrinNullRows.
            str = @"Select PrinTitle1,PrinUserInfo,PrinTitle2,PrinYwyInfo,PrinCodeMode,PrinVIPInfo,PrinFooter1,
                PrinFooter2,PrinNullRows from Parameter_Pos";
            DataTable dt1 = DataHelperLocal.GetDataTable(str);
            DataRow dr1 = dt1.Rows[0];

            prnString = " ";
            // PrinNullRows must parse as an integer.
            int i1 = Convert.ToInt32(dr1["PrinNullRows"].ToString());
            for (int i = 1; i <= i1; i++)
            {
                e.Graphics.DrawString(prnString, new Font(new FontFamily("宋体"), top), Brushes.Black, (float)left,
                (float)(x = x + jyh));
                System.Threading.Thread.Sleep(num);
            }
        }
        #endregion

        #region 会员消费打印
        /// <summary>
        /// 会员消费打印
        /// </summary>
        /// <param name="sKInterID"></param>
        public void SetPrinMemberConsume(string sKInterID)
        {
            //获取配置
            string str = "select PrinterSpec,FPrinterPortID,Printer_COM,PrinterMode from Parameter_Pos";
            // Only the first Parameter_Pos row is used.
            DataTable dt = DataHelperLocal.GetDataTable(str);
            DataRow dr = dt.Rows[0];
            int i = CommFunc.ConvertDBNullToInt32(dr["PrinterSpec"]);
            // PrinterSpec 2 disables member consumption printing.
            if (i == 2) return;

            //获取打印数据
            string str1 = @"SELECT VIP_SpareJe.*, VIP_UserInfo.CardNo, VIP_UserInfo.UserName,VIP_UserInfo.Telephone, 
                          VIP_UserInfo.mSpareFs, VIP_UserInfo.mSpareJe, handlers.hazdm, handlers.hamc,ProductK.prmc,ProductK.FNumber
                        FROM VIP_SpareJe LEFT OUTER JOIN
                          VIP_UserInfo ON VIP_SpareJe.mVIPID = VIP_UserInfo.VIP_InterID LEFT OUTER JOIN
                          handlers ON VIP_SpareJe.mHandlersID = handlers.haID LEFT OUTER JOIN
                          ProductK ON VIP_SpareJe.FGoodsID = ProductK.FItemID
                        where VIP_SpareJe.KInterID = '" + SqlText(sKInterID) + "'";
            // Only PrinterSpec 0 prints, through MemberConsume.grf. Any other value except 2
            // returns after building the query without printing anything.
            if (i == 0)
            {
                //加载报表内容
                string sPrinReportName = Application.StartupPath + "\\Report\\MemberConsume.grf";
                // Replaces whatever template the shared Report held before.
                Report.LoadFromFile(sPrinReportName);
                Report.DetailGrid.Recordset.ConnectionString = DataHelperLocal.GetReporConStr();
                // The outer joins keep the VIP_SpareJe row even when the member, handler or
                // product row is missing; those columns then come back NULL.
                Report.DetailGrid.Recordset.QuerySQL = str1;
                Report.Print(false);
            }

        }
        #endregion

        #region 会员充值打印
        /// <param name="sKInterID"></param>
        /// <param name="mDataType">0：充值1：取现2：转账 3:次数充值</param>
        public void SetPrinMemberDeposit(string sKInterID,int mDataType)
        {
            //获取配置
            string str = "select PrinterSpec,FPrinterPortID,Printer_COM,PrinterMode,PrinNullRows from Parameter_Pos";
            // Only the first Parameter_Pos row is used.
            DataTable dt = DataHelperLocal.GetDataTable(str);
            DataRow dr = dt.Rows[0];
            // Parsed before the PrinterSpec check, so PrinNullRows must hold an integer even when
            // printing is disabled.
            int prinNullRows = Convert.ToInt32(dr["PrinNullRows"].ToString());

            int i = CommFunc.ConvertDBNullToInt32(dr["PrinterSpec"]);
            // PrinterSpec 2 disables top-up printing.
            if (i == 2) return;
            // Convert.ToInt32 throws on a NULL PrinterMode or FPrinterPortID, so both must be
            // filled.
            int iPrinterMode = Convert.ToInt32(dr["PrinterMode"]);
            int iPortID = Convert.ToInt32(dr["FPrinterPortID"]);

            //获取打印数据
            string str1 = @"SELECT VIP_SpareJe.*, VIP_UserInfo.CardNo, VIP_UserInfo.UserName, 
                              VIP_UserInfo.mSpareFs, VIP_UserInfo.mSpareJe, handlers.hazdm, handlers.hamc, 
                              PayTypeInfo.mpayname,ProductK.prmc,ProductK.FNumber
                        FROM VIP_SpareJe LEFT OUTER JOIN
                              VIP_UserInfo ON VIP_SpareJe.mVIPID = VIP_UserInfo.VIP_InterID LEFT OUTER JOIN
                              handlers ON VIP_SpareJe.mHandlersID = handlers.haID LEFT OUTER JOIN
                              PayTypeInfo ON VIP_SpareJe.FPayTypeID = PayTypeInfo.mpayid LEFT OUTER JOIN
                              ProductK ON VIP_SpareJe.FGoodsID = ProductK.FItemID
                        where VIP_SpareJe.KInterID = '" + SqlText(sKInterID) + "'";
            // PrinterSpec 0 prints through a report template bound to the same query; any other
            // spec continues to the port or GDI routes below.
            if (i == 0)
            {
                int pm = CommFunc.ConvertDBNullToInt32(dr["PrinterMode"]);
                string sPrinReportName = Application.StartupPath + "\\Report\\MemberDeposit.grf";
                // mDataType 3 uses MemberDepositTime.grf; 0, 1 and 2 share MemberDeposit.grf.
                if (mDataType == 3)
                    sPrinReportName = Application.StartupPath + "\\Report\\MemberDepositTime.grf";
                //加载报表内容
                Report.LoadFromFile(sPrinReportName);
                Report.DetailGrid.Recordset.ConnectionString = DataHelperLocal.GetReporConStr();
                Report.DetailGrid.Recordset.QuerySQL = str1;
                Report.Print(false);
            }
            else
            {
                // An empty port name at the end means nothing is printed on the port route.
                string str2 = "";
                // PrinterModes 2 to 4 choose a parallel port from the mode: 2 → LPT1, 4 → LPT3.
                if (iPrinterMode > 1 && iPrinterMode < 5)
                {
                    if (iPrinterMode < 5)
                    {
                        str2 = "LPT" + (iPrinterMode - 1).ToString().Trim();
                    }
                    else
                    {
                        str2 = "COM" + (iPrinterMode - 4).ToString().Trim();
                    }
                }
                else
                {
                    // Otherwise, port IDs 0 to 7 are used, but only when PrinterSpec is 1. The
                    // mapping matches setPrinPort: 0 → LPT1 and 3 → COM1.
                    if (i == 1 && iPortID < 8)
                    {
                        if (iPortID < 3)
                        {
                            str2 = "LPT" + (iPortID + 1).ToString().Trim();
                        }
                        else
                        {
                            // Serial ports are counted from ID 3, so 7 → COM5.
                            str2 = "COM" + (iPortID - 2).ToString().Trim();
                        }
                    }
                }

                // Port ID 8 takes precedence over any port name found above. The top-up slip then
                // goes to the GDI route, with the query text passed in as the value to store.
                if (iPortID == 8)
                {
                    //发送到打印数据
                    SetPrinMemberDocument(str1);
                }
                else
                {
                    // With no port name resolved (for example PrinterSpec 1 with a mode outside 2
                    // to 4 and a port ID above 8), the method ends without printing.
                    if (str2 != "")
                    {
                        // Only the first row is printed; the query must return at least one row
                        // for this indexer to succeed.
                        DataTable dt1 = DataHelperLocal.GetDataTable(str1);
                        DataRow dr1 = dt1.Rows[0];

                        int num = 10;

                        // A new port writer is opened for this slip.
                        POS.Class.Print Printer = new POS.Class.Print(str2);

                        string prnString = "";

                        // The port slip carries the same content and order as
                        // GetPrinMemberDocument, as plain text lines with a 10 ms pause after
                        // each.
                        prnString = "       会员充值小票";
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);
                        prnString = "*****************************";
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);

                        prnString = "会员卡号：" + dr1["CardNo"].ToString();
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);
                        prnString = "充值金额：" + CommFunc.ConvertDBNullToDecimal(dr1["mVIPSpareJe"]).ToString("#0.00");
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);
                        prnString = "付款方式：" + dr1["mpayname"].ToString();
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);
                        prnString = "充值后余额：" + CommFunc.ConvertDBNullToDecimal(dr1["mSpareJe"]).ToString("#0.00");
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);
                        prnString = "收 银 员：" + dr1["hamc"]?.ToString();
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);
                        prnString = "充值时间：" + dr1["mDate"]?.ToString();
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);
                        prnString = "******************************";
                        Printer.PrintLine(prnString);
                        System.Threading.Thread.Sleep(num);


                        prnString = "";
                        // Trailing empty lines, using the count parsed at the top of the method.
                        for (int ia = 1; ia <= prinNullRows; ia++)
                        {
                            Printer.PrintLine(prnString);
                            System.Threading.Thread.Sleep(num);
                        }
                    }
                }
            }

        }
        #endregion
    }
}
