using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 与总部交换数据
    /// </summary>
    public partial class frmDataExchange : Form
    {
        public frmDataExchange()
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
