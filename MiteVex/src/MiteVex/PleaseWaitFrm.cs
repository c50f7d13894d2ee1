using System.Drawing;
using System.Windows.Forms;

namespace MiteVex
{
    /// <summary>
    /// Notice shown while the zero position is measured; the averaging code closes it.
    /// </summary>
    public class PleaseWaitFrm : Form
    {
        public PleaseWaitFrm()
        {
            Text = "Please wait";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 70);
            Controls.Add(new Label { Text = "Measuring the zero position, please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
