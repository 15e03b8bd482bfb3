/*
 * A borderless, topmost, centered box that shows one message and has no buttons, so only the
 * caller can close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 等待提示：非模态显示，显示时立即画出，调用方处理完后关闭
    /// </summary>
    public class frm_flash : Form
    {
        public frm_flash(string message)
        {
            Label lblMessage = new Label { Dock = DockStyle.Fill, Text = message, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("宋体", 14F) };
            Controls.Add(lblMessage);
            ClientSize = new Size(320, 100);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Repainting as soon as the form becomes visible draws the text at once, even if the
            // caller then blocks the UI thread before messages are pumped.
            if (Visible) Refresh();
        }
    }
}
