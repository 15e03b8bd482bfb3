namespace POS
{
    partial class frmGiveBackAMT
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
            this.lblChangeAmt = new System.Windows.Forms.Label();
            this.lblGiveBack = new System.Windows.Forms.Label();
            this.lbl_mGiveBackAmt = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblChangeAmt
            // 
            this.lblChangeAmt.Location = new System.Drawing.Point(20, 20);
            this.lblChangeAmt.Name = "lblChangeAmt";
            this.lblChangeAmt.Size = new System.Drawing.Size(260, 21);
            // 
            // lblGiveBack
            // 
            this.lblGiveBack.Location = new System.Drawing.Point(20, 50);
            this.lblGiveBack.Name = "lblGiveBack";
            this.lblGiveBack.Size = new System.Drawing.Size(110, 21);
            this.lblGiveBack.Text = "存入零钱包：";
            // 
            // lbl_mGiveBackAmt
            // 
            this.lbl_mGiveBackAmt.Location = new System.Drawing.Point(130, 50);
            this.lbl_mGiveBackAmt.Name = "lbl_mGiveBackAmt";
            this.lbl_mGiveBackAmt.Size = new System.Drawing.Size(150, 21);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(50, 85);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.Text = "存入";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(170, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.Text = "不存";
            // 
            // frmGiveBackAMT
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 130);
            this.Controls.Add(this.lblChangeAmt);
            this.Controls.Add(this.lblGiveBack);
            this.Controls.Add(this.lbl_mGiveBackAmt);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGiveBackAMT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "零钱包";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblChangeAmt;
        private System.Windows.Forms.Label lblGiveBack;
        public System.Windows.Forms.Label lbl_mGiveBackAmt;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
