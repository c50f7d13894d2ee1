/*
 * Handles the form's buttons, menus and list controls, and decodes the sensor data as it arrives.
 * Most setting handlers parse a text box with provider and send a command through SendCommand.
 * They then start a new thread that sends the matching GET commands, so the sensor's stored values
 * are read back. The grouped buttons reuse the single-value handlers in sequence. Received bytes
 * enter comPort_Safe under the mut mutex, which feeds the packet assemblers and tries the
 * byte-level decoders, with validProtocol recording which format last matched or None. Most packet
 * handlers start the settings read through StartGetSettingsThread on their first data, guarded by
 * startupSensorGotParams, and end with UpdateSensorValues.
 */
using MiteVex.AppCode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IMU;

namespace MiteVex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Sends the physical Z-axis offset. A sender of type IMUConfigurationSettings skips the
        /// confirmation. Any other sender shows it, including the null passed by
        /// btnSetPhysicalMountingOffsets_Click, and Cancel returns before anything is parsed or
        /// sent.
        /// </summary>
        private void buttonSetYawOffset_Click(object sender, EventArgs e)
        {
            //if the message came from a button that was clicked then display the warning.  Else don't
            var warningMsg =
                "The Physical Z-axis Offset/Alignment is used to align the motion sensor in the fore-aft direction of the vessel at Installation. " +
                "It is not a Yaw measurement offset as seen in the Yaw reading from the IMU. " +
                "Incorrect Physical Z-axis Alignment settings will have an effect on all system output values. Contact SELLEZO for further information.";

            if (sender is IMUConfigurationSettings)
            {
                //don't do anything.
            }
            else
            {
                if (MessageBox.Show(this, warningMsg, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return;
                }
            }

            double yawOffsetValue;
            // Fallback format for the second parse: text that provider rejects is tried again with
            // ',' as the decimal separator, so "1,5" reads as 1.5 there.
            var commaDecimalFormat = new System.Globalization.NumberFormatInfo();
            commaDecimalFormat.NumberDecimalSeparator = ",";
            // Throwing when both parses fail sends that case into the catch below, so a parse
            // failure and any exception show the same message and nothing is sent.
            try
            {
                if (!double.TryParse(edtYawOffset.Text, System.Globalization.NumberStyles.Float, provider, out yawOffsetValue))
                    if (!double.TryParse(edtYawOffset.Text, System.Globalization.NumberStyles.Float, commaDecimalFormat, out yawOffsetValue))
                        throw new Exception();
            }
            catch (Exception)
            {
                MessageBox.Show("Enter a Z-axis offset value as a decimal number");
                return;
            }

            // The "00.00" format pads to two integer digits and rounds to two decimals using
            // provider: 1.5 is sent as "01.50" and -3.256 as "-03.26".
            SendCommand(Command.CMD_SET_YAW_OFFSET, yawOffsetValue.ToString("00.00", provider));
            WaitForAnswerSlow();
        }

        /// <summary>
        /// Resets both filter boxes to defaults and sends them. The first filter's default depends
        /// on the two characters at positions 4 and 5 of lblIMUType: "10" gives 100, "00" gives 25,
        /// and anything else leaves the box as it is. The second filter always becomes 0.01.
        /// </summary>
        private void buttonDefault_Click(object sender, EventArgs e)
        {
            // With an empty type label nothing is changed or sent.
            if (lblIMUType.Text.Length == 0) return;

            if (lblIMUType.Text.Substring(4, 2) == "10")
                textAngleFilter1.Text = "100";
            else if (lblIMUType.Text.Substring(4, 2) == "00")
                textAngleFilter1.Text = "25";

            textAngleFilter2.Text = "0.01";

            // Both set handlers run even when the first box was left unchanged, so whatever value
            // it currently holds is sent.
            buttonSetAngleFilter1_Click(sender, e);
            buttonSetAngleFilter2_Click(sender, e);
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            ClearOutput();
        }

        /// <summary>
        /// Shows the search dialog modally. OK clears startupSensorGotParams and starts the
        /// settings read. Any other result goes back to the connection settings, with a message
        /// first only for Abort.
        /// </summary>
        private void buttonLocateSensor_Click(object sender, EventArgs e)
        {
            using (SearchForm searchForm = new SearchForm())
            {
                searchForm.MainForm = this;
                DialogResult res = searchForm.ShowDialog(this);
                if (res != DialogResult.OK)
                {
                    if (res == DialogResult.Abort)
                    {
                        MessageBox.Show(this, "Unable to locate IMU Motion Sensor");
                    }
                    ChangeSettings();
                }
                else
                {
                    // Clearing the flag also lets the next decoded packet start the settings read
                    // once more, in addition to the direct start two lines below.
                    startupSensorGotParams = false;
                    this.UpdateSettings();
                    this.StartGetSettingsThread();
                }
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            buttonLocateSensor_Click(sender, e);
        }

        /// <summary>
        /// Sends the manual velocity from the numeric control, converted from decimal to double.
        /// </summary>
        private void buttonSetGps_Click(object sender, EventArgs e)
        {
            this.SetManualVelocity((double)numericManualVelocity.Value);
        }

        /// <summary>
        /// Sends each remote heave axis whose text parses with provider. An axis whose text does
        /// not parse is skipped without notice; only an exception from the set calls shows the
        /// message.
        /// </summary>
        private void buttonHeaveSet_Click(object sender, EventArgs e)
        {
            try
            {
                var remoteHeave = 0.0;
                if (double.TryParse(numericHeaveX.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
                {
                    SetRemoteHeaveX(remoteHeave);
                }
                if (double.TryParse(numericHeaveY.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
                {
                    SetRemoteHeaveY(remoteHeave);
                }
                if (double.TryParse(numericHeaveZ.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
                {
                    SetRemoteHeaveZ(remoteHeave);
                }
            }
            catch (Exception) { MessageBox.Show("The remote heave values could not be set"); }
        }

        /// <summary>
        /// Zeroes the three remote heave boxes and sends them through buttonHeaveSet_Click. It then
        /// reads the three axes back on a separate thread, so the handler returns without waiting
        /// for the replies.
        /// </summary>
        private void buttonHeaveClear_Click(object sender, EventArgs e)
        {
            numericHeaveX.Text = "0.0";
            numericHeaveY.Text = "0.0";
            numericHeaveZ.Text = "0.0";
            buttonHeaveSet_Click(sender, e);
            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_RemoteHeaveX, string.Empty);
                SendCommand(Command.CMD_GET_RemoteHeaveY, string.Empty);
                SendCommand(Command.CMD_GET_RemoteHeaveZ, string.Empty);
            });
            thread.Start();
        }

        /// <summary>
        /// Clears the stored velocity readings and sets the three labels to "N/A" before querying,
        /// so until an answer comes in no older reading is on screen.
        /// </summary>
        private void buttonGPSVerify_Click(object sender, EventArgs e)
        {
            _external.RemoveVelocityReadings();
            labelAidingInstrumentValue.Text = "N/A";
            labelLastReadingValue.Text = "N/A";
            labelAgeValue.Text = "N/A";
            SendCommand(Command.CMD_QUERY_VELOCITY, "");
        }

        /// <summary>
        /// Same sequence as buttonGPSVerify_Click, for the heading readings and the second set of
        /// labels.
        /// </summary>
        private void buttonHGVerify_Click(object sender, EventArgs e)
        {
            _external.RemoveHeadingReadings();
            labelAidingInstrumentValue2.Text = "N/A";
            labelLastReadingValue2.Text = "N/A";
            labelAgeValue2.Text = "N/A";
            SendCommand(Command.CMD_QUERY_HEADING, "");
        }

        /// <summary>
        /// Empty or non-integer text sends nothing. The "0" format writes the integer with no
        /// separators, so 9600 is sent as "9600".
        /// </summary>
        private void buttonSetGPSInput1_Click(object sender, EventArgs e)
        {
            int bitrate = 0;
            if (!string.IsNullOrEmpty(comboGPS1.Text) && int.TryParse(comboGPS1.Text, out bitrate))
            {
                SendCommand(Command.CMD_SET_BIT_EX1, bitrate.ToString("0"));
                WaitForAnswerSlow();
            }
        }

        /// <summary>
        /// Second input's bitrate, handled the same way as buttonSetGPSInput1_Click.
        /// </summary>
        private void buttonSetGPSInput2_Click(object sender, EventArgs e)
        {
            int bitrate = 0;
            if (!string.IsNullOrEmpty(comboGPS2.Text) && int.TryParse(comboGPS2.Text, out bitrate))
            {
                SendCommand(Command.CMD_SET_BIT_EX2, bitrate.ToString("0"));
                WaitForAnswerSlow();
            }
        }

        /// <summary>
        /// Sends only the X axis and only when its text parses. No read-back follows, unlike the
        /// grouped heave buttons; the Y and Z handlers below work the same way.
        /// </summary>
        private void buttonSetHeaveX_Click(object sender, EventArgs e)
        {
            var remoteHeave = 0.0;
            if (double.TryParse(numericHeaveX.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
            {
                SetRemoteHeaveX(remoteHeave);
            }
        }

        private void buttonSetHeaveY_Click(object sender, EventArgs e)
        {
            var remoteHeave = 0.0;
            if (double.TryParse(numericHeaveY.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
            {
                SetRemoteHeaveY(remoteHeave);
            }
        }

        private void buttonSetHeaveZ_Click(object sender, EventArgs e)
        {
            var remoteHeave = 0.0;
            if (double.TryParse(numericHeaveZ.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
            {
                SetRemoteHeaveZ(remoteHeave);
            }
        }

        /// <summary>
        /// Sends the CGX value when textCGX parses with provider. The CGY and CGZ handlers below
        /// follow the same pattern, with no read-back.
        /// </summary>
        private void buttonSetCGX_Click(object sender, EventArgs e)
        {
            var cgVal = 0.0;
            if (double.TryParse(textCGX.Text, System.Globalization.NumberStyles.Float, provider, out cgVal))
            {
                SetCGX(cgVal);
            }
        }

        private void buttonSetCGY_Click(object sender, EventArgs e)
        {
            var cgVal = 0.0;
            if (double.TryParse(textCGY.Text, System.Globalization.NumberStyles.Float, provider, out cgVal))
            {
                SetCGY(cgVal);
            }
        }

        private void buttonSetCGZ_Click(object sender, EventArgs e)
        {
            var cgVal = 0.0;
            if (double.TryParse(textCGZ.Text, System.Globalization.NumberStyles.Float, provider, out cgVal))
            {
                SetCGZ(cgVal);
            }
        }

        /// <summary>
        /// Reads the second set of heave boxes, the ones ending in ex, and sends each axis that
        /// parses on its own, so one bad box does not stop the other two. Compare button1_Click,
        /// which sends none unless all three parse.
        /// </summary>
        private void buttonSetHeaveAll_Click(object sender, EventArgs e)
        {
            var remoteHeave = 0.0;
            if (double.TryParse(numericHeaveXex.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
            {
                SetRemoteHeaveX(remoteHeave);
            }
            if (double.TryParse(numericHeaveYex.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
            {
                SetRemoteHeaveY(remoteHeave);
            }
            if (double.TryParse(numericHeaveZex.Text, System.Globalization.NumberStyles.Float, provider, out remoteHeave))
            {
                SetRemoteHeaveZ(remoteHeave);
            }
        }

        /// <summary>
        /// Each OFC button hands off to the CraneSetOFC method with the same number, 1 to 5.
        /// </summary>
        private void buttonOFCSet1_Click(object sender, EventArgs e)
        {
            CraneSetOFC1();
        }

        private void buttonOFCSet2_Click(object sender, EventArgs e)
        {
            CraneSetOFC2();
        }

        private void buttonOFCSet3_Click(object sender, EventArgs e)
        {
            CraneSetOFC3();
        }

        private void buttonOFCSet4_Click(object sender, EventArgs e)
        {
            CraneSetOFC4();
        }

        private void buttonOFCSet5_Click(object sender, EventArgs e)
        {
            CraneSetOFC5();
        }

        /// <summary>
        /// Blanks the third set of labels before asking the sensor for its crane reading.
        /// </summary>
        private void buttonVerifyCrane_Click(object sender, EventArgs e)
        {
            labelAgeValue3.Text = "N/A";
            labelAidingInstrumentValue3.Text = "N/A";
            labelLastReadingValue3.Text = "N/A";

            SendCommand(Command.CMD_QUERY_CRANE, "");
        }

        /// <summary>
        /// Stores the shift from the numeric control in milliseconds and sends it in seconds with
        /// three decimals, so 250 ms is sent as "0.250". The value is then read back on a separate
        /// thread.
        /// </summary>
        private void buttonSetTimeShift_Click(object sender, EventArgs e)
        {
            timeShift = TimeSpan.FromMilliseconds((double)numericTimeShift.Value);
            SendCommand(Command.CMD_SET_TIMESHIFT, timeShift.TotalSeconds.ToString("0.000", provider));
            WaitForAnswerSlow();
            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_TIMESHIFT, string.Empty);
            });
            thread.Start();
        }

        /// <summary>
        /// Called with each block of received bytes. The mut mutex is held for the whole pass,
        /// since the decoders write sensorValues and validProtocol. The text assembler always sees
        /// the data. The other decoders are gated by validProtocol, which each of them sets to its
        /// own value on success and resets to None on failure.
        /// </summary>
        private void comPort_Safe(Byte[] data)
        {
            mut.WaitOne();

            int recLen = data.Length;
            if (recLen > 0)
            {
                int i = 0;
                this.textProtocolDataPacket.DataReceived(data, ref i, recLen);
                // TSS1, TSS3 and '#' frames are assembled here and decoded in OnTSS1Packet and
                // OnBoschPacket.
                if (validProtocol == SensorProtocol.None || validProtocol == SensorProtocol.TSS1 || validProtocol == SensorProtocol.TSS3)
                {
                    int j = 0;
                    // Each assembler gets its own index starting at 0, so both scan the whole
                    // block; without resetting j the second one would start where the first
                    // stopped.
                    this.tss1ProtocolDataPacket.DataReceived(data, ref j, recLen);
                    j = 0;
                    this.boschProtocolDataPacket.DataReceived(data, ref j, recLen);
                }

                // The blocks form a chain: with validProtocol at None each block below runs in
                // turn, and a success keeps later blocks out. For example, after a Binary4 match
                // the next data block tries Binary4 alone. If that fails, validProtocol becomes
                // None and the later decoders try the same bytes in the same pass.
                if (validProtocol == SensorProtocol.None || validProtocol == SensorProtocol.Binary4)
                {
                    // rollAcc, pitchAcc and yawAcc take the roll, pitch and yaw acceleration outputs
                    // of TryParseBinary4, which this method never reads afterwards.
                    double yawAcc = 0;
                    double rollAcc = 0;
                    double pitchAcc = 0;
                    if (Parser.TryParseBinary4(data,
                        ref sensorValues.Roll, ref sensorValues.Pitch, ref sensorValues.Yaw,
                        ref sensorValues.RollVelocity, ref sensorValues.PitchVelocity, ref sensorValues.YawVelocity,
                        ref rollAcc, ref pitchAcc, ref yawAcc,
                        ref this.sensorValues.Surge, ref this.sensorValues.Sway, ref this.sensorValues.Heave,
                        ref sensorValues.SurgeVelocity, ref sensorValues.SwayVelocity, ref sensorValues.HeaveVelocity,
                        ref this.sensorValues.AccX, ref this.sensorValues.AccY, ref this.sensorValues.AccZ))
                    {
                        validProtocol = SensorProtocol.Binary4;
                        UpdateSensorValues();
                    }
                    else
                    {
                        validProtocol = SensorProtocol.None;
                    }
                }

                // For protocol index 44, only the Binary4 decoder is tried. Returning here keeps
                // the Simrad, SELLEZO and Atlas decoders away from that stream.
                if (protocolIndex == 44)
                {
                    // The return skips the release at the end, so the mutex must be released here
                    // or the next caller would block on WaitOne.
                    mut.ReleaseMutex();
                    return;
                }

                // Reached when validProtocol is None or already matches this decoder, which
                // includes the case where the Binary4 attempt just failed.
                if (validProtocol == SensorProtocol.None || validProtocol == SensorProtocol.SimradEM3000)
                {
                    if (Parser.TryParseSimrad(data, ref sensorValues.Roll, ref sensorValues.Pitch, ref sensorValues.Heave, ref sensorValues.Yaw))
                    {
                        validProtocol = SensorProtocol.SimradEM3000;
                        UpdateSensorValues();
                    }
                    else
                    {
                        validProtocol = SensorProtocol.None;
                    }
                }

                if (validProtocol == SensorProtocol.None || validProtocol == SensorProtocol.SELLEZO1)
                {
                    // This decoder and the next one fill roll and pitch only.
                    if (Parser.TryParseSELLEZO1(data, ref sensorValues.Roll, ref sensorValues.Pitch))
                    {
                        validProtocol = SensorProtocol.SELLEZO1;
                        UpdateSensorValues();
                    }
                    else
                    {
                        validProtocol = SensorProtocol.None;
                    }
                }

                if (validProtocol == SensorProtocol.None || validProtocol == SensorProtocol.SELLEZO2)
                {
                    if (Parser.TryParseSELLEZO2(data, ref sensorValues.Roll, ref sensorValues.Pitch))
                    {
                        validProtocol = SensorProtocol.SELLEZO2;
                        UpdateSensorValues();
                    }
                    else
                    {
                        validProtocol = SensorProtocol.None;
                    }
                }

                // A match here sets roll, pitch and heave through the parser's ref arguments; no
                // other fields are passed in.
                if (validProtocol == SensorProtocol.None || validProtocol == SensorProtocol.Atlas)
                {
                    if (Parser.TryParseAtlas(data, ref sensorValues.Roll, ref sensorValues.Pitch, ref sensorValues.Heave))
                    {
                        validProtocol = SensorProtocol.Atlas;
                        UpdateSensorValues();
                    }
                    else
                    {
                        validProtocol = SensorProtocol.None;
                    }
                }
            }
            // Release on the normal path; the protocol 44 path releases earlier.
            mut.ReleaseMutex();
        }

        /// <summary>
        /// Handles 11-character text packets for protocol indexes 16, 23 and 24, and for Analog4 to
        /// Analog7 (34, 40, 42 and 46). Fields this packet format never carries are zeroed first,
        /// so stale values from another protocol are not charted.
        /// </summary>
        void OnBoschPacket(string packet)
        {
            var before = this.sensorValues;
            this.sensorValues.Sway = 0;
            this.sensorValues.Surge = 0;
            this.sensorValues.RollVelocity = 0;
            this.sensorValues.PitchVelocity = 0;
            this.sensorValues.HeaveVelocity = 0;
            this.sensorValues.Yaw = 0;
            this.sensorValues.YawVelocity = 0;
            this.sensorValues.SurgeVelocity = 0;
            this.sensorValues.SwayVelocity = 0;
            this.sensorValues.AccX = 0;
            this.sensorValues.AccY = 0;
            this.sensorValues.AccZ = 0;

            // With no current protocol the index is -1, which matches neither branch, so the
            // packet is dropped after the fields above have been zeroed.
            var currentIndex = (currentProtocol != null) ? currentProtocol.Index : -1;

            if (packet.Length == 11 && (currentIndex == 23 || currentIndex == 24))
            {
                // Only lines beginning "01C" are read. Character 3 is the channel (0 roll, 1
                // pitch, 2 heave) and characters 4 to 10 are the value text.
                if (packet.StartsWith("01C"))
                {
                    var valueText = packet.Substring(4, 7);
                    var value = 0.0;
                    bool isX = (packet[3] == '0');
                    bool isY = (packet[3] == '1');
                    bool isZ = (packet[3] == '2');

                    if (double.TryParse(valueText, System.Globalization.NumberStyles.Float, provider, out value))
                    {
                        switch (currentIndex)
                        {
                            // Index 23 passes every channel through AnalogCalculator with -10..10
                            // as both ranges.
                            case 23:
                                value = NumberHelpers.AnalogCalculator(value, -10, 10, -10, 10);
                                break;

                            // Index 24 uses -30..30 as the first range for the roll and pitch
                            // channels and -10..10 for heave. Any other channel digit leaves the
                            // parsed value unchanged.
                            case 24:
                                if (isZ)
                                {
                                    value = NumberHelpers.AnalogCalculator(value, -10, 10, -10, 10);
                                }
                                else if (isX || isY)
                                {
                                    value = NumberHelpers.AnalogCalculator(value, -30, 30, -10, 10);
                                }
                                break;

                            default:
                                return;
                        }

                        // A channel digit other than 0, 1 or 2 assigns nothing, but the line is
                        // still echoed and the values are refreshed.
                        if (isX)
                        {
                            this.sensorValues.Roll = value;
                        }
                        else if (isY)
                        {
                            this.sensorValues.Pitch = value;
                        }
                        else if (isZ)
                        {
                            this.sensorValues.Heave = value;
                        }
                        // The echoed line gets the '#' back, matching the other branch, which adds
                        // it before parsing.
                        this.EchoText("#" + packet);
                        UpdateSensorValues();
                    }
                }
            }
            else if (packet.Length == 11 && (currentIndex == 16 || currentIndex == 34 || currentIndex == 40 || currentIndex == 42 || currentIndex == 46))
            {
                // The analog readers take the line with its '#', so the channel digit is at
                // position 4.
                var line = "#" + packet;
                bool parsed;
                // Analog1, Analog6 and Analog7 carry heave velocity and acceleration on channels of
                // their own: a line of another channel keeps them.
                if (currentIndex == 16 || currentIndex == 42 || currentIndex == 46)
                {
                    this.sensorValues.HeaveVelocity = before.HeaveVelocity;
                    this.sensorValues.AccZ = before.AccZ;
                }
                // Indexes 16, 42 and the default (only 46 reaches it) fill heave, heave velocity
                // and AccZ. Index 34 fills roll and pitch, and index 40 fills heave, pitch and
                // roll.
                switch (currentIndex)
                {
                    case 16:
                        parsed = Parser.TryParseAnalogValues10(ref line, ref this.sensorValues.Heave, ref this.sensorValues.HeaveVelocity, ref this.sensorValues.AccZ);
                        break;
                    case 34:
                        parsed = Parser.TryParseAnalogValues(ref line, ref this.sensorValues.Roll, ref this.sensorValues.Pitch);
                        break;
                    case 40:
                        parsed = Parser.TryParseAnalogValues40(ref line, ref this.sensorValues.Heave, ref this.sensorValues.Pitch, ref this.sensorValues.Roll);
                        break;
                    case 42:
                        parsed = Parser.TryParseAnalogValues6(ref line, ref this.sensorValues.Heave, ref this.sensorValues.HeaveVelocity, ref this.sensorValues.AccZ);
                        break;
                    default:
                        parsed = Parser.TryParseAnalogValues7(ref line, ref this.sensorValues.Heave, ref this.sensorValues.HeaveVelocity, ref this.sensorValues.AccZ);
                        break;
                }
                // The line is echoed whether or not it parsed, and since it is passed by ref the
                // reader may have changed the text that is echoed.
                this.EchoText(line);
                // Unlike the 23/24 branch, this branch starts the settings read on the first line
                // that parses.
                if (!startupSensorGotParams && parsed)
                {
                    StartGetSettingsThread();
                    startupSensorGotParams = true;
                }
                if (parsed)
                {
                    UpdateSensorValues();
                }
            }
        }

        /// <summary>
        /// Parses a fixed 25-character TSS1 frame, or a TSS3 frame while protocol 41 is current. Any
        /// other length is ignored. A failed parse marks the protocol as not recognized.
        /// </summary>
        void OnTSS1Packet(string packet)
        {
            if (packet.Length == 25 && currentProtocol != null && currentProtocol.Index == (int)ProtocolIndex.TSS3)
            {
                // TSS3 carries remote heave, heave, roll and pitch; the remote heave is not shown.
                double remoteHeave = 0;
                if (Parser.TryParseTSS3(ref packet, ref remoteHeave, ref this.sensorValues.Heave, ref this.sensorValues.Roll, ref this.sensorValues.Pitch))
                {
                    EchoText(packet);
                    if (!startupSensorGotParams)
                    {
                        StartGetSettingsThread();
                        startupSensorGotParams = true;
                    }
                    UpdateSensorValues();
                    validProtocol = SensorProtocol.TSS3;
                }
                else
                {
                    validProtocol = SensorProtocol.None;
                }
                // The return keeps such a frame from also going through the fixed-layout parse
                // below, which applies only when another protocol is current.
                return;
            }
            if (packet.Length == 25)
            {
                // Positions read below: char 0 skipped, 1-2 AccX in hex, 3-6 AccZ in hex, 7
                // separator, 8-12 heave, 13 separator, 14-18 roll, 19 separator, 20-24 pitch, 25
                // characters in all.
                int start = 1;
                try
                {
                    // Two hex digits scaled by 0.0383: "10" is 16 and gives 0.6128.
                    this.sensorValues.AccX = Int32.Parse(packet.Substring(start, 2), System.Globalization.NumberStyles.HexNumber) * 0.0383;
                    start += 2;

                    // The frame has a single field for both, so AccY repeats AccX.
                    this.sensorValues.AccY = this.sensorValues.AccX;

                    string accZHex = packet.Substring(start, 4);
                    if (this._useHacksTSS1)
                    {
                        // With _useHacksTSS1 set, the two character pairs are swapped before
                        // decoding, so "3412" becomes "1234".
                        accZHex = new string(new char[] { accZHex[2], accZHex[3], accZHex[0], accZHex[1] });
                    }
                    int accZ = Int32.Parse(accZHex, System.Globalization.NumberStyles.HexNumber);
                    // Values above 32767 are the negative half of a two's-complement word. For
                    // example, 0x8000 = 32768 gives (32768 − 65536) × 0.000625 = −20.48, while
                    // 0x0010 = 16 gives 0.01.
                    if (accZ > short.MaxValue)
                    {
                        this.sensorValues.AccZ = (accZ - 65536) * 0.000625;
                    }
                    else
                    {
                        this.sensorValues.AccZ = accZ * 0.000625;
                    }
                    start += 4;
                    start += 1;
                    // Five characters with an optional sign, in hundredths: "-0123" gives -1.23.
                    // Roll and pitch below use the same form.
                    this.sensorValues.Heave = Int32.Parse(packet.Substring(start, 5), System.Globalization.NumberStyles.Integer) / 100.0;
                    start += 5;
                    start += 1;
                    this.sensorValues.Roll = Int32.Parse(packet.Substring(start, 5), System.Globalization.NumberStyles.Integer) / 100.0;
                    start += 5;
                    start += 1;
                    this.sensorValues.Pitch = Int32.Parse(packet.Substring(start, 5), System.Globalization.NumberStyles.Integer) / 100.0;

                    EchoText(packet);

                    if (!startupSensorGotParams)
                    {
                        StartGetSettingsThread();
                        startupSensorGotParams = true;
                    }

                    UpdateSensorValues();
                    validProtocol = SensorProtocol.TSS1;
                }
                catch
                {
                    // Any parse or substring failure ends here. Fields parsed before the failing
                    // one keep their new values, but the frame is neither echoed nor shown.
                    validProtocol = SensorProtocol.None;
                }
            }
        }

        /// <summary>
        /// Each text packet is echoed and starts the settings read the first time.
        /// RecognizeProtocol runs before ProcessProtocol for every packet.
        /// </summary>
        void OnTextPacket(string packet)
        {
            this.EchoText(packet);
            if (!startupSensorGotParams)
            {
                StartGetSettingsThread();
                startupSensorGotParams = true;
            }

            RecognizeProtocol(packet);
            this.ProcessProtocol(packet);
        }

        /// <summary>
        /// Takes roll and pitch from the decoder's result and refreshes the display, starting the
        /// settings read on the first call. The next handler does the same.
        /// </summary>
        void OnSELLEZO1Data(SELLEZOProtocolResult res)
        {
            if (!startupSensorGotParams)
            {
                StartGetSettingsThread();
                startupSensorGotParams = true;
            }
            this.sensorValues.Roll = res.roll;
            this.sensorValues.Pitch = res.pitch;
            UpdateSensorValues();
        }

        void OnSELLEZO2Data(SELLEZOProtocolResult res)
        {
            if (!startupSensorGotParams)
            {
                StartGetSettingsThread();
                startupSensorGotParams = true;
            }
            this.sensorValues.Roll = res.roll;
            this.sensorValues.Pitch = res.pitch;
            UpdateSensorValues();
        }

        /// <summary>
        /// Takes roll, pitch, heave and yaw from the result.
        /// </summary>
        void OnSimradData(SimradProtocolResult res)
        {
            if (!startupSensorGotParams)
            {
                StartGetSettingsThread();
                startupSensorGotParams = true;
            }
            this.sensorValues.Roll = res.roll;
            this.sensorValues.Pitch = res.pitch;
            this.sensorValues.Heave = res.heave;
            this.sensorValues.Yaw = res.yaw;
            UpdateSensorValues();
        }

        /// <summary>
        /// Takes roll, pitch and heave; yaw and the other fields keep their last values.
        /// </summary>
        void OnAtlasData(AtlasProtocolResult res)
        {
            if (!startupSensorGotParams)
            {
                StartGetSettingsThread();
                startupSensorGotParams = true;
            }
            this.sensorValues.Roll = res.roll;
            this.sensorValues.Pitch = res.pitch;
            this.sensorValues.Heave = res.heave;
            UpdateSensorValues();
        }

        private void miHelpAbout_Click(object sender, EventArgs e)
        {
            using (AboutDlg dlg = new AboutDlg())
                dlg.ShowDialog(this);
        }

        /// <summary>
        /// Runs GetSettings on the background worker's thread.
        /// </summary>
        private void bgwGetParams_DoWork(object sender, DoWorkEventArgs e)
        {
            this.GetSettings();
        }

        private void comportConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buttonSelectSensor_Click(sender, e);
        }

        /// <summary>
        /// Factory defaults are sent only over serial; with UDP active a notice is shown instead.
        /// </summary>
        private void toolStripFactoryDefaults_Click(object sender, EventArgs e)
        {
            if (Config.UdpCommunicationActive)
            {
                MessageBox.Show("Factory defaults is only available when serial communication is active.", "Factory defaults...", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                SetFactoryDefaults();
        }

        /// <summary>
        /// SetRange takes the maximum before the minimum. The limits go to Config as well, so the
        /// chart range and the stored setting change together; the next two handlers do the same
        /// for charts 2 and 3.
        /// </summary>
        private void limitControl1_ValueChanged(object sender, EventArgs e)
        {
            chart1.SetRange(false, limitControl1.ValueMax, limitControl1.ValueMin);
            Config.Value1Max = limitControl1.ValueMax;
            Config.Value1Min = limitControl1.ValueMin;
        }

        private void limitControl2_ValueChanged(object sender, EventArgs e)
        {
            chart2.SetRange(false, limitControl2.ValueMax, limitControl2.ValueMin);
            Config.Value2Max = limitControl2.ValueMax;
            Config.Value2Min = limitControl2.ValueMin;
        }

        private void limitControl3_ValueChanged(object sender, EventArgs e)
        {
            chart3.SetRange(false, limitControl3.ValueMax, limitControl3.ValueMin);
            Config.Value3Max = limitControl3.ValueMax;
            Config.Value3Min = limitControl3.ValueMin;
        }

        private void textCraneType_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = ((CraneType)e.ListItem).ToString();
        }

        /// <summary>
        /// Degrees and Radians show their enum names and Hex shows "Hex Decimal". Any other value
        /// leaves e.Value as the list control set it.
        /// </summary>
        private void textAngleUnit_Format(object sender, ListControlConvertEventArgs e)
        {
            var type = (AngleType)e.ListItem;
            switch (type)
            {
                case AngleType.Degrees:
                case AngleType.Radians:
                    e.Value = type.ToString();
                    break;

                case AngleType.Hex:
                    e.Value = "Hex Decimal";
                    break;
            }
        }

        /// <summary>
        /// Maps the list index to minutes: 0→1, 1→2, 2→5, 3→10, 4→20, 5→30. Any other index,
        /// including -1 with nothing selected, leaves minute at 0 and gives every buffer a zero
        /// length. Index 2, for example, sets all fifteen buffers to 5 minutes.
        /// </summary>
        private void comboLength_SelectedIndexChanged(object sender, EventArgs e)
        {
            var minute = 0;
            switch (comboLength.SelectedIndex)
            {
                case 0:
                    minute = 1;
                    break;

                case 1:
                    minute = 2;
                    break;

                case 2:
                    minute = 5;
                    break;

                case 3:
                    minute = 10;
                    break;

                case 4:
                    minute = 20;
                    break;

                case 5:
                    minute = 30;
                    break;
            }
            this.RollBuffer.Length = TimeSpan.FromMinutes(minute);
            this.PitchBuffer.Length = TimeSpan.FromMinutes(minute);
            this.HeaveBuffer.Length = TimeSpan.FromMinutes(minute);
            this.SurgeBuffer.Length = TimeSpan.FromMinutes(minute);
            this.SwayBuffer.Length = TimeSpan.FromMinutes(minute);
            this.RollVelocityBuffer.Length = TimeSpan.FromMinutes(minute);
            this.PitchVelocityBuffer.Length = TimeSpan.FromMinutes(minute);
            this.HeaveVelocityBuffer.Length = TimeSpan.FromMinutes(minute);
            this.YawBuffer.Length = TimeSpan.FromMinutes(minute);
            this.YawVelocityBuffer.Length = TimeSpan.FromMinutes(minute);
            this.SurgeVelocityBuffer.Length = TimeSpan.FromMinutes(minute);
            this.SwayVelocityBuffer.Length = TimeSpan.FromMinutes(minute);
            this.AccXBuffer.Length = TimeSpan.FromMinutes(minute);
            this.AccYBuffer.Length = TimeSpan.FromMinutes(minute);
            this.AccZBuffer.Length = TimeSpan.FromMinutes(minute);
        }

        /// <summary>
        /// as string gives null when the selected item is not a string, and that null is stored.
        /// </summary>
        private void comboData1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Config.Value1Name = comboData1.SelectedItem as string;
        }

        private void comboData2_SelectedIndexChanged(object sender, EventArgs e)
        {
            Config.Value2Name = comboData2.SelectedItem as string;
        }

        private void comboData3_SelectedIndexChanged(object sender, EventArgs e)
        {
            Config.Value3Name = comboData3.SelectedItem as string;
        }

        /// <summary>
        /// Unlike buttonSetHeaveAll_Click, nothing is sent unless all three boxes parse; the first
        /// bad box returns before any set call. A read-back of all three axes follows on a separate
        /// thread.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var heaveX = 0.0;
            if (!double.TryParse(numericHeaveXex.Text, System.Globalization.NumberStyles.Float, provider, out heaveX))
            {
                return;
            }
            var heaveY = 0.0;
            if (!double.TryParse(numericHeaveYex.Text, System.Globalization.NumberStyles.Float, provider, out heaveY))
            {
                return;
            }
            var heaveZ = 0.0;
            if (!double.TryParse(numericHeaveZex.Text, System.Globalization.NumberStyles.Float, provider, out heaveZ))
            {
                return;
            }

            SetRemoteHeaveX(heaveX);
            SetRemoteHeaveY(heaveY);
            SetRemoteHeaveZ(heaveZ);

            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_RemoteHeaveX, string.Empty);
                SendCommand(Command.CMD_GET_RemoteHeaveY, string.Empty);
                SendCommand(Command.CMD_GET_RemoteHeaveZ, string.Empty);
            });
            thread.Start();
        }

        private void textCraneType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCraneType();
        }

        /// <summary>
        /// Both guards return before anything is converted or sent: one while
        /// chkSkipReadingSensorData is checked, the other while _angleChanging is set.
        /// </summary>
        private void textAngleUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.chkSkipReadingSensorData.Checked)
            {
                return;
            }
            if (_angleChanging)
                return;

            var newUnit = (AngleType)textAngleUnit.SelectedItem;

            // An import's offsets are already in the file's unit.
            if (!_importingSettingsOperationInProgress)
                ConvertCraneOffsets(newUnit, _angle);
            // ConvertCraneOffsets receives the new unit and the old one still held in _angle, so
            // _angle must be updated only after the conversion.
            _angle = newUnit;

            UpdateCraneAngleUnit();

            // All five offsets are sent in the new unit. The crane type and the five sets of crane
            // data are then read back on a separate thread.
            CraneSetAllOFC();
            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_CRT, string.Empty);
                GetCraneData(1);
                GetCraneData(2);
                GetCraneData(3);
                GetCraneData(4);
                GetCraneData(5);
            });
            thread.Start();
        }

        /// <summary>
        /// Upper-cases the enum name, so PenCO is shown as "PENCO".
        /// </summary>
        private void comboCraneProtocol_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = ((CraneProtocol)e.ListItem).ToString().ToUpper();
        }

        /// <summary>
        /// Hex is offered only for PenCR. For PenCO a Hex unit is moved to Degrees before Hex
        /// leaves the list, so the selection stays on an item that remains. Other protocols change
        /// nothing.
        /// </summary>
        private void comboCraneProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch ((CraneProtocol)comboCraneProtocol.SelectedItem)
            {
                case CraneProtocol.PenCO:
                    if (this.Angle == AngleType.Hex)
                    {
                        //Azimuth: Degrees (not Hex)
                        textAngleUnit.SelectedItem = AngleType.Degrees;
                    }
                    textAngleUnit.Items.Remove(AngleType.Hex);
                    break;

                case CraneProtocol.PenCR:
                    if (!textAngleUnit.Items.Contains(AngleType.Hex))
                        textAngleUnit.Items.Add(AngleType.Hex);
                    break;
            }
        }

        /// <summary>
        /// The button is disabled while the CGX, CGY and CGZ values are sent, each only if its box
        /// parses. It is enabled again before the read-back thread starts, so the read-back is not
        /// covered by the disabled state.
        /// </summary>
        private void buttonGravitySet_Click(object sender, EventArgs e)
        {
            buttonGravitySet.Enabled = false;
            var cgVal = 0.0;
            if (double.TryParse(textCGX.Text, System.Globalization.NumberStyles.Float, provider, out cgVal))
            {
                SetCGX(cgVal);
            }

            if (double.TryParse(textCGY.Text, System.Globalization.NumberStyles.Float, provider, out cgVal))
            {
                SetCGY(cgVal);
            }

            if (double.TryParse(textCGZ.Text, System.Globalization.NumberStyles.Float, provider, out cgVal))
            {
                SetCGZ(cgVal);
            }
            buttonGravitySet.Enabled = true;
            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_CGX, string.Empty);
                SendCommand(Command.CMD_GET_CGY, string.Empty);
                SendCommand(Command.CMD_GET_CGZ, string.Empty);
            });
            thread.Start();
        }

        /// <summary>
        /// Zeroes the three boxes and reuses buttonGravitySet_Click, which also reads the values
        /// back.
        /// </summary>
        private void buttonGravityClear_Click(object sender, EventArgs e)
        {
            textCGX.Text = "0.0";
            textCGY.Text = "0.0";
            textCGZ.Text = "0.0";

            buttonGravitySet_Click(sender, e);
        }


        /// <summary>
        /// Runs the three single-offset handlers with a null sender. The null sender makes the
        /// Z-axis handler show its confirmation; Cancel there skips only that offset, and the
        /// read-back of all three still runs.
        /// </summary>
        private void btnSetPhysicalMountingOffsets_Click(object sender, EventArgs e)
        {
            btnSetPhysicalMountingOffsets.Enabled = false;

            //Set Roll Offset
            buttonSetRollOffset_Click(null, null);

            //Set Pitch Offset
            buttonSetPitchOffset_Click(null, null);

            //Set Yaw Offset
            buttonSetYawOffset_Click(null, null);


            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_ROLL_OFFSET, string.Empty);
                SendCommand(Command.CMD_GET_PITCH_OFFSET, string.Empty);
                SendCommand(Command.CMD_GET_YAW_OFFSET, string.Empty);
            });
            thread.Start();

            // The button is enabled again as soon as the thread starts, without waiting for the
            // read-back.
            btnSetPhysicalMountingOffsets.Enabled = true;
        }

        /// <summary>
        /// Sends both filter values through their single handlers, then reads them back with the
        /// KAA and KAG commands on a separate thread.
        /// </summary>
        private void btnSetKalmanFilter_Click(object sender, EventArgs e)
        {
            btnSetKalmanFilter.Enabled = false;

            //Set Angle Kalman Filter
            buttonSetAngleFilter1_Click(null, null);

            //Set Gravity Kalman Filter
            buttonSetAngleFilter2_Click(null, null);

            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_KAA, "");
                SendCommand(Command.CMD_GET_KAG, "");
            });
            thread.Start();
            btnSetKalmanFilter.Enabled = true;
        }

        /// <summary>
        /// Each input's handler sends only if its box holds an integer; both bitrates are then read
        /// back together with one command.
        /// </summary>
        private void btnSetGpsInput_Click(object sender, EventArgs e)
        {
            btnSetGpsInput.Enabled = false;

            //Set GPS Input 1
            buttonSetGPSInput1_Click(null, null);


            //Set GPS Input 2
            buttonSetGPSInput2_Click(null, null);

            btnSetGpsInput.Enabled = true;
            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_BITRATES, string.Empty);
            });
            thread.Start();
        }

        /// <summary>
        /// Sends the three heave axes from the first set of boxes, each only if it parses, then
        /// reads all three back on a separate thread.
        /// </summary>
        private void btnSetHeaveXYZ_Click(object sender, EventArgs e)
        {
            btnSetHeaveXYZ.Enabled = false;

            //Set Heave X 
            buttonSetHeaveX_Click(null, null);


            //Set Heave Y 
            buttonSetHeaveY_Click(null, null);


            //Set Heave Z 
            buttonSetHeaveZ_Click(null, null);

            btnSetHeaveXYZ.Enabled = true;
            var thread = new System.Threading.Thread(() =>
            {
                SendCommand(Command.CMD_GET_RemoteHeaveX, string.Empty);
                SendCommand(Command.CMD_GET_RemoteHeaveY, string.Empty);
                SendCommand(Command.CMD_GET_RemoteHeaveZ, string.Empty);
            });
            thread.Start();
        }

        /// <summary>
        /// Sends all five crane offsets, then reads back crane data 1 to 5 on a separate thread.
        /// Unlike the angle-unit change, this handler does not read back the crane type.
        /// </summary>
        private void btnSetCraneData_Click(object sender, EventArgs e)
        {
            btnSetCraneData.Enabled = false;

            CraneSetAllOFC();
            btnSetCraneData.Enabled = true;
            var thread = new System.Threading.Thread(() =>
            {
                GetCraneData(1);
                GetCraneData(2);
                GetCraneData(3);
                GetCraneData(4);
                GetCraneData(5);
            });
            thread.Start();
        }
    }
}
