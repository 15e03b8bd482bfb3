namespace POS
{
    partial class frmClassBegin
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
            this.lblClassName = new System.Windows.Forms.Label();
            this.cboClassName = new System.Windows.Forms.ComboBox();
            this.lblBeginBoxMoney = new System.Windows.Forms.Label();
            this.txtBeginBoxMoney = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblClassName
            // 
            this.lblClassName.Location = new System.Drawing.Point(30, 30);
            this.lblClassName.Name = "lblClassName";
            this.lblClassName.Size = new System.Drawing.Size(80, 21);
            this.lblClassName.Text = "班    次";
            // 
            // cboClassName
            // 
            this.cboClassName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboClassName.Items.AddRange(new object[] {
            "早班",
            "中班",
            "晚班"});
            this.cboClassName.Location = new System.Drawing.Point(115, 27);
            this.cboClassName.Name = "cboClassName";
            this.cboClassName.Size = new System.Drawing.Size(160, 20);
            this.cboClassName.TabIndex = 0;
            // 
            // lblBeginBoxMoney
            // 
            this.lblBeginBoxMoney.Location = new System.Drawing.Point(30, 65);
            this.lblBeginBoxMoney.Name = "lblBeginBoxMoney";
            this.lblBeginBoxMoney.Size = new System.Drawing.Size(80, 21);
            this.lblBeginBoxMoney.Text = "备 用 金";
            // 
            // txtBeginBoxMoney
            // 
            this.txtBeginBoxMoney.Location = new System.Drawing.Point(115, 62);
            this.txtBeginBoxMoney.Name = "txtBeginBoxMoney";
            this.txtBeginBoxMoney.Size = new System.Drawing.Size(160, 21);
            this.txtBeginBoxMoney.TabIndex = 1;
            this.txtBeginBoxMoney.Text = "0";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(70, 105);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "上班";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(170, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmClassBegin
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 160);
            this.Controls.Add(this.lblClassName);
            this.Controls.Add(this.cboClassName);
            this.Controls.Add(this.lblBeginBoxMoney);
            this.Controls.Add(this.txtBeginBoxMoney);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClassBegin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "收银员上班";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblClassName;
        private System.Windows.Forms.ComboBox cboClassName;
        private System.Windows.Forms.Label lblBeginBoxMoney;
        private System.Windows.Forms.TextBox txtBeginBoxMoney;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
