/*
 * Shows a caller-supplied list of ConditonParam rows in a grid and, on OK, hands back the chosen
 * row's FItemID and Price as strings through public fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 加价购商品选择：列出 resultParam，确定后 selectPrzdm 为所选商品的 FItemID，selectPrice 为加价购价
    /// </summary>
    public partial class frmAddPriceGoods : Form
    {
        public List<ConditonParam> resultParam;
        public string selectPrzdm = "";
        public string selectPrice = "";

        public frmAddPriceGoods()
        {
            InitializeComponent();
        }

        private void frmAddPriceGoods_Load(object sender, EventArgs e)
        {
            gridList.AutoGenerateColumns = false;
            // resultParam must be assigned before the form is shown; with AutoGenerateColumns off,
            // only the designer's columns appear.
            gridList.DataSource = resultParam;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no current row OK does nothing and the dialog stays open, so selectPrzdm and
            // selectPrice keep their empty defaults.
            if (gridList.CurrentRow == null) return;
            ConditonParam param = (ConditonParam)gridList.CurrentRow.DataBoundItem;
            selectPrzdm = param.FItemID.ToString();
            selectPrice = param.Price.ToString();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
