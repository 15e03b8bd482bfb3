namespace POS
{
    partial class frmSetClass
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblClassBillNo = new System.Windows.Forms.Label();
            this.gridPay = new System.Windows.Forms.DataGridView();
            this.mpayname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mPayAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblBillCount = new System.Windows.Forms.Label();
            this.lblAmountTotal = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).BeginInit();
            this.SuspendLayout();
            // 
            // lblClassBillNo
            // 
            this.lblClassBillNo.Location = new System.Drawing.Point(20, 15);
            this.lblClassBillNo.Name = "lblClassBillNo";
            this.lblClassBillNo.Size = new System.Drawing.Size(340, 21);
            this.lblClassBillNo.Text = "单    号:";
            // 
            // gridPay
            // 
            this.gridPay.AllowUserToAddRows = false;
            this.gridPay.AllowUserToDeleteRows = false;
            this.gridPay.AutoGenerateColumns = false;
            this.gridPay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mpayname,
            this.mPayAmount});
            this.gridPay.Location = new System.Drawing.Point(20, 40);
            this.gridPay.Name = "gridPay";
            this.gridPay.ReadOnly = true;
            this.gridPay.RowHeadersVisible = false;
            this.gridPay.Size = new System.Drawing.Size(340, 160);
            this.gridPay.TabIndex = 0;
            // 
            // mpayname
            // 
            this.mpayname.DataPropertyName = "mpayname";
            this.mpayname.HeaderText = "收款方式";
            this.mpayname.Name = "mpayname";
            this.mpayname.Width = 180;
            // 
            // mPayAmount
            // 
            this.mPayAmount.DataPropertyName = "mPayAmount";
            this.mPayAmount.DefaultCellStyle.Format = "#0.00";
            this.mPayAmount.HeaderText = "实收金额";
            this.mPayAmount.Name = "mPayAmount";
            this.mPayAmount.Width = 140;
            // 
            // lblBillCount
            // 
            this.lblBillCount.Location = new System.Drawing.Point(20, 210);
            this.lblBillCount.Name = "lblBillCount";
            this.lblBillCount.Size = new System.Drawing.Size(160, 21);
            this.lblBillCount.Text = "总 单 数:";
            // 
            // lblAmountTotal
            // 
            this.lblAmountTotal.Location = new System.Drawing.Point(190, 210);
            this.lblAmountTotal.Name = "lblAmountTotal";
            this.lblAmountTotal.Size = new System.Drawing.Size(170, 21);
            this.lblAmountTotal.Text = "实收金额:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(90, 240);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "交班";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(210, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSetClass
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 285);
            this.Controls.Add(this.lblClassBillNo);
            this.Controls.Add(this.gridPay);
            this.Controls.Add(this.lblBillCount);
            this.Controls.Add(this.lblAmountTotal);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetClass";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "交班";
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblClassBillNo;
        private System.Windows.Forms.DataGridView gridPay;
        private System.Windows.Forms.DataGridViewTextBoxColumn mpayname;
        private System.Windows.Forms.DataGridViewTextBoxColumn mPayAmount;
        private System.Windows.Forms.Label lblBillCount;
        private System.Windows.Forms.Label lblAmountTotal;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
