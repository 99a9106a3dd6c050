// Stand-in for the DevExpress WinForms controls: the wait dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>A small window showing a title and a caption until it is disposed.</summary>
    public class WaitDialogForm : Form
    {
        /// <summary>Shows and paints the window at once.</summary>
        public WaitDialogForm(string caption, string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(280, 70);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = title + Environment.NewLine + caption,
            });
            Show();
            Refresh();
        }
    }
}
