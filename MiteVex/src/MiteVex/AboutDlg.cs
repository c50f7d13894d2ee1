/*
 * Shows the product name and version from the Application properties in a fixed, centred dialog,
 * which the OK button or the Enter key closes with DialogResult.OK when it is shown modally.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiteVex
{
    /// <summary>
    /// Help > About: the program's name and version.
    /// </summary>
    public class AboutDlg : Form
    {
        public AboutDlg()
        {
            Text = "About " + Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 120);
            Label label = new Label { Text = Application.ProductName + "\r\nVersion " + Application.ProductVersion, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The Fill label is added before the Bottom button; WinForms docks the last-added
            // control first, so the button takes its strip at the bottom and the label fills the
            // rest.
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
