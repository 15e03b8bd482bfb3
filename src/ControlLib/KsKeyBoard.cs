using System;
using System.Drawing;
using System.Windows.Forms;
using BaseLib;

namespace ControlLib
{
    /// <summary>
    /// 屏幕数字键盘：数字、小数点和负号输入到 InputControl，← 删除一位，C 清空，确定调用所在窗体的 DoOK
    /// </summary>
    public class KsKeyBoard : UserControl
    {
        private static readonly string[] Keys = { "7", "8", "9", "←", "4", "5", "6", "C", "1", "2", "3", "-", "0", ".", "00", "确定" };

        public Control InputControl { get; set; }

        public KsKeyBoard()
        {
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 4, BackColor = Color.Transparent };
            for (int i = 0; i < 4; i++)
            {
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
            }
            foreach (string key in Keys)
            {
                KsButton btn = new KsButton { ButtonText = key, Dock = DockStyle.Fill, Font = new Font("宋体", 14F, FontStyle.Bold) };
                btn.Click += Key_Click;
                panel.Controls.Add(btn);
            }
            Controls.Add(panel);
        }

        private void Key_Click(object sender, EventArgs e)
        {
            string key = ((KsButton)sender).ButtonText;
            if (key == "确定")
            {
                BaseForm form = FindForm() as BaseForm;
                if (form != null) form.DoOK();
                return;
            }
            if (InputControl == null) return;
            if (key == "C") InputControl.Text = "";
            else if (key == "←") InputControl.Text = InputControl.Text.Length > 0 ? InputControl.Text.Substring(0, InputControl.Text.Length - 1) : "";
            else InputControl.Text += key;
            InputControl.Focus();
            TextBox box = InputControl as TextBox;
            if (box != null) box.SelectionStart = box.Text.Length;
        }
    }
}
