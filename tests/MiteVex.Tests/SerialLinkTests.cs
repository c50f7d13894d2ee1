/*
 * Tests the serial link of MainForm from end to end against an ImuStandIn Sensor, through the
 * FormHost helper. UI work goes through FormHost.Run, which waits for a result, or through
 * FormHost.Post, which queues the work so that a message box it opens can be read and dismissed by
 * FormHost.CloseMessageBox. Private fields and handlers are reached by name through FormHost.Field
 * and FormHost.Call, so renaming them in MainForm or ComPortDialog breaks these tests at run time
 * rather than at compile time. Decoding is also tested without a port, by passing packets straight
 * to ProcessProtocol or comPort_Safe.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ImuStandIn;
using Xunit;

namespace MiteVex.Tests
{
    public class SerialLinkTests
    {
        /// <summary>
        /// The click is posted, not run, so this method can go on while the dialog is open. The
        /// dialog is then found by polling the open forms on the UI thread. The Assert fails the
        /// test if the dialog never appears within the WaitFor limit.
        /// </summary>
        private static ComPortDialog OpenSelectSensor(FormHost host)
        {
            FormHost.Post(() => host.Form.btnSelectSensor.PerformClick());
            ComPortDialog dialog = null;
            // The lambda assigns the form it finds to the captured local, so the WaitFor result
            // and the returned dialog are the same object.
            Assert.True(FormHost.WaitFor(() => (dialog = FormHost.Run(() => Application.OpenForms.OfType<ComPortDialog>().FirstOrDefault())) != null));
            return dialog;
        }

        /// <summary>
        /// Reads a private field of the dialog by its exact field name through reflection. A wrong
        /// name or a wrong T fails only when the test runs.
        /// </summary>
        private static T Control<T>(ComPortDialog dialog, string name)
        {
            return FormHost.Field<T>(dialog, name);
        }

        [Fact]
        public void SelectSensorOpensThePtyAndTheReadingsMoveUnderTheRecognisedProtocol()
        {
            using (var host = new FormHost())
            using (var sensor = new Sensor(new SensorOptions { UdpListen = null }))
            {
                // The sensor has to be running before OK is pressed, so that the port at PtyPath
                // already exists when the form opens it.
                sensor.Start();
                var dialog = OpenSelectSensor(host);
                FormHost.Run(() =>
                {
                    // All four controls are set in one UI call, so the OK handler sees the serial
                    // choice, the port and the baud rate together.
                    Control<RadioButton>(dialog, "rbUseSerialForCommunication").Checked = true;
                    Control<ComboBox>(dialog, "cbComport").Text = sensor.PtyPath;
                    Control<ComboBox>(dialog, "cbBaudrate").Text = "115200";
                    Control<Button>(dialog, "btnOK").PerformClick();
                });
                Assert.True(FormHost.WaitFor(() => host.Form.Active));
                // Reads the roll display on the UI thread each time it is called, so the WaitFor
                // below polls live values.
                Func<string> roll = () => FormHost.Run(() => ((ElriTra.Modules.mmsModule.Controls.Value)host.Form.flowValues.Controls["valueRoll"]).Text);
                string first = roll();
                // Passes only once the text changes from the first reading and is not "N/A". This
                // proves that readings keep arriving rather than that one value was shown.
                Assert.True(FormHost.WaitFor(() => roll() != first && roll() != "N/A"));
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => host.Form.lblProtocol.Text).StartsWith("$PSMCA")));
                // After a successful OK, Config.PortName holds the pty path that was typed into
                // the combo box.
                Assert.Equal(sensor.PtyPath, Config.PortName);
                // Waits for the settings exchange to finish, so the host and the sensor are not
                // disposed while it is still running.
                host.WaitForSettings();
            }
        }

        [Fact]
        public void SelectSensorRefusesEqualUdpPortsAndANonNumericBitrate()
        {
            using (var host = new FormHost())
            {
                var dialog = OpenSelectSensor(host);
                // Posted because the OK handler shows a message box, which would block a Run call
                // until the box is closed.
                FormHost.Post(() =>
                {
                    Control<RadioButton>(dialog, "rbUseEthernetForCommunication").Checked = true;
                    Control<TextBox>(dialog, "txtIMUPort").Text = "9500";
                    Control<TextBox>(dialog, "txtLocalPortReceiving").Text = "9500";
                    Control<Button>(dialog, "btnOK").PerformClick();
                });
                Assert.Equal("Port numbers must be different from each other!", FormHost.CloseMessageBox());
                // The refused UDP choice leaves Config.UdpCommunicationActive unset.
                Assert.False(Config.UdpCommunicationActive);
                FormHost.Post(() =>
                {
                    // The same dialog is reused, because a refused OK leaves it open.
                    Control<RadioButton>(dialog, "rbUseSerialForCommunication").Checked = true;
                    Control<ComboBox>(dialog, "cbBaudrate").Text = "fast";
                    Control<Button>(dialog, "btnOK").PerformClick();
                });
                Assert.Equal("The bitrate and data bits must be numbers!", FormHost.CloseMessageBox());
                // The dialog is closed by hand, because neither attempt got past validation.
                FormHost.Run(() => dialog.Close());
            }
        }

        /// <summary>
        /// Each row gives a packet, the expected validProtocol as an integer (-1 means None), a
        /// field and its expected value. For example, "PSMCA,01.50,…" gives Roll 1.5 under protocol
        /// 2. The truncated "PSMCA,01.50,oops" leaves Roll at 0 and the protocol at None, so a
        /// sentence that fails to parse writes none of its fields.
        /// </summary>
        [Theory]
        [InlineData("PSMCA,01.50,-02.25,0.30,0.10,-0.20", 2, "Roll", 1.5)]
        [InlineData("PSMCV,01.50,-02.25,0.30,0.40,0.50,0.60", 3, "HeaveVelocity", 0.6)]
        [InlineData("PSMCC,+01.50,-02.25,+123.4,+00.10,-00.20,+00.30,+00.40,+00.50,+00.60,+0.100,+0.200,+9.810*00", 14, "AccZ", 9.81)]
        [InlineData("PRDID,-02.25,01.50,123.40", 18, "Pitch", -2.25)]
        [InlineData("SELLEZO03E8FFFFFC18", 35, "HeaveVelocity", -0.001)]
        [InlineData("PSMCT,2026/12/13,16:50:01.23,+01.50,-02.25,+00.30", 4, "Heave", 0.3)]
        [InlineData("PSMCA,01.50,oops", -1, "Roll", 0)]
        public void ProcessProtocolReadsEachTextFamilyAndLeavesMalformedAlone(string packet, int protocol, string field, double expected)
        {
            using (var host = new FormHost())
            {
                FormHost.Run(() => FormHost.Call(host.Form, "ProcessProtocol", packet));
                var values = FormHost.Field<SensorValues>(host.Form, "sensorValues");
                // Compares to three decimal places, so parsed values such as 9.810 and 9.81 are
                // equal.
                Assert.Equal(expected, values.GetDataValue(field), 3);
                // The -1 sentinel maps to SensorProtocol.None; any other number is cast straight
                // to the enum.
                Assert.Equal(protocol < 0 ? SensorProtocol.None : (SensorProtocol)protocol, FormHost.Field<SensorProtocol>(host.Form, "validProtocol"));
                // The protocol list and the cached protocol agree.
                var current = FormHost.Field<Protocol>(host.Form, "currentProtocol");
                // A null currentProtocol must go with dropdown index 0.
                Assert.Equal(current == null ? 0 : current.Index, FormHost.Run(() => host.Form.SelectedProtocolIndex));
            }
        }

        [Fact]
        public void TssAndAnalogFramesReachTheirDecoders()
        {
            using (var host = new FormHost())
            {
                // TSS1: acc X 0x1A, acc Z 0x0010, heave -1.23 m, roll 1.50, pitch -2.25.
                FormHost.Call(host.Form, "comPort_Safe", Encoding.ASCII.GetBytes(":1A0010 -0123F 0150 -0225\r\n"));
                // The field is fetched again after each block rather than kept, because a block
                // may replace the SensorValues object.
                var values = FormHost.Field<SensorValues>(host.Form, "sensorValues");
                Assert.Equal(-1.23, values.Heave, 3);
                Assert.Equal(-2.25, values.Pitch, 3);
                Assert.Equal(SensorProtocol.TSS1, FormHost.Field<SensorProtocol>(host.Form, "validProtocol"));

                // Analog 1 (protocol 16), under a German locale: +/-10 V onto heave +/-0.5 m and
                // heave rate +/-0.2 m/s; the heave line keeps the rate of the line before.
                FormHost.Run(() => host.Form.SelectedProtocolIndex = 16);
                // validProtocol is written through reflection to reset the detected protocol
                // between blocks. The TSS3 block presets it to TSS3 instead.
                var validProtocol = typeof(MainForm).GetField("validProtocol", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                validProtocol.SetValue(host.Form, SensorProtocol.None);
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // de-DE uses a comma as the decimal separator. This block therefore passes only if
                // the analog decoder reads "-05.000" and "+05.000" with a point, whatever the
                // thread culture is.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                try
                {
                    FormHost.Call(host.Form, "comPort_Safe", Encoding.ASCII.GetBytes("#01C1-05.000\r\n#01C0+05.000\r\n"));
                }
                finally
                {
                    // The culture is restored in finally, so that a failure cannot leave later
                    // tests on this thread parsing under de-DE.
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
                values = FormHost.Field<SensorValues>(host.Form, "sensorValues");
                // +5 V on channel 0 gives heave 5/10 × 0.5 = 0.25 m, and -5 V on channel 1 gives
                // heave rate 5/10 × -0.2 = -0.1 m/s.
                Assert.Equal(0.25, values.Heave, 3);
                Assert.Equal(-0.1, values.HeaveVelocity, 3);

                // TSS3 (protocol 41, offered from firmware 2.98), as set on the Protocol tab:
                // remote heave, heave 0.93, roll 1.50, pitch -2.25.
                typeof(MainForm).GetField("_imu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(host.Form, 3.88);
                // The dropdown is rebuilt after _imu is set to 3.88, so that entry 41 is offered
                // before it is selected.
                FormHost.Run(() => { FormHost.Call(host.Form, "UpdateProtocolsDropdownItems"); host.Form.SelectedProtocolIndex = 41; });
                validProtocol.SetValue(host.Form, SensorProtocol.TSS3);
                FormHost.Call(host.Form, "comPort_Safe", Encoding.ASCII.GetBytes(": -0093  0093  0150 -0225\r\n"));
                values = FormHost.Field<SensorValues>(host.Form, "sensorValues");
                Assert.Equal(new[] { 0.93, 1.5, -2.25 }, new[] { values.Heave, values.Roll, values.Pitch });
                Assert.Equal(SensorProtocol.TSS3, FormHost.Field<SensorProtocol>(host.Form, "validProtocol"));

                // Analog5 (protocol 40): channel 2 is roll, 4-20 mA onto +/-60 degrees.
                FormHost.Run(() => host.Form.SelectedProtocolIndex = 40);
                validProtocol.SetValue(host.Form, SensorProtocol.None);
                // 16 mA on channel 2 is 12 of the 16 mA span. That is 12/16 × 120 − 60 = 30
                // degrees of roll.
                FormHost.Call(host.Form, "comPort_Safe", Encoding.ASCII.GetBytes("#01C2+16.000\r\n"));
                Assert.Equal(30, FormHost.Field<SensorValues>(host.Form, "sensorValues").Roll, 3);

                // Analog6 (protocol 42): the heave line keeps the heave velocity of the line before.
                FormHost.Run(() => host.Form.SelectedProtocolIndex = 42);
                // Here the rate line +4 gives heave velocity 2.0 and the heave line −2 gives heave
                // −1.0. Both are half the raw value.
                FormHost.Call(host.Form, "comPort_Safe", Encoding.ASCII.GetBytes("#01C1+04.000\r\n#01C0-02.000\r\n"));
                values = FormHost.Field<SensorValues>(host.Form, "sensorValues");
                Assert.Equal(new[] { -1.0, 2.0 }, new[] { values.Heave, values.HeaveVelocity });
            }
        }

        [Fact]
        public void ACustomSerialCommandsAnswerAppearsInTheReceivedDataList()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                FormHost.Run(() =>
                {
                    host.Form.chkShowCommands.Checked = true;
                    host.Form.txtCustomCommandSerial.Text = "$SMC025#";
                    FormHost.Call(host.Form, "btnSendCustomCommandSerial_Click", null, EventArgs.Empty);
                });
                // Polls until the sensor's reply line to SMC025 reaches the received-data list.
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => host.Form.lboxReceivedData.Items.Cast<object>().Any(i => i.ToString().StartsWith("SMC025#3.88")))));
                Assert.True(FormHost.Run(() => host.Form.lboxReceivedData.Items.Cast<object>().Any(i => i.ToString().StartsWith(">$SMC025#"))));
                FormHost.Run(() => FormHost.Call(host.Form, "buttonClear_Click", null, EventArgs.Empty));
                Assert.Equal(0, FormHost.Run(() => host.Form.lboxReceivedData.Items.Count));
                // The emptied list paints in the background colour set on it.
                Assert.Equal(Color.Navy.ToArgb(), FormHost.Run(() =>
                {
                    var list = host.Form.lboxReceivedData;
                    list.BackColor = Color.Navy;
                    using (var image = new Bitmap(list.Width, list.Height))
                    {
                        list.DrawToBitmap(image, new Rectangle(0, 0, list.Width, list.Height));
                        return image.GetPixel(list.Width / 2, list.Height / 2).ToArgb();
                    }
                }));
            }
        }
    }
}
