using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 等待提示
    /// </summary>
    public partial class frm_flash : Form
    {
        public frm_flash(string message)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
