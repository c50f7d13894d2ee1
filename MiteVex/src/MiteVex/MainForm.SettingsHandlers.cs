/*
 * Handles the settings controls on the main form that change the motion sensor's configuration
 * over a serial port or UDP. Most handlers send a set command, call WaitForAnswerSlow, and then
 * send the matching get command on a new thread so the form shows the value the sensor reports
 * back. They share state: m_getSettingsThread is checked so values loaded while settings are being
 * read are not sent back, and a non-null Tag makes some checkboxes skip their set command once.
 * They also share comPort, Config, the current protocol fields and the output-frequency fields
 * used to check that a protocol fits the baudrate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using IMU;
using System.IO.Ports;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using MiteVex;
using MiteVex.AppCode;

namespace MiteVex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Switches between crane construction and remote heave compensator modes, shows or hides
        /// the crane tab, and then asks the sensor for the current application type.
        /// </summary>
        private void checkApplicationType_CheckedChanged(object sender, EventArgs e)
        {
            // The handler changes tab pages, so a call from another thread is re-run on the UI
            // thread through Invoke, and the return stops the body from running twice.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(checkApplicationType_CheckedChanged), new[] { sender, e });
                return;
            }
            // A non-null Tag works as a one-shot flag: that change updates only the UI and does
            // not call SetApplicationType, and the Tag is cleared below so the next change is
            // handled normally.
            if (checkApplicationType.Tag == null)
            {
                SetApplicationType(checkApplicationType.Checked
                    ? ApplicationType.CraneConstruction
                    : ApplicationType.RemoteHeaveCompensator);
            }
            checkApplicationType.Tag = null;
            if (checkApplicationType.Checked)
            {
                // Puts the crane tab right after the remote heave tab, so if tabRemoteHeave is at
                // index 2 the crane tab goes to 3. If tabRemoteHeave is not in the collection,
                // IndexOf returns -1 and the crane tab goes to index 0.
                var index = tabControl.TabPages.IndexOf(tabRemoteHeave) + 1;
                tabControl.TabPages.Insert(index, tabCrane);
            }
            else
            {
                tabControl.TabPages.Remove(tabCrane);
            }
            // In crane mode the remote heave group is disabled, and it is enabled again when the
            // box is cleared.
            groupRemoteHeave.Enabled = !checkApplicationType.Checked;
            // The read-back runs on a separate thread, after the tab changes and outside the UI
            // thread.
            var t = new Thread(() => SendCommand(Command.CMD_GET_APT, string.Empty));
            t.Start();
        }

        /// <summary>
        /// Sends yaw inversion to the sensor after the protocol-specific rotation confirmations
        /// pass, then reads the setting back.
        /// </summary>
        private void checkInvertYaw_CheckedChanged(object sender, EventArgs e)
        {
            // Changes made while the get-settings thread is running are not sent, so loading
            // values into the form does not write them back to the sensor.
            if (m_getSettingsThread != null && m_getSettingsThread.IsAlive) return;

            // Any confirmation that returns false vetoes the change. Because of the short-circuit
            // ||, the later confirmations are not asked once one of them declines.
            if (!ConfirmTSS1Rotation()
                || !ConfirmTSS3Rotation()
                || !ConfirmSimradEM3000Rotation()
                || !ConfirmSimradEM1000Rotation()
                || !ConfirmPRDIDRotation())
            {
                // The handler is detached while the box is flipped back, so the revert does not
                // run this method again and repeat the confirmations. It is attached again
                // afterwards.
                checkInvertYaw.CheckedChanged -= new EventHandler(checkInvertYaw_CheckedChanged);
                checkInvertYaw.Checked = !checkInvertYaw.Checked;
                checkInvertYaw.CheckedChanged += new EventHandler(checkInvertYaw_CheckedChanged);
                return;
            }

            // The checkbox state goes out as "1" when checked and "0" when cleared.
            if (checkInvertYaw.Checked)
                SendCommand(Command.CMD_SET_YAW_INVERSION, "1");
            else
                SendCommand(Command.CMD_SET_YAW_INVERSION, "0");

            // The get command is sent only after this wait, so the read-back follows the set
            // command.
            WaitForAnswerSlow();

            var t = new Thread(() => SendCommand(Command.CMD_GET_YAW_INVERSION, string.Empty));
            t.Start();
        }

        /// <summary>
        /// Same flow as the yaw handler, for surge (X acceleration) inversion: guard, confirm or
        /// revert, send "1" or "0", wait, then read back on a new thread.
        /// </summary>
        private void checkInvertSurgeAccX_CheckedChanged(object sender, EventArgs e)
        {
            if (m_getSettingsThread != null && m_getSettingsThread.IsAlive) return;

            if (!ConfirmTSS1Rotation()
                || !ConfirmTSS3Rotation()
                || !ConfirmSimradEM3000Rotation()
                || !ConfirmSimradEM1000Rotation()
                || !ConfirmPRDIDRotation())
            {
                checkInvertSurgeAccX.CheckedChanged -= new EventHandler(checkInvertSurgeAccX_CheckedChanged);
                checkInvertSurgeAccX.Checked = !checkInvertSurgeAccX.Checked;
                checkInvertSurgeAccX.CheckedChanged += new EventHandler(checkInvertSurgeAccX_CheckedChanged);
                return;
            }

            if (checkInvertSurgeAccX.Checked)
                SendCommand(Command.CMD_SET_SURGE_INVERSION, "1");
            else
                SendCommand(Command.CMD_SET_SURGE_INVERSION, "0");

            WaitForAnswerSlow();

            var t = new Thread(() => SendCommand(Command.CMD_GET_SURGE_INVERSION, string.Empty));
            t.Start();
        }

        /// <summary>
        /// Same flow as the yaw handler, for sway (Y acceleration) inversion. The control here is
        /// chkInvertSwayAccY, not a check-prefixed name.
        /// </summary>
        private void checkInvertSwayAccY_CheckedChanged(object sender, EventArgs e)
        {
            if (m_getSettingsThread != null && m_getSettingsThread.IsAlive) return;

            if (!ConfirmTSS1Rotation()
                || !ConfirmTSS3Rotation()
                || !ConfirmSimradEM3000Rotation()
                || !ConfirmSimradEM1000Rotation()
                || !ConfirmPRDIDRotation())
            {
                chkInvertSwayAccY.CheckedChanged -= new EventHandler(checkInvertSwayAccY_CheckedChanged);
                chkInvertSwayAccY.Checked = !chkInvertSwayAccY.Checked;
                chkInvertSwayAccY.CheckedChanged += new EventHandler(checkInvertSwayAccY_CheckedChanged);
                return;
            }

            if (chkInvertSwayAccY.Checked)
                SendCommand(Command.CMD_SET_SWAY_INVERSION, "1");
            else
                SendCommand(Command.CMD_SET_SWAY_INVERSION, "0");

            WaitForAnswerSlow();

            var t = new Thread(() => SendCommand(Command.CMD_GET_SWAY_INVERSION, string.Empty));
            t.Start();
        }

        /// <summary>
        /// Same flow as the yaw handler, for heave (Z acceleration) inversion.
        /// </summary>
        private void checkInvertHeaveAccZ_CheckedChanged(object sender, EventArgs e)
        {
            if (m_getSettingsThread != null && m_getSettingsThread.IsAlive) return;

            if (!ConfirmTSS1Rotation()
                || !ConfirmTSS3Rotation()
                || !ConfirmSimradEM3000Rotation()
                || !ConfirmSimradEM1000Rotation()
                || !ConfirmPRDIDRotation())
            {
                checkInvertHeaveAccZ.CheckedChanged -= new EventHandler(checkInvertHeaveAccZ_CheckedChanged);
                checkInvertHeaveAccZ.Checked = !checkInvertHeaveAccZ.Checked;
                checkInvertHeaveAccZ.CheckedChanged += new EventHandler(checkInvertHeaveAccZ_CheckedChanged);
                return;
            }

            if (checkInvertHeaveAccZ.Checked)
                SendCommand(Command.CMD_SET_HEAVE_INVERSION, "1");
            else
                SendCommand(Command.CMD_SET_HEAVE_INVERSION, "0");

            WaitForAnswerSlow();

            var t = new Thread(() => SendCommand(Command.CMD_GET_HEAVE_INVERSION, string.Empty));
            t.Start();
        }

        /// <summary>
        /// Passes this checkbox to SelectAid with aid index 0.
        /// </summary>
        private void checkNoAids_CheckedChanged(object sender, EventArgs e)
        {
            SelectAid(checkNoAids, 0);
        }

        /// <summary>
        /// Passes this checkbox to SelectAid with aid index 1.
        /// </summary>
        private void checkGPSAid_CheckedChanged(object sender, EventArgs e)
        {
            SelectAid(checkGPSAid, 1);
        }

        /// <summary>
        /// Turns manual aiding on or off. Checking it clears the other aids, sets velocity mode 3
        /// and sends the GPS values through the set-GPS button handler. Clearing it sets velocity
        /// mode 0.
        /// </summary>
        private void checkManualAid_CheckedChanged(object sender, EventArgs e)
        {
            if (m_getSettingsThread != null && m_getSettingsThread.IsAlive)
            {
                return;
            }
            // The handler stays detached until the end, so the calls below and the final Checked
            // assignments cannot re-enter it.
            checkManualAid.CheckedChanged -= checkManualAid_CheckedChanged;
            var checkbox = sender as CheckBox;
            if (checkbox != null)
            {
                if (checkbox.Checked)
                {
                    UncheckAids();
                    SetVelocityMode(3);
                    buttonSetGps_Click(sender, e);
                    WaitForAnswerSlow();
                    // Forces the box back to checked after the calls above, whatever they did to
                    // it. The handler is detached, so this does not resend anything.
                    checkManualAid.Checked = true;
                }
                else
                {
                    SetVelocityMode(0);
                    WaitForAnswerSlow();
                    checkManualAid.Checked = false;
                }
            }
            checkManualAid.CheckedChanged += checkManualAid_CheckedChanged;
        }

        /// <summary>
        /// Sends whether GPS input is accepted ("1" or "0"). A non-null Tag skips the send for one
        /// change, then the Tag is cleared.
        /// </summary>
        private void checkAcceptGPS_CheckedChanged(object sender, EventArgs e)
        {
            if (checkAcceptGPS.Tag == null)
            {
                SendCommand(Command.CMD_SET_ALLOWGPS, (checkAcceptGPS.Checked) ? "1" : "0");
                WaitForAnswerSlow();
            }
            checkAcceptGPS.Tag = null;
        }

        /// <summary>
        /// Recomputes the crane type unless a non-null Tag marks the change as UI-only. In either
        /// case it then asks the sensor for the crane type on a new thread.
        /// </summary>
        private void checkCraneMount_CheckedChanged(object sender, EventArgs e)
        {
            if (checkCraneMount.Tag == null)
            {
                UpdateCraneType();
            }
            checkCraneMount.Tag = null;
            var t = new Thread(() => SendCommand(Command.CMD_GET_CRT, string.Empty));
            t.Start();
        }

        /// <summary>
        /// Sets the output protocol chosen in the combo box. Over a serial link it first checks
        /// that the protocol fits the current baudrate and output frequency. For the TSS1, TSS3,
        /// Simrad EM3000/EM1000 and PRDID families it also records validProtocol and applies
        /// default inversion settings.
        /// </summary>
        private void buttonSet_Click(object sender, EventArgs e)
        {
            if (comboProtocols.SelectedItem == null)
            {
                MessageBox.Show(this, "Please select a protocol.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The length check applies only to serial links, because it needs
                // comPort.BaudRate. Over UDP the protocol is sent without this check.
                if (Config.UdpCommunicationActive == false && ProtocolFrequencyValidator.CommunicationSettingsAreValid(comPort.BaudRate, _currentOutputFrequency, ((Protocol)comboProtocols.SelectedItem).Index) == false)
                {
                    System.Windows.Forms.MessageBox.Show("The selected protocol is too long for the current output rate and baudrate. Decrease the output rate or increase the baudrate.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                SendCommand(Command.CMD_SET_PROTOCOL, ((Protocol)comboProtocols.SelectedItem).Index.ToString());
                WaitForAnswerSlow();

                // The read-back passes ",1" as its argument and runs on its own thread, and
                // DoEvents then lets queued UI messages run before the checks below.
                var t = new Thread(() => SendCommand(Command.CMD_GET_PROTOCOL, ",1"));
                t.Start();
                Application.DoEvents();

                var selectedProtocolIndex = ((Protocol)comboProtocols.SelectedItem).Index;
                // The outer condition and the switch cover the same six protocol indexes, so
                // validProtocol is changed only for these protocols and keeps its value for any
                // other.
                if (selectedProtocolIndex == (int)ProtocolIndex.TSS1
                    || selectedProtocolIndex == (int)ProtocolIndex.TSS3
                    || selectedProtocolIndex == (int)ProtocolIndex.SimradEM3000
                    || selectedProtocolIndex == (int)ProtocolIndex.SimradEM1000
                    || selectedProtocolIndex == (int)ProtocolIndex.PRDID
                    || selectedProtocolIndex == (int)ProtocolIndex.PRDID_CS
                    )
                {
                    switch (selectedProtocolIndex)
                    {
                        case (int)ProtocolIndex.TSS1:
                            validProtocol = SensorProtocol.TSS1;
                            break;
                        case (int)ProtocolIndex.TSS3:
                            validProtocol = SensorProtocol.TSS3;
                            break;
                        case (int)ProtocolIndex.SimradEM3000:
                            validProtocol = SensorProtocol.SimradEM3000;
                            break;
                        case (int)ProtocolIndex.SimradEM1000:
                            validProtocol = SensorProtocol.SimradEM1000;
                            break;
                        case (int)ProtocolIndex.PRDID:
                            validProtocol = SensorProtocol.PRDID;
                            break;
                        case (int)ProtocolIndex.PRDID_CS:
                            validProtocol = SensorProtocol.PRDID_CS;
                            break;
                    }

                    // This is a user interactive event, so sleep for an extra 150 ms for protocol detection to work fine
                    Thread.Sleep(150);

                    // For these protocols roll is not inverted and pitch is inverted. Changing
                    // Checked raises each box's CheckedChanged handler, so a box whose value
                    // changes may go through its own confirm-and-send steps, as the yaw, surge,
                    // sway and heave handlers in this file do.
                    checkInvertRoll.Checked = false;
                    checkInvertPitch.Checked = true;
                    checkInvertYaw.Checked = false;
                    checkInvertSurgeAccX.Checked = false;
                    chkInvertSwayAccY.Checked = false;
                    checkInvertHeaveAccZ.Checked = false;
                }
            }
        }

        /// <summary>
        /// Sets a protocol by index. It caps the sampling rate for TSS3G, adds a ",1" suffix
        /// depending on _imu, and applies the TSS default inversions.
        /// </summary>
        private void ChangeProtocol(int protocolIndex)
        {
            if (protocolIndex == (int)ProtocolIndex.TSS3G)
            {
                // For TSS3G a sampling rate above 10 is lowered to 10 and applied right away
                // through the sampling-rate handler.
                if (spedtSamplingRate.Value > 10)
                {
                    spedtSamplingRate.Value = 10;
                    // The spin edit is passed as sender, which is not an IMUConfigurationSettings,
                    // so the serial rate checks in buttonSetSamplingRate_Click still run.
                    buttonSetSamplingRate_Click(spedtSamplingRate, new EventArgs());
                }
            }

            // When _imu is above 3.2, index 7 is sent as "7,1". Otherwise, including exactly 3.2,
            // it is sent as "7".
            if (_imu > 3.2)
            {
                SendCommand(Command.CMD_SET_PROTOCOL, protocolIndex.ToString() + ",1");
            }
            else
            {
                SendCommand(Command.CMD_SET_PROTOCOL, protocolIndex.ToString());
            }

            WaitForAnswerSlow();

            // Only TSS1 and TSS3 get the default inversion set here. The other protocols in
            // buttonSet_Click's list keep their current boxes.
            if (protocolIndex == (int)ProtocolIndex.TSS1 || protocolIndex == (int)ProtocolIndex.TSS3)
            {
                checkInvertRoll.Checked = false;
                checkInvertPitch.Checked = true;
                checkInvertYaw.Checked = false;
                checkInvertSurgeAccX.Checked = false;
                chkInvertSwayAccY.Checked = false;
                checkInvertHeaveAccZ.Checked = false;
            }
        }

        /// <summary>
        /// Opens the connection dialog filled with the current settings. On OK it switches to UDP
        /// or serial, stores the choice in Config, restarts settings loading and saves Config.
        /// </summary>
        private void buttonSelectSensor_Click(object sender, EventArgs e)
        {
            using (var comPortFrm = new ComPortDialog(this))
            {
                comPortFrm.SetCommunicationRadioButtons(Config.UdpCommunicationActive);
                comPortFrm.SetUdpSettings(Config.UdpIMUPort, Config.UdpLocalPort, Config.UdpIMUIpAddress, Config.FwVersionLessThan324);
                // The dialog is filled from the open port when one exists, and from the saved
                // Config otherwise.
                if (comPort != null)
                {
                    comPortFrm.SetPort(comPort.PortName);
                    comPortFrm.SetParity(comPort.Parity);
                    comPortFrm.SetBaudrate(comPort.BaudRate);
                    comPortFrm.SetBits(comPort.DataBits);
                    comPortFrm.SetStopBits(comPort.StopBits);
                }
                else
                {
                    // If a setter throws on a saved value, the rest of the fill is skipped and the
                    // dialog still opens.
                    try
                    {
                        comPortFrm.SetPort(Config.PortName);
                        comPortFrm.SetParity(Config.Parity);
                        comPortFrm.SetBaudrate(Config.BaudRate);
                        comPortFrm.SetBits(Config.DataBits);
                        comPortFrm.SetStopBits(Config.StopBits);
                    }
                    catch
                    {
                    }
                }

                comPortFrm.ShowDialog(this);
                if (comPortFrm.DialogResult == DialogResult.OK)
                {
                    // UDP mode: the UDP settings are stored, the serial port is closed, the UDP
                    // communicator is started and the raw received-data tab is removed.
                    if (comPortFrm.udpCommunicationActive)
                    {
                        Config.UdpCommunicationActive = true;
                        Config.UdpIMUPort = comPortFrm.udpIMUPort;
                        Config.UdpLocalPort = comPortFrm.udpLocalPort;
                        Config.UdpIMUIpAddress = comPortFrm.udpIMUIPAddress;
                        Config.FwVersionLessThan324 = comPortFrm.fwVersionLessThan324;

                        // Clears _external before the link changes, in both the UDP branch and the
                        // serial branch below.
                        _external.Clear();

                        // Shut down comPort
                        CloseComPort();

                        FireUpUDPCommunicator();
                        tabControl.TabPages.Remove(tabReceivedData);
                    }
                    else
                    {
                        Config.UdpCommunicationActive = false;

                        // Shut down UDP
                        ShutDownUDPCommunicator();

                        // The received-data tab is added again only if it is missing, so switching
                        // to serial more than once does not add it twice.
                        if (!tabControl.TabPages.Contains(tabReceivedData))
                        {
                            tabControl.TabPages.Add(tabReceivedData);
                        }
                    }

                    // Serial mode always builds a new port object, even if the settings did not
                    // change. The data handler is attached and the settings are saved to Config
                    // before Open is tried.
                    if (!comPortFrm.udpCommunicationActive)
                    {
                        _external.Clear();

                        CloseComPort();

                        comPort = new SerialPortNative();
                        comPort.DataReceived += new Action<byte[]>(comPort_DataReceived);

                        Config.PortName = comPortFrm.port;
                        Config.Parity = comPortFrm.parity;
                        Config.BaudRate = comPortFrm.baudrate;
                        Config.DataBits = comPortFrm.dataBits;
                        Config.StopBits = comPortFrm.stopBits;

                        comPort.PortName = comPortFrm.port;
                        comPort.Parity = comPortFrm.parity;
                        comPort.BaudRate = comPortFrm.baudrate;
                        comPort.DataBits = comPortFrm.dataBits;
                        comPort.StopBits = comPortFrm.stopBits;
                        try
                        {
                            // A throwing Open and a port that stays closed give the same "busy"
                            // message. The new settings stay in Config either way.
                            comPort.Open();
                            if (!comPort.IsOpen)
                            {
                                MessageBox.Show("Comport " + comPort.PortName + " busy");
                            }
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Comport " + comPort.PortName + " busy");
                        }
                    }

                    // Port search and the bitrate/parity group only make sense for a serial link,
                    // so they are disabled under UDP.
                    buttonSearch.Enabled = !Config.UdpCommunicationActive;
                    groupBoxBitrateAndParity.Enabled = !Config.UdpCommunicationActive;

                    // Settings are read again from the new link before Config is saved to disk.
                    StartGetSettingsThread();

                    Config.Save();
                }
                else
                {
                    // On cancel, a UDP configuration whose communicator is not running is started
                    // again, so the UDP link is restored.
                    if (Config.UdpCommunicationActive && _udpCommunicator == null)
                    {
                        FireUpUDPCommunicator();
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the data handler, then closes and disposes the port. If that throws, it tries
        /// Dispose alone. comPort is set to null at the end on every path.
        /// </summary>
        private void CloseComPort()
        {
            try
            {
                if (comPort != null)
                {
                    comPort.DataReceived -= new Action<byte[]>(comPort_DataReceived);
                    comPort.Close();
                    comPort.Dispose();
                    comPort = null;
                }
            }
            catch (Exception)
            {
                try
                {
                    comPort.Dispose();
                }
                catch { }
            }
            comPort = null;
        }

        /// <summary>
        /// Reads the roll offset from the text box and sends it if it lies within -30 to 30
        /// inclusive.
        /// </summary>
        private void buttonSetRollOffset_Click(object sender, EventArgs e)
        {
            double offset;
            NumberFormatInfo commaProvider = new NumberFormatInfo();
            commaProvider.NumberDecimalSeparator = ",";
            try
            {
                // The text is parsed with provider first and, if that fails, again with "," as the
                // decimal separator, so "2,5" is accepted as 2.5 when provider rejects it. If both
                // fail, the exception leads to the message below.
                if (!double.TryParse(textRollOffset.Text, NumberStyles.Float, provider, out offset)) if (!double.TryParse(textRollOffset.Text, NumberStyles.Float, commaProvider, out offset)) throw new Exception();
            }
            catch (Exception)
            {
                MessageBox.Show("Enter a Roll offset value as a decimal number");
                return;
            }
            if (offset > 30 || offset < -30)
            {
                MessageBox.Show("Valid interval for Roll offset is from -30 to 30");
            }
            else
            {
                // The "00.00" format gives at least two integer digits and two decimals, so 5.237
                // becomes 05.24 and -3.5 becomes -03.50, using provider's decimal separator.
                SendCommand(Command.CMD_SET_ROLL_OFFSET, offset.ToString("00.00", provider));
                WaitForAnswerSlow();
            }
        }

        /// <summary>
        /// Shows the first tab, clears _external and starts reading all settings from the sensor
        /// again.
        /// </summary>
        private void buttonGetSensorSettings_Click(object sender, EventArgs e)
        {
            tabControl.SelectedIndex = 0;
            _external.Clear();
            StartGetSettingsThread();
        }

        /// <summary>
        /// Same parsing, the same -30 to 30 inclusive range and the same "00.00" format as the roll
        /// offset, for pitch.
        /// </summary>
        private void buttonSetPitchOffset_Click(object sender, EventArgs e)
        {
            double offset;
            NumberFormatInfo commaProvider = new NumberFormatInfo();
            commaProvider.NumberDecimalSeparator = ",";
            try
            {
                if (!double.TryParse(textPitchOffset.Text, NumberStyles.Float, provider, out offset)) if (!double.TryParse(textPitchOffset.Text, NumberStyles.Float, commaProvider, out offset)) throw new Exception();
            }
            catch (Exception)
            {
                MessageBox.Show("Enter a Pitch offset value as a decimal number");
                return;
            }
            if (offset > 30 || offset < -30)
            {
                MessageBox.Show("Valid interval for Pitch offset is from -30 to 30");
            }
            else
            {
                SendCommand(Command.CMD_SET_PITCH_OFFSET, offset.ToString("00.00", provider));
                WaitForAnswerSlow();
            }
        }
        /// <summary>
        /// Sends the output rate from the spin edit, then reads back the update interval and the
        /// interval for ports 1 and 2.
        /// </summary>
        private void buttonSetSamplingRate_Click(object sender, EventArgs e)
        {
            // The checks below are skipped over UDP and when the sender is an
            // IMUConfigurationSettings. In both cases the rate is sent unchecked.
            if (Config.UdpCommunicationActive == false && sender is IMUConfigurationSettings == false)
            {
                if (currentProtocol == null || currentProtocol.Index == (int)ProtocolIndex.UNDEFINED)
                {
                    MessageBox.Show("Unable to detect the active protocol. Make sure a sensor is attached and running properly.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (ProtocolFrequencyValidator.CommunicationSettingsAreValid(comPort.BaudRate, (int)spedtSamplingRate.Value, currentProtocol.Index) == false)
                {
                    MessageBox.Show("The selected output rate is too high for the current protocol and baudrate. Increase the baudrate or change the protocol.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // When a third protocol is selected (SelectedProtocolIndex3 is not -1), it must
                // also have been detected and must fit the new rate at the current baudrate.
                if (SelectedProtocolIndex3 != -1)
                {
                    if (currentProtocol3 == null)
                    {
                        MessageBox.Show("Unable to detect the active protocol 3. Make sure a sensor is attached and running properly.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (ProtocolFrequencyValidator.CommunicationSettingsAreValid(comPort.BaudRate, (int)spedtSamplingRate.Value, currentProtocol3.Index) == false)
                    {
                        MessageBox.Show("The selected output rate is too high for the current protocol 3 and baudrate. Increase the baudrate or change the protocol.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            SendCommand(Command.CMD_SET_UPDATE_INTERVAL, spedtSamplingRate.Value.ToString());
            WaitForAnswerSlow();

            var t = new Thread(() =>
            {
                SendCommand(Command.CMD_GET_UPDATE_INTERVAL, string.Empty);
                // _currentOutputFrequency is set only after the get command, on the background
                // thread. buttonSet_Click and the bitrate check then use this value.
                _currentOutputFrequency = (int)spedtSamplingRate.Value;

                SendCommand(Command.CMD_GET_UPDATE_INTERVAL_PORT_1_2, string.Empty);
            });
            t.Start();
        }

        /// <summary>
        /// Changes the sensor's bitrate and parity, then reopens the local port to match. Both
        /// sides must agree, or communication is lost.
        /// </summary>
        private void buttonSetBitrateAndParity_Click(object sender, EventArgs e)
        {
            if (Config.UdpCommunicationActive == false && sender is IMUConfigurationSettings == false)
            {
                if (currentProtocol == null || currentProtocol.Index == (int)ProtocolIndex.UNDEFINED)
                {
                    MessageBox.Show("Unable to detect the active protocol. Make sure a sensor is attached and running properly.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The check uses the new bitrate from cbBitrate with the current output frequency.
                // The third protocol is checked only when it has a non-zero frequency of its own.
                if (ProtocolFrequencyValidator.CommunicationSettingsAreValid(int.Parse(cbBitrate.Text), _currentOutputFrequency, currentProtocol.Index) == false)
                {
                    MessageBox.Show("The selected baudrate is too low for the current protocol and output rate. Decrease the output rate or change the protocol.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (SelectedProtocolIndex3 != -1 && currentProtocol3 == null)
                {
                    MessageBox.Show("Unable to detect the active protocol 3. Make sure a sensor is attached and running properly.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (_currentOutputFrequency_protocol3 != 0 && currentProtocol3 != null)
                {
                    if (ProtocolFrequencyValidator.CommunicationSettingsAreValid(int.Parse(cbBitrate.Text), _currentOutputFrequency_protocol3, currentProtocol3.Index) == false)
                    {
                        MessageBox.Show("The selected baudrate is too low for the current protocol 3 and output rate. Decrease the output rate or change the protocol.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            // Calls from IMUConfigurationSettings skip the confirmation. Interactive calls ask
            // first and do nothing on No.
            if (sender is IMUConfigurationSettings)
            {
            }
            else
            {
                if (MessageBox.Show("This will change the bitrate and parity setting inside the IMU. Write down the setting made. Without setting a matching comport settings in the PC you will not be able to communicate with the IMU. Do you want to change the bitrate and parity?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
            }
            // The argument is the bitrate text and the parity index, so 115200 with Odd parity
            // (index 2) is sent as "115200,2".
            SendCommand(Command.CMD_SET_BITRATE, cbBitrate.Text + "," + comboParity.SelectedIndex.ToString());
            WaitForAnswerSlow();

            // The port name is saved first, because the old port object is disposed and set to
            // null before the new one is built.
            string portName = comPort.PortName;
            if (comPort.IsOpen)
            {
                try
                {
                    comPort.DataReceived -= new Action<byte[]>(comPort_DataReceived);
                    comPort.Close();
                    comPort.Dispose();
                    comPort = null;
                }
                catch { }
            }
            comPort = new SerialPortNative();
            comPort.PortName = portName;
            comPort.Overlapped =  Program.Overlapped;
            comPort.DataReceived += new Action<byte[]>(comPort_DataReceived);
            comPort.BaudRate = int.Parse(cbBitrate.Text);
            // Parity indexes 0, 1 and 2 map to None, Even and Odd. Any other index leaves the new
            // port's default parity.
            if (comboParity.SelectedIndex == 0) comPort.Parity = System.IO.Ports.Parity.None;
            if (comboParity.SelectedIndex == 1) comPort.Parity = System.IO.Ports.Parity.Even;
            if (comboParity.SelectedIndex == 2) comPort.Parity = System.IO.Ports.Parity.Odd;

            // The new rate and parity go to Config. Data and stop bits come from Config, and
            // Config is saved before the port is opened, so the setting is kept even if opening
            // fails.
            Config.BaudRate = comPort.BaudRate;
            Config.Parity = comPort.Parity;
            comPort.DataBits = Config.DataBits;
            comPort.StopBits = Config.StopBits;

            Config.Save();

            try
            {
                // A short pause before the port is opened again at the new settings.
                Thread.Sleep(100);
                comPort.Open();
                if (!comPort.IsOpen)
                    MessageBox.Show("Comport " + comPort.PortName + " busy");
            }
            catch (Exception)
            {
                MessageBox.Show("Comport " + comPort.PortName + " busy");
            }
        }

        /// <summary>
        /// Parses the first angle filter value like the offsets, with no range limit, and sends it
        /// in "000.0000000" format, so 0.5 becomes 000.5000000.
        /// </summary>
        private void buttonSetAngleFilter1_Click(object sender, EventArgs e)
        {
            try
            {
                double filterValue;
                NumberFormatInfo commaProvider = new NumberFormatInfo();
                commaProvider.NumberDecimalSeparator = ",";

                // Everything is inside one try, so an exception thrown by the send or the wait
                // also gives the "Invalid angle filter 1 value" message.
                if (!double.TryParse(textAngleFilter1.Text, NumberStyles.Float, provider, out filterValue)) if (!double.TryParse(textAngleFilter1.Text, NumberStyles.Float, commaProvider, out filterValue)) throw new Exception();

                SendCommand(Command.CMD_SET_KAA, filterValue.ToString("000.0000000", provider));
                WaitForAnswerSlow();
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid angle filter 1 value");
            }
        }

        /// <summary>
        /// Same parsing, format and error handling as angle filter 1, sent with CMD_SET_KAG.
        /// </summary>
        private void buttonSetAngleFilter2_Click(object sender, EventArgs e)
        {
            try
            {
                double filterValue;
                NumberFormatInfo commaProvider = new NumberFormatInfo();
                commaProvider.NumberDecimalSeparator = ",";
                if (!double.TryParse(textAngleFilter2.Text, NumberStyles.Float, provider, out filterValue)) if (!double.TryParse(textAngleFilter2.Text, NumberStyles.Float, commaProvider, out filterValue)) throw new Exception();

                SendCommand(Command.CMD_SET_KAG, filterValue.ToString("000.0000000", provider));
                WaitForAnswerSlow();
            }
            catch (Exception) { MessageBox.Show("Invalid angle filter 2 value"); }
        }

        /// <summary>
        /// Builds a date and time from the form fields and sends it to the sensor as separate date
        /// and time messages, then reads the sensor time back.
        /// </summary>
        private void buttonSetDateTime_Click(object sender, EventArgs e)
        {
            int year = (int)numericYear.Value;
            int month = (int)numericMonth.Value;
            int day = (int)numericDay.Value;
            int hour = (int)spedtHour.Value;
            int minute = (int)spedtMinute.Value;
            int second = (int)spedtSecond.Value;
            // DateTime throws on an impossible date such as 31 February, which is reported.
            DateTime dt;
            try { dt = new DateTime(year, month, day, hour, minute, second); }
            catch (ArgumentOutOfRangeException) { MessageBox.Show("Invalid date"); return; }
            string dateCmd = IMU.Generator.GenerateSetDate(dt);
            string timeCmd = IMU.Generator.GenerateSetTime(dt);

            SendData(dateCmd);
            // The 3-second pauses after each message block the calling thread for about 6 seconds
            // before the read-back.
            Thread.Sleep(3000);
            SendData(timeCmd);
            Thread.Sleep(3000);

            this.buttonReadSensorTime_Click(null, null);
        }

        /// <summary>
        /// Only sends the get-date and get-time requests, with 100 ms gaps. It does not wait for or
        /// parse the answers.
        /// </summary>
        private void buttonReadSensorTime_Click(object sender, EventArgs e)
        {
            SendData(IMU.Generator.GenerateGetDate());
            System.Threading.Thread.Sleep(100);
            SendData(IMU.Generator.GenerateGetTime());
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Copies the PC clock into the date and time fields without sending anything.
        /// </summary>
        private void buttonReadPCTime_Click(object sender, EventArgs e)
        {
            numericYear.Value = DateTime.Now.Year;
            numericMonth.Value = DateTime.Now.Month;
            numericDay.Value = DateTime.Now.Day;
            spedtHour.Value = DateTime.Now.Hour;
            spedtMinute.Value = DateTime.Now.Minute;
            spedtSecond.Value = DateTime.Now.Second;
        }

        /// <summary>
        /// Reads DateTime.Now once, so the form fields and both commands use the same moment, then
        /// sends date and time with 100 ms gaps and reads the sensor time back.
        /// </summary>
        private void buttonSetPCTime_Click(object sender, EventArgs e)
        {
            var pcTime = DateTime.Now;
            numericYear.Value = pcTime.Year;
            numericMonth.Value = pcTime.Month;
            numericDay.Value = pcTime.Day;
            spedtHour.Value = pcTime.Hour;
            spedtMinute.Value = pcTime.Minute;
            spedtSecond.Value = pcTime.Second;

            string dateCmd = IMU.Generator.GenerateSetDate(pcTime);
            string timeCmd = IMU.Generator.GenerateSetTime(pcTime);

            SendData(dateCmd);
            System.Threading.Thread.Sleep(100);
            SendData(timeCmd);
            System.Threading.Thread.Sleep(100);

            buttonReadSensorTime_Click(null, null);
        }

        /// <summary>
        /// Shows a wait form, sets the roll and pitch offsets to zero on the sensor, then starts a
        /// new offset collection from the current readings. The wait form is not closed in this
        /// method.
        /// </summary>
        private void buttonSetZeroPosition_Click(object sender, EventArgs e)
        {
            m_pleaseWait = new PleaseWaitFrm();
            m_pleaseWait.Show(this);
            Application.DoEvents();
            textRollOffset.Text = "0.00";
            textPitchOffset.Text = "0.00";

            WaitForAnswerSlow();
            SendCommand(Command.CMD_SET_ROLL_OFFSET, "00.00");
            WaitForAnswerSlow();
            SendCommand(Command.CMD_SET_PITCH_OFFSET, "00.00");
            WaitForAnswerSlow();

            Application.DoEvents();

            // The start time, sums and count are reset before collectOffset is set to true, so the
            // collection starts from zero.
            m_offsetCollectionStart = DateTime.Now;
            sumPitch = 0;
            sumRoll = 0;
            valuesCollectedForOffsets = 0;
            collectOffset = true;
        }

        /// <summary>
        /// Sets the roll, pitch and yaw offsets to zero in the form and on the sensor, each
        /// followed by a wait, then reads all three back on a new thread.
        /// </summary>
        private void buttonClearZeroPosition_Click(object sender, EventArgs e)
        {
            textRollOffset.Text = "0.00";
            textPitchOffset.Text = "0.00";
            edtYawOffset.Text = "0.00";

            WaitForAnswerSlow();
            SendCommand(Command.CMD_SET_ROLL_OFFSET, "00.00");
            WaitForAnswerSlow();
            SendCommand(Command.CMD_SET_PITCH_OFFSET, "00.00");
            WaitForAnswerSlow();
            SendCommand(Command.CMD_SET_YAW_OFFSET, "00.00");
            WaitForAnswerSlow();

            var t = new Thread(() =>
            {
                SendCommand(Command.CMD_GET_ROLL_OFFSET, string.Empty);
                SendCommand(Command.CMD_GET_PITCH_OFFSET, string.Empty);
                SendCommand(Command.CMD_GET_YAW_OFFSET, string.Empty);
            });
            t.Start();
        }

        /// <summary>
        /// Sends the mounting code for the checked radio button: bow 4, starboard 5, stern 2, port
        /// 3. If none is checked, nothing is sent, but the wait and the read-back still happen.
        /// </summary>
        private void buttonSetMountingOrientation_Click(object sender, EventArgs e)
        {
            if (rbtnIMUtopToTheBow.Checked) SendCommand(Command.CMD_SET_MOUNTING, "4");
            if (rbtnIMUtopToTheStarboard.Checked) SendCommand(Command.CMD_SET_MOUNTING, "5");
            if (rbtnIMUtopToTheStern.Checked) SendCommand(Command.CMD_SET_MOUNTING, "2");
            if (rbtnIMUtopToThePort.Checked) SendCommand(Command.CMD_SET_MOUNTING, "3");
            WaitForAnswerSlow();

            var t = new Thread(() => SendCommand(Command.CMD_GET_MOUNTING, string.Empty));
            t.Start();
        }

        /// <summary>
        /// Sends the coordinate system code (earth without g 1, earth with g 3, sensor with g 2),
        /// then "1" if surge, sway and heave are in earth coordinates and "2" otherwise, and reads
        /// both back on one thread.
        /// </summary>
        private void buttonSetCoordSys_Click(object sender, EventArgs e)
        {
            if (radioIMUEarthWithoutG.Checked) SendCommand(Command.CMD_SET_COORD_SYS, "1");
            if (radioIMUEarthWithG.Checked) SendCommand(Command.CMD_SET_COORD_SYS, "3");
            if (radioIMUWithG.Checked) SendCommand(Command.CMD_SET_COORD_SYS, "2");
            WaitForAnswerSlow();

            if (rbSurgeSwayHeaveInEarthCoords.Checked)
                SendCommand(Command.CMD_SET_SURGE_SWAY_HEAVE_IN_EARTH_COORD_SYS, "1");
            else
                SendCommand(Command.CMD_SET_SURGE_SWAY_HEAVE_IN_EARTH_COORD_SYS, "2");
            WaitForAnswerSlow();

            var t = new Thread(() =>
            {
                SendCommand(Command.CMD_GET_COORD_SYS, string.Empty);
                SendCommand(Command.CMD_GET_SURGE_SWAY_HEAVE_IN_EARTH_COORD_SYS, string.Empty);
            });
            t.Start();
        }
    }
}
