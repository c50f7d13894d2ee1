/*
 * Carries the sensor link in both directions: commands go out as "$SMC" lines over UDP or the
 * serial port, and each incoming sentence is sorted into a command answer, a date or time answer,
 * or a data sentence of one of the output protocols. Answers set a few fields at once for the
 * waiting thread and fill the controls later on the form's thread; data sentences feed the
 * readings, the history buffers and, at a limited rate, the charts. The configuration read and the
 * setting commands work in strict turn: each sends one line, which clears dataReceived, then
 * blocks in WaitForAnswerSlow until an answer sets it again. Several paths start worker threads so
 * that these waits do not run on the form's thread or while a sentence is being handled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using ElmeRo.Core.Cache;
using IMU;
using MiteVex.AppCode;

namespace MiteVex
{
    /// <summary>
    /// Talking to the sensor: commands out, answers and data sentences in, the live readings and
    /// charts, and reading the configuration.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Null or closed means SendData drops each line silently instead of failing.
        /// </summary>
        private SerialPortNative comPort;
        private readonly Mutex mut = new Mutex();
        /// <summary>
        /// Invariant culture, so numbers are always written and read with a dot, e.g. "1.50",
        /// whatever the Windows regional settings are.
        /// </summary>
        private readonly NumberFormatInfo provider = NumberFormatInfo.InvariantInfo;
        /// <summary>
        /// Checked with IsAlive elsewhere in this class so that user actions and crane reads do not
        /// send lines between the queries of a running configuration read.
        /// </summary>
        private Thread m_getSettingsThread;
        /// <summary>
        /// Set from the update-interval answers; the port 3 value is kept apart from the main one.
        /// </summary>
        private int _currentOutputFrequency;
        private int _currentOutputFrequency_protocol3;
        /// <summary>
        /// The readings last put on screen; ShowSensorValues compares new readings with them.
        /// </summary>
        private SensorValues shownValues;

        #region Sending

        /// <summary>
        /// Sends one command line: "$SMC", the command number in three digits, "#", the argument.
        /// </summary>
        public void SendCommand(Command command, string argument)
        {
            // The command number is padded to three digits, so a command with value 7 gives
            // "$SMC007#" followed by the argument, ending in CR LF.
            SendData("$SMC" + ((uint)command).ToString("000") + "#" + argument + "\r\n");
        }

        /// <summary>
        /// Sends a line over UDP while that link is active, else on the serial port. dataReceived is
        /// cleared first so the WaitForAnswer loops wait for the answer to this line.
        /// </summary>
        public void SendData(string data)
        {
            // Cleared before anything is sent so an answer that arrives quickly cannot be missed;
            // it is also cleared when the line is then dropped, so the caller's wait times out
            // instead of seeing an old answer.
            dataReceived = false;
            if (Config.UdpCommunicationActive)
            {
                var udp = _udpCommunicator;
                if (udp == null)
                    return;
                udp.SendData(data);
                if (chkShowEthernetCommands.Checked)
                    EchoEthernetCommand(data);
                return;
            }
            var port = comPort;
            if (port == null || !port.IsOpen)
                return;
            // Writes are locked on the port because the settings thread, the form and short-lived
            // threads can all send, and two lines must not interleave.
            lock (port)
                port.Write(data);
            EchoCmd(data);
        }

        #endregion

        #region Receiving

        /// <summary>
        /// Handles one text sentence (its '$' start removed by the framing): an answer to a command,
        /// a clock answer, or a data sentence of one of the output protocols. A sentence that no
        /// parser accepts leaves the readings as they are.
        /// </summary>
        private void ProcessProtocol(string packet)
        {
            // The framing removed the '$', so it is put back for the parsers, which match on full
            // prefixes such as "$PSMCA".
            string line = "$" + packet;
            if (line.StartsWith("$SMC"))
            {
                ProcessAnswer(line);
                return;
            }
            DateTime clock;
            // Date and time answers are tried before the data sentences; they set dataReceived
            // because they answer a query that is being waited for.
            if (Parser.TryParseDate(line, out clock))
            {
                dataReceived = true;
                RunOnForm(delegate { numericYear.Value = clock.Year; numericMonth.Value = clock.Month; numericDay.Value = clock.Day; });
                return;
            }
            if (Parser.TryParseTime(line, out clock))
            {
                dataReceived = true;
                RunOnForm(delegate { spedtHour.Value = clock.Hour; spedtMinute.Value = clock.Minute; spedtSecond.Value = clock.Second; });
                return;
            }

            SensorValues v = sensorValues;
            // A negative result means no parser accepted the line, so the readings and the
            // protocol choice stay as they are.
            int protocolNumber = ParseSentence(ref line, ref v);
            if (protocolNumber < 0)
                return;
            sensorValues = v;
            validProtocol = (SensorProtocol)protocolNumber;
            // A $PSMCB sentence is also sent by $PSMCB+$PSCMU (33), which keeps its name.
            if (currentProtocol == null || (currentProtocol.Index != protocolNumber && !(protocolNumber == 36 && currentProtocol.Index == 33)))
                SelectedProtocolIndex = protocolNumber;
            UpdateSensorValues();
        }

        /// <summary>
        /// Reads a sentence of one of the text protocols into the readings and gives its protocol
        /// number as ProtocolManager numbers it, or -1 when no parser accepts it.
        /// </summary>
        private static int ParseSentence(ref string line, ref SensorValues v)
        {
            // Receivers for fields that some parsers need but that no reading keeps; serial and
            // date are likewise read and then dropped.
            double rollAcc = 0, pitchAcc = 0, yawAcc = 0;
            int serial = 0;
            DateTime date = DateTime.MinValue;
            // Each branch tests a prefix and then the full parse; the returned number is only
            // given when both succeed, otherwise the next prefix is tried.
            if (Parser.StartsWith(ref line, "$PSMCA") && Parser.TryParsePSMCA(ref line, ref v.Roll, ref v.Pitch, ref v.Heave, ref v.Surge, ref v.Sway))
                return 2;
            if (Parser.StartsWith(ref line, "$PSMCR") && Parser.TryParsePSMCR(ref line, ref v.Roll, ref v.Pitch))
                return 0;
            if (Parser.StartsWith(ref line, "$PSMCS") && Parser.TryParsePSMCS(ref line, ref v.Roll, ref v.Pitch, ref v.Heave))
                return 1;
            if (Parser.StartsWith(ref line, "$PSMCV") && Parser.TryParsePSMCV(ref line, ref v.Roll, ref v.Pitch, ref v.Heave, ref v.RollVelocity, ref v.PitchVelocity, ref v.HeaveVelocity))
                return 3;
            // $PSMCT,date,time,roll,pitch,heave: the IMU library has no reader of its own for it.
            string[] psmct = Parser.StartsWith(ref line, "$PSMCT") ? line.Split(',') : null;
            // Exactly six comma fields are needed, counting "$PSMCT" as the first; the date and
            // time fields 1 and 2 are not read, only roll, pitch and heave at 3 to 5, in invariant
            // format.
            if (psmct != null && psmct.Length == 6 && double.TryParse(psmct[3], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out v.Roll)
                && double.TryParse(psmct[4], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out v.Pitch)
                && double.TryParse(psmct[5], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out v.Heave))
                return 4;
            if (Parser.StartsWith(ref line, "$PSMCF") && Parser.TryParsePSMCF(ref line, ref serial, ref v.Roll, ref v.Pitch, ref v.Heave, ref v.Surge, ref v.Sway))
                return 5;
            if (Parser.StartsWith(ref line, "$PSMCH") && Parser.TryParsePSMCH(ref line, ref v.Roll, ref v.Pitch, ref v.Heave, ref v.HeaveVelocity))
                return 10;
            if (Parser.StartsWith(ref line, "$PSMCD") && Parser.TryParsePSMCD(ref line, ref v.Roll, ref v.Pitch, ref v.RollVelocity, ref v.PitchVelocity, ref v.YawVelocity))
                return 12;
            if (Parser.StartsWith(ref line, "$PSMCC") && Parser.TryParsePSMCC(ref line, ref v.Roll, ref v.Pitch, ref v.Yaw, ref v.Surge, ref v.Sway, ref v.Heave, ref v.SurgeVelocity, ref v.SwayVelocity, ref v.HeaveVelocity, ref v.AccX, ref v.AccY, ref v.AccZ))
                return 14;
            if (Parser.StartsWith(ref line, "$PSMCM") && Parser.TryParsePSMCM(ref line, ref v.Roll, ref v.Pitch, ref v.Yaw, ref v.Surge, ref v.Sway, ref v.Heave, ref v.RollVelocity, ref v.PitchVelocity, ref v.YawVelocity, ref v.AccX, ref v.AccY, ref v.AccZ))
                return 22;
            if (Parser.StartsWith(ref line, "$PSMCB") && Parser.TryParsePSMCB(ref line, ref v.Roll, ref v.Pitch, ref v.Yaw, ref v.RollVelocity, ref v.PitchVelocity, ref v.YawVelocity, ref rollAcc, ref pitchAcc, ref yawAcc, ref v.Surge, ref v.Sway, ref v.Heave, ref v.SurgeVelocity, ref v.SwayVelocity, ref v.HeaveVelocity, ref v.AccX, ref v.AccY, ref v.AccZ))
                return 36;
            if (Parser.StartsWith(ref line, "$PSMCG") && Parser.TryParsePSMCG(ref line, ref date, ref v.Roll, ref v.Pitch, ref v.Surge, ref v.Sway, ref v.Heave, ref v.AccX, ref v.AccY, ref v.AccZ))
                return 37;
            if (Parser.StartsWith(ref line, "$PSMCI") && Parser.TryParsePSMCI(ref line, ref v.Roll, ref v.Pitch, ref v.Yaw, ref v.RollVelocity, ref v.PitchVelocity, ref v.YawVelocity, ref v.Surge, ref v.Sway, ref v.Heave, ref v.SurgeVelocity, ref v.SwayVelocity, ref v.HeaveVelocity))
                return 39;
            if (Parser.StartsWith(ref line, "$PSMCJ") && Parser.TryParsePSMCJ(ref line, ref date, ref v.Roll, ref v.Pitch, ref rollAcc, ref pitchAcc, ref v.Heave, ref v.AccX, ref v.AccY, ref v.AccZ))
                return 43;
            if (Parser.StartsWith(ref line, "$PSMCK") && Parser.TryParsePSMCK(ref line, ref v.Heave, ref v.HeaveVelocity, ref v.AccZ, ref v.Roll, ref v.Pitch))
                return 50;
            // The same prefix serves two protocols: a sentence with a '*' is numbered 45 and one
            // without is numbered 18.
            if (Parser.StartsWith(ref line, "$PRDID") && Parser.TryParsePRDID(ref line, ref v.Roll, ref v.Pitch))
                return line.Contains("*") ? 45 : 18;
            if (Parser.StartsWith(ref line, "$SELLEZO") && Parser.TryParseBoschRexroth(ref line, ref v.Heave, ref v.HeaveVelocity, ref v.AccZ))
                return 35;
            // These three parsers have no prefix test here, so they are tried last, after every
            // prefixed sentence has had its chance.
            if (Parser.TryParseTRO(ref line, ref v.Roll, ref v.Pitch))
                return 31;
            if (Parser.TryParseTRH(ref line, ref v.Roll, ref v.Pitch, ref v.AccZ))
                return 32;
            if (Parser.TryParseTCM2(ref line, ref v.Yaw, ref v.Pitch, ref v.Roll))
                return 30;
            return -1;
        }

        /// <summary>
        /// An answer "$SMCnnn#value": values the settings thread needs are taken at once, the
        /// controls are filled on the form's thread, and dataReceived ends the wait for it.
        /// </summary>
        private void ProcessAnswer(string line)
        {
            int hash = line.IndexOf('#');
            int code;
            // "$SMC" plus three digits needs at least seven characters. Example: "$SMC012#1.5"
            // gives code 12 and value "1.5"; a line without '#' or with a non-numeric code is
            // ignored and leaves the wait running.
            if (hash < 0 || line.Length < 7 || !int.TryParse(line.Substring(4, 3), out code))
                return;
            string value = line.Substring(hash + 1).Trim();
            // Split always gives at least one element, so parts[0] exists even for an empty value;
            // answers such as "1,2" carry a second field.
            string[] parts = value.Split(',');
            Command command = (Command)code;
            double number;
            // When the first field is not a number, number stays 0, which the cases below then
            // treat as a plain zero.
            double.TryParse(parts[0], NumberStyles.Float, provider, out number);
            // These fields are set here, before dataReceived, because the settings thread reads
            // _imu, _hwid and _applicationType as soon as its wait ends, while the control updates
            // are only queued.
            switch (command)
            {
                case Command.CMD_GET_VERSION:
                    _imu = number;
                    break;
                case Command.CMD_GET_HWR:
                    _hwid = (int)number;
                    break;
                case Command.CMD_GET_SERIAL:
                    sensorValues.Serial = value;
                    break;
                case Command.CMD_GET_APT:
                    _applicationType = number == (int)ApplicationType.Crane ? ApplicationType.Crane : ApplicationType.None;
                    break;
                case Command.CMD_SET_PROTOCOL:
                case Command.CMD_GET_PROTOCOL:
                    // The sensor's output may now be another protocol: it is recognised again
                    // from the next data.
                    if (parts.Length < 2 || parts[1].Trim() != "2")
                        validProtocol = SensorProtocol.None;
                    break;
            }
            DataActive = true;
            dataReceived = true;
            // The control updates run on the form's thread; from other threads they are queued,
            // not waited for.
            RunOnForm(delegate { ApplyAnswer(command, line, value, parts, number); });
        }

        /// <summary>
        /// Runs on the form's thread and turns one answer into control values; commands that no
        /// case here names go on to ApplyCraneAnswer.
        /// </summary>
        private void ApplyAnswer(Command command, string line, string value, string[] parts, double number)
        {
            switch (command)
            {
                case Command.CMD_GET_SERIAL:
                    string name = string.Empty;
                    if (Parser.TryParseSensorName(ref line, ref name))
                        lblIMUType.Text = name;
                    break;
                case Command.CMD_GET_PROTOCOL:
                    // A second field of "2" marks the answer as the port 3 protocol, matching the
                    // ",2" query in GetSettings.
                    if (parts.Length > 1 && parts[1].Trim() == "2")
                        SelectedProtocolIndex3 = (int)number;
                    else
                        SelectedProtocolIndex = (int)number;
                    break;
                case Command.CMD_GET_UPDATE_INTERVAL:
                    _currentOutputFrequency = (int)number;
                    SetNumeric(spedtSamplingRate, number);
                    break;
                case Command.CMD_GET_UPDATE_INTERVAL_PORT_1_2:
                    SetNumeric(nudPort1And2, number);
                    break;
                case Command.CMD_GET_UPDATE_INTERVAL_PORT_3:
                    _currentOutputFrequency_protocol3 = (int)number;
                    SelectText(cmbPort3OutputRate, value);
                    break;
                case Command.CMD_GET_UPDATE_INTERVAL_ETHERNET:
                    SelectText(cmbEthernetOutputRate, value);
                    break;
                case Command.CMD_GET_ROLL_OFFSET:
                    textRollOffset.Text = number.ToString("0.00", provider);
                    break;
                case Command.CMD_GET_PITCH_OFFSET:
                    textPitchOffset.Text = number.ToString("0.00", provider);
                    break;
                case Command.CMD_GET_YAW_OFFSET:
                    edtYawOffset.Text = number.ToString("0.00", provider);
                    break;
                case Command.CMD_GET_ROLL_INVERSION:
                    // The handler is taken off while the box is set, so showing the sensor's value
                    // does not run the handler meant for the user's clicks.
                    SetCheckedQuietly(checkInvertRoll, number == 1, checkInvertRoll_CheckedChanged);
                    break;
                case Command.CMD_GET_PITCH_INVERSION:
                    SetCheckedQuietly(checkInvertPitch, number == 1, checkInvertPitch_CheckedChanged);
                    break;
                case Command.CMD_GET_YAW_INVERSION:
                    SetCheckedQuietly(checkInvertYaw, number == 1, checkInvertYaw_CheckedChanged);
                    break;
                case Command.CMD_GET_SURGE_INVERSION:
                    SetCheckedQuietly(checkInvertSurgeAccX, number == 1, checkInvertSurgeAccX_CheckedChanged);
                    break;
                case Command.CMD_GET_SWAY_INVERSION:
                    SetCheckedQuietly(chkInvertSwayAccY, number == 1, checkInvertSwayAccY_CheckedChanged);
                    break;
                case Command.CMD_GET_HEAVE_INVERSION:
                    SetCheckedQuietly(checkInvertHeaveAccZ, number == 1, checkInvertHeaveAccZ_CheckedChanged);
                    break;
                case Command.CMD_GET_MOUNTING:
                    // Each of the four answers 2 to 5 ticks one of these buttons; any other answer
                    // sets all four to false.
                    rbtnIMUtopToTheBow.Checked = value == "4";
                    rbtnIMUtopToTheStarboard.Checked = value == "5";
                    rbtnIMUtopToTheStern.Checked = value == "2";
                    rbtnIMUtopToThePort.Checked = value == "3";
                    break;
                case Command.CMD_GET_COORD_SYS:
                    radioIMUEarthWithoutG.Checked = value == "1";
                    radioIMUEarthWithG.Checked = value == "3";
                    radioIMUWithG.Checked = value == "2";
                    break;
                case Command.CMD_GET_SURGE_SWAY_HEAVE_IN_EARTH_COORD_SYS:
                    rbSurgeSwayHeaveInEarthCoords.Checked = value == "1";
                    // Exactly one of the two buttons ends up checked: "1" means earth coordinates,
                    // any other answer IMU coordinates.
                    rbSurgeSwayHeaveInIMUCoords.Checked = value != "1";
                    break;
                case Command.CMD_GET_KAA:
                    textAngleFilter1.Text = number.ToString(provider);
                    break;
                case Command.CMD_GET_KAG:
                    textAngleFilter2.Text = number.ToString(provider);
                    break;
                case Command.CMD_GET_ACCFILTER:
                    SetCheckedByTag(checkFilterVibrations, number == 1);
                    break;
                case Command.CMD_GET_RemoteHeaveX:
                    // Both copies of the field show the same value with three decimals, e.g. 1.5
                    // as "1.500".
                    numericHeaveX.Text = numericHeaveXex.Text = number.ToString("0.000", provider);
                    UpdateRemoteHeaveX(number);
                    UpdateRemoteHeave();
                    break;
                case Command.CMD_GET_RemoteHeaveY:
                    numericHeaveY.Text = numericHeaveYex.Text = number.ToString("0.000", provider);
                    UpdateRemoteHeaveY(number);
                    UpdateRemoteHeave();
                    break;
                case Command.CMD_GET_RemoteHeaveZ:
                    numericHeaveZ.Text = numericHeaveZex.Text = number.ToString("0.000", provider);
                    UpdateRemoteHeaveZ(number);
                    UpdateRemoteHeave();
                    break;
                case Command.CMD_GET_CGX:
                    UpdateCGX(number);
                    UpdateRemoteHeave();
                    break;
                case Command.CMD_GET_CGY:
                    UpdateCGY(number);
                    UpdateRemoteHeave();
                    break;
                case Command.CMD_GET_CGZ:
                    UpdateCGZ(number);
                    UpdateRemoteHeave();
                    break;
                case Command.CMD_GET_ALLOWREMOTEHEAVE:
                    SetCheckedByTag(checkAllowRemoteHeave, number == 1);
                    break;
                case Command.CMD_GET_REMOTE_HEAVE_FILTER:
                    SetNumeric(nudRemoteHeaveFilterLength, number);
                    chkEnableRemoteHeaveFilter.Checked = parts.Length > 1 && parts[1].Trim() == "1";
                    break;
                case Command.CMD_GET_TIMESHIFT:
                    // The sensor gives seconds and the box shows milliseconds: an answer of 0.25
                    // is shown as 250, clamped to the box's range.
                    timeShift = TimeSpan.FromSeconds(number);
                    SetNumeric(numericTimeShift, timeShift.TotalMilliseconds);
                    break;
                case Command.CMD_GET_BITRATES:
                    // The answer carries one or two comma-separated values; the second box is only
                    // filled when a second field is present.
                    comboGPS1.Text = parts[0].Trim();
                    if (parts.Length > 1)
                        comboGPS2.Text = parts[1].Trim();
                    break;
                case Command.CMD_GET_ALLOWGPS:
                    _external.AcceptGPS = number == 1;
                    SetCheckedByTag(checkAcceptGPS, number == 1);
                    break;
                case Command.CMD_GET_VELMODE:
                    ShowVelocityMode((int)number);
                    break;
                case Command.CMD_GET_VELOCITY:
                    SetNumeric(numericManualVelocity, number);
                    break;
                case Command.CMD_QUERY_VELOCITY:
                case Command.CMD_QUERY_HEADING:
                    AddExternal(command == Command.CMD_QUERY_HEADING, parts);
                    break;
                case Command.CMD_GET_APT:
                    SetCheckedByTag(checkApplicationType, _applicationType == ApplicationType.Crane);
                    UpdateRemoteHeave();
                    // A switch to crane mode outside the settings read brings the crane nodes.
                    if (_applicationType == ApplicationType.Crane && (m_getSettingsThread == null || !m_getSettingsThread.IsAlive))
                        new Thread(GetCraneSettings).Start();
                    break;
                default:
                    ApplyCraneAnswer(command, value, parts, number);
                    break;
            }
        }

        /// <summary>
        /// An aiding answer "talker,value,age": the source (two-letter talker code), the last reading
        /// and its age in seconds. An empty answer means no aiding input.
        /// </summary>
        private void AddExternal(bool heading, string[] parts)
        {
            double reading, age;
            // Fewer than three fields, or a reading or age that is not a number, adds nothing;
            // this is how an empty answer is treated.
            if (parts.Length < 3
                || !double.TryParse(parts[1], NumberStyles.Float, provider, out reading)
                || !double.TryParse(parts[2], NumberStyles.Float, provider, out age))
                return;
            // The same answer shape serves heading and velocity, so the last two flags mark it as
            // one or the other.
            _external.AddData(new ExternalData(reading, age, ExternalInput.ParseType(parts[0].Trim()), heading, !heading));
            UpdateAiding();
        }

        /// <summary>
        /// On the form's thread the action runs at once; from other threads it is queued with
        /// BeginInvoke and dropped when the window has no handle yet or is disposed, since
        /// BeginInvoke cannot post to such a window.
        /// </summary>
        private void RunOnForm(MethodInvoker action)
        {
            if (!InvokeRequired)
                action();
            else if (IsHandleCreated && !IsDisposed)
                BeginInvoke(action);
        }

        /// <summary>
        /// Shows a value read from the sensor in a box whose handler sends on a null Tag: the Tag
        /// marks the change as not the user's.
        /// </summary>
        private static void SetCheckedByTag(CheckBox box, bool value)
        {
            // Setting a CheckBox to the value it already has raises no CheckedChanged, so the Tag
            // is set only when the handler will actually run for this change.
            if (box.Checked == value)
                return;
            box.Tag = true;
            box.Checked = value;
        }

        /// <summary>
        /// Needs the very handler that is attached; otherwise the removal does nothing and the
        /// handler still runs.
        /// </summary>
        private static void SetCheckedQuietly(CheckBox box, bool value, EventHandler handler)
        {
            box.CheckedChanged -= handler;
            box.Checked = value;
            box.CheckedChanged += handler;
        }

        private static void SetNumeric(NumericUpDown box, double value)
        {
            // A NumericUpDown throws when Value is set outside Minimum..Maximum, so the value is
            // clamped first: 500 with a maximum of 200 shows 200.
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, (decimal)value));
        }

        private static void SelectText(ComboBox box, string value)
        {
            // Items are compared by their trimmed text; when none matches, the selection stays as
            // it was.
            foreach (object item in box.Items)
                if (item.ToString().Trim() == value)
                {
                    box.SelectedItem = item;
                    return;
                }
        }

        #endregion

        #region Live readings

        /// <summary>
        /// Shows the current readings, feeds the chart buffers and, while the zero position is
        /// measured, sums roll and pitch. Charts are drawn at most once per TimeRefresh.
        /// </summary>
        private void UpdateSensorValues()
        {
            Active = true;
            // The time stamp is taken on arrival here, not from the sentence.
            sensorValues.dateTime = DateTime.Now;
            // The values taken here are the ones buffered and later shown, so the drawing delegate
            // works on this snapshot.
            SensorValues values = sensorValues;

            // collectOffset is set while a zero-position measurement runs; each sentence then
            // counts as one sample.
            if (collectOffset)
                CollectZeroPosition(values);

            RollBuffer.Add(values.Roll);
            PitchBuffer.Add(values.Pitch);
            HeaveBuffer.Add(values.Heave);
            SurgeBuffer.Add(values.Surge);
            SwayBuffer.Add(values.Sway);
            RollVelocityBuffer.Add(values.RollVelocity);
            PitchVelocityBuffer.Add(values.PitchVelocity);
            HeaveVelocityBuffer.Add(values.HeaveVelocity);
            YawBuffer.Add(values.Yaw);
            YawVelocityBuffer.Add(values.YawVelocity);
            SurgeVelocityBuffer.Add(values.SurgeVelocity);
            SwayVelocityBuffer.Add(values.SwayVelocity);
            AccXBuffer.Add(values.AccX);
            AccYBuffer.Add(values.AccY);
            AccZBuffer.Add(values.AccZ);
            AddToChartBuffer(chartBuffer1, Config.Value1Name, values);
            AddToChartBuffer(chartBuffer2, Config.Value2Name, values);
            AddToChartBuffer(chartBuffer3, Config.Value3Name, values);

            // Buffers take every sentence, but drawing is limited. Example: with sentences 20 ms
            // apart and a TimeRefresh of 100 ms, about every fifth sentence triggers a redraw.
            if (DateTime.Now - LastDraw < TimeRefresh)
                return;
            LastDraw = DateTime.Now;
            RunOnForm(delegate { ShowSensorValues(values); });
        }

        private void AddToChartBuffer(TimeBuffer buffer, string name, SensorValues values)
        {
            // The chart buffers take their length from RollBuffer on every sample, so they always
            // cover as many samples as the other buffers.
            buffer.Length = RollBuffer.Length;
            buffer.Add(values.GetDataValue(name));
        }

        private void ShowSensorValues(SensorValues values)
        {
            SensorValues miss;
            // When AnyUnchanged reports true, names whose value in miss is NaN are skipped below
            // and keep the text they show.
            bool anyUnchanged = SensorValues.AnyUnchanged(ref values, ref shownValues, out miss);
            string format = "0.00";
            foreach (string name in SensorValues.GetDataNames())
            {
                if (anyUnchanged && double.IsNaN(miss.GetDataValue(name)))
                    continue;
                // Value controls are found by the name "value" plus the data name; names with no
                // such control are skipped.
                var reading = flowValues.Controls["value" + name] as ElriTra.Modules.mmsModule.Controls.Value;
                if (reading == null)
                    continue;
                double value = values.GetDataValue(name);
                reading.Text = Ext.ToStringEx(ref value, ref format, provider);
            }
            shownValues = values;

            // When a chart is switched to another quantity its buffer is cleared, so samples of
            // the old quantity are not drawn under the new name.
            if (chart1.Text != Config.Value1Name || chart2.Text != Config.Value2Name || chart3.Text != Config.Value3Name)
            {
                ClearChartBuffer(chart1, chartBuffer1, Config.Value1Name);
                ClearChartBuffer(chart2, chartBuffer2, Config.Value2Name);
                ClearChartBuffer(chart3, chartBuffer3, Config.Value3Name);
            }
            chart1.Draw(chartBuffer1);
            chart2.Draw(chartBuffer2);
            chart3.Draw(chartBuffer3);
        }

        private static void ClearChartBuffer(ElriTra.Modules.Basic.Controls.MSChart chart, TimeBuffer buffer, string name)
        {
            if (chart.Text == name)
                return;
            chart.Text = name;
            buffer.Clear();
        }

        /// <summary>
        /// Sums roll and pitch for m_waitInterval after the zero position was started, then sends
        /// the negated averages as the roll and pitch offsets and closes the wait notice.
        /// </summary>
        private void CollectZeroPosition(SensorValues values)
        {
            // Samples are summed until m_waitInterval has passed since m_offsetCollectionStart;
            // the first sentence after that ends the measurement.
            if (DateTime.Now - m_offsetCollectionStart < m_waitInterval)
            {
                sumRoll += values.Roll;
                sumPitch += values.Pitch;
                valuesCollectedForOffsets++;
                return;
            }
            collectOffset = false;
            if (valuesCollectedForOffsets > 0)
            {
                // The offsets are the negated averages. Example: roll samples 1.0, 1.2 and 1.4 sum
                // to 3.6, average 1.2, and the offset sent is -1.2, written as "-01.20".
                double roll = -sumRoll / valuesCollectedForOffsets;
                double pitch = -sumPitch / valuesCollectedForOffsets;
                // The four commands wait for answers, so they run on their own thread and the
                // handling of incoming sentences, which sets dataReceived, is not held up.
                new Thread(() =>
                {
                    SendCommand(Command.CMD_SET_ROLL_OFFSET, roll.ToString("00.00", provider));
                    WaitForAnswerSlow();
                    SendCommand(Command.CMD_SET_PITCH_OFFSET, pitch.ToString("00.00", provider));
                    WaitForAnswerSlow();
                    SendCommand(Command.CMD_GET_ROLL_OFFSET, string.Empty);
                    WaitForAnswerSlow();
                    // The last read-back is not waited for; its answer fills the pitch offset box
                    // through ApplyAnswer when it comes.
                    SendCommand(Command.CMD_GET_PITCH_OFFSET, string.Empty);
                }).Start();
            }
            // The wait notice is closed even when no sample was collected and nothing was sent.
            RunOnForm(delegate { m_pleaseWait.Close(); });
        }

        #endregion

        #region Reading the configuration

        /// <summary>
        /// Asks the sensor for every value the tabs show, one after the other, each waiting for its
        /// answer. Stops early when the sensor does not answer its serial number.
        /// </summary>
        public void GetSettings()
        {
            // Invoke waits for the form, so the status and the disabled controls are in place
            // before the first query is sent.
            Invoke((MethodInvoker)delegate
            {
                statusLabel.Text = "Reading IMU configuration in progress";
                EnableCommunicationControls(false);
            });
            try
            {
                _abortGetSettings = false;
                // The serial number is the first query; no answer sets _abortGetSettings, and Ask
                // then skips every later query while it stays set.
                _abortGetSettings = !Ask(Command.CMD_GET_SERIAL);
                if (_abortGetSettings)
                    return;
                Ask(Command.CMD_GET_VERSION);
                Ask(Command.CMD_GET_HWR);
                // Runs after the version and hardware answers because ProcessAnswer has already
                // stored _imu and _hwid when each wait ends.
                Invoke((MethodInvoker)delegate
                {
                    UpdateHardwareSpecification();
                    UpdateProtocolsDropdownItems();
                    UpdateBitRate();
                });
                Ask(Command.CMD_GET_PROTOCOL, ",1");
                // _imu holds the number from the version answer; the port 3 protocol is asked for
                // only above 3.2, and further groups below are gated the same way.
                if (_imu > 3.2)
                    Ask(Command.CMD_GET_PROTOCOL, ",2");
                Ask(Command.CMD_GET_UPDATE_INTERVAL, Command.CMD_GET_ROLL_OFFSET, Command.CMD_GET_PITCH_OFFSET, Command.CMD_GET_YAW_OFFSET,
                    Command.CMD_GET_ROLL_INVERSION, Command.CMD_GET_PITCH_INVERSION, Command.CMD_GET_YAW_INVERSION,
                    Command.CMD_GET_SURGE_INVERSION, Command.CMD_GET_SWAY_INVERSION, Command.CMD_GET_HEAVE_INVERSION,
                    Command.CMD_GET_MOUNTING, Command.CMD_GET_COORD_SYS, Command.CMD_GET_SURGE_SWAY_HEAVE_IN_EARTH_COORD_SYS,
                    Command.CMD_GET_KAA, Command.CMD_GET_KAG, Command.CMD_GET_ACCFILTER);
                if (_imu >= 2.13)
                    Ask(Command.CMD_GET_RemoteHeaveX, Command.CMD_GET_RemoteHeaveY, Command.CMD_GET_RemoteHeaveZ,
                        Command.CMD_GET_ALLOWREMOTEHEAVE, Command.CMD_GET_APT);
                if (_imu >= 2.5)
                    Ask(Command.CMD_GET_CGX, Command.CMD_GET_CGY, Command.CMD_GET_CGZ);
                if (RemoteHeaveFilterAvailable())
                    Ask(Command.CMD_GET_REMOTE_HEAVE_FILTER);
                if (_imu >= 2.24)
                    Ask(Command.CMD_GET_TIMESHIFT);
                // The answers to these fill the controls through ApplyAnswer as each one arrives;
                // the queries do not check them.
                Ask(Command.CMD_GET_BITRATES, Command.CMD_GET_ALLOWGPS, Command.CMD_GET_VELMODE, Command.CMD_GET_VELOCITY);
                GetCraneSettings();
                GetEthernetSettings();
            }
            finally
            {
                // The finally block re-enables the controls and clears the status also when the
                // read stops early or throws.
                Invoke((MethodInvoker)delegate
                {
                    EnableCommunicationControls(true);
                    statusLabel.Text = string.Empty;
                });
            }
        }

        /// <summary>
        /// Sends one query and waits for its answer; false when none came.
        /// </summary>
        private bool Ask(Command command, string argument = "")
        {
            // A set abort flag turns every later query into a no-op that reports false.
            if (_abortGetSettings)
                return false;
            SendCommand(command, argument);
            WaitForAnswerSlow();
            // True only when an answer set dataReceived before the wait ended; SendData cleared it
            // when this query was sent.
            return dataReceived;
        }

        /// <summary>
        /// Sends the queries one by one, each waiting for its answer; the results are not checked.
        /// </summary>
        private void Ask(params Command[] commands)
        {
            foreach (Command command in commands)
                Ask(command);
        }

        #endregion

        #region Settings

        /// <summary>
        /// Sends a distance setting in metres with three decimals and waits for the answer.
        /// </summary>
        private void SendSetting(Command command, double value)
        {
            // Three decimals in invariant format: 2.5 is sent as "2.500" and -0.75 as "-0.750".
            SendCommand(command, value.ToString("0.000", provider));
            WaitForAnswerSlow();
        }

        /// <summary>
        /// Each of these setters sends one distance and blocks until the answer comes or the wait
        /// ends.
        /// </summary>
        private void SetRemoteHeaveX(double value)
        {
            SendSetting(Command.CMD_SET_RemoteHeaveX, value);
        }

        private void SetRemoteHeaveY(double value)
        {
            SendSetting(Command.CMD_SET_RemoteHeaveY, value);
        }

        private void SetRemoteHeaveZ(double value)
        {
            SendSetting(Command.CMD_SET_RemoteHeaveZ, value);
        }

        private void SetCGX(double value)
        {
            SendSetting(Command.CMD_SET_CGX, value);
        }

        private void SetCGY(double value)
        {
            SendSetting(Command.CMD_SET_CGY, value);
        }

        private void SetCGZ(double value)
        {
            SendSetting(Command.CMD_SET_CGZ, value);
        }

        /// <summary>
        /// Clears the other aiding choices before manual aiding is made.
        /// </summary>
        private void UncheckAids()
        {
            // Both boxes are cleared without running their handlers, so no velocity mode is sent
            // for them.
            SetCheckedQuietly(checkNoAids, false, checkNoAids_CheckedChanged);
            SetCheckedQuietly(checkGPSAid, false, checkGPSAid_CheckedChanged);
        }

        /// <summary>
        /// Ticks the one aid box that matches the velocity mode (0 no aids, 1 GPS, 3 manual) and
        /// clears the others, without running their handlers.
        /// </summary>
        private void ShowVelocityMode(int mode)
        {
            // A mode other than 0, 1 and 3 clears all three boxes.
            SetCheckedQuietly(checkNoAids, mode == 0, checkNoAids_CheckedChanged);
            SetCheckedQuietly(checkGPSAid, mode == 1, checkGPSAid_CheckedChanged);
            SetCheckedQuietly(checkManualAid, mode == 3, checkManualAid_CheckedChanged);
        }

        /// <summary>
        /// The user ticked No aids or GPS velocity aid: the other aid boxes are cleared, the
        /// velocity mode is sent and read back. Nothing is sent while the settings are read.
        /// </summary>
        private void SelectAid(CheckBox box, int mode)
        {
            // Unticking a box does nothing; while the settings thread runs, no command is sent, so
            // its queries and answers stay in turn.
            if ((m_getSettingsThread != null && m_getSettingsThread.IsAlive) || !box.Checked)
                return;
            ShowVelocityMode(mode);
            SetVelocityMode(mode);
            WaitForAnswerSlow();
            // The read-back runs on its own thread; its answer updates the boxes through
            // ShowVelocityMode in ApplyAnswer.
            new Thread(() => SendCommand(Command.CMD_GET_VELMODE, string.Empty)).Start();
        }

        /// <summary>
        /// Factory defaults: the sensor's settings are reset by putting back the default values of
        /// each setting and the Settings tab's filter defaults, then the configuration is read again.
        /// </summary>
        private void SetFactoryDefaults()
        {
            // Each default is sent and waited for in the order of FactoryDefaults before the next
            // one goes out.
            foreach (var setting in FactoryDefaults)
            {
                SendCommand(setting.Key, setting.Value);
                WaitForAnswerSlow();
            }
            buttonDefault_Click(this, EventArgs.Empty);
            // The configuration is read again so the controls show what the sensor now holds.
            StartGetSettingsThread();
        }

        /// <summary>
        /// Pairs of command and argument, sent in this order; the arguments use the same formats as
        /// the setters, two decimals for the offsets and three for distances and the time shift.
        /// </summary>
        private static readonly KeyValuePair<Command, string>[] FactoryDefaults =
        {
            new KeyValuePair<Command, string>(Command.CMD_SET_ROLL_OFFSET, "00.00"),
            new KeyValuePair<Command, string>(Command.CMD_SET_PITCH_OFFSET, "00.00"),
            new KeyValuePair<Command, string>(Command.CMD_SET_YAW_OFFSET, "00.00"),
            new KeyValuePair<Command, string>(Command.CMD_SET_ROLL_INVERTION, "0"),
            new KeyValuePair<Command, string>(Command.CMD_SET_PITCH_INVERTION, "0"),
            new KeyValuePair<Command, string>(Command.CMD_SET_YAW_INVERSION, "0"),
            new KeyValuePair<Command, string>(Command.CMD_SET_SURGE_INVERSION, "0"),
            new KeyValuePair<Command, string>(Command.CMD_SET_SWAY_INVERSION, "0"),
            new KeyValuePair<Command, string>(Command.CMD_SET_HEAVE_INVERSION, "0"),
            new KeyValuePair<Command, string>(Command.CMD_SET_RemoteHeaveX, "0.000"),
            new KeyValuePair<Command, string>(Command.CMD_SET_RemoteHeaveY, "0.000"),
            new KeyValuePair<Command, string>(Command.CMD_SET_RemoteHeaveZ, "0.000"),
            new KeyValuePair<Command, string>(Command.CMD_SET_CGX, "0.000"),
            new KeyValuePair<Command, string>(Command.CMD_SET_CGY, "0.000"),
            new KeyValuePair<Command, string>(Command.CMD_SET_CGZ, "0.000"),
            new KeyValuePair<Command, string>(Command.CMD_SET_TIMESHIFT, "0.000"),
            new KeyValuePair<Command, string>(Command.CMD_SET_ACCFILTER, "0"),
            new KeyValuePair<Command, string>(Command.CMD_SET_MOUNTING, "1"),
            new KeyValuePair<Command, string>(Command.CMD_SET_COORD_SYS, "1"),
            new KeyValuePair<Command, string>(Command.CMD_SET_SURGE_SWAY_HEAVE_IN_EARTH_COORD_SYS, "1"),
        };

        /// <summary>
        /// The magnetometer comes with the hardware generation of ids 211 to 298, the one that also
        /// has aiding and the roll, pitch and yaw rates.
        /// </summary>
        private static bool MagnetoSupported(int hwid)
        {
            // The range is 211 to 298 inclusive: 211 and 298 give true, 210 and 299 give false.
            return hwid >= 211 && hwid < 299;
        }

        #endregion
    }
}
