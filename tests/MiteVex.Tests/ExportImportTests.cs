/*
 * Checks that exporting writes the connected sensor's current values into an XML file, that
 * importing that file sends them back to the sensor, and that a malformed file is reported with
 * nothing sent. Each test opens a connected FormHost and waits for the form's configuration read
 * to end. It then clicks menu items through FormHost.Post, so the modal file dialog and message
 * boxes can be answered from the test thread in the order the form shows them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using ImuStandIn;
using Xunit;

namespace MiteVex.Tests
{
    public class ExportImportTests
    {
        /// <summary>
        /// Loopback endpoints for the Sensor's UDP listening and sending; without them FormHost
        /// gives it options with UdpListen set to null.
        /// </summary>
        private static SensorOptions Options()
        {
            return new SensorOptions { UdpListen = new IPEndPoint(IPAddress.Loopback, 19700), UdpSend = new IPEndPoint(IPAddress.Loopback, 19701) };
        }

        /// <summary>
        /// Reads the text of a direct child of the file's root; a missing element makes Element
        /// return null and the test fails with a NullReferenceException.
        /// </summary>
        private static string Value(string file, string name)
        {
            return XDocument.Load(file).Root.Element(name).Value;
        }

        [Fact]
        public void ExportWritesTheSensorsSettingsAndImportPutsThemBack()
        {
            string file = Path.Combine(FormHost.Home, "settings.xml");
            using (var host = new FormHost(connect: true, options: Options()))
            {
                host.WaitForSettings();
                host.Sensor.Set(18, "01.50");
                host.Sensor.Set(16, "3,1");
                host.Sensor.Set(62, "0.250");
                host.Sensor.Set(91, "1");
                host.Sensor.Set(87, "1,1");
                host.Sensor.Set(89, "1,0,0,1,0.52,0.00,0.00,0.00,0");

                // Post, not Run: the click opens a modal save dialog, so Run would wait on it
                // until its timeout.
                FormHost.Post(() => host.Form.toolStripMenuItemExportSettings.PerformClick());
                FormHost.AnswerFileDialog(file);
                Assert.StartsWith("Before exporting", FormHost.CloseMessageBox());
                Assert.Equal("Export settings completed successfully.", FormHost.CloseMessageBox(60000));
                // The file holds the values reformatted: the sensor's "01.50" is written as
                // "1.50", "3,1" as "3" and "1" as "true".
                Assert.Equal("1.50", Value(file, "Roll"));
                Assert.Equal("3", Value(file, "OutputProtocol"));
                Assert.Equal("0.250", Value(file, "CenterOfGravityX"));
                Assert.Equal("true", Value(file, "IsIMUIPAddressStatic"));
                Assert.Equal("0.52", Value(file, "AngleOffset1"));

                // Every value is changed, so the checks after the import can only pass if the
                // import sent each one back.
                host.Sensor.Set(18, "00.00");
                host.Sensor.Set(16, "2,1");
                host.Sensor.Set(62, "0.000");
                host.Sensor.Set(100, "0");
                host.Sensor.Set(87, "1,0");
                host.Sensor.Set(89, "1,0,0,0,0.00,0.00,0.00,0.00,0");
                // The form shows degrees and a dynamic address when the file is imported.
                FormHost.Run(() => host.Form.btnGetSensorSettings.PerformClick());
                host.WaitForSettings();
                FormHost.Post(() => host.Form.toolStripMenuItemImportSettings.PerformClick());
                FormHost.AnswerFileDialog(file);
                Assert.StartsWith("Import settings operation will now start", FormHost.CloseMessageBox());
                Assert.Equal("Import settings operation completed.", FormHost.CloseMessageBox(120000));
                // "01.50" here comes from the exported "1.50", so the import writes the sensor's
                // own format again.
                Assert.Equal("01.50", host.Sensor.Get(18));
                Assert.Equal("3,1", host.Sensor.Get(16));
                Assert.Equal("0.250", host.Sensor.Get(62));
                Assert.Equal("1", host.Sensor.Get(100));
                Assert.Equal("1,1", host.Sensor.Get(87));
                Assert.Equal("1,0,0,1,0.52,0.00,0.00,0.00,0", host.Sensor.Get(90, "1"));
                host.WaitForSettings();

                // Hardware without Ethernet still exports its roll, pitch and yaw rates.
                var settings = FormHost.Run(() =>
                {
                    // SetValue runs on the UI thread inside Run; a renamed field makes GetField
                    // return null, and Run rethrows that failure wrapped in an AggregateException.
                    typeof(MainForm).GetField("_hwid", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(host.Form, 250);
                    host.Form.cbRPYRates.SelectedIndex = 1;
                    return (IMUConfigurationSettings)FormHost.Call(host.Form, "BuildSettingsObjectFromApplicationControls");
                });
                Assert.Equal(1, settings.RPYRates);
            }
        }

        [Fact]
        public void AMalformedFileIsReportedNothingIsSentAndTheFormStaysUsable()
        {
            string file = Path.Combine(FormHost.Home, "broken.xml");
            // The document is cut off inside the closing Roll tag, so it cannot be parsed as XML.
            File.WriteAllText(file, "<IMUConfigurationSettings><Roll>1.5</Rol");
            using (var host = new FormHost(connect: true, options: Options()))
            {
                host.WaitForSettings();
                // Clears what the sensor has received so far, so Received only shows what the
                // import sends.
                host.Sensor.ClearReceived();
                FormHost.Post(() => host.Form.toolStripMenuItemImportSettings.PerformClick());
                FormHost.AnswerFileDialog(file);
                // The first box is the import confirmation, closed with OK without reading it.
                FormHost.CloseMessageBox();
                Assert.StartsWith("Error occured while importing settings", FormHost.CloseMessageBox());
                Assert.Empty(host.Sensor.Received);
                Assert.True(FormHost.Run(() => host.Form.tabControl.Enabled && host.Form.statusLabel.Text == string.Empty));
            }
        }
    }
}
