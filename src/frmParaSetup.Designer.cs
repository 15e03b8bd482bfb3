namespace POS
{
    partial class frmParaSetup
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabBasic = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPosNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_CorpName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtWebServiceUrl = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtStock = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboSysStyle = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbomFTradeType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cboGetRightType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbomFShowGoodsList = new System.Windows.Forms.ComboBox();
            this.chkmFullScreeFlag = new System.Windows.Forms.CheckBox();
            this.chb_mFLookName = new System.Windows.Forms.CheckBox();
            this.chb_mFBrokenNetCls = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbm_mFUpdataType = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nud_mFUpdataQty = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.cbo_mFGetherType = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.nud_mFAutoDeletePosDays = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.nud_PosTemp_Max = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.cmb_FSetClassType = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cmb_mFClassBillType = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbo_FSelEmpType = new System.Windows.Forms.ComboBox();
            this.tabSale = new System.Windows.Forms.TabPage();
            this.label17 = new System.Windows.Forms.Label();
            this.cbomFPrDecimal = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.nu_mFDcPointQty = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.nu_mFDcPointQtyUn = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.cboPayType = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cbx_dfPayment = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cmb_mFSelPayType = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmb_mFSendPayAmt = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cmb_mFSelLgType = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cbo_mFLgDisFlag = new System.Windows.Forms.ComboBox();
            this.chkMergedRowFlag = new System.Windows.Forms.CheckBox();
            this.chb_mFRefundPosFlag = new System.Windows.Forms.CheckBox();
            this.chb_mFGetLargessKey = new System.Windows.Forms.CheckBox();
            this.chb_mFReduceType = new System.Windows.Forms.CheckBox();
            this.chb_Promo_AgioBZ = new System.Windows.Forms.CheckBox();
            this.chb_PAgio_AgioBZ = new System.Windows.Forms.CheckBox();
            this.chb_mFiled_03 = new System.Windows.Forms.CheckBox();
            this.chb_mFiled_04 = new System.Windows.Forms.CheckBox();
            this.label26 = new System.Windows.Forms.Label();
            this.gridList = new System.Windows.Forms.DataGridView();
            this.FDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FOrderBy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPrint = new System.Windows.Forms.TabPage();
            this.label27 = new System.Windows.Forms.Label();
            this.cboPrinterSpec = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.cboPrinterMode = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cboPrinterPort = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.cboPrinter = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.cbPrintDevice = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.cboPaperSpec = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cboPrinMode = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.nud_mFBillPrintPcs = new System.Windows.Forms.NumericUpDown();
            this.label35 = new System.Windows.Forms.Label();
            this.nudNullRowsH = new System.Windows.Forms.NumericUpDown();
            this.label36 = new System.Windows.Forms.Label();
            this.nudNullRows = new System.Windows.Forms.NumericUpDown();
            this.label37 = new System.Windows.Forms.Label();
            this.cboPrinCodeMode = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.cboUserInfo = new System.Windows.Forms.ComboBox();
            this.label39 = new System.Windows.Forms.Label();
            this.cboYwyInfo = new System.Windows.Forms.ComboBox();
            this.label40 = new System.Windows.Forms.Label();
            this.cboPrinVIPInfo = new System.Windows.Forms.ComboBox();
            this.label41 = new System.Windows.Forms.Label();
            this.txtPrinTitle1 = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.txtPrinTitle2 = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.txtFooter1 = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.txtFooter2 = new System.Windows.Forms.TextBox();
            this.chb_mFMallPrinFlag = new System.Windows.Forms.CheckBox();
            this.chb_mFMallBillFlag = new System.Windows.Forms.CheckBox();
            this.tabDevice = new System.Windows.Forms.TabPage();
            this.label45 = new System.Windows.Forms.Label();
            this.cboOpenCashbox = new System.Windows.Forms.ComboBox();
            this.label46 = new System.Windows.Forms.Label();
            this.cboLedType = new System.Windows.Forms.ComboBox();
            this.label47 = new System.Windows.Forms.Label();
            this.cboLedPort = new System.Windows.Forms.ComboBox();
            this.label48 = new System.Windows.Forms.Label();
            this.cboBaudRate = new System.Windows.Forms.ComboBox();
            this.label49 = new System.Windows.Forms.Label();
            this.cbomFCardReaderID = new System.Windows.Forms.ComboBox();
            this.label50 = new System.Windows.Forms.Label();
            this.cmbmFUPOS_Type = new System.Windows.Forms.ComboBox();
            this.label51 = new System.Windows.Forms.Label();
            this.txtUPOSNumber = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.cboUPOSComPort = new System.Windows.Forms.ComboBox();
            this.label53 = new System.Windows.Forms.Label();
            this.nudComBaudRate = new System.Windows.Forms.NumericUpDown();
            this.label54 = new System.Windows.Forms.Label();
            this.nudComTimeOut = new System.Windows.Forms.NumericUpDown();
            this.label55 = new System.Windows.Forms.Label();
            this.cboCustShowSpec = new System.Windows.Forms.ComboBox();
            this.chbmFCstShow_Flag = new System.Windows.Forms.CheckBox();
            this.label56 = new System.Windows.Forms.Label();
            this.nudFCustdispLeft = new System.Windows.Forms.NumericUpDown();
            this.label57 = new System.Windows.Forms.Label();
            this.nudFCustdispTop = new System.Windows.Forms.NumericUpDown();
            this.label58 = new System.Windows.Forms.Label();
            this.nudFCustdispWidth = new System.Windows.Forms.NumericUpDown();
            this.label59 = new System.Windows.Forms.Label();
            this.nudFCustdispHeight = new System.Windows.Forms.NumericUpDown();
            this.label60 = new System.Windows.Forms.Label();
            this.txtmFCstShow_Show = new System.Windows.Forms.TextBox();
            this.tabMember = new System.Windows.Forms.TabPage();
            this.label61 = new System.Windows.Forms.Label();
            this.cbomFMemberRmoFlag = new System.Windows.Forms.ComboBox();
            this.chb_mVIP_Link = new System.Windows.Forms.CheckBox();
            this.label62 = new System.Windows.Forms.Label();
            this.nud_mVIP_minJe = new System.Windows.Forms.NumericUpDown();
            this.label63 = new System.Windows.Forms.Label();
            this.cmb_mVIP_LocaType = new System.Windows.Forms.ComboBox();
            this.label64 = new System.Windows.Forms.Label();
            this.cboGetCoupon = new System.Windows.Forms.ComboBox();
            this.label65 = new System.Windows.Forms.Label();
            this.cmb_mFIntegralFlag = new System.Windows.Forms.ComboBox();
            this.chbRebateCvtFlag = new System.Windows.Forms.CheckBox();
            this.chb_mFGetVipPhone = new System.Windows.Forms.CheckBox();
            this.label66 = new System.Windows.Forms.Label();
            this.cmomFPay_type = new System.Windows.Forms.ComboBox();
            this.label67 = new System.Windows.Forms.Label();
            this.nud_mFMPayRtTime = new System.Windows.Forms.NumericUpDown();
            this.label68 = new System.Windows.Forms.Label();
            this.txtMCHID = new System.Windows.Forms.TextBox();
            this.label69 = new System.Windows.Forms.Label();
            this.txtAPPID = new System.Windows.Forms.TextBox();
            this.label70 = new System.Windows.Forms.Label();
            this.txtKEY = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.txtShopID = new System.Windows.Forms.TextBox();
            this.label72 = new System.Windows.Forms.Label();
            this.txtFPay_endor_sn = new System.Windows.Forms.TextBox();
            this.label73 = new System.Windows.Forms.Label();
            this.txtFPay_vendor_key = new System.Windows.Forms.TextBox();
            this.label74 = new System.Windows.Forms.Label();
            this.txtFPay_activate_code = new System.Windows.Forms.TextBox();
            this.label75 = new System.Windows.Forms.Label();
            this.txtmFPay_XJL_Code = new System.Windows.Forms.TextBox();
            this.label76 = new System.Windows.Forms.Label();
            this.txtmFPay_XJL_Key = new System.Windows.Forms.TextBox();
            this.label77 = new System.Windows.Forms.Label();
            this.txt_MerchantCode = new System.Windows.Forms.TextBox();
            this.label78 = new System.Windows.Forms.Label();
            this.txt_terminalId = new System.Windows.Forms.TextBox();
            this.label79 = new System.Windows.Forms.Label();
            this.txt_storeId = new System.Windows.Forms.TextBox();
            this.tctScale = new System.Windows.Forms.TabPage();
            this.label80 = new System.Windows.Forms.Label();
            this.cmbmFScaleType = new System.Windows.Forms.ComboBox();
            this.label81 = new System.Windows.Forms.Label();
            this.txtmFScalePort = new System.Windows.Forms.TextBox();
            this.label82 = new System.Windows.Forms.Label();
            this.cmbmFBaudRate = new System.Windows.Forms.ComboBox();
            this.label83 = new System.Windows.Forms.Label();
            this.cboScaleConvert = new System.Windows.Forms.ComboBox();
            this.label84 = new System.Windows.Forms.Label();
            this.cbomFScaleSpPrice = new System.Windows.Forms.ComboBox();
            this.label85 = new System.Windows.Forms.Label();
            this.cbomFScaleVipPrice = new System.Windows.Forms.ComboBox();
            this.label86 = new System.Windows.Forms.Label();
            this.cboBalanceMode = new System.Windows.Forms.ComboBox();
            this.label87 = new System.Windows.Forms.Label();
            this.cboCodeBarVerify = new System.Windows.Forms.ComboBox();
            this.label88 = new System.Windows.Forms.Label();
            this.txtBalanceInfo = new System.Windows.Forms.TextBox();
            this.tabFinance = new System.Windows.Forms.TabPage();
            this.label89 = new System.Windows.Forms.Label();
            this.cboFfinanceID = new System.Windows.Forms.ComboBox();
            this.chkFchkFinanceAccount = new System.Windows.Forms.CheckBox();
            this.label90 = new System.Windows.Forms.Label();
            this.DGV1 = new System.Windows.Forms.DataGridView();
            this.label91 = new System.Windows.Forms.Label();
            this.DGV2 = new System.Windows.Forms.DataGridView();
            this.tabControl1.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.tabBasic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mFUpdataQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mFAutoDeletePosDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PosTemp_Max)).BeginInit();
            this.tabSale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nu_mFDcPointQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_mFDcPointQtyUn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            this.tabPrint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mFBillPrintPcs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNullRowsH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNullRows)).BeginInit();
            this.tabDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudComBaudRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudComTimeOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFCustdispLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFCustdispTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFCustdispWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFCustdispHeight)).BeginInit();
            this.tabMember.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mVIP_minJe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mFMPayRtTime)).BeginInit();
            this.tctScale.SuspendLayout();
            this.tabFinance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV2)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabBasic);
            this.tabControl1.Controls.Add(this.tabSale);
            this.tabControl1.Controls.Add(this.tabPrint);
            this.tabControl1.Controls.Add(this.tabDevice);
            this.tabControl1.Controls.Add(this.tabMember);
            this.tabControl1.Controls.Add(this.tctScale);
            this.tabControl1.Controls.Add(this.tabFinance);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(860, 552);
            this.tabControl1.TabIndex = 0;
            // 
            // tabBasic
            // 
            this.tabBasic.Controls.Add(this.label1);
            this.tabBasic.Controls.Add(this.txtPosNumber);
            this.tabBasic.Controls.Add(this.label2);
            this.tabBasic.Controls.Add(this.txt_CorpName);
            this.tabBasic.Controls.Add(this.label3);
            this.tabBasic.Controls.Add(this.txtWebServiceUrl);
            this.tabBasic.Controls.Add(this.label4);
            this.tabBasic.Controls.Add(this.txtStock);
            this.tabBasic.Controls.Add(this.label5);
            this.tabBasic.Controls.Add(this.cboSysStyle);
            this.tabBasic.Controls.Add(this.label6);
            this.tabBasic.Controls.Add(this.cbomFTradeType);
            this.tabBasic.Controls.Add(this.label7);
            this.tabBasic.Controls.Add(this.cboGetRightType);
            this.tabBasic.Controls.Add(this.label8);
            this.tabBasic.Controls.Add(this.cbomFShowGoodsList);
            this.tabBasic.Controls.Add(this.chkmFullScreeFlag);
            this.tabBasic.Controls.Add(this.chb_mFLookName);
            this.tabBasic.Controls.Add(this.chb_mFBrokenNetCls);
            this.tabBasic.Controls.Add(this.label9);
            this.tabBasic.Controls.Add(this.cbm_mFUpdataType);
            this.tabBasic.Controls.Add(this.label10);
            this.tabBasic.Controls.Add(this.nud_mFUpdataQty);
            this.tabBasic.Controls.Add(this.label11);
            this.tabBasic.Controls.Add(this.cbo_mFGetherType);
            this.tabBasic.Controls.Add(this.label12);
            this.tabBasic.Controls.Add(this.nud_mFAutoDeletePosDays);
            this.tabBasic.Controls.Add(this.label13);
            this.tabBasic.Controls.Add(this.nud_PosTemp_Max);
            this.tabBasic.Controls.Add(this.label14);
            this.tabBasic.Controls.Add(this.cmb_FSetClassType);
            this.tabBasic.Controls.Add(this.label15);
            this.tabBasic.Controls.Add(this.cmb_mFClassBillType);
            this.tabBasic.Controls.Add(this.label16);
            this.tabBasic.Controls.Add(this.cbo_FSelEmpType);
            this.tabBasic.Location = new System.Drawing.Point(4, 22);
            this.tabBasic.Name = "tabBasic";
            this.tabBasic.Padding = new System.Windows.Forms.Padding(3);
            this.tabBasic.Size = new System.Drawing.Size(852, 526);
            this.tabBasic.TabIndex = 0;
            this.tabBasic.Text = "基本设置";
            this.tabBasic.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "收银机号";
            // 
            // txtPosNumber
            // 
            this.txtPosNumber.Location = new System.Drawing.Point(145, 15);
            this.txtPosNumber.Name = "txtPosNumber";
            this.txtPosNumber.Size = new System.Drawing.Size(260, 21);
            this.txtPosNumber.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "公司名称";
            // 
            // txt_CorpName
            // 
            this.txt_CorpName.Location = new System.Drawing.Point(145, 45);
            this.txt_CorpName.Name = "txt_CorpName";
            this.txt_CorpName.Size = new System.Drawing.Size(260, 21);
            this.txt_CorpName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "后台登录地址";
            // 
            // txtWebServiceUrl
            // 
            this.txtWebServiceUrl.Location = new System.Drawing.Point(145, 75);
            this.txtWebServiceUrl.Name = "txtWebServiceUrl";
            this.txtWebServiceUrl.Size = new System.Drawing.Size(260, 21);
            this.txtWebServiceUrl.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 109);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "默认仓库";
            // 
            // txtStock
            // 
            this.txtStock.ReadOnly = true;
            this.txtStock.Location = new System.Drawing.Point(145, 105);
            this.txtStock.Name = "txtStock";
            this.txtStock.Size = new System.Drawing.Size(260, 21);
            this.txtStock.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 139);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "界面风格";
            // 
            // cboSysStyle
            // 
            this.cboSysStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSysStyle.FormattingEnabled = true;
            this.cboSysStyle.Items.AddRange(new object[] {
            "标准风格",
            "简洁风格",
            "底部信息栏风格",
            "彩色风格"});
            this.cboSysStyle.Location = new System.Drawing.Point(145, 135);
            this.cboSysStyle.Name = "cboSysStyle";
            this.cboSysStyle.Size = new System.Drawing.Size(260, 20);
            this.cboSysStyle.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 169);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "行业类型";
            // 
            // cbomFTradeType
            // 
            this.cbomFTradeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbomFTradeType.FormattingEnabled = true;
            this.cbomFTradeType.Items.AddRange(new object[] {
            "超市(含称重)",
            "专卖店(无称重)",
            "餐饮",
            "服装"});
            this.cbomFTradeType.Location = new System.Drawing.Point(145, 165);
            this.cbomFTradeType.Name = "cbomFTradeType";
            this.cbomFTradeType.Size = new System.Drawing.Size(260, 20);
            this.cbomFTradeType.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 199);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(72, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "权限获取方式";
            // 
            // cboGetRightType
            // 
            this.cboGetRightType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGetRightType.FormattingEnabled = true;
            this.cboGetRightType.Items.AddRange(new object[] {
            "本地权限",
            "网络权限"});
            this.cboGetRightType.Location = new System.Drawing.Point(145, 195);
            this.cboGetRightType.Name = "cboGetRightType";
            this.cboGetRightType.Size = new System.Drawing.Size(260, 20);
            this.cboGetRightType.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 229);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "商品列表";
            // 
            // cbomFShowGoodsList
            // 
            this.cbomFShowGoodsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbomFShowGoodsList.FormattingEnabled = true;
            this.cbomFShowGoodsList.Items.AddRange(new object[] {
            "显示商品列表",
            "不显示商品列表"});
            this.cbomFShowGoodsList.Location = new System.Drawing.Point(145, 225);
            this.cbomFShowGoodsList.Name = "cbomFShowGoodsList";
            this.cbomFShowGoodsList.Size = new System.Drawing.Size(260, 20);
            this.cbomFShowGoodsList.TabIndex = 15;
            // 
            // chkmFullScreeFlag
            // 
            this.chkmFullScreeFlag.AutoSize = true;
            this.chkmFullScreeFlag.Location = new System.Drawing.Point(15, 259);
            this.chkmFullScreeFlag.Name = "chkmFullScreeFlag";
            this.chkmFullScreeFlag.Size = new System.Drawing.Size(72, 16);
            this.chkmFullScreeFlag.TabIndex = 16;
            this.chkmFullScreeFlag.Text = "全屏显示";
            this.chkmFullScreeFlag.UseVisualStyleBackColor = true;
            // 
            // chb_mFLookName
            // 
            this.chb_mFLookName.AutoSize = true;
            this.chb_mFLookName.Location = new System.Drawing.Point(15, 289);
            this.chb_mFLookName.Name = "chb_mFLookName";
            this.chb_mFLookName.Size = new System.Drawing.Size(132, 16);
            this.chb_mFLookName.TabIndex = 17;
            this.chb_mFLookName.Text = "允许按名称查询商品";
            this.chb_mFLookName.UseVisualStyleBackColor = true;
            // 
            // chb_mFBrokenNetCls
            // 
            this.chb_mFBrokenNetCls.AutoSize = true;
            this.chb_mFBrokenNetCls.Location = new System.Drawing.Point(15, 319);
            this.chb_mFBrokenNetCls.Name = "chb_mFBrokenNetCls";
            this.chb_mFBrokenNetCls.Size = new System.Drawing.Size(108, 16);
            this.chb_mFBrokenNetCls.TabIndex = 18;
            this.chb_mFBrokenNetCls.Text = "断网时允许交班";
            this.chb_mFBrokenNetCls.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(440, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 12);
            this.label9.TabIndex = 19;
            this.label9.Text = "数据上传方式";
            // 
            // cbm_mFUpdataType
            // 
            this.cbm_mFUpdataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbm_mFUpdataType.FormattingEnabled = true;
            this.cbm_mFUpdataType.Items.AddRange(new object[] {
            "实时上传",
            "批量上传"});
            this.cbm_mFUpdataType.Location = new System.Drawing.Point(585, 15);
            this.cbm_mFUpdataType.Name = "cbm_mFUpdataType";
            this.cbm_mFUpdataType.Size = new System.Drawing.Size(245, 20);
            this.cbm_mFUpdataType.TabIndex = 20;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(440, 49);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 12);
            this.label10.TabIndex = 21;
            this.label10.Text = "批量上传笔数";
            // 
            // nud_mFUpdataQty
            // 
            this.nud_mFUpdataQty.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nud_mFUpdataQty.Location = new System.Drawing.Point(585, 45);
            this.nud_mFUpdataQty.Name = "nud_mFUpdataQty";
            this.nud_mFUpdataQty.Size = new System.Drawing.Size(245, 21);
            this.nud_mFUpdataQty.TabIndex = 22;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(440, 79);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(72, 12);
            this.label11.TabIndex = 23;
            this.label11.Text = "数据汇总方式";
            // 
            // cbo_mFGetherType
            // 
            this.cbo_mFGetherType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_mFGetherType.FormattingEnabled = true;
            this.cbo_mFGetherType.Items.AddRange(new object[] {
            "按单据汇总",
            "按商品汇总",
            "不汇总"});
            this.cbo_mFGetherType.Location = new System.Drawing.Point(585, 75);
            this.cbo_mFGetherType.Name = "cbo_mFGetherType";
            this.cbo_mFGetherType.Size = new System.Drawing.Size(245, 20);
            this.cbo_mFGetherType.TabIndex = 24;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(440, 109);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(96, 12);
            this.label12.TabIndex = 25;
            this.label12.Text = "销售数据保留天数";
            // 
            // nud_mFAutoDeletePosDays
            // 
            this.nud_mFAutoDeletePosDays.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nud_mFAutoDeletePosDays.Location = new System.Drawing.Point(585, 105);
            this.nud_mFAutoDeletePosDays.Name = "nud_mFAutoDeletePosDays";
            this.nud_mFAutoDeletePosDays.Size = new System.Drawing.Size(245, 21);
            this.nud_mFAutoDeletePosDays.TabIndex = 26;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(440, 139);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(60, 12);
            this.label13.TabIndex = 27;
            this.label13.Text = "最大挂单数";
            // 
            // nud_PosTemp_Max
            // 
            this.nud_PosTemp_Max.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nud_PosTemp_Max.Location = new System.Drawing.Point(585, 135);
            this.nud_PosTemp_Max.Name = "nud_PosTemp_Max";
            this.nud_PosTemp_Max.Size = new System.Drawing.Size(245, 21);
            this.nud_PosTemp_Max.TabIndex = 28;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(440, 169);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 12);
            this.label14.TabIndex = 29;
            this.label14.Text = "交班方式";
            // 
            // cmb_FSetClassType
            // 
            this.cmb_FSetClassType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_FSetClassType.FormattingEnabled = true;
            this.cmb_FSetClassType.Items.AddRange(new object[] {
            "按收银员交班",
            "按收银机交班"});
            this.cmb_FSetClassType.Location = new System.Drawing.Point(585, 165);
            this.cmb_FSetClassType.Name = "cmb_FSetClassType";
            this.cmb_FSetClassType.Size = new System.Drawing.Size(245, 20);
            this.cmb_FSetClassType.TabIndex = 30;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(440, 199);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 12);
            this.label15.TabIndex = 31;
            this.label15.Text = "交班单类型";
            // 
            // cmb_mFClassBillType
            // 
            this.cmb_mFClassBillType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_mFClassBillType.FormattingEnabled = true;
            this.cmb_mFClassBillType.Items.AddRange(new object[] {
            "汇总交班单",
            "明细交班单"});
            this.cmb_mFClassBillType.Location = new System.Drawing.Point(585, 195);
            this.cmb_mFClassBillType.Name = "cmb_mFClassBillType";
            this.cmb_mFClassBillType.Size = new System.Drawing.Size(245, 20);
            this.cmb_mFClassBillType.TabIndex = 32;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(440, 229);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 12);
            this.label16.TabIndex = 33;
            this.label16.Text = "营业员选择";
            // 
            // cbo_FSelEmpType
            // 
            this.cbo_FSelEmpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_FSelEmpType.FormattingEnabled = true;
            this.cbo_FSelEmpType.Items.AddRange(new object[] {
            "不选择营业员",
            "必须选择营业员",
            "可选营业员"});
            this.cbo_FSelEmpType.Location = new System.Drawing.Point(585, 225);
            this.cbo_FSelEmpType.Name = "cbo_FSelEmpType";
            this.cbo_FSelEmpType.Size = new System.Drawing.Size(245, 20);
            this.cbo_FSelEmpType.TabIndex = 34;
            // 
            // tabSale
            // 
            this.tabSale.Controls.Add(this.label17);
            this.tabSale.Controls.Add(this.cbomFPrDecimal);
            this.tabSale.Controls.Add(this.label18);
            this.tabSale.Controls.Add(this.nu_mFDcPointQty);
            this.tabSale.Controls.Add(this.label19);
            this.tabSale.Controls.Add(this.nu_mFDcPointQtyUn);
            this.tabSale.Controls.Add(this.label20);
            this.tabSale.Controls.Add(this.cboPayType);
            this.tabSale.Controls.Add(this.label21);
            this.tabSale.Controls.Add(this.cbx_dfPayment);
            this.tabSale.Controls.Add(this.label22);
            this.tabSale.Controls.Add(this.cmb_mFSelPayType);
            this.tabSale.Controls.Add(this.label23);
            this.tabSale.Controls.Add(this.cmb_mFSendPayAmt);
            this.tabSale.Controls.Add(this.label24);
            this.tabSale.Controls.Add(this.cmb_mFSelLgType);
            this.tabSale.Controls.Add(this.label25);
            this.tabSale.Controls.Add(this.cbo_mFLgDisFlag);
            this.tabSale.Controls.Add(this.chkMergedRowFlag);
            this.tabSale.Controls.Add(this.chb_mFRefundPosFlag);
            this.tabSale.Controls.Add(this.chb_mFGetLargessKey);
            this.tabSale.Controls.Add(this.chb_mFReduceType);
            this.tabSale.Controls.Add(this.chb_Promo_AgioBZ);
            this.tabSale.Controls.Add(this.chb_PAgio_AgioBZ);
            this.tabSale.Controls.Add(this.chb_mFiled_03);
            this.tabSale.Controls.Add(this.chb_mFiled_04);
            this.tabSale.Controls.Add(this.label26);
            this.tabSale.Controls.Add(this.gridList);
            this.tabSale.Location = new System.Drawing.Point(4, 22);
            this.tabSale.Name = "tabSale";
            this.tabSale.Padding = new System.Windows.Forms.Padding(3);
            this.tabSale.Size = new System.Drawing.Size(852, 526);
            this.tabSale.TabIndex = 1;
            this.tabSale.Text = "收银设置";
            this.tabSale.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 19);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(60, 12);
            this.label17.TabIndex = 35;
            this.label17.Text = "金额小数位";
            // 
            // cbomFPrDecimal
            // 
            this.cbomFPrDecimal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbomFPrDecimal.FormattingEnabled = true;
            this.cbomFPrDecimal.Items.AddRange(new object[] {
            "0位",
            "1位",
            "2位",
            "3位",
            "4位"});
            this.cbomFPrDecimal.Location = new System.Drawing.Point(145, 15);
            this.cbomFPrDecimal.Name = "cbomFPrDecimal";
            this.cbomFPrDecimal.Size = new System.Drawing.Size(260, 20);
            this.cbomFPrDecimal.TabIndex = 36;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(15, 49);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(60, 12);
            this.label18.TabIndex = 37;
            this.label18.Text = "数量小数位";
            // 
            // nu_mFDcPointQty
            // 
            this.nu_mFDcPointQty.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nu_mFDcPointQty.Location = new System.Drawing.Point(145, 45);
            this.nu_mFDcPointQty.Name = "nu_mFDcPointQty";
            this.nu_mFDcPointQty.Size = new System.Drawing.Size(260, 21);
            this.nu_mFDcPointQty.TabIndex = 38;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(15, 79);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(96, 12);
            this.label19.TabIndex = 39;
            this.label19.Text = "非称重数量小数位";
            // 
            // nu_mFDcPointQtyUn
            // 
            this.nu_mFDcPointQtyUn.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nu_mFDcPointQtyUn.Location = new System.Drawing.Point(145, 75);
            this.nu_mFDcPointQtyUn.Name = "nu_mFDcPointQtyUn";
            this.nu_mFDcPointQtyUn.Size = new System.Drawing.Size(260, 21);
            this.nu_mFDcPointQtyUn.TabIndex = 40;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(15, 109);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(48, 12);
            this.label20.TabIndex = 41;
            this.label20.Text = "结算方式";
            // 
            // cboPayType
            // 
            this.cboPayType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPayType.FormattingEnabled = true;
            this.cboPayType.Items.AddRange(new object[] {
            "标准结算",
            "快速结算",
            "多种付款结算"});
            this.cboPayType.Location = new System.Drawing.Point(145, 105);
            this.cboPayType.Name = "cboPayType";
            this.cboPayType.Size = new System.Drawing.Size(260, 20);
            this.cboPayType.TabIndex = 42;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(15, 139);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 12);
            this.label21.TabIndex = 43;
            this.label21.Text = "默认付款方式";
            // 
            // cbx_dfPayment
            // 
            this.cbx_dfPayment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_dfPayment.FormattingEnabled = true;
            this.cbx_dfPayment.Items.AddRange(new object[] {
            "现金",
            "银行卡"});
            this.cbx_dfPayment.Location = new System.Drawing.Point(145, 135);
            this.cbx_dfPayment.Name = "cbx_dfPayment";
            this.cbx_dfPayment.Size = new System.Drawing.Size(260, 20);
            this.cbx_dfPayment.TabIndex = 44;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(15, 169);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(84, 12);
            this.label22.TabIndex = 45;
            this.label22.Text = "选择付款类型后";
            // 
            // cmb_mFSelPayType
            // 
            this.cmb_mFSelPayType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_mFSelPayType.FormattingEnabled = true;
            this.cmb_mFSelPayType.Items.AddRange(new object[] {
            "直接输入金额",
            "自动填入应付金额"});
            this.cmb_mFSelPayType.Location = new System.Drawing.Point(145, 165);
            this.cmb_mFSelPayType.Name = "cmb_mFSelPayType";
            this.cmb_mFSelPayType.Size = new System.Drawing.Size(260, 20);
            this.cmb_mFSelPayType.TabIndex = 46;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(15, 199);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(48, 12);
            this.label23.TabIndex = 47;
            this.label23.Text = "实收金额";
            // 
            // cmb_mFSendPayAmt
            // 
            this.cmb_mFSendPayAmt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_mFSendPayAmt.FormattingEnabled = true;
            this.cmb_mFSendPayAmt.Items.AddRange(new object[] {
            "默认填入应收金额",
            "不填入实收金额"});
            this.cmb_mFSendPayAmt.Location = new System.Drawing.Point(145, 195);
            this.cmb_mFSendPayAmt.Name = "cmb_mFSendPayAmt";
            this.cmb_mFSendPayAmt.Size = new System.Drawing.Size(260, 20);
            this.cmb_mFSendPayAmt.TabIndex = 48;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(15, 229);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(72, 12);
            this.label24.TabIndex = 49;
            this.label24.Text = "促销选择方式";
            // 
            // cmb_mFSelLgType
            // 
            this.cmb_mFSelLgType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_mFSelLgType.FormattingEnabled = true;
            this.cmb_mFSelLgType.Items.AddRange(new object[] {
            "自动执行促销",
            "手动选择促销",
            "自动选择最优促销"});
            this.cmb_mFSelLgType.Location = new System.Drawing.Point(145, 225);
            this.cmb_mFSelLgType.Name = "cmb_mFSelLgType";
            this.cmb_mFSelLgType.Size = new System.Drawing.Size(260, 20);
            this.cmb_mFSelLgType.TabIndex = 50;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(15, 259);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(72, 12);
            this.label25.TabIndex = 51;
            this.label25.Text = "促销商品折扣";
            // 
            // cbo_mFLgDisFlag
            // 
            this.cbo_mFLgDisFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_mFLgDisFlag.FormattingEnabled = true;
            this.cbo_mFLgDisFlag.Items.AddRange(new object[] {
            "促销商品不参与折扣",
            "促销商品参与折扣"});
            this.cbo_mFLgDisFlag.Location = new System.Drawing.Point(145, 255);
            this.cbo_mFLgDisFlag.Name = "cbo_mFLgDisFlag";
            this.cbo_mFLgDisFlag.Size = new System.Drawing.Size(260, 20);
            this.cbo_mFLgDisFlag.TabIndex = 52;
            // 
            // chkMergedRowFlag
            // 
            this.chkMergedRowFlag.AutoSize = true;
            this.chkMergedRowFlag.Location = new System.Drawing.Point(440, 19);
            this.chkMergedRowFlag.Name = "chkMergedRowFlag";
            this.chkMergedRowFlag.Size = new System.Drawing.Size(108, 16);
            this.chkMergedRowFlag.TabIndex = 53;
            this.chkMergedRowFlag.Text = "合并相同商品行";
            this.chkMergedRowFlag.UseVisualStyleBackColor = true;
            // 
            // chb_mFRefundPosFlag
            // 
            this.chb_mFRefundPosFlag.AutoSize = true;
            this.chb_mFRefundPosFlag.Location = new System.Drawing.Point(440, 49);
            this.chb_mFRefundPosFlag.Name = "chb_mFRefundPosFlag";
            this.chb_mFRefundPosFlag.Size = new System.Drawing.Size(96, 16);
            this.chb_mFRefundPosFlag.TabIndex = 54;
            this.chb_mFRefundPosFlag.Text = "允许前台退货";
            this.chb_mFRefundPosFlag.UseVisualStyleBackColor = true;
            // 
            // chb_mFGetLargessKey
            // 
            this.chb_mFGetLargessKey.AutoSize = true;
            this.chb_mFGetLargessKey.Location = new System.Drawing.Point(440, 79);
            this.chb_mFGetLargessKey.Name = "chb_mFGetLargessKey";
            this.chb_mFGetLargessKey.Size = new System.Drawing.Size(108, 16);
            this.chb_mFGetLargessKey.TabIndex = 55;
            this.chb_mFGetLargessKey.Text = "启用赠品快捷键";
            this.chb_mFGetLargessKey.UseVisualStyleBackColor = true;
            // 
            // chb_mFReduceType
            // 
            this.chb_mFReduceType.AutoSize = true;
            this.chb_mFReduceType.Location = new System.Drawing.Point(440, 109);
            this.chb_mFReduceType.Name = "chb_mFReduceType";
            this.chb_mFReduceType.Size = new System.Drawing.Size(108, 16);
            this.chb_mFReduceType.TabIndex = 56;
            this.chb_mFReduceType.Text = "满减按转账模式";
            this.chb_mFReduceType.UseVisualStyleBackColor = true;
            // 
            // chb_Promo_AgioBZ
            // 
            this.chb_Promo_AgioBZ.AutoSize = true;
            this.chb_Promo_AgioBZ.Location = new System.Drawing.Point(440, 139);
            this.chb_Promo_AgioBZ.Name = "chb_Promo_AgioBZ";
            this.chb_Promo_AgioBZ.Size = new System.Drawing.Size(120, 16);
            this.chb_Promo_AgioBZ.TabIndex = 57;
            this.chb_Promo_AgioBZ.Text = "促销商品允许打折";
            this.chb_Promo_AgioBZ.UseVisualStyleBackColor = true;
            // 
            // chb_PAgio_AgioBZ
            // 
            this.chb_PAgio_AgioBZ.AutoSize = true;
            this.chb_PAgio_AgioBZ.Location = new System.Drawing.Point(440, 169);
            this.chb_PAgio_AgioBZ.Name = "chb_PAgio_AgioBZ";
            this.chb_PAgio_AgioBZ.Size = new System.Drawing.Size(132, 16);
            this.chb_PAgio_AgioBZ.TabIndex = 58;
            this.chb_PAgio_AgioBZ.Text = "折扣商品允许再打折";
            this.chb_PAgio_AgioBZ.UseVisualStyleBackColor = true;
            // 
            // chb_mFiled_03
            // 
            this.chb_mFiled_03.AutoSize = true;
            this.chb_mFiled_03.Location = new System.Drawing.Point(440, 199);
            this.chb_mFiled_03.Name = "chb_mFiled_03";
            this.chb_mFiled_03.Size = new System.Drawing.Size(96, 16);
            this.chb_mFiled_03.TabIndex = 59;
            this.chb_mFiled_03.Text = "扩展参数03";
            this.chb_mFiled_03.UseVisualStyleBackColor = true;
            // 
            // chb_mFiled_04
            // 
            this.chb_mFiled_04.AutoSize = true;
            this.chb_mFiled_04.Location = new System.Drawing.Point(440, 229);
            this.chb_mFiled_04.Name = "chb_mFiled_04";
            this.chb_mFiled_04.Size = new System.Drawing.Size(96, 16);
            this.chb_mFiled_04.TabIndex = 60;
            this.chb_mFiled_04.Text = "扩展参数04";
            this.chb_mFiled_04.UseVisualStyleBackColor = true;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(15, 295);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(96, 12);
            this.label26.TabIndex = 61;
            this.label26.Text = "会员价取价顺序";
            // 
            // gridList
            // 
            this.gridList.AllowUserToAddRows = false;
            this.gridList.AllowUserToDeleteRows = false;
            this.gridList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FDataType,
            this.FOrderBy});
            this.gridList.Location = new System.Drawing.Point(15, 315);
            this.gridList.Name = "gridList";
            this.gridList.RowTemplate.Height = 23;
            this.gridList.Size = new System.Drawing.Size(390, 120);
            this.gridList.TabIndex = 62;
            // 
            // FDataType
            // 
            this.FDataType.DataPropertyName = "FDataType";
            this.FDataType.HeaderText = "价格类型";
            this.FDataType.Name = "FDataType";
            this.FDataType.ReadOnly = true;
            this.FDataType.Width = 150;
            // 
            // FOrderBy
            // 
            this.FOrderBy.DataPropertyName = "FOrderBy";
            this.FOrderBy.HeaderText = "取价顺序";
            this.FOrderBy.Name = "FOrderBy";
            this.FOrderBy.Width = 150;
            // 
            // tabPrint
            // 
            this.tabPrint.Controls.Add(this.label27);
            this.tabPrint.Controls.Add(this.cboPrinterSpec);
            this.tabPrint.Controls.Add(this.label28);
            this.tabPrint.Controls.Add(this.cboPrinterMode);
            this.tabPrint.Controls.Add(this.label29);
            this.tabPrint.Controls.Add(this.cboPrinterPort);
            this.tabPrint.Controls.Add(this.label30);
            this.tabPrint.Controls.Add(this.cboPrinter);
            this.tabPrint.Controls.Add(this.label31);
            this.tabPrint.Controls.Add(this.cbPrintDevice);
            this.tabPrint.Controls.Add(this.label32);
            this.tabPrint.Controls.Add(this.cboPaperSpec);
            this.tabPrint.Controls.Add(this.label33);
            this.tabPrint.Controls.Add(this.cboPrinMode);
            this.tabPrint.Controls.Add(this.label34);
            this.tabPrint.Controls.Add(this.nud_mFBillPrintPcs);
            this.tabPrint.Controls.Add(this.label35);
            this.tabPrint.Controls.Add(this.nudNullRowsH);
            this.tabPrint.Controls.Add(this.label36);
            this.tabPrint.Controls.Add(this.nudNullRows);
            this.tabPrint.Controls.Add(this.label37);
            this.tabPrint.Controls.Add(this.cboPrinCodeMode);
            this.tabPrint.Controls.Add(this.label38);
            this.tabPrint.Controls.Add(this.cboUserInfo);
            this.tabPrint.Controls.Add(this.label39);
            this.tabPrint.Controls.Add(this.cboYwyInfo);
            this.tabPrint.Controls.Add(this.label40);
            this.tabPrint.Controls.Add(this.cboPrinVIPInfo);
            this.tabPrint.Controls.Add(this.label41);
            this.tabPrint.Controls.Add(this.txtPrinTitle1);
            this.tabPrint.Controls.Add(this.label42);
            this.tabPrint.Controls.Add(this.txtPrinTitle2);
            this.tabPrint.Controls.Add(this.label43);
            this.tabPrint.Controls.Add(this.txtFooter1);
            this.tabPrint.Controls.Add(this.label44);
            this.tabPrint.Controls.Add(this.txtFooter2);
            this.tabPrint.Controls.Add(this.chb_mFMallPrinFlag);
            this.tabPrint.Controls.Add(this.chb_mFMallBillFlag);
            this.tabPrint.Location = new System.Drawing.Point(4, 22);
            this.tabPrint.Name = "tabPrint";
            this.tabPrint.Padding = new System.Windows.Forms.Padding(3);
            this.tabPrint.Size = new System.Drawing.Size(852, 526);
            this.tabPrint.TabIndex = 2;
            this.tabPrint.Text = "小票打印";
            this.tabPrint.UseVisualStyleBackColor = true;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(15, 19);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(48, 12);
            this.label27.TabIndex = 63;
            this.label27.Text = "打印方式";
            // 
            // cboPrinterSpec
            // 
            this.cboPrinterSpec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinterSpec.FormattingEnabled = true;
            this.cboPrinterSpec.Items.AddRange(new object[] {
            "报表打印",
            "端口打印",
            "不打印"});
            this.cboPrinterSpec.Location = new System.Drawing.Point(145, 15);
            this.cboPrinterSpec.Name = "cboPrinterSpec";
            this.cboPrinterSpec.Size = new System.Drawing.Size(260, 20);
            this.cboPrinterSpec.TabIndex = 64;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(15, 49);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(72, 12);
            this.label28.TabIndex = 65;
            this.label28.Text = "报表打印模式";
            // 
            // cboPrinterMode
            // 
            this.cboPrinterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinterMode.FormattingEnabled = true;
            this.cboPrinterMode.Items.AddRange(new object[] {
            "不打印",
            "Windows打印机",
            "导出到LPT1",
            "导出到LPT2",
            "导出到LPT3",
            "导出到COM1",
            "导出到COM2"});
            this.cboPrinterMode.Location = new System.Drawing.Point(145, 45);
            this.cboPrinterMode.Name = "cboPrinterMode";
            this.cboPrinterMode.Size = new System.Drawing.Size(260, 20);
            this.cboPrinterMode.TabIndex = 66;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(15, 79);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(48, 12);
            this.label29.TabIndex = 67;
            this.label29.Text = "打印端口";
            // 
            // cboPrinterPort
            // 
            this.cboPrinterPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinterPort.FormattingEnabled = true;
            this.cboPrinterPort.Items.AddRange(new object[] {
            "LPT1",
            "LPT2",
            "LPT3",
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "Windows打印机"});
            this.cboPrinterPort.Location = new System.Drawing.Point(145, 75);
            this.cboPrinterPort.Name = "cboPrinterPort";
            this.cboPrinterPort.Size = new System.Drawing.Size(260, 20);
            this.cboPrinterPort.TabIndex = 68;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(15, 109);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(36, 12);
            this.label30.TabIndex = 69;
            this.label30.Text = "打印机";
            // 
            // cboPrinter
            // 
            this.cboPrinter.FormattingEnabled = true;
            this.cboPrinter.Location = new System.Drawing.Point(145, 105);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Size = new System.Drawing.Size(260, 20);
            this.cboPrinter.TabIndex = 70;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(15, 139);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(72, 12);
            this.label31.TabIndex = 71;
            this.label31.Text = "默认打印设备";
            // 
            // cbPrintDevice
            // 
            this.cbPrintDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrintDevice.FormattingEnabled = true;
            this.cbPrintDevice.Location = new System.Drawing.Point(145, 135);
            this.cbPrintDevice.Name = "cbPrintDevice";
            this.cbPrintDevice.Size = new System.Drawing.Size(260, 20);
            this.cbPrintDevice.TabIndex = 72;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(15, 169);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(48, 12);
            this.label32.TabIndex = 73;
            this.label32.Text = "纸张规格";
            // 
            // cboPaperSpec
            // 
            this.cboPaperSpec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPaperSpec.FormattingEnabled = true;
            this.cboPaperSpec.Items.AddRange(new object[] {
            "58mm",
            "80mm"});
            this.cboPaperSpec.Location = new System.Drawing.Point(145, 165);
            this.cboPaperSpec.Name = "cboPaperSpec";
            this.cboPaperSpec.Size = new System.Drawing.Size(260, 20);
            this.cboPaperSpec.TabIndex = 74;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(15, 199);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(48, 12);
            this.label33.TabIndex = 75;
            this.label33.Text = "打印模式";
            // 
            // cboPrinMode
            // 
            this.cboPrinMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinMode.FormattingEnabled = true;
            this.cboPrinMode.Items.AddRange(new object[] {
            "自动打印",
            "不自动打印"});
            this.cboPrinMode.Location = new System.Drawing.Point(145, 195);
            this.cboPrinMode.Name = "cboPrinMode";
            this.cboPrinMode.Size = new System.Drawing.Size(260, 20);
            this.cboPrinMode.TabIndex = 76;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(15, 229);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(48, 12);
            this.label34.TabIndex = 77;
            this.label34.Text = "打印份数";
            // 
            // nud_mFBillPrintPcs
            // 
            this.nud_mFBillPrintPcs.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nud_mFBillPrintPcs.Location = new System.Drawing.Point(145, 225);
            this.nud_mFBillPrintPcs.Name = "nud_mFBillPrintPcs";
            this.nud_mFBillPrintPcs.Size = new System.Drawing.Size(260, 21);
            this.nud_mFBillPrintPcs.TabIndex = 78;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(15, 259);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(60, 12);
            this.label35.TabIndex = 79;
            this.label35.Text = "票头空行数";
            // 
            // nudNullRowsH
            // 
            this.nudNullRowsH.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudNullRowsH.Location = new System.Drawing.Point(145, 255);
            this.nudNullRowsH.Name = "nudNullRowsH";
            this.nudNullRowsH.Size = new System.Drawing.Size(260, 21);
            this.nudNullRowsH.TabIndex = 80;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(15, 289);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(60, 12);
            this.label36.TabIndex = 81;
            this.label36.Text = "票尾空行数";
            // 
            // nudNullRows
            // 
            this.nudNullRows.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudNullRows.Location = new System.Drawing.Point(145, 285);
            this.nudNullRows.Name = "nudNullRows";
            this.nudNullRows.Size = new System.Drawing.Size(260, 21);
            this.nudNullRows.TabIndex = 82;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(440, 19);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(48, 12);
            this.label37.TabIndex = 83;
            this.label37.Text = "商品编码";
            // 
            // cboPrinCodeMode
            // 
            this.cboPrinCodeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinCodeMode.FormattingEnabled = true;
            this.cboPrinCodeMode.Items.AddRange(new object[] {
            "不打印",
            "打印商品条码",
            "打印商品编号"});
            this.cboPrinCodeMode.Location = new System.Drawing.Point(585, 15);
            this.cboPrinCodeMode.Name = "cboPrinCodeMode";
            this.cboPrinCodeMode.Size = new System.Drawing.Size(245, 20);
            this.cboPrinCodeMode.TabIndex = 84;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(440, 49);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(60, 12);
            this.label38.TabIndex = 85;
            this.label38.Text = "收银员信息";
            // 
            // cboUserInfo
            // 
            this.cboUserInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUserInfo.FormattingEnabled = true;
            this.cboUserInfo.Items.AddRange(new object[] {
            "不打印",
            "打印编码",
            "打印名称"});
            this.cboUserInfo.Location = new System.Drawing.Point(585, 45);
            this.cboUserInfo.Name = "cboUserInfo";
            this.cboUserInfo.Size = new System.Drawing.Size(245, 20);
            this.cboUserInfo.TabIndex = 86;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(440, 79);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(60, 12);
            this.label39.TabIndex = 87;
            this.label39.Text = "营业员信息";
            // 
            // cboYwyInfo
            // 
            this.cboYwyInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboYwyInfo.FormattingEnabled = true;
            this.cboYwyInfo.Items.AddRange(new object[] {
            "不打印",
            "打印编码",
            "打印名称"});
            this.cboYwyInfo.Location = new System.Drawing.Point(585, 75);
            this.cboYwyInfo.Name = "cboYwyInfo";
            this.cboYwyInfo.Size = new System.Drawing.Size(245, 20);
            this.cboYwyInfo.TabIndex = 88;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(440, 109);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(48, 12);
            this.label40.TabIndex = 89;
            this.label40.Text = "会员信息";
            // 
            // cboPrinVIPInfo
            // 
            this.cboPrinVIPInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinVIPInfo.FormattingEnabled = true;
            this.cboPrinVIPInfo.Items.AddRange(new object[] {
            "不打印",
            "打印"});
            this.cboPrinVIPInfo.Location = new System.Drawing.Point(585, 105);
            this.cboPrinVIPInfo.Name = "cboPrinVIPInfo";
            this.cboPrinVIPInfo.Size = new System.Drawing.Size(245, 20);
            this.cboPrinVIPInfo.TabIndex = 90;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(440, 139);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(60, 12);
            this.label41.TabIndex = 91;
            this.label41.Text = "小票标题1";
            // 
            // txtPrinTitle1
            // 
            this.txtPrinTitle1.Location = new System.Drawing.Point(585, 135);
            this.txtPrinTitle1.Name = "txtPrinTitle1";
            this.txtPrinTitle1.Size = new System.Drawing.Size(245, 21);
            this.txtPrinTitle1.TabIndex = 92;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(440, 169);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(60, 12);
            this.label42.TabIndex = 93;
            this.label42.Text = "小票标题2";
            // 
            // txtPrinTitle2
            // 
            this.txtPrinTitle2.Location = new System.Drawing.Point(585, 165);
            this.txtPrinTitle2.Name = "txtPrinTitle2";
            this.txtPrinTitle2.Size = new System.Drawing.Size(245, 21);
            this.txtPrinTitle2.TabIndex = 94;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(440, 199);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(60, 12);
            this.label43.TabIndex = 95;
            this.label43.Text = "小票页脚1";
            // 
            // txtFooter1
            // 
            this.txtFooter1.Location = new System.Drawing.Point(585, 195);
            this.txtFooter1.Name = "txtFooter1";
            this.txtFooter1.Size = new System.Drawing.Size(245, 21);
            this.txtFooter1.TabIndex = 96;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(440, 229);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(60, 12);
            this.label44.TabIndex = 97;
            this.label44.Text = "小票页脚2";
            // 
            // txtFooter2
            // 
            this.txtFooter2.Location = new System.Drawing.Point(585, 225);
            this.txtFooter2.Name = "txtFooter2";
            this.txtFooter2.Size = new System.Drawing.Size(245, 21);
            this.txtFooter2.TabIndex = 98;
            // 
            // chb_mFMallPrinFlag
            // 
            this.chb_mFMallPrinFlag.AutoSize = true;
            this.chb_mFMallPrinFlag.Location = new System.Drawing.Point(440, 259);
            this.chb_mFMallPrinFlag.Name = "chb_mFMallPrinFlag";
            this.chb_mFMallPrinFlag.Size = new System.Drawing.Size(96, 16);
            this.chb_mFMallPrinFlag.TabIndex = 99;
            this.chb_mFMallPrinFlag.Text = "商场小票打印";
            this.chb_mFMallPrinFlag.UseVisualStyleBackColor = true;
            // 
            // chb_mFMallBillFlag
            // 
            this.chb_mFMallBillFlag.AutoSize = true;
            this.chb_mFMallBillFlag.Location = new System.Drawing.Point(440, 289);
            this.chb_mFMallBillFlag.Name = "chb_mFMallBillFlag";
            this.chb_mFMallBillFlag.Size = new System.Drawing.Size(96, 16);
            this.chb_mFMallBillFlag.TabIndex = 100;
            this.chb_mFMallBillFlag.Text = "商场单据格式";
            this.chb_mFMallBillFlag.UseVisualStyleBackColor = true;
            // 
            // tabDevice
            // 
            this.tabDevice.Controls.Add(this.label45);
            this.tabDevice.Controls.Add(this.cboOpenCashbox);
            this.tabDevice.Controls.Add(this.label46);
            this.tabDevice.Controls.Add(this.cboLedType);
            this.tabDevice.Controls.Add(this.label47);
            this.tabDevice.Controls.Add(this.cboLedPort);
            this.tabDevice.Controls.Add(this.label48);
            this.tabDevice.Controls.Add(this.cboBaudRate);
            this.tabDevice.Controls.Add(this.label49);
            this.tabDevice.Controls.Add(this.cbomFCardReaderID);
            this.tabDevice.Controls.Add(this.label50);
            this.tabDevice.Controls.Add(this.cmbmFUPOS_Type);
            this.tabDevice.Controls.Add(this.label51);
            this.tabDevice.Controls.Add(this.txtUPOSNumber);
            this.tabDevice.Controls.Add(this.label52);
            this.tabDevice.Controls.Add(this.cboUPOSComPort);
            this.tabDevice.Controls.Add(this.label53);
            this.tabDevice.Controls.Add(this.nudComBaudRate);
            this.tabDevice.Controls.Add(this.label54);
            this.tabDevice.Controls.Add(this.nudComTimeOut);
            this.tabDevice.Controls.Add(this.label55);
            this.tabDevice.Controls.Add(this.cboCustShowSpec);
            this.tabDevice.Controls.Add(this.chbmFCstShow_Flag);
            this.tabDevice.Controls.Add(this.label56);
            this.tabDevice.Controls.Add(this.nudFCustdispLeft);
            this.tabDevice.Controls.Add(this.label57);
            this.tabDevice.Controls.Add(this.nudFCustdispTop);
            this.tabDevice.Controls.Add(this.label58);
            this.tabDevice.Controls.Add(this.nudFCustdispWidth);
            this.tabDevice.Controls.Add(this.label59);
            this.tabDevice.Controls.Add(this.nudFCustdispHeight);
            this.tabDevice.Controls.Add(this.label60);
            this.tabDevice.Controls.Add(this.txtmFCstShow_Show);
            this.tabDevice.Location = new System.Drawing.Point(4, 22);
            this.tabDevice.Name = "tabDevice";
            this.tabDevice.Padding = new System.Windows.Forms.Padding(3);
            this.tabDevice.Size = new System.Drawing.Size(852, 526);
            this.tabDevice.TabIndex = 3;
            this.tabDevice.Text = "设备";
            this.tabDevice.UseVisualStyleBackColor = true;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(15, 19);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(24, 12);
            this.label45.TabIndex = 101;
            this.label45.Text = "钱箱";
            // 
            // cboOpenCashbox
            // 
            this.cboOpenCashbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOpenCashbox.FormattingEnabled = true;
            this.cboOpenCashbox.Items.AddRange(new object[] {
            "不使用钱箱",
            "LPT1",
            "LPT2",
            "LPT3",
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "COM6",
            "COM7",
            "COM8",
            "COM9",
            "Windows默认打印机"});
            this.cboOpenCashbox.Location = new System.Drawing.Point(145, 15);
            this.cboOpenCashbox.Name = "cboOpenCashbox";
            this.cboOpenCashbox.Size = new System.Drawing.Size(260, 20);
            this.cboOpenCashbox.TabIndex = 102;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(15, 49);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(48, 12);
            this.label46.TabIndex = 103;
            this.label46.Text = "客显类型";
            // 
            // cboLedType
            // 
            this.cboLedType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLedType.FormattingEnabled = true;
            this.cboLedType.Items.AddRange(new object[] {
            "不使用客显",
            "LED客显",
            "VFD客显",
            "液晶客显"});
            this.cboLedType.Location = new System.Drawing.Point(145, 45);
            this.cboLedType.Name = "cboLedType";
            this.cboLedType.Size = new System.Drawing.Size(260, 20);
            this.cboLedType.TabIndex = 104;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(15, 79);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(48, 12);
            this.label47.TabIndex = 105;
            this.label47.Text = "客显端口";
            // 
            // cboLedPort
            // 
            this.cboLedPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLedPort.FormattingEnabled = true;
            this.cboLedPort.Items.AddRange(new object[] {
            "不使用",
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "COM6",
            "COM7",
            "COM8"});
            this.cboLedPort.Location = new System.Drawing.Point(145, 75);
            this.cboLedPort.Name = "cboLedPort";
            this.cboLedPort.Size = new System.Drawing.Size(260, 20);
            this.cboLedPort.TabIndex = 106;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(15, 109);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(60, 12);
            this.label48.TabIndex = 107;
            this.label48.Text = "客显波特率";
            // 
            // cboBaudRate
            // 
            this.cboBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBaudRate.FormattingEnabled = true;
            this.cboBaudRate.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cboBaudRate.Location = new System.Drawing.Point(145, 105);
            this.cboBaudRate.Name = "cboBaudRate";
            this.cboBaudRate.Size = new System.Drawing.Size(260, 20);
            this.cboBaudRate.TabIndex = 108;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(15, 139);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(36, 12);
            this.label49.TabIndex = 109;
            this.label49.Text = "读卡器";
            // 
            // cbomFCardReaderID
            // 
            this.cbomFCardReaderID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbomFCardReaderID.FormattingEnabled = true;
            this.cbomFCardReaderID.Items.AddRange(new object[] {
            "不使用读卡器",
            "明华读卡器",
            "德卡读卡器",
            "IC卡读卡器"});
            this.cbomFCardReaderID.Location = new System.Drawing.Point(145, 135);
            this.cbomFCardReaderID.Name = "cbomFCardReaderID";
            this.cbomFCardReaderID.Size = new System.Drawing.Size(260, 20);
            this.cbomFCardReaderID.TabIndex = 110;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(15, 169);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(84, 12);
            this.label50.TabIndex = 111;
            this.label50.Text = "银联POS类型";
            // 
            // cmbmFUPOS_Type
            // 
            this.cmbmFUPOS_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbmFUPOS_Type.FormattingEnabled = true;
            this.cmbmFUPOS_Type.Items.AddRange(new object[] {
            "不使用",
            "银联商务",
            "杉德",
            "通联"});
            this.cmbmFUPOS_Type.Location = new System.Drawing.Point(145, 165);
            this.cmbmFUPOS_Type.Name = "cmbmFUPOS_Type";
            this.cmbmFUPOS_Type.Size = new System.Drawing.Size(260, 20);
            this.cmbmFUPOS_Type.TabIndex = 112;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(15, 199);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(84, 12);
            this.label51.TabIndex = 113;
            this.label51.Text = "银联POS编号";
            // 
            // txtUPOSNumber
            // 
            this.txtUPOSNumber.Location = new System.Drawing.Point(145, 195);
            this.txtUPOSNumber.Name = "txtUPOSNumber";
            this.txtUPOSNumber.Size = new System.Drawing.Size(260, 21);
            this.txtUPOSNumber.TabIndex = 114;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(15, 229);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(84, 12);
            this.label52.TabIndex = 115;
            this.label52.Text = "银联POS端口";
            // 
            // cboUPOSComPort
            // 
            this.cboUPOSComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUPOSComPort.FormattingEnabled = true;
            this.cboUPOSComPort.Items.AddRange(new object[] {
            "不使用",
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "COM6",
            "COM7",
            "COM8"});
            this.cboUPOSComPort.Location = new System.Drawing.Point(145, 225);
            this.cboUPOSComPort.Name = "cboUPOSComPort";
            this.cboUPOSComPort.Size = new System.Drawing.Size(260, 20);
            this.cboUPOSComPort.TabIndex = 116;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(15, 259);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(96, 12);
            this.label53.TabIndex = 117;
            this.label53.Text = "银联POS波特率";
            // 
            // nudComBaudRate
            // 
            this.nudComBaudRate.Maximum = new decimal(new int[] {
            115200,
            0,
            0,
            0});
            this.nudComBaudRate.Location = new System.Drawing.Point(145, 255);
            this.nudComBaudRate.Name = "nudComBaudRate";
            this.nudComBaudRate.Size = new System.Drawing.Size(260, 21);
            this.nudComBaudRate.TabIndex = 118;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(15, 289);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(120, 12);
            this.label54.TabIndex = 119;
            this.label54.Text = "银联POS超时(秒)";
            // 
            // nudComTimeOut
            // 
            this.nudComTimeOut.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.nudComTimeOut.Location = new System.Drawing.Point(145, 285);
            this.nudComTimeOut.Name = "nudComTimeOut";
            this.nudComTimeOut.Size = new System.Drawing.Size(260, 21);
            this.nudComTimeOut.TabIndex = 120;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(440, 19);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(48, 12);
            this.label55.TabIndex = 121;
            this.label55.Text = "副屏规格";
            // 
            // cboCustShowSpec
            // 
            this.cboCustShowSpec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustShowSpec.FormattingEnabled = true;
            this.cboCustShowSpec.Items.AddRange(new object[] {
            "不使用副屏",
            "800×600",
            "1024×768",
            "自定义"});
            this.cboCustShowSpec.Location = new System.Drawing.Point(585, 15);
            this.cboCustShowSpec.Name = "cboCustShowSpec";
            this.cboCustShowSpec.Size = new System.Drawing.Size(245, 20);
            this.cboCustShowSpec.TabIndex = 122;
            // 
            // chbmFCstShow_Flag
            // 
            this.chbmFCstShow_Flag.AutoSize = true;
            this.chbmFCstShow_Flag.Location = new System.Drawing.Point(440, 49);
            this.chbmFCstShow_Flag.Name = "chbmFCstShow_Flag";
            this.chbmFCstShow_Flag.Size = new System.Drawing.Size(96, 16);
            this.chbmFCstShow_Flag.TabIndex = 123;
            this.chbmFCstShow_Flag.Text = "启用副屏显示";
            this.chbmFCstShow_Flag.UseVisualStyleBackColor = true;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(440, 79);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(60, 12);
            this.label56.TabIndex = 124;
            this.label56.Text = "副屏左边距";
            // 
            // nudFCustdispLeft
            // 
            this.nudFCustdispLeft.Maximum = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.nudFCustdispLeft.Minimum = new decimal(new int[] {
            4000,
            0,
            0,
            -2147483648});
            this.nudFCustdispLeft.Location = new System.Drawing.Point(585, 75);
            this.nudFCustdispLeft.Name = "nudFCustdispLeft";
            this.nudFCustdispLeft.Size = new System.Drawing.Size(245, 21);
            this.nudFCustdispLeft.TabIndex = 125;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(440, 109);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(60, 12);
            this.label57.TabIndex = 126;
            this.label57.Text = "副屏上边距";
            // 
            // nudFCustdispTop
            // 
            this.nudFCustdispTop.Maximum = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.nudFCustdispTop.Minimum = new decimal(new int[] {
            4000,
            0,
            0,
            -2147483648});
            this.nudFCustdispTop.Location = new System.Drawing.Point(585, 105);
            this.nudFCustdispTop.Name = "nudFCustdispTop";
            this.nudFCustdispTop.Size = new System.Drawing.Size(245, 21);
            this.nudFCustdispTop.TabIndex = 127;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(440, 139);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(48, 12);
            this.label58.TabIndex = 128;
            this.label58.Text = "副屏宽度";
            // 
            // nudFCustdispWidth
            // 
            this.nudFCustdispWidth.Maximum = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.nudFCustdispWidth.Location = new System.Drawing.Point(585, 135);
            this.nudFCustdispWidth.Name = "nudFCustdispWidth";
            this.nudFCustdispWidth.Size = new System.Drawing.Size(245, 21);
            this.nudFCustdispWidth.TabIndex = 129;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(440, 169);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(48, 12);
            this.label59.TabIndex = 130;
            this.label59.Text = "副屏高度";
            // 
            // nudFCustdispHeight
            // 
            this.nudFCustdispHeight.Maximum = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.nudFCustdispHeight.Location = new System.Drawing.Point(585, 165);
            this.nudFCustdispHeight.Name = "nudFCustdispHeight";
            this.nudFCustdispHeight.Size = new System.Drawing.Size(245, 21);
            this.nudFCustdispHeight.TabIndex = 131;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(440, 199);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(72, 12);
            this.label60.TabIndex = 132;
            this.label60.Text = "副屏显示内容";
            // 
            // txtmFCstShow_Show
            // 
            this.txtmFCstShow_Show.Location = new System.Drawing.Point(585, 195);
            this.txtmFCstShow_Show.Name = "txtmFCstShow_Show";
            this.txtmFCstShow_Show.Size = new System.Drawing.Size(245, 21);
            this.txtmFCstShow_Show.TabIndex = 133;
            // 
            // tabMember
            // 
            this.tabMember.Controls.Add(this.label61);
            this.tabMember.Controls.Add(this.cbomFMemberRmoFlag);
            this.tabMember.Controls.Add(this.chb_mVIP_Link);
            this.tabMember.Controls.Add(this.label62);
            this.tabMember.Controls.Add(this.nud_mVIP_minJe);
            this.tabMember.Controls.Add(this.label63);
            this.tabMember.Controls.Add(this.cmb_mVIP_LocaType);
            this.tabMember.Controls.Add(this.label64);
            this.tabMember.Controls.Add(this.cboGetCoupon);
            this.tabMember.Controls.Add(this.label65);
            this.tabMember.Controls.Add(this.cmb_mFIntegralFlag);
            this.tabMember.Controls.Add(this.chbRebateCvtFlag);
            this.tabMember.Controls.Add(this.chb_mFGetVipPhone);
            this.tabMember.Controls.Add(this.label66);
            this.tabMember.Controls.Add(this.cmomFPay_type);
            this.tabMember.Controls.Add(this.label67);
            this.tabMember.Controls.Add(this.nud_mFMPayRtTime);
            this.tabMember.Controls.Add(this.label68);
            this.tabMember.Controls.Add(this.txtMCHID);
            this.tabMember.Controls.Add(this.label69);
            this.tabMember.Controls.Add(this.txtAPPID);
            this.tabMember.Controls.Add(this.label70);
            this.tabMember.Controls.Add(this.txtKEY);
            this.tabMember.Controls.Add(this.label71);
            this.tabMember.Controls.Add(this.txtShopID);
            this.tabMember.Controls.Add(this.label72);
            this.tabMember.Controls.Add(this.txtFPay_endor_sn);
            this.tabMember.Controls.Add(this.label73);
            this.tabMember.Controls.Add(this.txtFPay_vendor_key);
            this.tabMember.Controls.Add(this.label74);
            this.tabMember.Controls.Add(this.txtFPay_activate_code);
            this.tabMember.Controls.Add(this.label75);
            this.tabMember.Controls.Add(this.txtmFPay_XJL_Code);
            this.tabMember.Controls.Add(this.label76);
            this.tabMember.Controls.Add(this.txtmFPay_XJL_Key);
            this.tabMember.Controls.Add(this.label77);
            this.tabMember.Controls.Add(this.txt_MerchantCode);
            this.tabMember.Controls.Add(this.label78);
            this.tabMember.Controls.Add(this.txt_terminalId);
            this.tabMember.Controls.Add(this.label79);
            this.tabMember.Controls.Add(this.txt_storeId);
            this.tabMember.Location = new System.Drawing.Point(4, 22);
            this.tabMember.Name = "tabMember";
            this.tabMember.Padding = new System.Windows.Forms.Padding(3);
            this.tabMember.Size = new System.Drawing.Size(852, 526);
            this.tabMember.TabIndex = 4;
            this.tabMember.Text = "会员与支付";
            this.tabMember.UseVisualStyleBackColor = true;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(15, 19);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(72, 12);
            this.label61.TabIndex = 134;
            this.label61.Text = "会员连锁方式";
            // 
            // cbomFMemberRmoFlag
            // 
            this.cbomFMemberRmoFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbomFMemberRmoFlag.FormattingEnabled = true;
            this.cbomFMemberRmoFlag.Items.AddRange(new object[] {
            "单店会员",
            "本地连锁会员",
            "远程连锁会员",
            "平台会员",
            "平台会员(小程序)",
            "第三方会员接口"});
            this.cbomFMemberRmoFlag.Location = new System.Drawing.Point(145, 15);
            this.cbomFMemberRmoFlag.Name = "cbomFMemberRmoFlag";
            this.cbomFMemberRmoFlag.Size = new System.Drawing.Size(260, 20);
            this.cbomFMemberRmoFlag.TabIndex = 135;
            // 
            // chb_mVIP_Link
            // 
            this.chb_mVIP_Link.AutoSize = true;
            this.chb_mVIP_Link.Location = new System.Drawing.Point(15, 49);
            this.chb_mVIP_Link.Name = "chb_mVIP_Link";
            this.chb_mVIP_Link.Size = new System.Drawing.Size(72, 16);
            this.chb_mVIP_Link.TabIndex = 136;
            this.chb_mVIP_Link.Text = "会员联网";
            this.chb_mVIP_Link.UseVisualStyleBackColor = true;
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(15, 79);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(84, 12);
            this.label62.TabIndex = 137;
            this.label62.Text = "会员卡最低余额";
            // 
            // nud_mVIP_minJe
            // 
            this.nud_mVIP_minJe.DecimalPlaces = 2;
            this.nud_mVIP_minJe.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nud_mVIP_minJe.Location = new System.Drawing.Point(145, 75);
            this.nud_mVIP_minJe.Name = "nud_mVIP_minJe";
            this.nud_mVIP_minJe.Size = new System.Drawing.Size(260, 21);
            this.nud_mVIP_minJe.TabIndex = 138;
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(15, 109);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(72, 12);
            this.label63.TabIndex = 139;
            this.label63.Text = "会员查找方式";
            // 
            // cmb_mVIP_LocaType
            // 
            this.cmb_mVIP_LocaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_mVIP_LocaType.FormattingEnabled = true;
            this.cmb_mVIP_LocaType.Items.AddRange(new object[] {
            "刷卡",
            "输入卡号",
            "输入手机号"});
            this.cmb_mVIP_LocaType.Location = new System.Drawing.Point(145, 105);
            this.cmb_mVIP_LocaType.Name = "cmb_mVIP_LocaType";
            this.cmb_mVIP_LocaType.Size = new System.Drawing.Size(260, 20);
            this.cmb_mVIP_LocaType.TabIndex = 140;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(15, 139);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(60, 12);
            this.label64.TabIndex = 141;
            this.label64.Text = "购物券方式";
            // 
            // cboGetCoupon
            // 
            this.cboGetCoupon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGetCoupon.FormattingEnabled = true;
            this.cboGetCoupon.Items.AddRange(new object[] {
            "不使用购物券",
            "纸质购物券",
            "电子购物券",
            "自动核销购物券"});
            this.cboGetCoupon.Location = new System.Drawing.Point(145, 135);
            this.cboGetCoupon.Name = "cboGetCoupon";
            this.cboGetCoupon.Size = new System.Drawing.Size(260, 20);
            this.cboGetCoupon.TabIndex = 142;
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(15, 169);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(48, 12);
            this.label65.TabIndex = 143;
            this.label65.Text = "积分方式";
            // 
            // cmb_mFIntegralFlag
            // 
            this.cmb_mFIntegralFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_mFIntegralFlag.FormattingEnabled = true;
            this.cmb_mFIntegralFlag.Items.AddRange(new object[] {
            "本地积分",
            "实时积分"});
            this.cmb_mFIntegralFlag.Location = new System.Drawing.Point(145, 165);
            this.cmb_mFIntegralFlag.Name = "cmb_mFIntegralFlag";
            this.cmb_mFIntegralFlag.Size = new System.Drawing.Size(260, 20);
            this.cmb_mFIntegralFlag.TabIndex = 144;
            // 
            // chbRebateCvtFlag
            // 
            this.chbRebateCvtFlag.AutoSize = true;
            this.chbRebateCvtFlag.Location = new System.Drawing.Point(15, 199);
            this.chbRebateCvtFlag.Name = "chbRebateCvtFlag";
            this.chbRebateCvtFlag.Size = new System.Drawing.Size(96, 16);
            this.chbRebateCvtFlag.TabIndex = 145;
            this.chbRebateCvtFlag.Text = "启用积分抵现";
            this.chbRebateCvtFlag.UseVisualStyleBackColor = true;
            // 
            // chb_mFGetVipPhone
            // 
            this.chb_mFGetVipPhone.AutoSize = true;
            this.chb_mFGetVipPhone.Location = new System.Drawing.Point(15, 229);
            this.chb_mFGetVipPhone.Name = "chb_mFGetVipPhone";
            this.chb_mFGetVipPhone.Size = new System.Drawing.Size(132, 16);
            this.chb_mFGetVipPhone.TabIndex = 146;
            this.chb_mFGetVipPhone.Text = "允许手机号查询会员";
            this.chb_mFGetVipPhone.UseVisualStyleBackColor = true;
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(15, 259);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(72, 12);
            this.label66.TabIndex = 147;
            this.label66.Text = "移动支付方式";
            // 
            // cmomFPay_type
            // 
            this.cmomFPay_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmomFPay_type.FormattingEnabled = true;
            this.cmomFPay_type.Items.AddRange(new object[] {
            "不启用移动支付",
            "微信支付",
            "收钱吧",
            "通联支付",
            "收钱吧(二)",
            "XJL支付",
            "收钱吧(三)",
            "收钱吧(四)",
            "银联刷卡",
            "XJL支付(二)",
            "平安银行"});
            this.cmomFPay_type.Location = new System.Drawing.Point(145, 255);
            this.cmomFPay_type.Name = "cmomFPay_type";
            this.cmomFPay_type.Size = new System.Drawing.Size(260, 20);
            this.cmomFPay_type.TabIndex = 148;
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(15, 289);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(108, 12);
            this.label67.TabIndex = 149;
            this.label67.Text = "支付查询时间(秒)";
            // 
            // nud_mFMPayRtTime
            // 
            this.nud_mFMPayRtTime.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.nud_mFMPayRtTime.Location = new System.Drawing.Point(145, 285);
            this.nud_mFMPayRtTime.Name = "nud_mFMPayRtTime";
            this.nud_mFMPayRtTime.Size = new System.Drawing.Size(260, 21);
            this.nud_mFMPayRtTime.TabIndex = 150;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(15, 319);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(36, 12);
            this.label68.TabIndex = 151;
            this.label68.Text = "商户号";
            // 
            // txtMCHID
            // 
            this.txtMCHID.Location = new System.Drawing.Point(145, 315);
            this.txtMCHID.Name = "txtMCHID";
            this.txtMCHID.Size = new System.Drawing.Size(260, 21);
            this.txtMCHID.TabIndex = 152;
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(440, 19);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(60, 12);
            this.label69.TabIndex = 153;
            this.label69.Text = "APPID";
            // 
            // txtAPPID
            // 
            this.txtAPPID.Location = new System.Drawing.Point(585, 15);
            this.txtAPPID.Name = "txtAPPID";
            this.txtAPPID.Size = new System.Drawing.Size(245, 21);
            this.txtAPPID.TabIndex = 154;
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(440, 49);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(24, 12);
            this.label70.TabIndex = 155;
            this.label70.Text = "密钥";
            // 
            // txtKEY
            // 
            this.txtKEY.Location = new System.Drawing.Point(585, 45);
            this.txtKEY.Name = "txtKEY";
            this.txtKEY.Size = new System.Drawing.Size(245, 21);
            this.txtKEY.TabIndex = 156;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(440, 79);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(36, 12);
            this.label71.TabIndex = 157;
            this.label71.Text = "门店号";
            // 
            // txtShopID
            // 
            this.txtShopID.Location = new System.Drawing.Point(585, 75);
            this.txtShopID.Name = "txtShopID";
            this.txtShopID.Size = new System.Drawing.Size(245, 21);
            this.txtShopID.TabIndex = 158;
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(440, 109);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(72, 12);
            this.label72.TabIndex = 159;
            this.label72.Text = "服务商序列号";
            // 
            // txtFPay_endor_sn
            // 
            this.txtFPay_endor_sn.Location = new System.Drawing.Point(585, 105);
            this.txtFPay_endor_sn.Name = "txtFPay_endor_sn";
            this.txtFPay_endor_sn.Size = new System.Drawing.Size(245, 21);
            this.txtFPay_endor_sn.TabIndex = 160;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(440, 139);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(60, 12);
            this.label73.TabIndex = 161;
            this.label73.Text = "服务商密钥";
            // 
            // txtFPay_vendor_key
            // 
            this.txtFPay_vendor_key.Location = new System.Drawing.Point(585, 135);
            this.txtFPay_vendor_key.Name = "txtFPay_vendor_key";
            this.txtFPay_vendor_key.Size = new System.Drawing.Size(245, 21);
            this.txtFPay_vendor_key.TabIndex = 162;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(440, 169);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(36, 12);
            this.label74.TabIndex = 163;
            this.label74.Text = "激活码";
            // 
            // txtFPay_activate_code
            // 
            this.txtFPay_activate_code.Location = new System.Drawing.Point(585, 165);
            this.txtFPay_activate_code.Name = "txtFPay_activate_code";
            this.txtFPay_activate_code.Size = new System.Drawing.Size(245, 21);
            this.txtFPay_activate_code.TabIndex = 164;
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(440, 199);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(84, 12);
            this.label75.TabIndex = 165;
            this.label75.Text = "XJL商户编码";
            // 
            // txtmFPay_XJL_Code
            // 
            this.txtmFPay_XJL_Code.Location = new System.Drawing.Point(585, 195);
            this.txtmFPay_XJL_Code.Name = "txtmFPay_XJL_Code";
            this.txtmFPay_XJL_Code.Size = new System.Drawing.Size(245, 21);
            this.txtmFPay_XJL_Code.TabIndex = 166;
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(440, 229);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(60, 12);
            this.label76.TabIndex = 167;
            this.label76.Text = "XJL密钥";
            // 
            // txtmFPay_XJL_Key
            // 
            this.txtmFPay_XJL_Key.Location = new System.Drawing.Point(585, 225);
            this.txtmFPay_XJL_Key.Name = "txtmFPay_XJL_Key";
            this.txtmFPay_XJL_Key.Size = new System.Drawing.Size(245, 21);
            this.txtmFPay_XJL_Key.TabIndex = 168;
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(440, 259);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(60, 12);
            this.label77.TabIndex = 169;
            this.label77.Text = "平安商户号";
            // 
            // txt_MerchantCode
            // 
            this.txt_MerchantCode.Location = new System.Drawing.Point(585, 255);
            this.txt_MerchantCode.Name = "txt_MerchantCode";
            this.txt_MerchantCode.Size = new System.Drawing.Size(245, 21);
            this.txt_MerchantCode.TabIndex = 170;
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(440, 289);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(60, 12);
            this.label78.TabIndex = 171;
            this.label78.Text = "平安终端号";
            // 
            // txt_terminalId
            // 
            this.txt_terminalId.Location = new System.Drawing.Point(585, 285);
            this.txt_terminalId.Name = "txt_terminalId";
            this.txt_terminalId.Size = new System.Drawing.Size(245, 21);
            this.txt_terminalId.TabIndex = 172;
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(440, 319);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(60, 12);
            this.label79.TabIndex = 173;
            this.label79.Text = "平安门店号";
            // 
            // txt_storeId
            // 
            this.txt_storeId.Location = new System.Drawing.Point(585, 315);
            this.txt_storeId.Name = "txt_storeId";
            this.txt_storeId.Size = new System.Drawing.Size(245, 21);
            this.txt_storeId.TabIndex = 174;
            // 
            // tctScale
            // 
            this.tctScale.Controls.Add(this.label80);
            this.tctScale.Controls.Add(this.cmbmFScaleType);
            this.tctScale.Controls.Add(this.label81);
            this.tctScale.Controls.Add(this.txtmFScalePort);
            this.tctScale.Controls.Add(this.label82);
            this.tctScale.Controls.Add(this.cmbmFBaudRate);
            this.tctScale.Controls.Add(this.label83);
            this.tctScale.Controls.Add(this.cboScaleConvert);
            this.tctScale.Controls.Add(this.label84);
            this.tctScale.Controls.Add(this.cbomFScaleSpPrice);
            this.tctScale.Controls.Add(this.label85);
            this.tctScale.Controls.Add(this.cbomFScaleVipPrice);
            this.tctScale.Controls.Add(this.label86);
            this.tctScale.Controls.Add(this.cboBalanceMode);
            this.tctScale.Controls.Add(this.label87);
            this.tctScale.Controls.Add(this.cboCodeBarVerify);
            this.tctScale.Controls.Add(this.label88);
            this.tctScale.Controls.Add(this.txtBalanceInfo);
            this.tctScale.Location = new System.Drawing.Point(4, 22);
            this.tctScale.Name = "tctScale";
            this.tctScale.Padding = new System.Windows.Forms.Padding(3);
            this.tctScale.Size = new System.Drawing.Size(852, 526);
            this.tctScale.TabIndex = 5;
            this.tctScale.Text = "称重";
            this.tctScale.UseVisualStyleBackColor = true;
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(15, 19);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(60, 12);
            this.label80.TabIndex = 175;
            this.label80.Text = "电子秤类型";
            // 
            // cmbmFScaleType
            // 
            this.cmbmFScaleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbmFScaleType.FormattingEnabled = true;
            this.cmbmFScaleType.Items.AddRange(new object[] {
            "不使用电子秤",
            "顶尖电子秤",
            "大华电子秤"});
            this.cmbmFScaleType.Location = new System.Drawing.Point(145, 15);
            this.cmbmFScaleType.Name = "cmbmFScaleType";
            this.cmbmFScaleType.Size = new System.Drawing.Size(260, 20);
            this.cmbmFScaleType.TabIndex = 176;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(15, 49);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(60, 12);
            this.label81.TabIndex = 177;
            this.label81.Text = "电子秤端口";
            // 
            // txtmFScalePort
            // 
            this.txtmFScalePort.Location = new System.Drawing.Point(145, 45);
            this.txtmFScalePort.Name = "txtmFScalePort";
            this.txtmFScalePort.Size = new System.Drawing.Size(260, 21);
            this.txtmFScalePort.TabIndex = 178;
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(15, 79);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(72, 12);
            this.label82.TabIndex = 179;
            this.label82.Text = "电子秤波特率";
            // 
            // cmbmFBaudRate
            // 
            this.cmbmFBaudRate.FormattingEnabled = true;
            this.cmbmFBaudRate.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cmbmFBaudRate.Location = new System.Drawing.Point(145, 75);
            this.cmbmFBaudRate.Name = "cmbmFBaudRate";
            this.cmbmFBaudRate.Size = new System.Drawing.Size(260, 20);
            this.cmbmFBaudRate.TabIndex = 180;
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(15, 109);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(48, 12);
            this.label83.TabIndex = 181;
            this.label83.Text = "重量单位";
            // 
            // cboScaleConvert
            // 
            this.cboScaleConvert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboScaleConvert.FormattingEnabled = true;
            this.cboScaleConvert.Items.AddRange(new object[] {
            "千克",
            "斤",
            "克"});
            this.cboScaleConvert.Location = new System.Drawing.Point(145, 105);
            this.cboScaleConvert.Name = "cboScaleConvert";
            this.cboScaleConvert.Size = new System.Drawing.Size(260, 20);
            this.cboScaleConvert.TabIndex = 182;
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(15, 139);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(72, 12);
            this.label84.TabIndex = 183;
            this.label84.Text = "称重商品特价";
            // 
            // cbomFScaleSpPrice
            // 
            this.cbomFScaleSpPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbomFScaleSpPrice.FormattingEnabled = true;
            this.cbomFScaleSpPrice.Items.AddRange(new object[] {
            "不执行特价",
            "执行特价"});
            this.cbomFScaleSpPrice.Location = new System.Drawing.Point(145, 135);
            this.cbomFScaleSpPrice.Name = "cbomFScaleSpPrice";
            this.cbomFScaleSpPrice.Size = new System.Drawing.Size(260, 20);
            this.cbomFScaleSpPrice.TabIndex = 184;
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(15, 169);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(84, 12);
            this.label85.TabIndex = 185;
            this.label85.Text = "称重商品会员价";
            // 
            // cbomFScaleVipPrice
            // 
            this.cbomFScaleVipPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbomFScaleVipPrice.FormattingEnabled = true;
            this.cbomFScaleVipPrice.Items.AddRange(new object[] {
            "不执行会员价",
            "执行会员价"});
            this.cbomFScaleVipPrice.Location = new System.Drawing.Point(145, 165);
            this.cbomFScaleVipPrice.Name = "cbomFScaleVipPrice";
            this.cbomFScaleVipPrice.Size = new System.Drawing.Size(260, 20);
            this.cbomFScaleVipPrice.TabIndex = 186;
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.Location = new System.Drawing.Point(440, 19);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(60, 12);
            this.label86.TabIndex = 187;
            this.label86.Text = "条码秤格式";
            // 
            // cboBalanceMode
            // 
            this.cboBalanceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBalanceMode.FormattingEnabled = true;
            this.cboBalanceMode.Items.AddRange(new object[] {
            "7位编码+5位金额",
            "7位编码+5位重量",
            "6位编码+金额",
            "2+5位编码+重量",
            "7位编码+重量+金额",
            "7位编码+金额+重量",
            "2+5位编码+金额",
            "2+5位编码+5位金额",
            "7位条码+5位金额",
            "7位条码+5位重量"});
            this.cboBalanceMode.Location = new System.Drawing.Point(585, 15);
            this.cboBalanceMode.Name = "cboBalanceMode";
            this.cboBalanceMode.Size = new System.Drawing.Size(245, 20);
            this.cboBalanceMode.TabIndex = 188;
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Location = new System.Drawing.Point(440, 49);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(72, 12);
            this.label87.TabIndex = 189;
            this.label87.Text = "生鲜条码校验";
            // 
            // cboCodeBarVerify
            // 
            this.cboCodeBarVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCodeBarVerify.FormattingEnabled = true;
            this.cboCodeBarVerify.Items.AddRange(new object[] {
            "不校验",
            "校验"});
            this.cboCodeBarVerify.Location = new System.Drawing.Point(585, 45);
            this.cboCodeBarVerify.Name = "cboCodeBarVerify";
            this.cboCodeBarVerify.Size = new System.Drawing.Size(245, 20);
            this.cboCodeBarVerify.TabIndex = 190;
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(440, 79);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(60, 12);
            this.label88.TabIndex = 191;
            this.label88.Text = "条码秤说明";
            // 
            // txtBalanceInfo
            // 
            this.txtBalanceInfo.Multiline = true;
            this.txtBalanceInfo.Location = new System.Drawing.Point(585, 75);
            this.txtBalanceInfo.Name = "txtBalanceInfo";
            this.txtBalanceInfo.Size = new System.Drawing.Size(245, 111);
            this.txtBalanceInfo.TabIndex = 192;
            // 
            // tabFinance
            // 
            this.tabFinance.Controls.Add(this.label89);
            this.tabFinance.Controls.Add(this.cboFfinanceID);
            this.tabFinance.Controls.Add(this.chkFchkFinanceAccount);
            this.tabFinance.Controls.Add(this.label90);
            this.tabFinance.Controls.Add(this.DGV1);
            this.tabFinance.Controls.Add(this.label91);
            this.tabFinance.Controls.Add(this.DGV2);
            this.tabFinance.Location = new System.Drawing.Point(4, 22);
            this.tabFinance.Name = "tabFinance";
            this.tabFinance.Padding = new System.Windows.Forms.Padding(3);
            this.tabFinance.Size = new System.Drawing.Size(852, 526);
            this.tabFinance.TabIndex = 6;
            this.tabFinance.Text = "财务接口";
            this.tabFinance.UseVisualStyleBackColor = true;
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.Location = new System.Drawing.Point(15, 19);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(48, 12);
            this.label89.TabIndex = 193;
            this.label89.Text = "财务接口";
            // 
            // cboFfinanceID
            // 
            this.cboFfinanceID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFfinanceID.FormattingEnabled = true;
            this.cboFfinanceID.Items.AddRange(new object[] {
            "无",
            "NC5"});
            this.cboFfinanceID.Location = new System.Drawing.Point(145, 15);
            this.cboFfinanceID.Name = "cboFfinanceID";
            this.cboFfinanceID.Size = new System.Drawing.Size(260, 20);
            this.cboFfinanceID.TabIndex = 194;
            // 
            // chkFchkFinanceAccount
            // 
            this.chkFchkFinanceAccount.AutoSize = true;
            this.chkFchkFinanceAccount.Location = new System.Drawing.Point(440, 19);
            this.chkFchkFinanceAccount.Name = "chkFchkFinanceAccount";
            this.chkFchkFinanceAccount.Size = new System.Drawing.Size(132, 16);
            this.chkFchkFinanceAccount.TabIndex = 195;
            this.chkFchkFinanceAccount.Text = "交班时校验财务科目";
            this.chkFchkFinanceAccount.UseVisualStyleBackColor = true;
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(15, 55);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(48, 12);
            this.label90.TabIndex = 196;
            this.label90.Text = "接口参数";
            // 
            // DGV1
            // 
            this.DGV1.AllowUserToAddRows = false;
            this.DGV1.AllowUserToDeleteRows = false;
            this.DGV1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV1.Location = new System.Drawing.Point(15, 75);
            this.DGV1.Name = "DGV1";
            this.DGV1.RowTemplate.Height = 23;
            this.DGV1.Size = new System.Drawing.Size(815, 170);
            this.DGV1.TabIndex = 197;
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(15, 255);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(72, 12);
            this.label91.TabIndex = 198;
            this.label91.Text = "结算方式对照";
            // 
            // DGV2
            // 
            this.DGV2.AllowUserToAddRows = false;
            this.DGV2.AllowUserToDeleteRows = false;
            this.DGV2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV2.Location = new System.Drawing.Point(15, 275);
            this.DGV2.Name = "DGV2";
            this.DGV2.RowTemplate.Height = 23;
            this.DGV2.Size = new System.Drawing.Size(815, 200);
            this.DGV2.TabIndex = 199;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnSave);
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 552);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(860, 48);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(652, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 28);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(756, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmParaSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParaSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参数设置";
            this.Load += new System.EventHandler(this.frmParaSetup_Load);
            this.tabControl1.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.tabBasic.ResumeLayout(false);
            this.tabBasic.PerformLayout();
            this.tabSale.ResumeLayout(false);
            this.tabSale.PerformLayout();
            this.tabPrint.ResumeLayout(false);
            this.tabPrint.PerformLayout();
            this.tabDevice.ResumeLayout(false);
            this.tabDevice.PerformLayout();
            this.tabMember.ResumeLayout(false);
            this.tabMember.PerformLayout();
            this.tctScale.ResumeLayout(false);
            this.tctScale.PerformLayout();
            this.tabFinance.ResumeLayout(false);
            this.tabFinance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mFUpdataQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mFAutoDeletePosDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PosTemp_Max)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_mFDcPointQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_mFDcPointQtyUn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mFBillPrintPcs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNullRowsH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNullRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudComBaudRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudComTimeOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFCustdispLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFCustdispTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFCustdispWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFCustdispHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mVIP_minJe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_mFMPayRtTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TabPage tabBasic;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPosNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_CorpName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtWebServiceUrl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtStock;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboSysStyle;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbomFTradeType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cboGetRightType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbomFShowGoodsList;
        private System.Windows.Forms.CheckBox chkmFullScreeFlag;
        private System.Windows.Forms.CheckBox chb_mFLookName;
        private System.Windows.Forms.CheckBox chb_mFBrokenNetCls;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbm_mFUpdataType;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nud_mFUpdataQty;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cbo_mFGetherType;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown nud_mFAutoDeletePosDays;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown nud_PosTemp_Max;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmb_FSetClassType;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmb_mFClassBillType;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cbo_FSelEmpType;
        private System.Windows.Forms.TabPage tabSale;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cbomFPrDecimal;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown nu_mFDcPointQty;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown nu_mFDcPointQtyUn;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox cboPayType;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cbx_dfPayment;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cmb_mFSelPayType;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cmb_mFSendPayAmt;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cmb_mFSelLgType;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cbo_mFLgDisFlag;
        private System.Windows.Forms.CheckBox chkMergedRowFlag;
        private System.Windows.Forms.CheckBox chb_mFRefundPosFlag;
        private System.Windows.Forms.CheckBox chb_mFGetLargessKey;
        private System.Windows.Forms.CheckBox chb_mFReduceType;
        private System.Windows.Forms.CheckBox chb_Promo_AgioBZ;
        private System.Windows.Forms.CheckBox chb_PAgio_AgioBZ;
        private System.Windows.Forms.CheckBox chb_mFiled_03;
        private System.Windows.Forms.CheckBox chb_mFiled_04;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.DataGridView gridList;
        private System.Windows.Forms.DataGridViewTextBoxColumn FDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn FOrderBy;
        private System.Windows.Forms.TabPage tabPrint;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cboPrinterSpec;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox cboPrinterMode;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cboPrinterPort;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox cboPrinter;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox cbPrintDevice;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox cboPaperSpec;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox cboPrinMode;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.NumericUpDown nud_mFBillPrintPcs;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.NumericUpDown nudNullRowsH;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.NumericUpDown nudNullRows;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.ComboBox cboPrinCodeMode;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.ComboBox cboUserInfo;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.ComboBox cboYwyInfo;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox cboPrinVIPInfo;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox txtPrinTitle1;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox txtPrinTitle2;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox txtFooter1;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox txtFooter2;
        private System.Windows.Forms.CheckBox chb_mFMallPrinFlag;
        private System.Windows.Forms.CheckBox chb_mFMallBillFlag;
        private System.Windows.Forms.TabPage tabDevice;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.ComboBox cboOpenCashbox;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.ComboBox cboLedType;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.ComboBox cboLedPort;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.ComboBox cboBaudRate;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.ComboBox cbomFCardReaderID;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.ComboBox cmbmFUPOS_Type;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox txtUPOSNumber;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.ComboBox cboUPOSComPort;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.NumericUpDown nudComBaudRate;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.NumericUpDown nudComTimeOut;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.ComboBox cboCustShowSpec;
        private System.Windows.Forms.CheckBox chbmFCstShow_Flag;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.NumericUpDown nudFCustdispLeft;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.NumericUpDown nudFCustdispTop;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.NumericUpDown nudFCustdispWidth;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.NumericUpDown nudFCustdispHeight;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.TextBox txtmFCstShow_Show;
        private System.Windows.Forms.TabPage tabMember;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.ComboBox cbomFMemberRmoFlag;
        private System.Windows.Forms.CheckBox chb_mVIP_Link;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.NumericUpDown nud_mVIP_minJe;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.ComboBox cmb_mVIP_LocaType;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.ComboBox cboGetCoupon;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.ComboBox cmb_mFIntegralFlag;
        private System.Windows.Forms.CheckBox chbRebateCvtFlag;
        private System.Windows.Forms.CheckBox chb_mFGetVipPhone;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.ComboBox cmomFPay_type;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.NumericUpDown nud_mFMPayRtTime;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.TextBox txtMCHID;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.TextBox txtAPPID;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.TextBox txtKEY;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.TextBox txtShopID;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.TextBox txtFPay_endor_sn;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.TextBox txtFPay_vendor_key;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.TextBox txtFPay_activate_code;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.TextBox txtmFPay_XJL_Code;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.TextBox txtmFPay_XJL_Key;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.TextBox txt_MerchantCode;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.TextBox txt_terminalId;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.TextBox txt_storeId;
        private System.Windows.Forms.TabPage tctScale;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.ComboBox cmbmFScaleType;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.TextBox txtmFScalePort;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.ComboBox cmbmFBaudRate;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.ComboBox cboScaleConvert;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.ComboBox cbomFScaleSpPrice;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.ComboBox cbomFScaleVipPrice;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.ComboBox cboBalanceMode;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.ComboBox cboCodeBarVerify;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.TextBox txtBalanceInfo;
        private System.Windows.Forms.TabPage tabFinance;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.ComboBox cboFfinanceID;
        private System.Windows.Forms.CheckBox chkFchkFinanceAccount;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.DataGridView DGV1;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.DataGridView DGV2;
    }
}
