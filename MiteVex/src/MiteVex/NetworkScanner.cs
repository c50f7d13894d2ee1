/*
 * Lets the user pick a sensor found on the network and hands its IP address and ports back to the
 * caller. On load it shuts down the main form's communicator, then opens its own with the IMUPort
 * and ConfigSoftwarePort set beforehand, starts listening and sends a scan command. Each answer
 * adds a grid row unless its MAC is already listed; Detect clears the grid and scans again. OK
 * copies the chosen row's values into the properties, and closing unhooks and stops the
 * communicator.
 */
using MiteVex.AppCode;
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;

namespace MiteVex
{
    public partial class NetworkScanner : Form
    {
        private MainForm _mainForm;
        IUDPCommunicator _udpCommunicator;
        public int IMUPort
        {
            get;
            set;
        }
        public int ConfigSoftwarePort
        {
            get;
            set;
        }

        public string SelectedIPAddress
        {
            get;
            set;
        }

        public NetworkScanner(MainForm parentForm)
        {
            InitializeComponent();
            this._mainForm = parentForm;
        }

        private void dgwSensors_SelectionChanged(object sender, EventArgs e)
        {
            // The grid allows one selected row at most, so OK reads SelectedRows[0] only when this
            // has enabled it.
            btnOK.Enabled = dgwSensors.SelectedRows.Count > 0;
        }

        private void btnDetect_Click(object sender, EventArgs e)
        {
            // Null when setup failed on load or after the form has closed.
            if (_udpCommunicator == null)
                return;
            try
            {
                dgwSensors.Rows.Clear();
                _udpCommunicator.SendScanCommand();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void _udpCommunicator_SensorDetected(object sender, SensorScanData e)
        {
            // Raised on the receiving thread: the grid is changed on the form's own thread, one
            // answer after the other.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<SensorScanData>(_udpCommunicator_SensorDetected), sender, e);
                return;
            }
            foreach (DataGridViewRow row in dgwSensors.Rows)
            {
                // Duplicate answers are dropped by comparing against the MAC column, index 1 in
                // the column order IP, MAC, serial, hardware, IMU port, local port.
                if (row.Cells[1].Value.ToString() == e.MAC)
                    return;
            }
            string hwVer = "N/A";
            // The id is padded to four digits and its last two are kept, e.g. 1234 gives "34",
            // shown as "3.4"; 1205 gives 5, a single digit, which stays "N/A".
            int hwVerDigits = int.Parse(e.HardwareId.ToString("0000").Substring(2, 2));            

            if (hwVerDigits.ToString().Length == 2)
                hwVer = hwVerDigits.ToString().Substring(0, 1) + "." + hwVerDigits.ToString().Substring(1, 1);

            dgwSensors.Rows.Add(e.IPAddress,  e.MAC, e.SerialNumber, hwVer, e.IMUPort, e.ConfigurationSoftwarePort);
        }

        private void NetworkScanner_Load(object sender, EventArgs e)
        {
            dgwSensors.Rows.Clear();
            _mainForm.ShutDownUDPCommunicator();

            try
            {
                // Both ports must be set by the caller before the form loads, otherwise they are
                // 0.
                _udpCommunicator = new UDPCommunicator(this.IMUPort, this.ConfigSoftwarePort, null, false);

                _udpCommunicator.SensorDetected += new EventHandler<SensorScanData>(_udpCommunicator_SensorDetected);

                // Listening starts before the scan is sent so early answers are not lost.
                _udpCommunicator.StartListening();
                _udpCommunicator.SendScanCommand();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void NetworkScanner_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_udpCommunicator == null)
                    return;
            _udpCommunicator.SensorDetected -= _udpCommunicator_SensorDetected;
            _udpCommunicator.StopListening();
            // Cleared so Detect returns early afterwards.
            _udpCommunicator = null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.SelectedIPAddress = dgwSensors.SelectedRows[0].Cells[0].Value.ToString();
            // Cells 4 and 5 hold the IMU and local ports added as the last two row values.
            this.IMUPort = int.Parse(dgwSensors.SelectedRows[0].Cells[4].Value.ToString());
            this.ConfigSoftwarePort = int.Parse(dgwSensors.SelectedRows[0].Cells[5].Value.ToString());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void dgwSensors_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row.
            if (dgwSensors.SelectedRows.Count == 0 || e.RowIndex == -1)
                return;

            btnOK_Click(null, null);
        }
    }
}
