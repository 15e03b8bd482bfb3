/*
 * Shows and saves the POS settings. On load the form fills its controls from the first row of the
 * Parameter_Pos and Parameter tables, lists the installed printers, reads the company name and
 * default printer from the INI file, and binds three grids: member price order, and two financial
 * interface grids whose columns are built from a text spec. On save, btnSave_Click checks the web
 * service address and some option combinations. It then writes every control back through
 * parameterised updates in A_SaveTable, stores the price order rows, reloads system parameters
 * through SysClass, passes the WeChat pay fields to WxPay.WxPayConfig and writes the INI values. A
 * column read in A_getParaPos is only kept on save if A_SaveParaPos also lists it.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
namespace POS
{
    public partial class frmParaSetup : Form
    {
        /// <summary>
        /// The constructor only builds the designer controls; all database and INI reads wait for
        /// the Load event.
        /// </summary>
        public frmParaSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 读入打印机、财务接口表格、前台参数和系统参数；getPrinter 先于 A_getParaPos，已保存的打印机才不被默认打印机覆盖
        /// </summary>
        private void frmParaSetup_Load(object sender, EventArgs e)
        {
            // Must run before the d2PayTypeInfo lookup below, because that column exists only once
            // setDataGrid has added it from the DGVs_SetText spec. With AutoGenerateColumns off,
            // these columns are the only ones the grids show, bound by their data property names.
            setDataGrid();
            getPrinter();
            // Copies the printer names getPrinter just put in cboPrinter, so the two calls must
            // stay in this order or cbPrintDevice stays empty.
            foreach (object name in cboPrinter.Items) cbPrintDevice.Items.Add(name);
            // SaveDefaultPrint writes this selection back under the same Printer/default key.
            cbPrintDevice.SelectedItem = API.IniReadValue("Printer", "default", API.sIniFile);
            txt_CorpName.Text = API.IniReadValue("Local", "UserCorp", API.sIniFile);
            // If either parameter table is empty, these loaders close the form and the grid
            // queries below still run first.
            A_getParaPos();
            A_getParaMain();
            // UNION ALL over the one-row Parameter_Pos gives three rows, FDataType 1, 2 and 3,
            // each with its stored order value. SaveVipPriceSet maps each FDataType back to the
            // same column.
            gridList.DataSource = DataHelperLocal.GetDataTable("select 1 as FDataType, mFVipPrice_Base as FOrderBy from Parameter_Pos"
                + " union all select 2, mFVipPrice_Prom from Parameter_Pos union all select 3, mFVipPrice_TDis from Parameter_Pos");
            // The cast relies on setDataGrid having created this column from a "cbox" spec entry.
            DataGridViewComboBoxColumn payType = (DataGridViewComboBoxColumn)DGV2.Columns["d2PayTypeInfo"];
            payType.DataSource = DataHelperLocal.GetDataTable("select mpayid, mpayname from PayTypeInfo");
            // The cell stores mpayid while the user sees mpayname from PayTypeInfo.
            payType.ValueMember = "mpayid";
            payType.DisplayMember = "mpayname";
            DGV1.AutoGenerateColumns = DGV2.AutoGenerateColumns = false;
            DGV1.DataSource = DataHelperLocal.GetDataTable("select * from t_FC_Interface where FDataType = 1");
            // FPayID is selected a second time as PayTypeInfo so the combobox column, bound to
            // PayTypeInfo, shows the pay name for the same id that the hidden d2FPayID column
            // holds.
            DGV2.DataSource = DataHelperLocal.GetDataTable("select *, FPayID as PayTypeInfo from t_FC_Interface where FDataType = 2");
        }

        /// <summary>
        /// Fills most controls on the form from the single Parameter_Pos row. It also sets
        /// SysVar.iStockID when the default storage row exists.
        /// </summary>
        private void A_getParaPos()
        {
            try
            {
                string sql = "select * from Parameter_Pos";
                DataTable dt = DataHelperLocal.GetDataTable(sql);
                // With no row the form closes, and return skips every assignment below.
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("前台参数表数据不存在!", "提示");
                    this.Close();
                    return;
                }
                DataRow dr = dt.Rows[0];
                // The ConvertDBNullTo* helpers take DBNull values, so a NULL column loads as 0,
                // false or an empty text and the fields after it are still filled.
                this.cboLedPort.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["LED_ComNeber"].ToString());
                // A stored index beyond a combobox's item count, or a value outside a
                // NumericUpDown's Minimum and Maximum, throws ArgumentOutOfRangeException. The
                // catch at the end shows the message, and every control after the failing one
                // keeps its designer value.
                this.cboPrinterSpec.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PrinterSpec"].ToString());
                this.cboLedType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["LED_Type"].ToString());
                this.cboOpenCashbox.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["MoneyBoxOut"].ToString());
                this.cboBaudRate.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["LED_ComMode"].ToString());
                this.cboPrinterPort.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["FPrinterPortID"].ToString());
                this.cboPrinCodeMode.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PrinCodeMode"].ToString());
                this.cboPrinVIPInfo.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PrinVIPInfo"].ToString());
                this.cboPaperSpec.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PrinPaperSpec"].ToString());
                this.cboYwyInfo.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PrinYwyInfo"].ToString());
                this.cboPrinMode.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PrinMode"].ToString());
                this.cboUserInfo.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PrinUserInfo"].ToString());
                this.cboPayType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PayType"].ToString());
                this.cboPrinterMode.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["PrinterMode"].ToString());
                this.cboSysStyle.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFSysStyle"].ToString());
                this.cboCustShowSpec.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["CustShowSpec"].ToString());
                this.cbomFScaleSpPrice.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFScaleSpPrice"]);
                this.cboGetCoupon.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFiled_05"]);
                this.cboGetRightType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFGetRightType"]);
                this.cboCodeBarVerify.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFCodeBarVerify"]);
                this.cbomFTradeType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFTradeType"]);
                this.cbomFMemberRmoFlag.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFMemberRmoFlag"]);
                this.cbomFScaleVipPrice.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFScaleVipPrice"]);
                this.cbomFCardReaderID.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFCardReaderID"]);
                this.chb_mFGetLargessKey.Checked = CommFunc.ConvertDBNullToBool(dr["mFGetLargessKey"]);
                this.cbm_mFUpdataType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFUpdataType"]);

                this.nud_mVIP_minJe.Value = CommFunc.ConvertDBNullToDecimal(dr["mVIP_minJe"].ToString());
                this.nudNullRows.Value = CommFunc.ConvertDBNullToInt32(dr["PrinNullRows"].ToString());
                this.nudNullRowsH.Value = CommFunc.ConvertDBNullToInt32(dr["PrinNullRowsH"].ToString());
                this.txtPosNumber.Text = CommFunc.ConvertDBNullToString(dr["mFPosNumber"]);
                this.cboFfinanceID.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["FfinanceID"].ToString());
                this.chkMergedRowFlag.Checked = CommFunc.ConvertDBNullToBool(dr["mFMergedRowFlag"]);
                this.chkFchkFinanceAccount.Checked = CommFunc.ConvertDBNullToBool(dr["mFchkFinanceAccount"]);
                // Only scale types 0 to 2 are applied. For example, a stored 5 is skipped and the
                // combobox keeps its designer selection.
                if (CommFunc.ConvertDBNullToInt32(dr["mFScaleType"].ToString()) < 3)
                this.cmbmFScaleType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFScaleType"].ToString());
                // Resets to the first baud rate item; the loop further down replaces it when a
                // stored value matches an item's text.
                this.cmbmFBaudRate.SelectedIndex = 0;
                cmbmFUPOS_Type.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFUPOS_Type"].ToString());
                this.txtUPOSNumber.Text = CommFunc.ConvertDBNullToString(dr["mFUPOSNumber"].ToString());
                this.cboUPOSComPort.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFUPOSComPort"].ToString());
                this.nudComBaudRate.Value = CommFunc.ConvertDBNullToInt32(dr["mFUPOSComBaudRate"].ToString());
                this.nudComTimeOut.Value = CommFunc.ConvertDBNullToInt32(dr["mFUPOSComTimeOut"].ToString());
                this.nud_mFUpdataQty.Value = CommFunc.ConvertDBNullToInt32(dr["mFUpdataQty"]);

                this.nudFCustdispLeft.Value = CommFunc.ConvertDBNullToInt32(dr["mFCstShow_Left"]);
                this.nudFCustdispTop.Value = CommFunc.ConvertDBNullToInt32(dr["mFCstShow_Top"]);
                this.nudFCustdispHeight.Value = CommFunc.ConvertDBNullToInt32(dr["mFCstShow_Height"]);
                this.nudFCustdispWidth.Value = CommFunc.ConvertDBNullToInt32(dr["mFCstShow_Width"]);
                this.txtmFCstShow_Show.Text = CommFunc.ConvertDBNullToString(dr["mFCstShow_Show"]);
                this.chbmFCstShow_Flag.Checked = CommFunc.ConvertDBNullToBool(dr["mFCstShow_Flag"]);
                this.chbRebateCvtFlag.Checked = CommFunc.ConvertDBNullToBool(dr["mFRebateCvtFlag"]);

                this.cbo_mFLgDisFlag.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFLgDisFlag"]);
                this.chb_mFiled_03.Checked = CommFunc.ConvertDBNullToBool(dr["mFiled_03"]);
                this.chb_mFiled_04.Checked = CommFunc.ConvertDBNullToBool(dr["mFiled_04"]);
                this.chb_mFLookName.Checked = CommFunc.ConvertDBNullToBool(dr["mFLookName"]);
                this.chb_mFGetVipPhone.Checked = CommFunc.ConvertDBNullToBool(dr["mFGetVipPhone"]);

                this.chb_mFBrokenNetCls.Checked = CommFunc.ConvertDBNullToBool(dr["mFBrokenNetCls"]);
                this.chb_mFReduceType.Checked = CommFunc.ConvertDBNullToBool(dr["mFReduceType"]);

                this.chb_mFMallBillFlag.Checked = CommFunc.ConvertDBNullToBool(dr["mFMallBillFlag"]);
                this.chb_Promo_AgioBZ.Checked = CommFunc.ConvertDBNullToBool(dr["Promo_AgioBZ"]);
                this.chb_PAgio_AgioBZ.Checked = CommFunc.ConvertDBNullToBool(dr["PAgio_AgioBZ"]);

                this.cmb_mFSelLgType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFSelLgType"]);
                this.cmb_mFSelPayType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFSelPayType"]);
                this.cmb_mFSendPayAmt.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFSendPayAmt"]);
                this.chb_mFMallPrinFlag.Checked = CommFunc.ConvertDBNullToBool(dr["mFMallPrinFlag"]);
                this.chb_mFRefundPosFlag.Checked = CommFunc.ConvertDBNullToBool(dr["mFRefundPosFlag"]);
                this.nud_mFBillPrintPcs.Value = CommFunc.ConvertDBNullToInt32(dr["mFBillPrintPcs"]);
                this.nud_mFAutoDeletePosDays.Value = CommFunc.ConvertDBNullToInt32(dr["mFAutoDeletePosDays"]);

                this.cmomFPay_type.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFPay_type"]);
                this.txtMCHID.Text = CommFunc.ConvertDBNullToString(dr["mFPay_storeid"]);
                this.txtAPPID.Text = CommFunc.ConvertDBNullToString(dr["mFPay_appid"]);
                this.txtKEY.Text = CommFunc.ConvertDBNullToString(dr["mFPay_appkey"]);
                this.txtShopID.Text = CommFunc.ConvertDBNullToString(dr["mFPay_shopid"]);
                this.txtFPay_endor_sn.Text = CommFunc.ConvertDBNullToString(dr["mFPay_endor_sn"]);
                this.txtFPay_vendor_key.Text = CommFunc.ConvertDBNullToString(dr["mFPay_vendor_key"]);
                this.txtFPay_activate_code.Text = CommFunc.ConvertDBNullToString(dr["mFPay_activate_code"]);
                this.txtmFPay_XJL_Code.Text = CommFunc.ConvertDBNullToString(dr["mFPay_XJL_Code"]);
                this.txtmFPay_XJL_Key.Text = CommFunc.ConvertDBNullToString(dr["mFPay_XJL_Key"]);
                this.nu_mFDcPointQty.Value = CommFunc.ConvertDBNullToInt32(dr["mFDcPointQty"]);
                this.nud_mFMPayRtTime.Value = CommFunc.ConvertDBNullToInt32(dr["mFMPayRtTime"]);

                this.cbomFShowGoodsList.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFShowGoodsList"]);
                this.cmb_mFClassBillType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFClassBillType"]);
                this.nud_PosTemp_Max.Value = CommFunc.ConvertDBNullToInt32(dr["PosTemp_Max"]);
                this.txtWebServiceUrl.Text = CommFunc.ConvertDBNullToString(dr["FWebServiceUrl"]);
                this.cmb_mVIP_LocaType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mVIP_LocaType"]);
                this.cmb_FSetClassType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["FSetClassType"]);
                this.cbo_FSelEmpType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["FSelEmpType"]);

                this.cmb_mFIntegralFlag.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFIntegralFlag"]);
                this.nu_mFDcPointQtyUn.Value = CommFunc.ConvertDBNullToInt32(dr["mFDcPointQtyUn"]);

                this.cbo_mFGetherType.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mFGetherType"]);
                this.cbx_dfPayment.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["mDefaultPaymentType"]);

                string mMerchantCode = CommFunc.ConvertDBNullToString(dr["mMerchantCode"]);
                if (!string.IsNullOrEmpty(mMerchantCode))
                    this.txt_MerchantCode.Text = mMerchantCode;

                this.txt_terminalId.Text = CommFunc.ConvertDBNullToString(dr["mTerminalId"]);
                this.txt_storeId.Text = CommFunc.ConvertDBNullToString(dr["mPAStoreId"]);

                // Selects the item whose text equals the stored baud rate. For example, a stored
                // 9600 picks an item reading "9600", and with no match the index stays 0.
                for (int i = 0; i < this.cmbmFBaudRate.Items.Count; i++)
                {
                    if (this.cmbmFBaudRate.Items[i].ToString() == CommFunc.ConvertDBNullToString(dr["mFBaudRate"].ToString()))
                    {
                        this.cmbmFBaudRate.SelectedIndex = i;
                        break;
                    }
                }
                // Stored values below 2, including NULL read as 0, are put into the combobox text
                // directly instead of being matched to an item.
                if (CommFunc.ConvertDBNullToInt32(dr["mFBaudRate"].ToString()) < 2)
                    this.cmbmFBaudRate.Text = CommFunc.ConvertDBNullToString(dr["mFBaudRate"].ToString());

                this.txtmFScalePort.Text = dr["mFScalePort"].ToString();
                this.txtPrinTitle1.Text = dr["PrinTitle1"].ToString();
                this.txtPrinTitle2.Text = dr["PrinTitle2"].ToString();
                this.txtFooter1.Text = dr["PrinFooter1"].ToString();
                this.txtFooter2.Text = dr["PrinFooter2"].ToString();
                this.cboPrinter.Text = dr["Printer_COM"].ToString();
                this.chkmFullScreeFlag.Checked = CommFunc.ConvertDBNullToBool(dr["mFullScreeFlag"]);
                // A NULL column comes as DBNull (not null) and selects the first item.
                if (dr["mFPrDecimal"] == DBNull.Value)
                {
                    this.cbomFPrDecimal.SelectedIndex = 0;
                }
                else
                {
                    // Convert.ToInt32 of non-numeric text throws FormatException, which the catch
                    // below reports.
                    this.cbomFPrDecimal.SelectedIndex = Convert.ToInt32(dr["mFPrDecimal"].ToString());
                }
                // Tag keeps the storage id as an int. A_SaveParaPos reads it back from here for
                // DefaultStBm.
                this.txtStock.Tag = CommFunc.ConvertDBNullToInt32(dr["DefaultStBm"]);
                if (this.txtStock.Tag.ToString() != "")
                {
                    sql = "select * from Storage where stid =" + this.txtStock.Tag;
                    // The storage name and SysVar.iStockID are set only when a Storage row with
                    // this stid exists; otherwise the text box keeps its previous text.
                    DataTable dtstock = DataHelperLocal.GetDataTable(sql);
                    if (dtstock.Rows.Count > 0)
                    {
                        DataRow drstock = dtstock.Rows[0];
                        this.txtStock.Text = drstock["stmc"].ToString();
                        SysVar.iStockID = CommFunc.ConvertDBNullToInt32(this.txtStock.Tag);
                    }
                }
                if (cbomFTradeType.SelectedIndex == 1)
                {
                    // With trade type index 1, clearing Parent detaches tctScale from the form, so
                    // the scale settings are not shown.
                    this.tctScale.Parent = null;
                }

            }
            catch (Exception ep)
            {
                // Any exception ends the load at the failing field and only its message is shown.
                MessageBox.Show(ep.Message);
            }
        }

        /// <summary>
        /// Loads four controls from the first row of the Parameter table. An empty table closes the
        /// form as in A_getParaPos, and A_SaveParaMain writes the same four columns back.
        /// </summary>
        private void A_getParaMain()
        {
            try
            {
                string sql = "select * from Parameter";
                DataTable dt = DataHelperLocal.GetDataTable(sql);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("参数表数据不存在!", "提示");
                    this.Close();
                    return;
                }
                DataRow dr = dt.Rows[0];
                // As in A_getParaPos, a NULL column loads as 0.
                this.cboBalanceMode.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["BalanceMode"]);
                this.cboScaleConvert.SelectedIndex = CommFunc.ConvertDBNullToInt32(dr["FScaleConvert"]);
                this.txtBalanceInfo.Text = dr["BalanceInfo"].ToString();
                this.chb_mVIP_Link.Checked = CommFunc.ConvertDBNullToBool(dr["mVIP_Link"]);
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message);
            }
        }

        /// <summary>
        /// 获取指定类型打印机
        /// </summary>
        private void getPrinter()
        {

            //获取当前计算机能够打印机名称列表
            var docPrinter = new PrintDocument();

            // InstalledPrinters yields each printer name as a string, and these become the
            // combobox items.
            foreach (var nameStr in PrinterSettings.InstalledPrinters)
            {

                cboPrinter.Items.Add(nameStr);
            }
            string defaultPrinter = docPrinter.PrinterSettings.PrinterName;
            // A new PrintDocument's settings name the system default printer, so this text shows
            // until A_getParaPos replaces it with Printer_COM.
            cboPrinter.Text = docPrinter.PrinterSettings.PrinterName;
        }

        /// <summary>
        /// Builds the grid columns from DGVs_SetText. Each line is "GridName:col;col;…" and each
        /// col is comma-separated: name, caption, width, column type, table column, and an optional
        /// sixth flag.
        /// </summary>
        private void setDataGrid()
        {
            foreach (var dgvInfo in DGVs_SetText())
            {
                // The split in DGVs_SetText leaves empty entries (see there), and these are
                // skipped.
                if (dgvInfo.Trim() == "")
                {
                    continue;
                }
                var info = dgvInfo.Split(':');
                // Searches child controls at any depth by name; a name with no control is skipped.
                var contList = base.Controls.Find(info[0], true);
                if (contList.Length == 0)
                {
                    continue;
                }
                DataGridView dgv = (contList.First() as DataGridView);
                // Takes the column list after the first colon.
                var columnsInfo = info[1].Split(';');
                foreach (var dataColumn in columnsInfo)
                {
                    if (dataColumn.Trim() == "")
                    {
                        continue;
                    }
                    var dc = dataColumn.Split(',');   //Name,DataPropertyName,Width,columnType,HeaderText
                    // Five fields give a visible column; for example "d1FName,参数名称,140,text,FName"
                    // is shown. Entries with any other field count than 5 or 6 are ignored.
                    if (dc.Count() == 5)
                    {
                        dgv.Columns.Add(CommDataGridViewColumn.setDataGridViewColumn(dc[3], dc[0], dc[1], CommFunc.ConvertDBNullToInt32(dc[2]), true, dc[4]));
                    }
                    else if (dc.Count() == 6)
                    {
                        // A sixth field of "false" adds the column and then hides it. Any other
                        // sixth value is passed on to setDataGridViewColumn as an extra argument.
                        if (dc[5] == "false")
                        {
                            dgv.Columns.Add(CommDataGridViewColumn.setDataGridViewColumn(dc[3], dc[0], dc[1], CommFunc.ConvertDBNullToInt32(dc[2]), true, dc[4]));
                            // The new column is looked up by the first field, so that field has to
                            // be the column's name in the grid.
                            dgv.Columns[dc[0]].Visible = false;
                        }
                        else
                        {
                            dgv.Columns.Add(CommDataGridViewColumn.setDataGridViewColumn(dc[3], dc[0], dc[1], CommFunc.ConvertDBNullToInt32(dc[2]), true, dc[4], dc[5]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one spec line per grid for setDataGrid. DGV1 gets nine columns, six of them
        /// hidden, leaving FName, FVales and FRemark visible. DGV2 gets eleven columns, four of
        /// them hidden.
        /// </summary>
        private string[] DGVs_SetText()
        {
            string[] dgvsText = null;
            string sqlText = "";
            sqlText += "\r\nDGV1";
            sqlText += ":d1FItemID,序号,60,text,FItemID,false";
            sqlText += ";d1FPayID,结算类型ID,90,text,FPayID,false";
            sqlText += ";d1FCode,参数编码,140,text,FCode,false";
            sqlText += ";d1FChecked,是否可修改,80,chk,FChecked,false";
            sqlText += ";d1FName,参数名称,140,text,FName";
            sqlText += ";d1FVales,参数值,160,text,FVales";
            sqlText += ";d1FRemark,参数说明,140,text,FRemark";
            sqlText += ";d1FDatatype,参数类型,120,text,FDatatype,false";
            sqlText += ";d1FExplanation,摘要,120,text,FExplanation,false";
            sqlText += "\r\nDGV2";
            sqlText += ":d2FItemID,序号,60,text,FItemID,false";
            sqlText += ";d2FPayID,结算类型ID,100,text,FPayID,false";
            // A "cbox" column bound to PayTypeInfo; frmParaSetup_Load finds it by this name and
            // gives it the PayTypeInfo list.
            sqlText += ";d2PayTypeInfo,结算类型,100,cbox,PayTypeInfo";
            sqlText += ";d2FCode,结算方式,100,text,FCode";
            sqlText += ";d2FName,票据类型,120,text,FName";
            sqlText += ";d2FVales,本方银行帐号,150,text,FVales";
            sqlText += ";d2FChecked,是否可修改,80,chk,FChecked";
            sqlText += ";d2FIsDetail,是否交款明细,90,chk,FIsDetail";
            sqlText += ";d2FExplanation,摘要,100,text,FExplanation";
            sqlText += ";d2FRemark,备注,80,text,FRemark,false";
            sqlText += ";d2FDatatype,参数类型,120,text,FDatatype,false";
            // Splitting on '\r' and '\n' separately turns "\r\nDGV1:…\r\nDGV2:…" into "", "",
            // "DGV1:…", "", "DGV2:…". That is why setDataGrid skips blank entries.
            dgvsText = sqlText.Split("\r\n".ToCharArray());
            return dgvsText;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //保存数据；出错时提示并返回 false
        private bool SaveVipPriceSet()
        {
            string strSql = "";
            int iFDataType = 0;
            int iFOrderBy = 0;

            try
            {
                for (int i = 0; i < gridList.Rows.Count; i++)
                {
                    iFDataType = CommFunc.ConvertDBNullToInt32(gridList.Rows[i].Cells["FDataType"].Value);
                    iFOrderBy = CommFunc.ConvertDBNullToInt32(gridList.Rows[i].Cells["FOrderBy"].Value);

                    if (iFDataType == 1) //零售价
                    {
                        strSql = string.Format("Update Parameter_Pos Set mFVipPrice_Base = {0}", iFOrderBy);
                    }
                    else if (iFDataType == 2) //促销价
                    {
                        strSql = string.Format("Update Parameter_Pos Set mFVipPrice_Prom = {0}", iFOrderBy);
                    }
                    else if (iFDataType == 3) //会员等级单品价
                    {
                        strSql = string.Format("Update Parameter_Pos Set mFVipPrice_TDis = {0}", iFOrderBy);
                    }
                    DataHelperLocal.ExecuteSQL(strSql);
                }
                return true;
            }
            catch (Exception ef)
            { 
                // Returning false lets btnSave_Click stop before the SysClass reload, the WeChat
                // values and the INI writes.
                MessageBox.Show(ef.Message);
                return false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty address is refused here, which also keeps the Substring calls below
                // from running on an empty string.
                if (this.txtWebServiceUrl.Text == "")
                {
                    MessageBox.Show("后台登录地址不能为空!");
                    return;
                }

                // Update type index 1 cannot be combined with member chain indexes 3 or 4.
                if (cbm_mFUpdataType.SelectedIndex == 1 && (cbomFMemberRmoFlag.SelectedIndex == 3 || cbomFMemberRmoFlag.SelectedIndex == 4))  //平台会员
                {
                    MessageBox.Show("会员连锁方式为平台会员时，不能选择批量上传数据!");
                    return;
                }

                string strAddr = CommFunc.ConvertDBNullToString(this.txtWebServiceUrl.Text);
                var strFlag = strAddr.Substring(strAddr.Length - 1, 1);
                if (strFlag == "/")
                    strAddr = strAddr.Substring(0, strAddr.Length - 1);
                // An address of only "/" is empty now and is refused as a wrong address too.
                strFlag = strAddr == "" ? "/" : strAddr.Substring(strAddr.Length - 1, 1);

                if (strFlag == "/")
                {
                    MessageBox.Show("请填写正确的后台登录地址!");
                    return;
                }

                // Pay type index 10 needs a terminal id before saving.
                if (cmomFPay_type.SelectedIndex == 10 && string.IsNullOrEmpty(txt_terminalId.Text))
                {
                    MessageBox.Show("请注册设备!");
                    return;
                }

                // The trimmed address goes back into the text box before A_SaveParaPos reads it
                // for FWebServiceUrl.
                this.txtWebServiceUrl.Text = strAddr;

                // The Pos and main parameters are saved first, and the member price rules after
                // them. The SysClass reload and the WeiXin and INI writes only run once these
                // calls have succeeded.
                A_SaveParaPos();
                A_SaveParaMain();

                if (!SaveVipPriceSet()) return;

                SysClass sysClass = new SysClass();
                sysClass.SetLedPara();
                sysClass.GetSysPara();
                A_setWeiXinPara();
                API.IniWriteValue("Local", "UserCorp", this.txt_CorpName.Text, API.sIniFile);
                SaveDefaultPrint();

                MessageBox.Show("保存成功！");
            }
            catch (SqlException ef)
            {
                // Only SqlException is caught here; any other exception from the save calls leaves
                // this handler uncaught.
                MessageBox.Show("错误：" + ef.Message);
            }
        }

        private void SaveDefaultPrint()
        {
            // With no printer selected, the INI default is left as it was.
            if (cbPrintDevice.SelectedItem != null)
            {
                string deviceCode = cbPrintDevice.SelectedItem.ToString();
                API.IniWriteValue("Printer", "default", deviceCode, API.sIniFile);
            }
        }

        /// <summary>
        /// 保存前台参数：A_getParaPos 读入的每一列从同一控件写回 Parameter_Pos
        /// </summary>
        private void A_SaveParaPos()
        {
            // Pairs each Parameter_Pos column with the control A_getParaPos filled from it.
            // Comboboxes save SelectedIndex, check boxes a bool, and NumericUpDowns an int, except
            // mVIP_minJe which stays decimal. mFPosNumber and mFBaudRate save the number read from
            // text, and DefaultStBm saves the storage id kept in txtStock.Tag.
            A_SaveTable("Parameter_Pos",
                "LED_ComNeber", cboLedPort.SelectedIndex, "PrinterSpec", cboPrinterSpec.SelectedIndex, "LED_Type", cboLedType.SelectedIndex,
                "MoneyBoxOut", cboOpenCashbox.SelectedIndex, "LED_ComMode", cboBaudRate.SelectedIndex, "FPrinterPortID", cboPrinterPort.SelectedIndex,
                "PrinCodeMode", cboPrinCodeMode.SelectedIndex, "PrinVIPInfo", cboPrinVIPInfo.SelectedIndex, "PrinPaperSpec", cboPaperSpec.SelectedIndex,
                "PrinYwyInfo", cboYwyInfo.SelectedIndex, "PrinMode", cboPrinMode.SelectedIndex, "PrinUserInfo", cboUserInfo.SelectedIndex,
                "PayType", cboPayType.SelectedIndex, "PrinterMode", cboPrinterMode.SelectedIndex, "mFSysStyle", cboSysStyle.SelectedIndex,
                "CustShowSpec", cboCustShowSpec.SelectedIndex, "mFScaleSpPrice", cbomFScaleSpPrice.SelectedIndex, "mFiled_05", cboGetCoupon.SelectedIndex,
                "mFGetRightType", cboGetRightType.SelectedIndex, "mFCodeBarVerify", cboCodeBarVerify.SelectedIndex, "mFTradeType", cbomFTradeType.SelectedIndex,
                "mFMemberRmoFlag", cbomFMemberRmoFlag.SelectedIndex, "mFScaleVipPrice", cbomFScaleVipPrice.SelectedIndex, "mFCardReaderID", cbomFCardReaderID.SelectedIndex,
                "mFGetLargessKey", chb_mFGetLargessKey.Checked, "mFUpdataType", cbm_mFUpdataType.SelectedIndex, "mVIP_minJe", nud_mVIP_minJe.Value,
                "PrinNullRows", (int)nudNullRows.Value, "PrinNullRowsH", (int)nudNullRowsH.Value, "mFPosNumber", CommFunc.ConvertDBNullToInt32(txtPosNumber.Text),
                "FfinanceID", cboFfinanceID.SelectedIndex, "mFMergedRowFlag", chkMergedRowFlag.Checked, "mFchkFinanceAccount", chkFchkFinanceAccount.Checked,
                "mFScaleType", cmbmFScaleType.SelectedIndex, "mFUPOS_Type", cmbmFUPOS_Type.SelectedIndex, "mFUPOSNumber", txtUPOSNumber.Text,
                "mFUPOSComPort", cboUPOSComPort.SelectedIndex, "mFUPOSComBaudRate", (int)nudComBaudRate.Value, "mFUPOSComTimeOut", (int)nudComTimeOut.Value,
                "mFUpdataQty", (int)nud_mFUpdataQty.Value, "mFCstShow_Left", (int)nudFCustdispLeft.Value, "mFCstShow_Top", (int)nudFCustdispTop.Value,
                "mFCstShow_Height", (int)nudFCustdispHeight.Value, "mFCstShow_Width", (int)nudFCustdispWidth.Value, "mFCstShow_Show", txtmFCstShow_Show.Text,
                "mFCstShow_Flag", chbmFCstShow_Flag.Checked, "mFRebateCvtFlag", chbRebateCvtFlag.Checked, "mFLgDisFlag", cbo_mFLgDisFlag.SelectedIndex,
                "mFiled_03", chb_mFiled_03.Checked, "mFiled_04", chb_mFiled_04.Checked, "mFLookName", chb_mFLookName.Checked,
                "mFGetVipPhone", chb_mFGetVipPhone.Checked, "mFBrokenNetCls", chb_mFBrokenNetCls.Checked, "mFReduceType", chb_mFReduceType.Checked,
                "mFMallBillFlag", chb_mFMallBillFlag.Checked, "Promo_AgioBZ", chb_Promo_AgioBZ.Checked, "PAgio_AgioBZ", chb_PAgio_AgioBZ.Checked,
                "mFSelLgType", cmb_mFSelLgType.SelectedIndex, "mFSelPayType", cmb_mFSelPayType.SelectedIndex, "mFSendPayAmt", cmb_mFSendPayAmt.SelectedIndex,
                "mFMallPrinFlag", chb_mFMallPrinFlag.Checked, "mFRefundPosFlag", chb_mFRefundPosFlag.Checked, "mFBillPrintPcs", (int)nud_mFBillPrintPcs.Value,
                "mFAutoDeletePosDays", (int)nud_mFAutoDeletePosDays.Value, "mFPay_type", cmomFPay_type.SelectedIndex, "mFPay_storeid", txtMCHID.Text,
                "mFPay_appid", txtAPPID.Text, "mFPay_appkey", txtKEY.Text, "mFPay_shopid", txtShopID.Text,
                "mFPay_endor_sn", txtFPay_endor_sn.Text, "mFPay_vendor_key", txtFPay_vendor_key.Text, "mFPay_activate_code", txtFPay_activate_code.Text,
                "mFPay_XJL_Code", txtmFPay_XJL_Code.Text, "mFPay_XJL_Key", txtmFPay_XJL_Key.Text, "mFDcPointQty", (int)nu_mFDcPointQty.Value,
                "mFMPayRtTime", (int)nud_mFMPayRtTime.Value, "mFShowGoodsList", cbomFShowGoodsList.SelectedIndex, "mFClassBillType", cmb_mFClassBillType.SelectedIndex,
                "PosTemp_Max", (int)nud_PosTemp_Max.Value, "FWebServiceUrl", txtWebServiceUrl.Text, "mVIP_LocaType", cmb_mVIP_LocaType.SelectedIndex,
                "FSetClassType", cmb_FSetClassType.SelectedIndex, "FSelEmpType", cbo_FSelEmpType.SelectedIndex, "mFIntegralFlag", cmb_mFIntegralFlag.SelectedIndex,
                "mFDcPointQtyUn", (int)nu_mFDcPointQtyUn.Value, "mFGetherType", cbo_mFGetherType.SelectedIndex, "mDefaultPaymentType", cbx_dfPayment.SelectedIndex,
                "mMerchantCode", txt_MerchantCode.Text, "mTerminalId", txt_terminalId.Text, "mPAStoreId", txt_storeId.Text,
                "mFBaudRate", CommFunc.ConvertDBNullToInt32(cmbmFBaudRate.Text), "mFScalePort", txtmFScalePort.Text, "PrinTitle1", txtPrinTitle1.Text,
                "PrinTitle2", txtPrinTitle2.Text, "PrinFooter1", txtFooter1.Text, "PrinFooter2", txtFooter2.Text,
                "Printer_COM", cboPrinter.Text, "mFullScreeFlag", chkmFullScreeFlag.Checked, "mFPrDecimal", cbomFPrDecimal.SelectedIndex,
                "DefaultStBm", CommFunc.ConvertDBNullToInt32(txtStock.Tag));
        }

        /// <summary>
        /// 保存系统参数：A_getParaMain 读入的列写回 Parameter
        /// </summary>
        private void A_SaveParaMain()
        {
            // Writes back the four Parameter columns that A_getParaMain reads.
            A_SaveTable("Parameter", "BalanceMode", cboBalanceMode.SelectedIndex, "FScaleConvert", cboScaleConvert.SelectedIndex,
                "BalanceInfo", txtBalanceInfo.Text, "mVIP_Link", chb_mVIP_Link.Checked);
        }

        /// <summary>
        /// 按“列名, 值, 列名, 值…”更新参数表（只有一行）
        /// </summary>
        private static void A_SaveTable(string table, params object[] values)
        {
            // Builds "update T set a = @a, b = @b…" with no WHERE clause, so every row of the
            // table gets the values. For example, ("Parameter", "BalanceMode", 1, "mVIP_Link",
            // true) gives "update Parameter set BalanceMode = @BalanceMode, mVIP_Link =
            // @mVIP_Link" with two parameters.
            string sets = "";
            // Integer division pairs the values, so a trailing unpaired value is left out.
            SqlParameter[] pars = new SqlParameter[values.Length / 2];
            for (int i = 0; i < pars.Length; i++)
            {
                sets += (i == 0 ? "" : ", ") + values[2 * i] + " = @" + values[2 * i];
                // Each name serves as both the SQL column and the parameter name, so every even
                // position must be a plain column name. The parameter's type is inferred from the
                // boxed value.
                pars[i] = new SqlParameter("@" + values[2 * i], values[2 * i + 1]);
            }
            DataHelperLocal.ExecuteSQL("update " + table + " set " + sets, pars);
        }

        /// <summary>
        /// 把微信支付的公众账号ID、商户号、密钥和门店号交给微信支付的配置 WxPay.WxPayConfig
        /// </summary>
        private void A_setWeiXinPara()
        {
            // Sets the static WxPay.WxPayConfig fields from the text boxes. This only happens
            // after the database save and the SysClass reload in btnSave_Click have succeeded.
            WxPay.WxPayConfig.APPID = txtAPPID.Text;
            WxPay.WxPayConfig.MCHID = txtMCHID.Text;
            WxPay.WxPayConfig.KEY = txtKEY.Text;
            WxPay.WxPayConfig.SHOPID = txtShopID.Text;
        }
    }
}
