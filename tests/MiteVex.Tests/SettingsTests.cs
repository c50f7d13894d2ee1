/*
 * Tests the settings tabs of MainForm against the ImuStandIn Sensor, whose parameters are read and
 * written by number through Set and Get and whose received lines are logged. A test usually
 * connects, waits for the first settings read, changes the sensor or the form, calls a handler by
 * name, and then checks sensor parameters or form fields. A handler called inside FormHost.Run
 * finishes before the asserts run. FormHost.Post is used wherever a message box is expected.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ImuStandIn;
using Xunit;

namespace MiteVex.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Calls a private event handler by name through reflection with a null sender and
        /// EventArgs.Empty. The name must match the method exactly.
        /// </summary>
        private static void Click(MainForm form, string handler)
        {
            FormHost.Call(form, handler, null, EventArgs.Empty);
        }

        [Fact]
        public void GetSensorSettingsFillsTheTabsFromTheSensorAndShowsTheTabsItsHardwareHas()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                // The values are changed on the sensor only after the first read, so that the
                // button's second read must bring them into the form.
                host.Sensor.Set(18, "01.50");
                host.Sensor.Set(2, "25");
                host.Sensor.Set(16, "3,1");
                FormHost.Run(() => host.Form.btnGetSensorSettings.PerformClick());
                // Waits again for the read that the button started before the fields are checked.
                host.WaitForSettings();
                FormHost.Run(() =>
                {
                    var form = host.Form;
                    Assert.Equal("IMU-108-30", form.lblIMUType.Text);
                    Assert.Equal("8.6", form.lblHardwareVersion.Text);
                    Assert.Equal(3.88, FormHost.Field<double>(form, "_imu"));
                    // Parameter 18 holds "01.50" and the text box shows it as "1.50".
                    Assert.Equal("1.50", form.textRollOffset.Text);
                    Assert.Equal(25, form.spedtSamplingRate.Value);
                    // Parameter 16 holds "3,1" and ends up as the selected protocol index 3.
                    Assert.Equal(3, ((Protocol)form.comboProtocols.SelectedItem).Index);
                    // Which tabs are shown depends on the hardware the sensor reports. For this
                    // sensor tabCrane is absent.
                    var tabs = form.tabControl.TabPages.Cast<TabPage>().ToList();
                    Assert.Contains(form.tabEthernet, tabs);
                    Assert.Contains(form.tabTime, tabs);
                    Assert.Contains(form.tabAiding, tabs);
                    Assert.Contains(form.tabRemoteHeave, tabs);
                    Assert.DoesNotContain(form.tabCrane, tabs);
                });
            }
        }

        [Fact]
        public void ASetActionReachesTheSensorAndItsReadBackShowsIt()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                FormHost.Run(() =>
                {
                    host.Form.textCGX.Text = "1.25";
                    host.Form.textCGY.Text = "-0.5";
                    host.Form.textCGZ.Text = "2";
                    Click(host.Form, "buttonGravitySet_Click");
                });
                // "1.25" is stored on the sensor with three decimals, as "1.250".
                Assert.Equal("1.250", host.Sensor.Get(62));
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => host.Form.lblRemoteHeaveValue.Text) == "No / Yes"));
                // The comma-decimal input "-2,5" is accepted and stored as "-02.50": a sign, two
                // integer digits and two decimals.
                FormHost.Run(() => { host.Form.textRollOffset.Text = "-2,5"; Click(host.Form, "buttonSetRollOffset_Click"); });
                Assert.Equal("-02.50", host.Sensor.Get(18));
            }
        }

        /// <summary>
        /// Each row puts a bad value into a control, presses its Set handler and expects the given
        /// message box.
        /// </summary>
        [Theory]
        [InlineData("textRollOffset", "45", "buttonSetRollOffset_Click", "Valid interval for Roll offset is from -30 to 30")]
        [InlineData("textPitchOffset", "abc", "buttonSetPitchOffset_Click", "Enter a Pitch offset value as a decimal number")]
        [InlineData("spedtSamplingRate", "100", "buttonSetSamplingRate_Click", "The selected output rate is too high for the current protocol and baudrate. Increase the baudrate or change the protocol.")]
        public void RejectedInputIsReportedAndNothingIsSent(string field, string text, string handler, string message)
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                // Reconnecting at 4800 baud makes a sampling rate of 100 too high for that link,
                // which the third row relies on.
                FormHost.Run(() => host.Form.ChangeSettings(host.Sensor.PtyPath, Parity.None, 8, StopBits.One, 4800));
                Assert.True(FormHost.WaitFor(() => host.Form.Active));
                // The pause lets the traffic from the reconnect settle before the log is cleared,
                // so that only the rejected action can add sends.
                Thread.Sleep(300);
                host.Sensor.ClearReceived();
                FormHost.Post(() =>
                {
                    // The control is found by its private field name. A NumericUpDown takes the
                    // value through Value, because its Text would not go through the decimal.Parse
                    // used here.
                    var control = (Control)typeof(MainForm).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(host.Form);
                    if (control is NumericUpDown)
                        ((NumericUpDown)control).Value = decimal.Parse(text);
                    else
                        control.Text = text;
                    Click(host.Form, handler);
                });
                Assert.Equal(message, FormHost.CloseMessageBox());
                Thread.Sleep(300);
                // Any logged line starting "$SMC0" counts as a sent setting, except those starting
                // "$SMC029".
                Assert.Empty(host.Sensor.Received.Where(line => line.StartsWith("$SMC0") && !line.StartsWith("$SMC029")));
            }
        }

        [Fact]
        public void ZeroPositionSendsTheNegatedAverageOfRollAndPitch()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                // The sampling rate is set to 0 before zeroing; the pause lets that take effect.
                host.Sensor.Set(2, "0");
                Thread.Sleep(300);
                // m_waitInterval is cut to one second, so the averaging window ends inside the
                // 1.5-second feed loop below.
                typeof(MainForm).GetField("m_waitInterval", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(host.Form, TimeSpan.FromSeconds(1));
                FormHost.Run(() => Click(host.Form, "buttonSetZeroPosition_Click"));
                // The handler zeroes the roll offset on the sensor before it starts averaging.
                Assert.Equal("00.00", host.Sensor.Get(18));
                var end = DateTime.Now.AddSeconds(1.5);
                bool high = false;
                while (DateTime.Now < end)
                {
                    // The samples alternate: roll 1 and 3 average to 2, and pitch −3 and −1
                    // average to −2. These are sent negated, so the roll offset becomes −2 and the
                    // pitch offset becomes 2.
                    string sentence = high ? "PSMCA,03.00,-01.00,0.0,0.0,0.0" : "PSMCA,01.00,-03.00,0.0,0.0,0.0";
                    FormHost.Run(() => FormHost.Call(host.Form, "ProcessProtocol", sentence));
                    high = !high;
                    Thread.Sleep(20);
                }
                // Roll averages 2 and pitch -2 (a stray streamed sample may still be counted).
                Assert.True(FormHost.WaitFor(() => host.Sensor.Get(19) != "00.00"));
                // The comparison uses zero decimals, which tolerates a stray sample in the
                // average.
                Assert.Equal(-2.0, double.Parse(host.Sensor.Get(18), System.Globalization.CultureInfo.InvariantCulture), 0);
                Assert.Equal(2.0, double.Parse(host.Sensor.Get(19), System.Globalization.CultureInfo.InvariantCulture), 0);
                // The wait dialog is closed once the offsets are sent.
                Assert.False(FormHost.Run(() => Application.OpenForms.OfType<PleaseWaitFrm>().Any()));
            }
        }

        [Fact]
        public void VerifyAidingAndReadingTheClockFillTheirFields()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                FormHost.Run(() =>
                {
                    Click(host.Form, "buttonGPSVerify_Click");
                    Click(host.Form, "buttonReadSensorTime_Click");
                });
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => host.Form.labelAidingInstrumentValue.Text) == "GPS"));
                // The date fields come from the sensor's clock, so they are compared with
                // Sensor.Clock rather than with the local time.
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => host.Form.numericYear.Value) == host.Sensor.Clock.Year));
                Assert.Equal((decimal)host.Sensor.Clock.Hour, FormHost.Run(() => host.Form.spedtHour.Value));
                // A day the month does not have is reported.
                FormHost.Post(() =>
                {
                    // April has 30 days, so day 31 must be refused by the date check.
                    host.Form.numericMonth.Value = 4;
                    host.Form.numericDay.Value = 31;
                    Click(host.Form, "buttonSetDateTime_Click");
                });
                Assert.Equal("Invalid date", FormHost.CloseMessageBox());
            }
        }

        [Fact]
        public void TickingAnAidBoxSetsItsVelocityModeAndClearsTheOtherAidBoxes()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                Assert.True(FormHost.Run(() => host.Form.checkNoAids.Checked));
                FormHost.Run(() => host.Form.checkManualAid.Checked = true);
                // Ticking the manual aid sets parameter 72 to 3 and unticks the other aid boxes.
                Assert.Equal("3", host.Sensor.Get(72));
                Assert.False(FormHost.Run(() => host.Form.checkNoAids.Checked || host.Form.checkGPSAid.Checked));
                FormHost.Run(() => host.Form.checkNoAids.Checked = true);
                Assert.Equal("0", host.Sensor.Get(72));
                // Polled, because the manual box may be unticked only after the tick handler has
                // run.
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => !host.Form.checkManualAid.Checked && host.Form.checkNoAids.Checked)));
            }
        }

        [Fact]
        public void FactoryDefaultsPutTheOffsetsMountingAndFiltersBackToTheirDefaults()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                // Four parameters are moved away from their defaults, so that each assert below
                // proves the defaults were written back.
                host.Sensor.Set(18, "05.00");
                host.Sensor.Set(62, "1.000");
                host.Sensor.Set(54, "5");
                host.Sensor.Set(34, "040.0000000");
                FormHost.Run(() => host.Form.toolStripFactoryDefaults.PerformClick());
                Assert.Equal("00.00", host.Sensor.Get(18));
                Assert.Equal("0.000", host.Sensor.Get(62));
                Assert.Equal("1", host.Sensor.Get(54));
                Assert.Equal("100.0000000", host.Sensor.Get(34));
                // After the re-read, the roll offset box shows the reset value as "0.00".
                host.WaitForSettings();
                Assert.Equal("0.00", FormHost.Run(() => host.Form.textRollOffset.Text));
            }
        }
    }
}
