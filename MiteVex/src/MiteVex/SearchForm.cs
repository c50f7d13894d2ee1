using System;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace MiteVex
{
    /// <summary>
    /// Locate sensor: tries every serial port with every bitrate the main form offers until the
    /// sensor answers. Ends with OK when it answered, Abort when no port did, Cancel when stopped.
    /// </summary>
    public class SearchForm : Form
    {
        /// <summary>
        /// Milliseconds allowed per port and bitrate pair.
        /// </summary>
        private const int answerTimeOut = 1500;

        private readonly Label labelTrying = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private bool _cancel;

        public MainForm MainForm { get; set; }

        public SearchForm()
        {
            Text = "Locate sensor";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 90);
            Button cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            cancel.Click += delegate { _cancel = true; };
            Controls.Add(labelTrying);
            Controls.Add(cancel);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The search runs on the UI thread inside OnShown. Application.DoEvents keeps Cancel
            // clickable and the label repainting, and setting DialogResult closes the modal form.
            bool found = Search();
            DialogResult = found ? DialogResult.OK : (_cancel ? DialogResult.Cancel : DialogResult.Abort);
        }

        private bool Search()
        {
            foreach (string port in SerialPort.GetPortNames())
            {
                // Each item goes through int.Parse, so every bitrate entry must be plain integer
                // text.
                foreach (object bitrate in MainForm.cbBitrate.Items)
                {
                    if (_cancel)
                        return false;
                    labelTrying.Text = string.Format("Trying {0} at {1} bit/s", port, bitrate);
                    Application.DoEvents();
                    MainForm.ChangeSettings(port, Parity.None, 8, StopBits.One, int.Parse(bitrate.ToString()));
                    // A port that fails here is dropped at that bitrate, and its remaining
                    // bitrates are not tried.
                    if (MainForm.ComPortIsNotAlive())
                        break;
                    if (WaitForSensor())
                        return true;
                }
            }
            return false;
        }

        private bool WaitForSensor()
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < answerTimeOut && !_cancel)
            {
                // Either flag set during the wait counts as an answer.
                if (MainForm.Active || MainForm.DataActive)
                    return true;
                Application.DoEvents();
                // The sleep keeps the loop from spinning. A silent pair costs about 1.5 s, so 3
                // ports with 4 bitrates each take roughly 18 s.
                Thread.Sleep(10);
            }
            return false;
        }
    }
}
