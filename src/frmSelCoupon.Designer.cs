namespace POS
{
    partial class frmSelCoupon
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
            this.lblBillAmount = new System.Windows.Forms.Label();
            this.lstCoupon = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBillAmount
            // 
            this.lblBillAmount.Location = new System.Drawing.Point(20, 15);
            this.lblBillAmount.Name = "lblBillAmount";
            this.lblBillAmount.Size = new System.Drawing.Size(280, 21);
            // 
            // lstCoupon
            // 
            this.lstCoupon.CheckOnClick = true;
            this.lstCoupon.Location = new System.Drawing.Point(20, 40);
            this.lstCoupon.Name = "lstCoupon";
            this.lstCoupon.Size = new System.Drawing.Size(280, 150);
            this.lstCoupon.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(60, 200);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(180, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.Text = "取消";
            // 
            // frmSelCoupon
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 245);
            this.Controls.Add(this.lblBillAmount);
            this.Controls.Add(this.lstCoupon);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelCoupon";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择优惠券";
            this.Load += new System.EventHandler(this.frmSelCoupon_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblBillAmount;
        private System.Windows.Forms.CheckedListBox lstCoupon;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
