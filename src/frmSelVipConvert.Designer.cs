namespace POS
{
    partial class frmSelVipConvert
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
            this.lbltxtName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lbltxtIMemberntegral = new System.Windows.Forms.Label();
            this.txtIMemberntegral = new System.Windows.Forms.TextBox();
            this.lbltxtAmount = new System.Windows.Forms.Label();
            this.txtAmount = new System.Windows.Forms.TextBox();
            this.lbltxtTotalConvertAmt = new System.Windows.Forms.Label();
            this.txtTotalConvertAmt = new System.Windows.Forms.TextBox();
            this.lbltxtThisConvertAmt = new System.Windows.Forms.Label();
            this.txtThisConvertAmt = new System.Windows.Forms.TextBox();
            this.lbltxtSendKey = new System.Windows.Forms.Label();
            this.txtSendKey = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtName
            // 
            this.lbltxtName.Location = new System.Drawing.Point(20, 18);
            this.lbltxtName.Name = "lbltxtName";
            this.lbltxtName.Size = new System.Drawing.Size(90, 21);
            this.lbltxtName.Text = "会员姓名";
            this.txtName.Location = new System.Drawing.Point(115, 15);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(160, 21);
            this.txtName.TabIndex = 0;
            // 
            // txtIMemberntegral
            // 
            this.lbltxtIMemberntegral.Location = new System.Drawing.Point(20, 48);
            this.lbltxtIMemberntegral.Name = "lbltxtIMemberntegral";
            this.lbltxtIMemberntegral.Size = new System.Drawing.Size(90, 21);
            this.lbltxtIMemberntegral.Text = "会员积分";
            this.txtIMemberntegral.Location = new System.Drawing.Point(115, 45);
            this.txtIMemberntegral.Name = "txtIMemberntegral";
            this.txtIMemberntegral.ReadOnly = true;
            this.txtIMemberntegral.Size = new System.Drawing.Size(160, 21);
            this.txtIMemberntegral.TabIndex = 1;
            // 
            // txtAmount
            // 
            this.lbltxtAmount.Location = new System.Drawing.Point(20, 78);
            this.lbltxtAmount.Name = "lbltxtAmount";
            this.lbltxtAmount.Size = new System.Drawing.Size(90, 21);
            this.lbltxtAmount.Text = "每次抵现";
            this.txtAmount.Location = new System.Drawing.Point(115, 75);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.ReadOnly = true;
            this.txtAmount.Size = new System.Drawing.Size(160, 21);
            this.txtAmount.TabIndex = 2;
            // 
            // txtTotalConvertAmt
            // 
            this.lbltxtTotalConvertAmt.Location = new System.Drawing.Point(20, 108);
            this.lbltxtTotalConvertAmt.Name = "lbltxtTotalConvertAmt";
            this.lbltxtTotalConvertAmt.Size = new System.Drawing.Size(90, 21);
            this.lbltxtTotalConvertAmt.Text = "可抵现总额";
            this.txtTotalConvertAmt.Location = new System.Drawing.Point(115, 105);
            this.txtTotalConvertAmt.Name = "txtTotalConvertAmt";
            this.txtTotalConvertAmt.ReadOnly = true;
            this.txtTotalConvertAmt.Size = new System.Drawing.Size(160, 21);
            this.txtTotalConvertAmt.TabIndex = 3;
            // 
            // txtThisConvertAmt
            // 
            this.lbltxtThisConvertAmt.Location = new System.Drawing.Point(20, 138);
            this.lbltxtThisConvertAmt.Name = "lbltxtThisConvertAmt";
            this.lbltxtThisConvertAmt.Size = new System.Drawing.Size(90, 21);
            this.lbltxtThisConvertAmt.Text = "本次可抵现";
            this.txtThisConvertAmt.Location = new System.Drawing.Point(115, 135);
            this.txtThisConvertAmt.Name = "txtThisConvertAmt";
            this.txtThisConvertAmt.ReadOnly = true;
            this.txtThisConvertAmt.Size = new System.Drawing.Size(160, 21);
            this.txtThisConvertAmt.TabIndex = 4;
            // 
            // txtSendKey
            // 
            this.lbltxtSendKey.Location = new System.Drawing.Point(20, 168);
            this.lbltxtSendKey.Name = "lbltxtSendKey";
            this.lbltxtSendKey.Size = new System.Drawing.Size(90, 21);
            this.lbltxtSendKey.Text = "本次抵现";
            this.txtSendKey.Location = new System.Drawing.Point(115, 165);
            this.txtSendKey.Name = "txtSendKey";
            this.txtSendKey.Size = new System.Drawing.Size(160, 21);
            this.txtSendKey.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(50, 200);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(170, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.Text = "取消";
            // 
            // frmSelVipConvert
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 245);
            this.Controls.Add(this.lbltxtName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lbltxtIMemberntegral);
            this.Controls.Add(this.txtIMemberntegral);
            this.Controls.Add(this.lbltxtAmount);
            this.Controls.Add(this.txtAmount);
            this.Controls.Add(this.lbltxtTotalConvertAmt);
            this.Controls.Add(this.txtTotalConvertAmt);
            this.Controls.Add(this.lbltxtThisConvertAmt);
            this.Controls.Add(this.txtThisConvertAmt);
            this.Controls.Add(this.lbltxtSendKey);
            this.Controls.Add(this.txtSendKey);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelVipConvert";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "积分抵现";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbltxtName;
        public System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lbltxtIMemberntegral;
        public System.Windows.Forms.TextBox txtIMemberntegral;
        private System.Windows.Forms.Label lbltxtAmount;
        public System.Windows.Forms.TextBox txtAmount;
        private System.Windows.Forms.Label lbltxtTotalConvertAmt;
        public System.Windows.Forms.TextBox txtTotalConvertAmt;
        private System.Windows.Forms.Label lbltxtThisConvertAmt;
        public System.Windows.Forms.TextBox txtThisConvertAmt;
        private System.Windows.Forms.Label lbltxtSendKey;
        public System.Windows.Forms.TextBox txtSendKey;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
