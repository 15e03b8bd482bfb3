namespace POS
{
    partial class frmDataExchange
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
            this.lbFlag = new System.Windows.Forms.Label();
            this.clbData = new System.Windows.Forms.CheckedListBox();
            this.pbData = new System.Windows.Forms.ProgressBar();
            this.lblState = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbFlag
            // 
            this.lbFlag.Location = new System.Drawing.Point(20, 15);
            this.lbFlag.Name = "lbFlag";
            this.lbFlag.Size = new System.Drawing.Size(280, 20);
            this.lbFlag.Text = "从总部下载以下资料：";
            // 
            // clbData
            // 
            this.clbData.CheckOnClick = true;
            this.clbData.Items.AddRange(new object[] {
            "商品资料",
            "商品价格",
            "收银员",
            "营业员",
            "会员",
            "付款方式",
            "促销"});
            this.clbData.Location = new System.Drawing.Point(20, 40);
            this.clbData.Name = "clbData";
            this.clbData.Size = new System.Drawing.Size(280, 130);
            this.clbData.TabIndex = 0;
            // 
            // pbData
            // 
            this.pbData.Location = new System.Drawing.Point(20, 180);
            this.pbData.Name = "pbData";
            this.pbData.Size = new System.Drawing.Size(280, 18);
            // 
            // lblState
            // 
            this.lblState.Location = new System.Drawing.Point(20, 203);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(280, 20);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(60, 230);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "开始";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(180, 230);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 28);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // frmDataExchange
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(320, 275);
            this.Controls.Add(this.lbFlag);
            this.Controls.Add(this.clbData);
            this.Controls.Add(this.pbData);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataExchange";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据交换";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbFlag;
        private System.Windows.Forms.CheckedListBox clbData;
        private System.Windows.Forms.ProgressBar pbData;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnClose;
    }
}
