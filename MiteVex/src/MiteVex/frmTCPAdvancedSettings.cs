using System.Drawing;
using System.Windows.Forms;

namespace MiteVex
{
    /// <summary>
    /// TCP advanced settings of the Ethernet tab: ARP timeout and frequency, TCP handshake timeout.
    /// </summary>
    public class frmTCPAdvancedSettings : Form
    {
        private readonly NumericUpDown nudARPTimeout = new NumericUpDown { Maximum = 65535 };
        private readonly NumericUpDown nudARPFrequency = new NumericUpDown { Maximum = 65535 };
        private readonly NumericUpDown nudTCPHandshakeTimeout = new NumericUpDown { Maximum = 65535 };

        public frmTCPAdvancedSettings()
        {
            Text = "TCP advanced settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 130);
            AddField("ARP timeout", nudARPTimeout, 10);
            AddField("ARP frequency", nudARPFrequency, 40);
            AddField("TCP handshake timeout", nudTCPHandshakeTimeout, 70);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(210, 100) };
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public int ARPTimeout { get { return (int)nudARPTimeout.Value; } set { nudARPTimeout.Value = value; } }

        public int ARPFrequency { get { return (int)nudARPFrequency.Value; } set { nudARPFrequency.Value = value; } }

        public int TCPHandshakeTimeout { get { return (int)nudTCPHandshakeTimeout.Value; } set { nudTCPHandshakeTimeout.Value = value; } }

        private void AddField(string title, NumericUpDown field, int top)
        {
            Controls.Add(new Label { Text = title, Location = new Point(10, top + 3), AutoSize = true });
            field.SetBounds(180, top, 110, 20);
            Controls.Add(field);
        }
    }
}
