/*
 * Links the form to the sensor over UDP and runs the Ethernet tab. FireUpUDPCommunicator replaces
 * any open communicator, subscribes to its packets and waits briefly for the first one. Each
 * packet then reaches UdpCommunicator_NewPacketReceived, which turns binary frames into
 * sensorValues and passes "$" text lines to ProcessProtocol. GetEthernetSettings queues the get
 * commands, and ApplyEthernetAnswer copies each parsed answer into the tab's controls, with
 * FillAddress and FillSlave spreading comma-separated fields over text boxes. The save buttons
 * check the typed values first, then SaveAndReadBack sends each set command followed by its
 * queries, so the answers refresh the fields.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using IMU;
using MiteVex.AppCode;

namespace MiteVex
{
    /// <summary>
    /// The Ethernet link and settings.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Null while no link is open; FireUpUDPCommunicator sets it and ShutDownUDPCommunicator
        /// clears it.
        /// </summary>
        private IUDPCommunicator _udpCommunicator;

        #region Ethernet

        public void FireUpUDPCommunicator()
        {
            // The old communicator is detached and stopped before the new one is made, so it no
            // longer feeds this handler.
            ShutDownUDPCommunicator();
            try
            {
                _udpCommunicator = new UDPCommunicator(Config.UdpIMUPort, Config.UdpLocalPort, Config.UdpIMUIpAddress, Config.FwVersionLessThan324);
                _udpCommunicator.NewPacketReceived += UdpCommunicator_NewPacketReceived;
                // Active is cleared here so the wait below only ends once Active turns true again
                // or the slow timeout passes.
                Active = false;
                AllowStopEthernet = true;
                _udpCommunicator.StartListening();
                // Without an IMU address the communicator learns where to send from the sensor's
                // first packet, so the commands that follow wait for it (the sensor streams its
                // frames).
                int start = Environment.TickCount;
                // Subtracting TickCount values keeps the elapsed time right even when the counter
                // wraps, since int subtraction wraps too; the loop polls about once per
                // millisecond.
                while (!Active && Environment.TickCount - start < answerTimeOutSlow)
                    Thread.Sleep(1);
            }
            catch (Exception ex)
            {
                // Clearing the field on failure leaves ShutDownUDPCommunicator nothing to stop
                // later.
                _udpCommunicator = null;
                MessageBox.Show(this, "Unable to open the UDP port " + Config.UdpLocalPort + ": " + ex.Message, "Ethernet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ShutDownUDPCommunicator()
        {
            // Taking a local copy and clearing the field first makes a second call find null and
            // return at once.
            var udp = _udpCommunicator;
            _udpCommunicator = null;
            if (udp == null)
                return;
            // Unsubscribing before StopListening means no later packet reaches this form's
            // handler.
            udp.NewPacketReceived -= UdpCommunicator_NewPacketReceived;
            try
            {
                // Any exception from StopListening is swallowed, so shutting down always finishes
                // and the field stays null.
                udp.StopListening();
            }
            catch { }
        }

        /// <summary>
        /// A data frame fills the readings from its floats (roll, pitch, yaw, surge, sway, heave,
        /// the six velocities, the three accelerations); any other packet is an answer line.
        /// </summary>
        private void UdpCommunicator_NewPacketReceived(object sender, UDPData e)
        {
            // The first packet of any kind starts one settings read; the flag stays set here, so
            // later packets don't start it again.
            if (!startupSensorGotParams)
            {
                startupSensorGotParams = true;
                StartGetSettingsThread();
            }
            // && binds tighter than ||, so a packet is a data frame if it needs special parsing,
            // or if it has at least 92 bytes and does not start with '$'. A 92-byte packet
            // starting 0x01 is a frame; a 100-byte one starting with '$' is text.
            if (e.NeedsSpecialParsing || e.Packet.Length >= 92 && e.Packet[0] != (byte)'$')
            {
                // Only ordinary frames are checked; a frame with a bad checksum is dropped
                // silently and the old readings stay.
                if (!e.NeedsSpecialParsing && !e.IsChecksumCorrect)
                    return;
                var list = e.NeedsSpecialParsing ? UDPHelper.GetValuesFromSpecialPackets(e.Packet) : UDPHelper.GetValuesFromPacket(e.Packet);
                // Fewer than 15 values, one per field below, drops the whole frame rather than
                // filling part of it.
                if (list == null || list.Count < 15)
                    return;
                string[] order = { "Roll", "Pitch", "Yaw", "Surge", "Sway", "Heave", "RollVelocity", "PitchVelocity", "YawVelocity", "SurgeVelocity", "SwayVelocity", "HeaveVelocity", "AccX", "AccY", "AccZ" };
                // The fields are written by reflection through one object reference that is copied
                // back to sensorValues afterwards. Each name in order must match a public field of
                // SensorValues exactly, or GetField returns null. Infinite values are stored as
                // NaN.
                object boxed = sensorValues;
                for (int i = 0; i < order.Length; i++)
                    typeof(SensorValues).GetField(order[i]).SetValue(boxed, float.IsInfinity(list[i]) ? double.NaN : list[i]);
                sensorValues = (SensorValues)boxed;
                UpdateSensorValues();
                // The echo is throttled to one line per TimeRefresh and shows only the first 20
                // bytes in hex, e.g. "01-2A-…".
                if (chkReceiveUDPData.Checked && DateTime.Now - LastDrawEthernet > TimeRefresh)
                {
                    LastDrawEthernet = DateTime.Now;
                    EchoEthernet("Packet " + e.PacketNumber + ": " + BitConverter.ToString(e.Packet, 0, 20));
                }
                return;
            }
            // Text path: the whole packet is read as ASCII and trimmed; only a line starting with
            // '$' reaches ProcessProtocol, with that '$' removed.
            string line = System.Text.Encoding.ASCII.GetString(e.Packet).Trim();
            if (chkReceiveUDPData.Checked)
                EchoEthernet(line);
            if (line.StartsWith("$"))
                ProcessProtocol(line.Substring(1));
        }

        private void EchoEthernetCommand(string text)
        {
            // Sent commands get a ">" prefix, and CRLF pairs become spaces so a command takes one
            // list row.
            EchoEthernet(">" + text.Trim().Replace("\r\n", " "));
        }

        /// <summary>
        /// The Ethernet tab's list keeps at most 1000 lines and follows the end while
        /// AllowStopEthernet is set.
        /// </summary>
        private void EchoEthernet(string text)
        {
            // Adding, trimming and scrolling all run inside one delegate passed to RunOnForm.
            RunOnForm(delegate
            {
                lboxEthernetData.Items.Add(text);
                // Oldest rows go first: with 1001 rows, row 0 is removed.
                while (lboxEthernetData.Items.Count > 1000)
                    lboxEthernetData.Items.RemoveAt(0);
                if (AllowStopEthernet)
                    lboxEthernetData.TopIndex = lboxEthernetData.Items.Count - 1;
            });
        }

        private void GetEthernetSettings()
        {
            // Hardware whose id is not Ethernet-capable gets no Ethernet queries at all.
            if (!UDPHelper.EthernetSupported(_hwid))
                return;
            Ask(Command.CMD_GET_IMU_IPADDRESS_STATICDYNAMIC, Command.CMD_GET_IMU_IPADDRESS, Command.CMD_GET_IMU_SOURCE_PORT,
                Command.CMD_GET_IMU_DESTINATION_PORT, Command.CMD_GET_ETHERNET_PROTOCOL, Command.CMD_GET_TARGET_IPADDRESS,
                Command.CMD_GET_TARGET_IPADDRESS2, Command.CMD_GET_SLAVE_ID, Command.CMD_GET_RAD, Command.CMD_GET_FCD,
                Command.CMD_GET_TCP_ADVANCED_SETTINGS, Command.CMD_GET_TCP_CONNECTION_STATUS);
            // One query per TCP target, numbered 1 to 4; each answer comes back to FillSlave
            // through ApplyEthernetAnswer.
            for (int slave = 1; slave <= 4; slave++)
                Ask(Command.CMD_GET_TCP_SLAVE, slave.ToString());
            // These queries are sent only when the sensor offers the matching feature.
            if (UDPEncoderInputAvailable())
                Ask(Command.CMD_GET_ENCODER_UDP_INPUT_PORTS);
            if (MultiOutputRateAvailable())
                Ask(Command.CMD_GET_UPDATE_INTERVAL_PORT_1_2, Command.CMD_GET_UPDATE_INTERVAL_PORT_3, Command.CMD_GET_UPDATE_INTERVAL_ETHERNET);
            if (RollPitchYawRateAvailable())
                Ask(Command.CMD_GET_GSP);
        }

        /// <summary>
        /// The command picks the control; value, parts and number are the raw text, comma-split
        /// parts and numeric form of one answer as passed in. Commands not listed fall through and
        /// change nothing.
        /// </summary>
        private void ApplyEthernetAnswer(Command command, string value, string[] parts, double number)
        {
            switch (command)
            {
                case Command.CMD_GET_IMU_IPADDRESS_STATICDYNAMIC:
                    // Only 1 means static; any other number selects dynamic.
                    rbIMUIPAddressIsStatic.Checked = number == 1;
                    rbIMUIPAddressIsDynamic.Checked = number != 1;
                    break;
                case Command.CMD_GET_IMU_IPADDRESS:
                    FillAddress(parts, txtIMUIPAddressSection1, txtIMUIPAddressSection2, txtIMUIPAddressSection3, txtIMUIPAddressSection4);
                    break;
                case Command.CMD_GET_IMU_SOURCE_PORT:
                    txtIMUPort.Text = value;
                    break;
                case Command.CMD_GET_IMU_DESTINATION_PORT:
                    txtLocalPortReceiving.Text = value;
                    break;
                case Command.CMD_GET_ETHERNET_PROTOCOL:
                    // The label and the drop-down share the protocol's name, so the save button
                    // maps the same text back to a number.
                    lblCurrentEthernetProtocol.Text = EthernetProtocolsManager.GetEthernetProtocolName((int)number);
                    ddlEthernetProtocol.SelectedItem = lblCurrentEthernetProtocol.Text;
                    break;
                case Command.CMD_GET_TARGET_IPADDRESS:
                    FillAddress(parts, txtTargetIPSection1, txtTargetIPSection2, txtTargetIPSection3, txtTargetIPSection4);
                    break;
                case Command.CMD_GET_TARGET_IPADDRESS2:
                    // 0,0,0,0 is "no second target", shown as empty fields.
                    FillAddress(value == "0,0,0,0" ? new string[4] : parts, txtTargetIP2Section1, txtTargetIP2Section2, txtTargetIP2Section3, txtTargetIP2Section4);
                    break;
                case Command.CMD_GET_SLAVE_ID:
                    txtSlaveId.Text = value;
                    break;
                case Command.CMD_GET_RAD:
                    txtRegisterAddress.Text = value;
                    break;
                case Command.CMD_GET_FCD:
                    txtFunctionCode.Text = value;
                    break;
                case Command.CMD_GET_TCP_ADVANCED_SETTINGS:
                    if (parts.Length == 3)
                    {
                        // The order is ARP timeout, ARP frequency, handshake timeout, matching the
                        // string the save button sends; a part that is not an integer makes
                        // int.Parse throw.
                        frmTCPAdvSettings.ARPTimeout = int.Parse(parts[0]);
                        frmTCPAdvSettings.ARPFrequency = int.Parse(parts[1]);
                        frmTCPAdvSettings.TCPHandshakeTimeout = int.Parse(parts[2]);
                    }
                    break;
                case Command.CMD_GET_TCP_CONNECTION_STATUS:
                    // One flag per TCP target: any connected one counts.
                    if (Array.Exists(parts, flag => flag.Trim() == "1"))
                        _lastTCPDogAnswerTime = DateTime.Now;
                    break;
                case Command.CMD_GET_TCP_SLAVE:
                    if (parts.Length == 7)
                        FillSlave(parts);
                    break;
                case Command.CMD_GET_ENCODER_UDP_INPUT_PORTS:
                    // A port of 0 or less shows as an empty field, e.g. "0" gives "".
                    txtEncoderUDPInputPort.Text = number > 0 ? value : string.Empty;
                    break;
                case Command.CMD_GET_GSP:
                    // An index outside the list leaves the selection unchanged; the save button
                    // sends SelectedIndex back as the value.
                    if (number >= 0 && number < cbRPYRates.Items.Count)
                        cbRPYRates.SelectedIndex = (int)number;
                    break;
            }
        }

        private static void FillAddress(string[] parts, TextBox section1, TextBox section2, TextBox section3, TextBox section4)
        {
            // Anything but four parts leaves the boxes as they were; null entries, like those from
            // new string[4], become empty text.
            if (parts.Length != 4)
                return;
            section1.Text = (parts[0] ?? "").Trim();
            section2.Text = (parts[1] ?? "").Trim();
            section3.Text = (parts[2] ?? "").Trim();
            section4.Text = (parts[3] ?? "").Trim();
        }

        /// <summary>
        /// A TCP target "slave,enabled,a,b,c,d,port".
        /// </summary>
        private void FillSlave(string[] parts)
        {
            // Only "1" means enabled; parts 2 to 5 always make four address parts, so FillAddress
            // always fills them.
            bool enabled = parts[1].Trim() == "1";
            string[] address = { parts[2], parts[3], parts[4], parts[5] };
            string port = parts[6].Trim();
            // A target number outside 1 to 4 is ignored.
            switch (parts[0].Trim())
            {
                case "1":
                    // The chained assignment sets the checkbox and the field to the same value.
                    slave1Enabled = chkSlaveIP1Enabled.Checked = enabled;
                    FillAddress(address, txtSlaveIP1Section1, txtSlaveIP1Section2, txtSlaveIP1Section3, txtSlaveIP1Section4);
                    txtSlavePort1.Text = port;
                    break;
                case "2":
                    slave2Enabled = chkSlaveIP2Enabled.Checked = enabled;
                    FillAddress(address, txtSlaveIP2Section1, txtSlaveIP2Section2, txtSlaveIP2Section3, txtSlaveIP2Section4);
                    txtSlavePort2.Text = port;
                    break;
                case "3":
                    slave3Enabled = chkSlaveIP3Enabled.Checked = enabled;
                    FillAddress(address, txtSlaveIP3Section1, txtSlaveIP3Section2, txtSlaveIP3Section3, txtSlaveIP3Section4);
                    txtSlavePort3.Text = port;
                    break;
                case "4":
                    slave4Enabled = chkSlaveIP4Enabled.Checked = enabled;
                    FillAddress(address, txtSlaveIP4Section1, txtSlaveIP4Section2, txtSlaveIP4Section3, txtSlaveIP4Section4);
                    txtSlavePort4.Text = port;
                    break;
            }
        }

        /// <summary>
        /// Sends a set command from a save button, then its query, so the tab shows what the sensor
        /// now holds. Over serial and UDP alike.
        /// </summary>
        private void SaveAndReadBack(Command set, string argument, params Command[] queries)
        {
            // Each command is followed by a slow wait so answers don't overlap; queries go in the
            // given order, and with none only the set command is sent.
            SendCommand(set, argument);
            WaitForAnswerSlow();
            foreach (Command query in queries)
            {
                SendCommand(query, string.Empty);
                WaitForAnswerSlow();
            }
        }

        private static string Address(TextBox section1, TextBox section2, TextBox section3, TextBox section4)
        {
            // Each section is trimmed and joined with commas, e.g. " 10", "0", "0 ", "5" gives
            // "10,0,0,5".
            return string.Join(",", section1.Text.Trim(), section2.Text.Trim(), section3.Text.Trim(), section4.Text.Trim());
        }

        /// <summary>
        /// Checks an address typed in four sections: numbers 0 to 255, neither broadcast nor all
        /// zeros. Shows the message and gives false when it is not a usable address.
        /// </summary>
        private bool AddressIsUsable(string what, TextBox section1, TextBox section2, TextBox section3, TextBox section4)
        {
            string s1 = section1.Text.Trim(), s2 = section2.Text.Trim(), s3 = section3.Text.Trim(), s4 = section4.Text.Trim();
            // Validity is checked before broadcast and all-zeros, so at most one message is shown.
            if (!UDPHelper.IMUIPAddressIsValid(s1, s2, s3, s4))
                MessageBox.Show(this, "The " + what + " is not a valid IP address.", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (UDPHelper.IpAddressIsBroadcast(s1, s2, s3, s4) || UDPHelper.IpAddressIsAllZeros(s1, s2, s3, s4))
                MessageBox.Show(this, "The " + what + " cannot be a broadcast or all-zero address.", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                return true;
            return false;
        }

        private bool PortIsUsable(string what, TextBox port)
        {
            if (UDPHelper.ValidatePortNumber(port.Text.Trim()))
                return true;
            MessageBox.Show(this, "The " + what + " must be a number from 0 to 65535.", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        private void btnSaveIMUIPAddressAndPort_Click(object sender, EventArgs e)
        {
            // The address is checked and sent only in static mode; dynamic mode skips both.
            if (rbIMUIPAddressIsStatic.Checked && !AddressIsUsable("IMU address", txtIMUIPAddressSection1, txtIMUIPAddressSection2, txtIMUIPAddressSection3, txtIMUIPAddressSection4))
                return;
            if (!PortIsUsable("IMU port", txtIMUPort))
                return;
            // The mode ("1" static, "0" dynamic) goes first, then the address, then the port, each
            // read back after it is set.
            SaveAndReadBack(Command.CMD_SET_IMU_IPADDRESS_STATICDYNAMIC, rbIMUIPAddressIsStatic.Checked ? "1" : "0", Command.CMD_GET_IMU_IPADDRESS_STATICDYNAMIC);
            if (rbIMUIPAddressIsStatic.Checked)
                SaveAndReadBack(Command.CMD_SET_IMU_IPADDRESS, Address(txtIMUIPAddressSection1, txtIMUIPAddressSection2, txtIMUIPAddressSection3, txtIMUIPAddressSection4), Command.CMD_GET_IMU_IPADDRESS);
            SaveAndReadBack(Command.CMD_SET_IMU_SOURCE_PORT, txtIMUPort.Text.Trim(), Command.CMD_GET_IMU_SOURCE_PORT);
        }

        private void btnSaveLocalPorts_Click(object sender, EventArgs e)
        {
            if (PortIsUsable("configuration software port", txtLocalPortReceiving))
                SaveAndReadBack(Command.CMD_SET_IMU_DESTINATION_PORT, txtLocalPortReceiving.Text.Trim(), Command.CMD_GET_IMU_DESTINATION_PORT);
        }

        private void btnSaveEthernetProtocol_Click(object sender, EventArgs e)
        {
            if (ddlEthernetProtocol.SelectedItem == null)
            {
                MessageBox.Show(this, "Please select an Ethernet protocol.", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The selected name is mapped to its protocol number and sent in decimal.
            int protocol = (int)EthernetProtocolsManager.GetEthernetProtocol(ddlEthernetProtocol.SelectedItem.ToString());
            SaveAndReadBack(Command.CMD_SET_ETHERNET_PROTOCOL, protocol.ToString(), Command.CMD_GET_ETHERNET_PROTOCOL);
        }

        private void btnSaveTargetIPAddress_Click(object sender, EventArgs e)
        {
            if (AddressIsUsable("target address", txtTargetIPSection1, txtTargetIPSection2, txtTargetIPSection3, txtTargetIPSection4))
                SaveAndReadBack(Command.CMD_SET_TARGET_IPADDRESS, Address(txtTargetIPSection1, txtTargetIPSection2, txtTargetIPSection3, txtTargetIPSection4), Command.CMD_GET_TARGET_IPADDRESS);
        }

        private void btnSaveTargetIPAddress2_Click(object sender, EventArgs e)
        {
            if (AddressIsUsable("second target address", txtTargetIP2Section1, txtTargetIP2Section2, txtTargetIP2Section3, txtTargetIP2Section4))
                SaveAndReadBack(Command.CMD_SET_TARGET_IPADDRESS2, Address(txtTargetIP2Section1, txtTargetIP2Section2, txtTargetIP2Section3, txtTargetIP2Section4), Command.CMD_GET_TARGET_IPADDRESS2);
        }

        /// <summary>
        /// Saves the enabled TCP targets (address and port each), the slave id, register address and
        /// function code, and the advanced settings.
        /// </summary>
        private void btnSaveTCPSettings_Click(object sender, EventArgs e)
        {
            var targets = new[]
            {
                new { Enabled = chkSlaveIP1Enabled.Checked, Sections = new[] { txtSlaveIP1Section1, txtSlaveIP1Section2, txtSlaveIP1Section3, txtSlaveIP1Section4 }, Port = txtSlavePort1 },
                new { Enabled = chkSlaveIP2Enabled.Checked, Sections = new[] { txtSlaveIP2Section1, txtSlaveIP2Section2, txtSlaveIP2Section3, txtSlaveIP2Section4 }, Port = txtSlavePort2 },
                new { Enabled = chkSlaveIP3Enabled.Checked, Sections = new[] { txtSlaveIP3Section1, txtSlaveIP3Section2, txtSlaveIP3Section3, txtSlaveIP3Section4 }, Port = txtSlavePort3 },
                new { Enabled = chkSlaveIP4Enabled.Checked, Sections = new[] { txtSlaveIP4Section1, txtSlaveIP4Section2, txtSlaveIP4Section3, txtSlaveIP4Section4 }, Port = txtSlavePort4 },
            };
            // Disabled targets skip validation but are still sent below; the first bad target
            // stops everything before any command goes out.
            foreach (var target in targets)
                if (target.Enabled && (!AddressIsUsable("TCP target address", target.Sections[0], target.Sections[1], target.Sections[2], target.Sections[3]) || !PortIsUsable("TCP target port", target.Port)))
                    return;
            // The targets are reset first, then each is set in turn.
            SendCommand(Command.CMD_RESET_TCPSLAVES, string.Empty);
            WaitForAnswerSlow();
            for (int i = 0; i < targets.Length; i++)
                SaveAndReadBack(Command.CMD_SET_TCP_SLAVE, string.Join(",", i + 1, targets[i].Enabled ? 1 : 0, Address(targets[i].Sections[0], targets[i].Sections[1], targets[i].Sections[2], targets[i].Sections[3]), targets[i].Port.Text.Trim()));
            SaveAndReadBack(Command.CMD_SET_SLAVE_ID, txtSlaveId.Text.Trim());
            SaveAndReadBack(Command.CMD_SET_RAD, txtRegisterAddress.Text.Trim());
            SaveAndReadBack(Command.CMD_SET_FCD, txtFunctionCode.Text.Trim());
            // The advanced settings go in the order that ApplyEthernetAnswer parses; its read-back
            // queries also refresh the slave id, register address and function code.
            SaveAndReadBack(Command.CMD_SET_TCP_ADVANCED_SETTINGS, frmTCPAdvSettings.ARPTimeout + "," + frmTCPAdvSettings.ARPFrequency + "," + frmTCPAdvSettings.TCPHandshakeTimeout,
                Command.CMD_GET_SLAVE_ID, Command.CMD_GET_RAD, Command.CMD_GET_FCD, Command.CMD_GET_TCP_ADVANCED_SETTINGS);
            // The targets are read back only after every save, one at a time with a slow wait
            // each.
            for (int slave = 1; slave <= 4; slave++)
            {
                SendCommand(Command.CMD_GET_TCP_SLAVE, slave.ToString());
                WaitForAnswerSlow();
            }
        }

        private void btnEnableEncoderUDPInput_Click(object sender, EventArgs e)
        {
            if (PortIsUsable("encoder UDP input port", txtEncoderUDPInputPort))
                SaveAndReadBack(Command.CMD_ENABLE_ENCODER_UDP_INPUT, txtEncoderUDPInputPort.Text.Trim(), Command.CMD_GET_ENCODER_UDP_INPUT_PORTS);
        }

        private void btnSetRollPitchYawRates_Click(object sender, EventArgs e)
        {
            // Nothing is sent while no rate is selected; the index itself is the value sent.
            if (cbRPYRates.SelectedIndex >= 0)
                SaveAndReadBack(Command.CMD_SET_GSP, cbRPYRates.SelectedIndex.ToString(), Command.CMD_GET_GSP);
        }

        #endregion
    }
}
