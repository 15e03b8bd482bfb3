using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 加价购商品选择
    /// </summary>
    public partial class frmAddPriceGoods : Form
    {
        public List<ConditonParam> resultParam;
        public string selectPrzdm = "";
        public string selectPrice = "";

        public frmAddPriceGoods()
        {
            throw new NotImplementedException("issue 11");
        }
    }
}
