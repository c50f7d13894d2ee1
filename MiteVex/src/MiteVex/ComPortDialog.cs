/*
 * Collects connection settings for either a serial port (port name, baud rate, data bits, stop
 * bits, parity) or UDP over Ethernet (device port, local port, optional IP address and a firmware
 * flag). The caller fills the controls through the Set methods before showing the dialog. After it
 * closes with DialogResult.OK, the caller reads the public fields, of which only the group
 * matching the checked radio button is written. The two radio buttons enable one settings area and
 * disable the other. A network scan opens a second dialog seeded with the entered ports and copies
 * its chosen address and ports back into the text boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using MiteVex.AppCode;

namespace MiteVex
{
    /// <summary>
    /// The dialog box.
    /// </summary>
    public class ComPortDialog : Form
    {
        /// <summary>
        /// Result fields, written only by btnOK_Click after its checks pass; fields of the group
        /// that was not chosen keep whatever value they already held.
        /// </summary>
        public string port;
        public Parity parity;
        public int baudrate;
        public int dataBits;
        public StopBits stopBits;
        public bool udpCommunicationActive;
        public ushort udpIMUPort;
        public ushort udpLocalPort;
        public string udpIMUIPAddress;
        public bool fwVersionLessThan324;

        private MainForm _mainForm;
        private Button btnOK;
        private Button btnCancel;
        private ComboBox cbStopBits;
        private Label lblStopBits;
        private ComboBox cbDataBits;
        private Label lblDataBits;
        private ComboBox cbBaudrate;
        private Label lblBaudrate;
        private Label lblComport;
        private ComboBox cbComport;
        private ComboBox cbParity;
        private Label lblParity;
        private TabControl tabMain;
        private TabPage tabSettings;
        private FlowLayoutPanel flowButtons;
        private Panel panelMain;
        private TableLayoutPanel tableMain;
        private TableLayoutPanel tableComPortValues;
        private TextBox txtLocalPortReceiving;
        private Label label70;
        private TextBox txtIMUPort;
        private Label label69;
        private Panel pnlUseEthernet;
        private ToolTip toolTip1;
        private Label label3;
        private Label label4;
        private TextBox txtIMUIPAddress;
        private RadioButton rbUseEthernetForCommunication;
        private RadioButton rbUseSerialForCommunication;
        private Button btnScanNetwork;
        private CheckBox chkFwVersionLessThan324;
        private Label label1;

        public bool ok = false;

        private IContainer components = null;

        /// <summary>
        /// Creates an instance of the dialog box.
        /// </summary>
        /// <param name="parentForm">Parent form instance.</param>
        public ComPortDialog(MainForm parentForm)
        {
            // Must run before anything touches a control, because the controls are created here.
            InitializeComponent();
            _mainForm = parentForm;

            try
            {
                // Any exception while building the icon is swallowed, so the form just keeps its
                // default icon.
                Icon = Icon.FromHandle(Properties.Resources.IconConfigure.GetHicon());
            }
            catch
            {
            }
        }

        private void ComPortDialog_Load(object sender, EventArgs e)
        {
            // Ports are listed as they exist at load time; text set earlier through SetPort stays
            // in the box even if that port is not listed.
            cbComport.Items.AddRange(SerialPort.GetPortNames());
            // The scan stays unavailable while the firmware flag is checked;
            // chkFwVersionLessThan324_CheckedChanged keeps the same rule afterwards.
            btnScanNetwork.Enabled = !chkFwVersionLessThan324.Checked;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // DialogResult is not set here, but the designer gives btnCancel DialogResult.Cancel,
            // so the caller sees Cancel.
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            udpCommunicationActive = rbUseEthernetForCommunication.Checked;
            if (udpCommunicationActive)
            {
                //validate UDP settings
                string error = ValidateUdpSettings();
                // Any non-empty message aborts the save and leaves the dialog open for correction.
                if (error != string.Empty)
                {
                    MessageBox.Show(error, "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // ValidateUdpSettings has already accepted both texts through
                // UDPHelper.ValidatePortNumber before these parses run.
                udpIMUPort = ushort.Parse(txtIMUPort.Text);
                udpLocalPort = ushort.Parse(txtLocalPortReceiving.Text);
                udpIMUIPAddress = txtIMUIPAddress.Text;
                fwVersionLessThan324 = chkFwVersionLessThan324.Checked;
            }
            // If neither radio button is checked, neither group is read and the dialog still
            // closes with OK.
            if (rbUseSerialForCommunication.Checked)
            {

                port = cbComport.Text;
                // The parity items must stay in the order None, Odd, Even, Mark, Space, as GetParity
                // reads them; no selection gives None.
                parity = GetParity();
                // Empty or non-numeric text typed into the combo boxes is reported.
                if (!int.TryParse(cbBaudrate.Text, out baudrate) || !int.TryParse(cbDataBits.Text, out dataBits))
                {
                    MessageBox.Show("The bitrate and data bits must be numbers!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // No selection (index -1) keeps One, whereas GetStopBits returns None in that
                // case.
                stopBits = StopBits.One;
                if (cbStopBits.SelectedIndex == 0) stopBits = StopBits.One;
                if (cbStopBits.SelectedIndex == 1) stopBits = StopBits.OnePointFive;
                if (cbStopBits.SelectedIndex == 2) stopBits = StopBits.Two;
            }
            // Assigning DialogResult on a modal form ends it; the caller reads the fields only for
            // OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns the message of the first failing check, in order: device port, local port,
        /// address, then equal ports; an empty string means all passed. An empty address is allowed
        /// and skips its check. For example, 9500 and 9500 pass the first checks and fail on
        /// equality.
        /// </summary>
        private string ValidateUdpSettings()
        {
            //validate the port numbers
            if (!UDPHelper.ValidatePortNumber(txtIMUPort.Text))
            {
                return "The specified IMU port value is invalid!";
            }
            if (!UDPHelper.ValidatePortNumber(txtLocalPortReceiving.Text))
            {
                return "The specified Configuration software port value is invalid!";
            }
            if (txtIMUIPAddress.Text.Length > 0)
            {
                if (!UDPHelper.IPAddressIsValid(txtIMUIPAddress.Text))
                {
                    return "The specified IMU IP Address is invalid!";
                }
            }
            // Parsed only after both port texts have been accepted above.
            ushort imuPort = ushort.Parse(txtIMUPort.Text);
            ushort localPort = ushort.Parse(txtLocalPortReceiving.Text);
            if (imuPort == localPort)
            {
                return "Port numbers must be different from each other!";
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Setting the checkbox raises its CheckedChanged, so the scan button's enabled state
        /// follows the passed flag.
        /// </summary>
        public void SetUdpSettings(ushort imuPort, ushort localPort, string imuIpAddress, bool fwVersionLessThan324)
        {
            txtIMUPort.Text = imuPort.ToString();
            txtLocalPortReceiving.Text = localPort.ToString();
            txtIMUIPAddress.Text = imuIpAddress;
            chkFwVersionLessThan324.Checked = fwVersionLessThan324;
            
        }

        /// <summary>
        /// Enables the matching area directly, so the layout is right even when Checked does not
        /// change and no event fires.
        /// </summary>
        public void SetCommunicationRadioButtons(bool ethernetEnabled)
        {
            rbUseEthernetForCommunication.Checked = ethernetEnabled;
            pnlUseEthernet.Enabled = ethernetEnabled;
            rbUseSerialForCommunication.Checked = !ethernetEnabled;
            tableComPortValues.Enabled = !ethernetEnabled;
        }
        
        public void SetPort(string port)
        {
            cbComport.Text = port;
        }

        public void SetParity(Parity parity)
        {
            // The enum name, such as "Even", matches an item text of cbParity.
            cbParity.Text = parity.ToString();
        }

        public void SetBaudrate(int baud)
        {
            cbBaudrate.Text = baud.ToString();
        }

        public void SetBits(int bits)
        {
            cbDataBits.Text = bits.ToString();
        }

        /// <summary>
        /// Any other value, such as StopBits.None, leaves the current selection unchanged.
        /// </summary>
        public void SetStopBits(StopBits stop)
        {
            if (stop == StopBits.One) cbStopBits.SelectedIndex = 0;
            if (stop == StopBits.OnePointFive) cbStopBits.SelectedIndex = 1;
            if (stop == StopBits.Two) cbStopBits.SelectedIndex = 2;
        }

        public string GetPort()
        {
            return cbComport.Text;
        }

        /// <summary>
        /// Maps by position, not by text, so reordering the items changes the result.
        /// </summary>
        public Parity GetParity()
        {
            if (cbParity.SelectedIndex == 0) return Parity.None;
            if (cbParity.SelectedIndex == 1) return Parity.Odd;
            if (cbParity.SelectedIndex == 2) return Parity.Even;
            if (cbParity.SelectedIndex == 3) return Parity.Mark;
            if (cbParity.SelectedIndex == 4) return Parity.Space;
            return Parity.None;
        }

        public int GetBaudrate()
        {
            // Throws on empty or non-numeric text, unlike btnOK_Click, which uses TryParse.
            return int.Parse(cbBaudrate.Text);
        }

        public int GetBits()
        {
            return int.Parse(cbDataBits.Text);
        }

        public StopBits GetStopBits()
        {
            if (cbStopBits.SelectedIndex == 0) return StopBits.One;
            if (cbStopBits.SelectedIndex == 1) return StopBits.OnePointFive;
            if (cbStopBits.SelectedIndex == 2) return StopBits.Two;
            return StopBits.None;
        }

        /// <summary>
        /// Only the serial button has this handler; because the two buttons exclude each other,
        /// checking either one changes the serial button, so both directions pass through here.
        /// </summary>
        private void rbUseSerialForCommunication_CheckedChanged(object sender, EventArgs e)
        {
            pnlUseEthernet.Enabled = rbUseEthernetForCommunication.Checked;
            tableComPortValues.Enabled = rbUseSerialForCommunication.Checked;
        }

        /// <summary>
        /// Only the two port checks are repeated here; the address is not required, since the scan
        /// supplies it.
        /// </summary>
        private void btnScanNetwork_Click(object sender, EventArgs e)
        {
            //validate the port numbers
            if (!UDPHelper.ValidatePortNumber(txtIMUPort.Text))
            {
                MessageBox.Show("The specified IMU port value is invalid!", "IMU port invalid", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!UDPHelper.ValidatePortNumber(txtLocalPortReceiving.Text))
            {
                MessageBox.Show("The specified Configuration software port value is invalid!", "Configuration sofware port invalid", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            NetworkScanner scanner = new NetworkScanner(_mainForm);
            scanner.IMUPort = int.Parse(txtIMUPort.Text);
            scanner.ConfigSoftwarePort = int.Parse(txtLocalPortReceiving.Text);
            if (scanner.ShowDialog() == DialogResult.OK)
            {
                // A device picked by the scan clears the flag, which re-enables the scan button
                // through its handler.
                chkFwVersionLessThan324.Checked = false;
                txtIMUIPAddress.Text = scanner.SelectedIPAddress;
                txtIMUPort.Text = scanner.IMUPort.ToString();
                txtLocalPortReceiving.Text = scanner.ConfigSoftwarePort.ToString();
            }
        }

        private void chkFwVersionLessThan324_CheckedChanged(object sender, EventArgs e)
        {
            btnScanNetwork.Enabled = !chkFwVersionLessThan324.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The serial table, Ethernet panel and scan button start disabled until
        /// a radio button is set. Port boxes default to 9500 and 9501. Buttons flow right to left,
        /// so Cancel, added first, sits rightmost. Enter triggers Save and Escape triggers Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.cbParity = new ComboBox();
            this.lblParity = new Label();
            this.cbStopBits = new ComboBox();
            this.lblStopBits = new Label();
            this.cbDataBits = new ComboBox();
            this.lblDataBits = new Label();
            this.cbBaudrate = new ComboBox();
            this.lblBaudrate = new Label();
            this.lblComport = new Label();
            this.cbComport = new ComboBox();
            this.tabMain = new TabControl();
            this.tabSettings = new TabPage();
            this.rbUseEthernetForCommunication = new RadioButton();
            this.rbUseSerialForCommunication = new RadioButton();
            this.pnlUseEthernet = new Panel();
            this.chkFwVersionLessThan324 = new CheckBox();
            this.label1 = new Label();
            this.btnScanNetwork = new Button();
            this.txtIMUIPAddress = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label69 = new Label();
            this.txtIMUPort = new TextBox();
            this.label70 = new Label();
            this.txtLocalPortReceiving = new TextBox();
            this.tableComPortValues = new TableLayoutPanel();
            this.flowButtons = new FlowLayoutPanel();
            this.panelMain = new Panel();
            this.tableMain = new TableLayoutPanel();
            this.toolTip1 = new ToolTip(this.components);
            this.tabMain.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.pnlUseEthernet.SuspendLayout();
            this.tableComPortValues.SuspendLayout();
            this.flowButtons.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.tableMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.Location = new Point(445, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(91, 23);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "Save Changes";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(542, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // cbParity
            // 
            this.cbParity.FormattingEnabled = true;
            this.cbParity.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even",
            "Mark",
            "Space"});
            this.cbParity.Location = new Point(59, 111);
            this.cbParity.Name = "cbParity";
            this.cbParity.Size = new Size(166, 21);
            this.cbParity.TabIndex = 4;
            // 
            // lblParity
            // 
            this.lblParity.AutoSize = true;
            this.lblParity.Dock = DockStyle.Fill;
            this.lblParity.Location = new Point(3, 111);
            this.lblParity.Margin = new Padding(3);
            this.lblParity.Name = "lblParity";
            this.lblParity.Size = new Size(50, 21);
            this.lblParity.TabIndex = 8;
            this.lblParity.Text = "Parity";
            this.lblParity.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbStopBits
            // 
            this.cbStopBits.FormattingEnabled = true;
            this.cbStopBits.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.cbStopBits.Location = new Point(59, 84);
            this.cbStopBits.Name = "cbStopBits";
            this.cbStopBits.Size = new Size(166, 21);
            this.cbStopBits.TabIndex = 3;
            // 
            // lblStopBits
            // 
            this.lblStopBits.AutoSize = true;
            this.lblStopBits.Dock = DockStyle.Fill;
            this.lblStopBits.Location = new Point(3, 84);
            this.lblStopBits.Margin = new Padding(3);
            this.lblStopBits.Name = "lblStopBits";
            this.lblStopBits.Size = new Size(50, 21);
            this.lblStopBits.TabIndex = 6;
            this.lblStopBits.Text = "Stop bits";
            this.lblStopBits.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbDataBits
            // 
            this.cbDataBits.FormattingEnabled = true;
            this.cbDataBits.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.cbDataBits.Location = new Point(59, 57);
            this.cbDataBits.Name = "cbDataBits";
            this.cbDataBits.Size = new Size(166, 21);
            this.cbDataBits.TabIndex = 2;
            // 
            // lblDataBits
            // 
            this.lblDataBits.AutoSize = true;
            this.lblDataBits.Dock = DockStyle.Fill;
            this.lblDataBits.Location = new Point(3, 57);
            this.lblDataBits.Margin = new Padding(3);
            this.lblDataBits.Name = "lblDataBits";
            this.lblDataBits.Size = new Size(50, 21);
            this.lblDataBits.TabIndex = 4;
            this.lblDataBits.Text = "Data bits";
            this.lblDataBits.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbBaudrate
            // 
            this.cbBaudrate.FormattingEnabled = true;
            this.cbBaudrate.Items.AddRange(new object[] {
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cbBaudrate.Location = new Point(59, 30);
            this.cbBaudrate.Name = "cbBaudrate";
            this.cbBaudrate.Size = new Size(166, 21);
            this.cbBaudrate.TabIndex = 1;
            // 
            // lblBaudrate
            // 
            this.lblBaudrate.AutoSize = true;
            this.lblBaudrate.Dock = DockStyle.Fill;
            this.lblBaudrate.Location = new Point(3, 30);
            this.lblBaudrate.Margin = new Padding(3);
            this.lblBaudrate.Name = "lblBaudrate";
            this.lblBaudrate.Size = new Size(50, 21);
            this.lblBaudrate.TabIndex = 2;
            this.lblBaudrate.Text = "Baudrate";
            this.lblBaudrate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblComport
            // 
            this.lblComport.AutoSize = true;
            this.lblComport.Dock = DockStyle.Fill;
            this.lblComport.Location = new Point(3, 3);
            this.lblComport.Margin = new Padding(3);
            this.lblComport.Name = "lblComport";
            this.lblComport.Size = new Size(50, 21);
            this.lblComport.TabIndex = 0;
            this.lblComport.Text = "Comport";
            this.lblComport.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbComport
            // 
            this.cbComport.FormattingEnabled = true;
            this.cbComport.Location = new Point(59, 3);
            this.cbComport.Name = "cbComport";
            this.cbComport.Size = new Size(166, 21);
            this.cbComport.TabIndex = 0;
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabSettings);
            this.tabMain.Dock = DockStyle.Fill;
            this.tabMain.Location = new Point(6, 6);
            this.tabMain.Margin = new Padding(6, 6, 6, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new Size(614, 231);
            this.tabMain.TabIndex = 0;
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.rbUseEthernetForCommunication);
            this.tabSettings.Controls.Add(this.rbUseSerialForCommunication);
            this.tabSettings.Controls.Add(this.pnlUseEthernet);
            this.tabSettings.Controls.Add(this.tableComPortValues);
            this.tabSettings.Location = new Point(4, 22);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Size = new Size(606, 205);
            this.tabSettings.TabIndex = 0;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // rbUseEthernetForCommunication
            // 
            this.rbUseEthernetForCommunication.AutoSize = true;
            this.rbUseEthernetForCommunication.Cursor = Cursors.Hand;
            this.rbUseEthernetForCommunication.Location = new Point(259, 12);
            this.rbUseEthernetForCommunication.Name = "rbUseEthernetForCommunication";
            this.rbUseEthernetForCommunication.Size = new Size(180, 17);
            this.rbUseEthernetForCommunication.TabIndex = 8;
            this.rbUseEthernetForCommunication.TabStop = true;
            this.rbUseEthernetForCommunication.Text = "Use Ethernet for communication*";
            this.rbUseEthernetForCommunication.UseVisualStyleBackColor = true;
            // 
            // rbUseSerialForCommunication
            // 
            this.rbUseSerialForCommunication.AutoSize = true;
            this.rbUseSerialForCommunication.Cursor = Cursors.Hand;
            this.rbUseSerialForCommunication.Location = new Point(16, 12);
            this.rbUseSerialForCommunication.Name = "rbUseSerialForCommunication";
            this.rbUseSerialForCommunication.Size = new Size(199, 17);
            this.rbUseSerialForCommunication.TabIndex = 7;
            this.rbUseSerialForCommunication.TabStop = true;
            this.rbUseSerialForCommunication.Text = "Use the serial port for communication";
            this.rbUseSerialForCommunication.UseVisualStyleBackColor = true;
            this.rbUseSerialForCommunication.CheckedChanged += new EventHandler(this.rbUseSerialForCommunication_CheckedChanged);
            // 
            // pnlUseEthernet
            // 
            this.pnlUseEthernet.Controls.Add(this.chkFwVersionLessThan324);
            this.pnlUseEthernet.Controls.Add(this.label1);
            this.pnlUseEthernet.Controls.Add(this.btnScanNetwork);
            this.pnlUseEthernet.Controls.Add(this.txtIMUIPAddress);
            this.pnlUseEthernet.Controls.Add(this.label4);
            this.pnlUseEthernet.Controls.Add(this.label3);
            this.pnlUseEthernet.Controls.Add(this.label69);
            this.pnlUseEthernet.Controls.Add(this.txtIMUPort);
            this.pnlUseEthernet.Controls.Add(this.label70);
            this.pnlUseEthernet.Controls.Add(this.txtLocalPortReceiving);
            this.pnlUseEthernet.Enabled = false;
            this.pnlUseEthernet.Location = new Point(256, 35);
            this.pnlUseEthernet.Name = "pnlUseEthernet";
            this.pnlUseEthernet.Size = new Size(348, 148);
            this.pnlUseEthernet.TabIndex = 6;
            // 
            // chkFwVersionLessThan324
            // 
            this.chkFwVersionLessThan324.AutoSize = true;
            this.chkFwVersionLessThan324.Location = new Point(153, 58);
            this.chkFwVersionLessThan324.Name = "chkFwVersionLessThan324";
            this.chkFwVersionLessThan324.Size = new Size(15, 14);
            this.chkFwVersionLessThan324.TabIndex = 46;
            this.chkFwVersionLessThan324.UseVisualStyleBackColor = true;
            this.chkFwVersionLessThan324.CheckedChanged += new EventHandler(this.chkFwVersionLessThan324_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 58);
            this.label1.Name = "label1";
            this.label1.Size = new Size(143, 13);
            this.label1.TabIndex = 45;
            this.label1.Text = "FW version is less than 3.24:";
            // 
            // btnScanNetwork
            // 
            this.btnScanNetwork.Enabled = false;
            this.btnScanNetwork.Location = new Point(253, 74);
            this.btnScanNetwork.Name = "btnScanNetwork";
            this.btnScanNetwork.Size = new Size(91, 23);
            this.btnScanNetwork.TabIndex = 44;
            this.btnScanNetwork.Text = "Network scan...";
            this.btnScanNetwork.UseVisualStyleBackColor = true;
            this.btnScanNetwork.Click += new EventHandler(this.btnScanNetwork_Click);
            // 
            // txtIMUIPAddress
            // 
            this.txtIMUIPAddress.Location = new Point(153, 76);
            this.txtIMUIPAddress.MaxLength = 15;
            this.txtIMUIPAddress.Name = "txtIMUIPAddress";
            this.txtIMUIPAddress.Size = new Size(94, 20);
            this.txtIMUIPAddress.TabIndex = 43;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(3, 79);
            this.label4.Name = "label4";
            this.label4.Size = new Size(102, 26);
            this.label4.TabIndex = 42;
            this.label4.Text = "IMU IP Address:\r\n(Mandatory for TCP)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(3, 126);
            this.label3.Name = "label3";
            this.label3.Size = new Size(135, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "*Available as factory option";
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new Point(3, 9);
            this.label69.Name = "label69";
            this.label69.Size = new Size(52, 13);
            this.label69.TabIndex = 11;
            this.label69.Text = "IMU Port:";
            // 
            // txtIMUPort
            // 
            this.txtIMUPort.Location = new Point(153, 7);
            this.txtIMUPort.Name = "txtIMUPort";
            this.txtIMUPort.Size = new Size(74, 20);
            this.txtIMUPort.TabIndex = 12;
            this.txtIMUPort.Text = "9500";
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new Point(3, 36);
            this.label70.Name = "label70";
            this.label70.Size = new Size(136, 13);
            this.label70.TabIndex = 13;
            this.label70.Text = "Configuration software port:";
            // 
            // txtLocalPortReceiving
            // 
            this.txtLocalPortReceiving.Location = new Point(153, 33);
            this.txtLocalPortReceiving.Name = "txtLocalPortReceiving";
            this.txtLocalPortReceiving.Size = new Size(74, 20);
            this.txtLocalPortReceiving.TabIndex = 13;
            this.txtLocalPortReceiving.Text = "9501";
            // 
            // tableComPortValues
            // 
            this.tableComPortValues.ColumnCount = 2;
            this.tableComPortValues.ColumnStyles.Add(new ColumnStyle());
            this.tableComPortValues.ColumnStyles.Add(new ColumnStyle());
            this.tableComPortValues.Controls.Add(this.cbParity, 1, 4);
            this.tableComPortValues.Controls.Add(this.lblComport, 0, 0);
            this.tableComPortValues.Controls.Add(this.cbStopBits, 1, 3);
            this.tableComPortValues.Controls.Add(this.lblParity, 0, 4);
            this.tableComPortValues.Controls.Add(this.cbDataBits, 1, 2);
            this.tableComPortValues.Controls.Add(this.lblBaudrate, 0, 1);
            this.tableComPortValues.Controls.Add(this.cbBaudrate, 1, 1);
            this.tableComPortValues.Controls.Add(this.lblDataBits, 0, 2);
            this.tableComPortValues.Controls.Add(this.cbComport, 1, 0);
            this.tableComPortValues.Controls.Add(this.lblStopBits, 0, 3);
            this.tableComPortValues.Enabled = false;
            this.tableComPortValues.Location = new Point(16, 36);
            this.tableComPortValues.Margin = new Padding(0);
            this.tableComPortValues.Name = "tableComPortValues";
            this.tableComPortValues.RowCount = 6;
            this.tableComPortValues.RowStyles.Add(new RowStyle());
            this.tableComPortValues.RowStyles.Add(new RowStyle());
            this.tableComPortValues.RowStyles.Add(new RowStyle());
            this.tableComPortValues.RowStyles.Add(new RowStyle());
            this.tableComPortValues.RowStyles.Add(new RowStyle());
            this.tableComPortValues.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableComPortValues.Size = new Size(230, 141);
            this.tableComPortValues.TabIndex = 0;
            // 
            // flowButtons
            // 
            this.flowButtons.AutoSize = true;
            this.flowButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowButtons.Controls.Add(this.btnCancel);
            this.flowButtons.Controls.Add(this.btnOK);
            this.flowButtons.Dock = DockStyle.Fill;
            this.flowButtons.FlowDirection = FlowDirection.RightToLeft;
            this.flowButtons.Location = new Point(3, 240);
            this.flowButtons.Name = "flowButtons";
            this.flowButtons.Size = new Size(620, 29);
            this.flowButtons.TabIndex = 12;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.tableMain);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(626, 272);
            this.panelMain.TabIndex = 13;
            // 
            // tableMain
            // 
            this.tableMain.ColumnCount = 1;
            this.tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableMain.Controls.Add(this.tabMain, 0, 0);
            this.tableMain.Controls.Add(this.flowButtons, 0, 1);
            this.tableMain.Dock = DockStyle.Fill;
            this.tableMain.Location = new Point(0, 0);
            this.tableMain.Name = "tableMain";
            this.tableMain.RowCount = 2;
            this.tableMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableMain.RowStyles.Add(new RowStyle());
            this.tableMain.Size = new Size(626, 272);
            this.tableMain.TabIndex = 0;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // ComPortDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(626, 272);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.Name = "ComPortDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Setup";
            this.Load += new EventHandler(this.ComPortDialog_Load);
            this.tabMain.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.pnlUseEthernet.ResumeLayout(false);
            this.pnlUseEthernet.PerformLayout();
            this.tableComPortValues.ResumeLayout(false);
            this.tableComPortValues.PerformLayout();
            this.flowButtons.ResumeLayout(false);
            this.flowButtons.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.tableMain.ResumeLayout(false);
            this.tableMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
