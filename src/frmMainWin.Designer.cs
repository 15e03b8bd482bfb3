namespace POS
{
    partial class frmMainWin
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmMainWin()
        {
            InitializeComponent();
        }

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.binMaster = new System.Windows.Forms.BindingSource(this.components);
            this.binDetail = new ControlLib.KsBindingSource(this.components);
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblVIP = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.txtVipName = new System.Windows.Forms.TextBox();
            this.txtSpareFs = new System.Windows.Forms.TextBox();
            this.lbpoint = new System.Windows.Forms.Label();
            this.lblSeller = new System.Windows.Forms.Label();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.txtTotalAmt = new System.Windows.Forms.TextBox();
            this.gridPos = new System.Windows.Forms.DataGridView();
            this.mEntryNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ggxh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mUnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFDiscount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFPromType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlGoods = new System.Windows.Forms.Panel();
            this.pnlGoods_List = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlGoods_Scan = new System.Windows.Forms.Panel();
            this.pnlGoods_Scan_Keyb = new System.Windows.Forms.Panel();
            this.pnlData_FooterS = new System.Windows.Forms.Panel();
            this.lbl_input1 = new System.Windows.Forms.Label();
            this.pnlData_FooterL = new System.Windows.Forms.Panel();
            this.lblInputCap = new System.Windows.Forms.Label();
            this.txtSendKey = new System.Windows.Forms.TextBox();
            this.lblGetQtyCap = new System.Windows.Forms.Label();
            this.txtGetQty = new System.Windows.Forms.TextBox();
            this.pnlData_FooterQty = new System.Windows.Forms.Panel();
            this.lblScaleQtyCap = new System.Windows.Forms.Label();
            this.lblScaleQty = new System.Windows.Forms.Label();
            this.lbQtyCap = new System.Windows.Forms.Label();
            this.lbQty = new System.Windows.Forms.Label();
            this.lblAmountCap = new System.Windows.Forms.Label();
            this.lblAmount = new System.Windows.Forms.Label();
            this.lbMoneyCap = new System.Windows.Forms.Label();
            this.lbMoney = new System.Windows.Forms.Label();
            this.pnlChange = new System.Windows.Forms.Panel();
            this.lblChange = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnGoods = new ControlLib.KsButton();
            this.btnExit = new ControlLib.KsButton();
            this.btnOK = new ControlLib.KsButton();
            this.btnQty = new ControlLib.KsButton();
            this.btnDis = new ControlLib.KsButton();
            this.btnPrice = new ControlLib.KsButton();
            this.btnBalance = new ControlLib.KsButton();
            this.btnDel = new ControlLib.KsButton();
            this.btnVIP = new ControlLib.KsButton();
            this.btnAmount = new ControlLib.KsButton();
            this.btnOther = new ControlLib.KsButton();
            this.btnAmount_Gift = new ControlLib.KsButton();
            this.btnCancel = new ControlLib.KsButton();
            this.btnDisAll = new ControlLib.KsButton();
            ((System.ComponentModel.ISupportInitialize)(this.binMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
            this.pnlGoods.SuspendLayout();
            this.pnlGoods_Scan.SuspendLayout();
            this.pnlData_FooterS.SuspendLayout();
            this.pnlData_FooterL.SuspendLayout();
            this.pnlData_FooterQty.SuspendLayout();
            this.pnlChange.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(249)))), ((int)(((byte)(233)))));
            this.pnlTop.Controls.Add(this.lblVIP);
            this.pnlTop.Controls.Add(this.txtCardNo);
            this.pnlTop.Controls.Add(this.txtVipName);
            this.pnlTop.Controls.Add(this.txtSpareFs);
            this.pnlTop.Controls.Add(this.lbpoint);
            this.pnlTop.Controls.Add(this.lblSeller);
            this.pnlTop.Controls.Add(this.txtBillNo);
            this.pnlTop.Controls.Add(this.txtTotalAmt);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1024, 36);
            this.pnlTop.TabIndex = 0;
            // 
            // lblVIP
            // 
            this.lblVIP.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblVIP.Location = new System.Drawing.Point(6, 5);
            this.lblVIP.Name = "lblVIP";
            this.lblVIP.Size = new System.Drawing.Size(150, 26);
            this.lblVIP.TabIndex = 1;
            this.lblVIP.Text = "会  员:";
            this.lblVIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCardNo
            // 
            this.txtCardNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCardNo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtCardNo.Location = new System.Drawing.Point(158, 5);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.ReadOnly = true;
            this.txtCardNo.Size = new System.Drawing.Size(120, 26);
            this.txtCardNo.TabIndex = 2;
            this.txtCardNo.TabStop = false;
            // 
            // txtVipName
            // 
            this.txtVipName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipName.Location = new System.Drawing.Point(282, 5);
            this.txtVipName.Name = "txtVipName";
            this.txtVipName.ReadOnly = true;
            this.txtVipName.Size = new System.Drawing.Size(100, 26);
            this.txtVipName.TabIndex = 3;
            this.txtVipName.TabStop = false;
            // 
            // txtSpareFs
            // 
            this.txtSpareFs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSpareFs.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSpareFs.Location = new System.Drawing.Point(386, 5);
            this.txtSpareFs.Name = "txtSpareFs";
            this.txtSpareFs.ReadOnly = true;
            this.txtSpareFs.Size = new System.Drawing.Size(80, 26);
            this.txtSpareFs.TabIndex = 4;
            this.txtSpareFs.TabStop = false;
            // 
            // lbpoint
            // 
            this.lbpoint.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbpoint.Location = new System.Drawing.Point(472, 5);
            this.lbpoint.Name = "lbpoint";
            this.lbpoint.Size = new System.Drawing.Size(200, 26);
            this.lbpoint.TabIndex = 5;
            this.lbpoint.Text = "积分余额(门店):";
            this.lbpoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSeller
            // 
            this.lblSeller.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSeller.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSeller.Location = new System.Drawing.Point(678, 5);
            this.lblSeller.Name = "lblSeller";
            this.lblSeller.Size = new System.Drawing.Size(200, 26);
            this.lblSeller.TabIndex = 6;
            this.lblSeller.Text = "营业员:";
            this.lblSeller.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSeller.Click += new System.EventHandler(this.lblSeller_Click);
            // 
            // txtBillNo
            // 
            this.txtBillNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBillNo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtBillNo.Location = new System.Drawing.Point(884, 5);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new System.Drawing.Size(60, 26);
            this.txtBillNo.TabIndex = 7;
            this.txtBillNo.Visible = false;
            // 
            // txtTotalAmt
            // 
            this.txtTotalAmt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalAmt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtTotalAmt.Location = new System.Drawing.Point(948, 5);
            this.txtTotalAmt.Name = "txtTotalAmt";
            this.txtTotalAmt.Size = new System.Drawing.Size(60, 26);
            this.txtTotalAmt.TabIndex = 8;
            this.txtTotalAmt.Visible = false;
            // 
            // binDetail
            // 
            this.binDetail.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.binDetail_ListChanged);
            // 
            // gridPos
            // 
            this.gridPos.AllowUserToAddRows = false;
            this.gridPos.AllowUserToDeleteRows = false;
            this.gridPos.AllowUserToResizeRows = false;
            this.gridPos.AutoGenerateColumns = false;
            this.gridPos.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridPos.ColumnHeadersHeight = 30;
            this.gridPos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mEntryNO,
            this.mFNumber,
            this.mFName,
            this.ggxh,
            this.mUnitName,
            this.mFQty,
            this.mFPrice,
            this.mFActualPrice,
            this.mFDiscount,
            this.mFActualAmount,
            this.mFPromType});
            this.gridPos.DataSource = this.binDetail;
            this.gridPos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPos.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridPos.Location = new System.Drawing.Point(0, 36);
            this.gridPos.MultiSelect = false;
            this.gridPos.Name = "gridPos";
            this.gridPos.ReadOnly = true;
            this.gridPos.RowHeadersVisible = false;
            this.gridPos.RowTemplate.Height = 28;
            this.gridPos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPos.Size = new System.Drawing.Size(684, 518);
            this.gridPos.TabIndex = 9;
            this.gridPos.TabStop = false;
            this.gridPos.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridPos_CellFormatting);
            // 
            // mEntryNO
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.mEntryNO.DataPropertyName = "mEntryNO";
            this.mEntryNO.DefaultCellStyle = dataGridViewCellStyle2;
            this.mEntryNO.HeaderText = "序号";
            this.mEntryNO.Name = "mEntryNO";
            this.mEntryNO.ReadOnly = true;
            this.mEntryNO.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mEntryNO.Width = 40;
            // 
            // mFNumber
            // 
            this.mFNumber.DataPropertyName = "mFNumber";
            this.mFNumber.HeaderText = "编码";
            this.mFNumber.Name = "mFNumber";
            this.mFNumber.ReadOnly = true;
            this.mFNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFNumber.Width = 95;
            // 
            // mFName
            // 
            this.mFName.DataPropertyName = "mFName";
            this.mFName.HeaderText = "商品名称";
            this.mFName.Name = "mFName";
            this.mFName.ReadOnly = true;
            this.mFName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFName.Width = 140;
            // 
            // ggxh
            // 
            this.ggxh.DataPropertyName = "ggxh";
            this.ggxh.HeaderText = "规格";
            this.ggxh.Name = "ggxh";
            this.ggxh.ReadOnly = true;
            this.ggxh.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ggxh.Width = 60;
            // 
            // mUnitName
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.mUnitName.DataPropertyName = "mUnitName";
            this.mUnitName.DefaultCellStyle = dataGridViewCellStyle3;
            this.mUnitName.HeaderText = "单位";
            this.mUnitName.Name = "mUnitName";
            this.mUnitName.ReadOnly = true;
            this.mUnitName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mUnitName.Width = 45;
            // 
            // mFQty
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "#0.###";
            this.mFQty.DataPropertyName = "mFQty";
            this.mFQty.DefaultCellStyle = dataGridViewCellStyle4;
            this.mFQty.HeaderText = "数量";
            this.mFQty.Name = "mFQty";
            this.mFQty.ReadOnly = true;
            this.mFQty.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFQty.Width = 55;
            // 
            // mFPrice
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "0.00";
            this.mFPrice.DataPropertyName = "mFPrice";
            this.mFPrice.DefaultCellStyle = dataGridViewCellStyle5;
            this.mFPrice.HeaderText = "原价";
            this.mFPrice.Name = "mFPrice";
            this.mFPrice.ReadOnly = true;
            this.mFPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFPrice.Width = 60;
            // 
            // mFActualPrice
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "0.00";
            this.mFActualPrice.DataPropertyName = "mFActualPrice";
            this.mFActualPrice.DefaultCellStyle = dataGridViewCellStyle6;
            this.mFActualPrice.HeaderText = "单价";
            this.mFActualPrice.Name = "mFActualPrice";
            this.mFActualPrice.ReadOnly = true;
            this.mFActualPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFActualPrice.Width = 60;
            // 
            // mFDiscount
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "0.00";
            this.mFDiscount.DataPropertyName = "mFDiscount";
            this.mFDiscount.DefaultCellStyle = dataGridViewCellStyle7;
            this.mFDiscount.HeaderText = "折扣";
            this.mFDiscount.Name = "mFDiscount";
            this.mFDiscount.ReadOnly = true;
            this.mFDiscount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFDiscount.Width = 50;
            // 
            // mFActualAmount
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "0.00";
            this.mFActualAmount.DataPropertyName = "mFActualAmount";
            this.mFActualAmount.DefaultCellStyle = dataGridViewCellStyle8;
            this.mFActualAmount.HeaderText = "金额";
            this.mFActualAmount.Name = "mFActualAmount";
            this.mFActualAmount.ReadOnly = true;
            this.mFActualAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFActualAmount.Width = 70;
            // 
            // mFPromType
            // 
            this.mFPromType.DataPropertyName = "mFPromType";
            this.mFPromType.HeaderText = "促销类型";
            this.mFPromType.Name = "mFPromType";
            this.mFPromType.ReadOnly = true;
            this.mFPromType.Visible = false;
            // 
            // pnlGoods
            // 
            this.pnlGoods.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(249)))), ((int)(((byte)(233)))));
            this.pnlGoods.Controls.Add(this.pnlGoods_List);
            this.pnlGoods.Controls.Add(this.pnlGoods_Scan);
            this.pnlGoods.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlGoods.Location = new System.Drawing.Point(684, 36);
            this.pnlGoods.Name = "pnlGoods";
            this.pnlGoods.Size = new System.Drawing.Size(340, 518);
            this.pnlGoods.TabIndex = 10;
            // 
            // pnlGoods_List
            // 
            this.pnlGoods_List.AutoScroll = true;
            this.pnlGoods_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGoods_List.Location = new System.Drawing.Point(0, 0);
            this.pnlGoods_List.Name = "pnlGoods_List";
            this.pnlGoods_List.Size = new System.Drawing.Size(0, 518);
            this.pnlGoods_List.TabIndex = 11;
            this.pnlGoods_List.Visible = false;
            // 
            // pnlGoods_Scan
            // 
            this.pnlGoods_Scan.Controls.Add(this.pnlGoods_Scan_Keyb);
            this.pnlGoods_Scan.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlGoods_Scan.Location = new System.Drawing.Point(0, 0);
            this.pnlGoods_Scan.Name = "pnlGoods_Scan";
            this.pnlGoods_Scan.Size = new System.Drawing.Size(340, 518);
            this.pnlGoods_Scan.TabIndex = 12;
            // 
            // pnlGoods_Scan_Keyb
            // 
            this.pnlGoods_Scan_Keyb.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGoods_Scan_Keyb.Location = new System.Drawing.Point(0, 0);
            this.pnlGoods_Scan_Keyb.Name = "pnlGoods_Scan_Keyb";
            this.pnlGoods_Scan_Keyb.Size = new System.Drawing.Size(340, 44);
            this.pnlGoods_Scan_Keyb.TabIndex = 13;
            // 
            // pnlData_FooterS
            // 
            this.pnlData_FooterS.Controls.Add(this.lbl_input1);
            this.pnlData_FooterS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlData_FooterS.Location = new System.Drawing.Point(0, 554);
            this.pnlData_FooterS.Name = "pnlData_FooterS";
            this.pnlData_FooterS.Size = new System.Drawing.Size(1024, 42);
            this.pnlData_FooterS.TabIndex = 14;
            this.pnlData_FooterS.Visible = false;
            // 
            // lbl_input1
            // 
            this.lbl_input1.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_input1.Location = new System.Drawing.Point(0, 8);
            this.lbl_input1.Name = "lbl_input1";
            this.lbl_input1.Size = new System.Drawing.Size(60, 26);
            this.lbl_input1.TabIndex = 15;
            this.lbl_input1.Text = "输入:";
            this.lbl_input1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlData_FooterL
            // 
            this.pnlData_FooterL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlData_FooterL.Controls.Add(this.lblInputCap);
            this.pnlData_FooterL.Controls.Add(this.txtSendKey);
            this.pnlData_FooterL.Controls.Add(this.lblGetQtyCap);
            this.pnlData_FooterL.Controls.Add(this.txtGetQty);
            this.pnlData_FooterL.Controls.Add(this.pnlData_FooterQty);
            this.pnlData_FooterL.Controls.Add(this.lbQtyCap);
            this.pnlData_FooterL.Controls.Add(this.lbQty);
            this.pnlData_FooterL.Controls.Add(this.lblAmountCap);
            this.pnlData_FooterL.Controls.Add(this.lblAmount);
            this.pnlData_FooterL.Controls.Add(this.lbMoneyCap);
            this.pnlData_FooterL.Controls.Add(this.lbMoney);
            this.pnlData_FooterL.Controls.Add(this.pnlChange);
            this.pnlData_FooterL.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlData_FooterL.Location = new System.Drawing.Point(0, 554);
            this.pnlData_FooterL.Name = "pnlData_FooterL";
            this.pnlData_FooterL.Size = new System.Drawing.Size(1024, 84);
            this.pnlData_FooterL.TabIndex = 16;
            // 
            // lblInputCap
            // 
            this.lblInputCap.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblInputCap.Location = new System.Drawing.Point(0, 8);
            this.lblInputCap.Name = "lblInputCap";
            this.lblInputCap.Size = new System.Drawing.Size(60, 26);
            this.lblInputCap.TabIndex = 17;
            this.lblInputCap.Text = "输入:";
            this.lblInputCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSendKey
            // 
            this.txtSendKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSendKey.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSendKey.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSendKey.Location = new System.Drawing.Point(62, 5);
            this.txtSendKey.Name = "txtSendKey";
            this.txtSendKey.Size = new System.Drawing.Size(328, 32);
            this.txtSendKey.TabIndex = 18;
            this.txtSendKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInput_KeyDown);
            // 
            // lblGetQtyCap
            // 
            this.lblGetQtyCap.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblGetQtyCap.Location = new System.Drawing.Point(396, 8);
            this.lblGetQtyCap.Name = "lblGetQtyCap";
            this.lblGetQtyCap.Size = new System.Drawing.Size(60, 26);
            this.lblGetQtyCap.TabIndex = 19;
            this.lblGetQtyCap.Text = "数量:";
            this.lblGetQtyCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtGetQty
            // 
            this.txtGetQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGetQty.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGetQty.Location = new System.Drawing.Point(458, 5);
            this.txtGetQty.Name = "txtGetQty";
            this.txtGetQty.Size = new System.Drawing.Size(70, 32);
            this.txtGetQty.TabIndex = 20;
            this.txtGetQty.Text = "1";
            this.txtGetQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGetQty.TextChanged += new System.EventHandler(this.txtPOSType_TextChanged);
            // 
            // pnlData_FooterQty
            // 
            this.pnlData_FooterQty.Controls.Add(this.lblScaleQtyCap);
            this.pnlData_FooterQty.Controls.Add(this.lblScaleQty);
            this.pnlData_FooterQty.Location = new System.Drawing.Point(536, 3);
            this.pnlData_FooterQty.Name = "pnlData_FooterQty";
            this.pnlData_FooterQty.Size = new System.Drawing.Size(200, 36);
            this.pnlData_FooterQty.TabIndex = 21;
            this.pnlData_FooterQty.Visible = false;
            // 
            // lblScaleQtyCap
            // 
            this.lblScaleQtyCap.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblScaleQtyCap.Location = new System.Drawing.Point(0, 4);
            this.lblScaleQtyCap.Name = "lblScaleQtyCap";
            this.lblScaleQtyCap.Size = new System.Drawing.Size(60, 28);
            this.lblScaleQtyCap.TabIndex = 22;
            this.lblScaleQtyCap.Text = "重量:";
            this.lblScaleQtyCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblScaleQty
            // 
            this.lblScaleQty.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblScaleQty.ForeColor = System.Drawing.Color.Blue;
            this.lblScaleQty.Location = new System.Drawing.Point(62, 4);
            this.lblScaleQty.Name = "lblScaleQty";
            this.lblScaleQty.Size = new System.Drawing.Size(130, 28);
            this.lblScaleQty.TabIndex = 23;
            this.lblScaleQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbQtyCap
            // 
            this.lbQtyCap.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbQtyCap.Location = new System.Drawing.Point(0, 44);
            this.lbQtyCap.Name = "lbQtyCap";
            this.lbQtyCap.Size = new System.Drawing.Size(60, 30);
            this.lbQtyCap.TabIndex = 24;
            this.lbQtyCap.Text = "件数:";
            this.lbQtyCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbQty
            // 
            this.lbQty.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbQty.Location = new System.Drawing.Point(62, 44);
            this.lbQty.Name = "lbQty";
            this.lbQty.Size = new System.Drawing.Size(90, 30);
            this.lbQty.TabIndex = 25;
            this.lbQty.Text = "0件";
            this.lbQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAmountCap
            // 
            this.lblAmountCap.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAmountCap.Location = new System.Drawing.Point(156, 44);
            this.lblAmountCap.Name = "lblAmountCap";
            this.lblAmountCap.Size = new System.Drawing.Size(60, 30);
            this.lblAmountCap.TabIndex = 26;
            this.lblAmountCap.Text = "合计:";
            this.lblAmountCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAmount
            // 
            this.lblAmount.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAmount.Location = new System.Drawing.Point(218, 44);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(120, 30);
            this.lblAmount.TabIndex = 27;
            this.lblAmount.Text = "0.00";
            this.lblAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMoneyCap
            // 
            this.lbMoneyCap.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMoneyCap.Location = new System.Drawing.Point(342, 44);
            this.lbMoneyCap.Name = "lbMoneyCap";
            this.lbMoneyCap.Size = new System.Drawing.Size(60, 30);
            this.lbMoneyCap.TabIndex = 28;
            this.lbMoneyCap.Text = "应收:";
            this.lbMoneyCap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbMoney
            // 
            this.lbMoney.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMoney.ForeColor = System.Drawing.Color.Red;
            this.lbMoney.Location = new System.Drawing.Point(404, 44);
            this.lbMoney.Name = "lbMoney";
            this.lbMoney.Size = new System.Drawing.Size(150, 30);
            this.lbMoney.TabIndex = 29;
            this.lbMoney.Text = "0.00";
            this.lbMoney.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlChange
            // 
            this.pnlChange.BackColor = System.Drawing.Color.LightYellow;
            this.pnlChange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlChange.Controls.Add(this.lblChange);
            this.pnlChange.Location = new System.Drawing.Point(560, 40);
            this.pnlChange.Name = "pnlChange";
            this.pnlChange.Size = new System.Drawing.Size(456, 38);
            this.pnlChange.TabIndex = 30;
            this.pnlChange.Visible = false;
            // 
            // lblChange
            // 
            this.lblChange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblChange.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblChange.ForeColor = System.Drawing.Color.Red;
            this.lblChange.Location = new System.Drawing.Point(0, 0);
            this.lblChange.Name = "lblChange";
            this.lblChange.Size = new System.Drawing.Size(454, 36);
            this.lblChange.TabIndex = 31;
            this.lblChange.Text = "支付:0.00 找零:0.00";
            this.lblChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnQty);
            this.pnlButtons.Controls.Add(this.btnPrice);
            this.pnlButtons.Controls.Add(this.btnDis);
            this.pnlButtons.Controls.Add(this.btnAmount);
            this.pnlButtons.Controls.Add(this.btnDisAll);
            this.pnlButtons.Controls.Add(this.btnDel);
            this.pnlButtons.Controls.Add(this.btnAmount_Gift);
            this.pnlButtons.Controls.Add(this.btnVIP);
            this.pnlButtons.Controls.Add(this.btnOther);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnGoods);
            this.pnlButtons.Controls.Add(this.btnBalance);
            this.pnlButtons.Controls.Add(this.btnExit);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 638);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(1024, 62);
            this.pnlButtons.TabIndex = 32;
            // 
            // btnOK
            // 
            this.btnOK.bDefaultPic = true;
            this.btnOK.ButtonText = "确定";
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new System.Drawing.Point(3, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 52);
            this.btnOK.TabIndex = 33;
            this.btnOK.TabStop = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnQty
            // 
            this.btnQty.bDefaultPic = true;
            this.btnQty.ButtonText = "数量\r\n*";
            this.btnQty.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnQty.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnQty.Location = new System.Drawing.Point(76, 5);
            this.btnQty.Name = "btnQty";
            this.btnQty.Size = new System.Drawing.Size(70, 52);
            this.btnQty.TabIndex = 34;
            this.btnQty.TabStop = false;
            this.btnQty.Click += new System.EventHandler(this.btnQty_Click);
            // 
            // btnPrice
            // 
            this.btnPrice.bDefaultPic = true;
            this.btnPrice.ButtonText = "单价\r\nHome";
            this.btnPrice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrice.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPrice.Location = new System.Drawing.Point(149, 5);
            this.btnPrice.Name = "btnPrice";
            this.btnPrice.Size = new System.Drawing.Size(70, 52);
            this.btnPrice.TabIndex = 35;
            this.btnPrice.TabStop = false;
            this.btnPrice.Click += new System.EventHandler(this.btnPrice_Click);
            // 
            // btnDis
            // 
            this.btnDis.bDefaultPic = true;
            this.btnDis.ButtonText = "折扣\r\n/";
            this.btnDis.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDis.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDis.Location = new System.Drawing.Point(222, 5);
            this.btnDis.Name = "btnDis";
            this.btnDis.Size = new System.Drawing.Size(70, 52);
            this.btnDis.TabIndex = 36;
            this.btnDis.TabStop = false;
            this.btnDis.Click += new System.EventHandler(this.btnDis_Click);
            // 
            // btnAmount
            // 
            this.btnAmount.bDefaultPic = true;
            this.btnAmount.ButtonText = "金额\r\nEnd";
            this.btnAmount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAmount.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAmount.Location = new System.Drawing.Point(295, 5);
            this.btnAmount.Name = "btnAmount";
            this.btnAmount.Size = new System.Drawing.Size(70, 52);
            this.btnAmount.TabIndex = 37;
            this.btnAmount.TabStop = false;
            this.btnAmount.Click += new System.EventHandler(this.btnAmount_Click);
            // 
            // btnDisAll
            // 
            this.btnDisAll.bDefaultPic = true;
            this.btnDisAll.ButtonText = "整单折扣\r\n=";
            this.btnDisAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDisAll.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDisAll.Location = new System.Drawing.Point(368, 5);
            this.btnDisAll.Name = "btnDisAll";
            this.btnDisAll.Size = new System.Drawing.Size(70, 52);
            this.btnDisAll.TabIndex = 38;
            this.btnDisAll.TabStop = false;
            this.btnDisAll.Click += new System.EventHandler(this.btnDisAll_Click);
            // 
            // btnDel
            // 
            this.btnDel.bDefaultPic = true;
            this.btnDel.ButtonText = "删除\r\nDel";
            this.btnDel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDel.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDel.Location = new System.Drawing.Point(441, 5);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(70, 52);
            this.btnDel.TabIndex = 39;
            this.btnDel.TabStop = false;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAmount_Gift
            // 
            this.btnAmount_Gift.bDefaultPic = true;
            this.btnAmount_Gift.ButtonText = "赠送\r\nF4";
            this.btnAmount_Gift.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAmount_Gift.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAmount_Gift.Location = new System.Drawing.Point(514, 5);
            this.btnAmount_Gift.Name = "btnAmount_Gift";
            this.btnAmount_Gift.Size = new System.Drawing.Size(70, 52);
            this.btnAmount_Gift.TabIndex = 40;
            this.btnAmount_Gift.TabStop = false;
            this.btnAmount_Gift.Click += new System.EventHandler(this.btnAmount_Gift_Click);
            // 
            // btnVIP
            // 
            this.btnVIP.bDefaultPic = true;
            this.btnVIP.ButtonText = "会员\r\nF7";
            this.btnVIP.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnVIP.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnVIP.Location = new System.Drawing.Point(587, 5);
            this.btnVIP.Name = "btnVIP";
            this.btnVIP.Size = new System.Drawing.Size(70, 52);
            this.btnVIP.TabIndex = 41;
            this.btnVIP.TabStop = false;
            this.btnVIP.Click += new System.EventHandler(this.btnVIP_Click);
            // 
            // btnOther
            // 
            this.btnOther.bDefaultPic = true;
            this.btnOther.ButtonText = "其他\r\nIns";
            this.btnOther.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOther.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOther.Location = new System.Drawing.Point(660, 5);
            this.btnOther.Name = "btnOther";
            this.btnOther.Size = new System.Drawing.Size(70, 52);
            this.btnOther.TabIndex = 42;
            this.btnOther.TabStop = false;
            this.btnOther.Click += new System.EventHandler(this.btnOther_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.bDefaultPic = true;
            this.btnCancel.ButtonText = "取消\r\nF6";
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(733, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 52);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.TabStop = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnGoods
            // 
            this.btnGoods.bDefaultPic = true;
            this.btnGoods.ButtonText = "图形";
            this.btnGoods.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGoods.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnGoods.Location = new System.Drawing.Point(806, 5);
            this.btnGoods.Name = "btnGoods";
            this.btnGoods.Size = new System.Drawing.Size(70, 52);
            this.btnGoods.TabIndex = 44;
            this.btnGoods.TabStop = false;
            this.btnGoods.Click += new System.EventHandler(this.btnGoods_Click);
            // 
            // btnBalance
            // 
            this.btnBalance.bDefaultPic = true;
            this.btnBalance.ButtonText = "结算\r\nEnter/F9";
            this.btnBalance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBalance.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBalance.Location = new System.Drawing.Point(879, 5);
            this.btnBalance.Name = "btnBalance";
            this.btnBalance.Size = new System.Drawing.Size(70, 52);
            this.btnBalance.TabIndex = 45;
            this.btnBalance.TabStop = false;
            this.btnBalance.Click += new System.EventHandler(this.btnBalance_Click);
            // 
            // btnExit
            // 
            this.btnExit.bDefaultPic = true;
            this.btnExit.ButtonText = "退出\r\nEsc";
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExit.Location = new System.Drawing.Point(952, 5);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(70, 52);
            this.btnExit.TabIndex = 46;
            this.btnExit.TabStop = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmMainWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.gridPos);
            this.Controls.Add(this.pnlGoods);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlData_FooterS);
            this.Controls.Add(this.pnlData_FooterL);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.KeyPreview = false;
            this.Name = "frmMainWin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "收银";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.binMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
            this.pnlGoods.ResumeLayout(false);
            this.pnlGoods_Scan.ResumeLayout(false);
            this.pnlData_FooterS.ResumeLayout(false);
            this.pnlData_FooterL.ResumeLayout(false);
            this.pnlData_FooterL.PerformLayout();
            this.pnlData_FooterQty.ResumeLayout(false);
            this.pnlChange.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource binMaster;
        private System.Windows.Forms.BindingSource binDetail;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblVIP;
        private System.Windows.Forms.TextBox txtCardNo;
        private System.Windows.Forms.TextBox txtVipName;
        private System.Windows.Forms.TextBox txtSpareFs;
        private System.Windows.Forms.Label lbpoint;
        private System.Windows.Forms.Label lblSeller;
        private System.Windows.Forms.TextBox txtBillNo;
        private System.Windows.Forms.TextBox txtTotalAmt;
        private System.Windows.Forms.DataGridView gridPos;
        private System.Windows.Forms.DataGridViewTextBoxColumn mEntryNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ggxh;
        private System.Windows.Forms.DataGridViewTextBoxColumn mUnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFDiscount;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFPromType;
        private System.Windows.Forms.Panel pnlGoods;
        private System.Windows.Forms.FlowLayoutPanel pnlGoods_List;
        private System.Windows.Forms.Panel pnlGoods_Scan;
        private System.Windows.Forms.Panel pnlGoods_Scan_Keyb;
        private System.Windows.Forms.Panel pnlData_FooterS;
        private System.Windows.Forms.Label lbl_input1;
        private System.Windows.Forms.Panel pnlData_FooterL;
        private System.Windows.Forms.Label lblInputCap;
        private System.Windows.Forms.TextBox txtSendKey;
        private System.Windows.Forms.Label lblGetQtyCap;
        private System.Windows.Forms.TextBox txtGetQty;
        private System.Windows.Forms.Panel pnlData_FooterQty;
        private System.Windows.Forms.Label lblScaleQtyCap;
        private System.Windows.Forms.Label lblScaleQty;
        private System.Windows.Forms.Label lbQtyCap;
        private System.Windows.Forms.Label lbQty;
        private System.Windows.Forms.Label lblAmountCap;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Label lbMoneyCap;
        private System.Windows.Forms.Label lbMoney;
        private System.Windows.Forms.Panel pnlChange;
        private System.Windows.Forms.Label lblChange;
        private System.Windows.Forms.Panel pnlButtons;
        private ControlLib.KsButton btnGoods;
        private ControlLib.KsButton btnExit;
        private ControlLib.KsButton btnOK;
        private ControlLib.KsButton btnQty;
        private ControlLib.KsButton btnDis;
        private ControlLib.KsButton btnPrice;
        private ControlLib.KsButton btnBalance;
        private ControlLib.KsButton btnDel;
        private ControlLib.KsButton btnVIP;
        private ControlLib.KsButton btnAmount;
        private ControlLib.KsButton btnOther;
        private ControlLib.KsButton btnAmount_Gift;
        private ControlLib.KsButton btnCancel;
        private ControlLib.KsButton btnDisAll;
    }
}
