/*
 * Drives the form's port search. Against a Sensor linked at a device path, the search must store
 * that path in Config.PortName and read the sensor's type. With no answering port, it must show a
 * failure box, let no exception out of the click and leave the form ready to reconnect.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using ImuStandIn;
using Xunit;

namespace MiteVex.Tests
{
    public class LocateTests
    {
        [Fact]
        public void SearchFindsTheSensorOnTheLinkedPortAndKeepsIt()
        {
            // Not connected, so the search starts with no open port.
            using (var host = new FormHost())
            using (var sensor = new Sensor(new SensorOptions { UdpListen = null, LinkPath = "/dev/ttyUSB9" }))
            {
                sensor.Start();
                FormHost.Post(() => host.Form.buttonSearch.PerformClick());
                Assert.True(FormHost.WaitFor(() => Config.PortName == "/dev/ttyUSB9", 60000));
                host.WaitForSettings();
                Assert.Equal("IMU-108-30", FormHost.Run(() => host.Form.lblIMUType.Text));
            }
        }

        [Fact]
        public void WithNoAnsweringPortSearchAbortsAndSaysSoAndTheFormStaysUsable()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                // A path with no device behind it, so the search finds nothing.
                Config.PortName = "/dev/ttyMissing0";
                // The program has no handler of its own: an exception out of the click would end it.
                Exception error = null;
                FormHost.Post(() => { try { host.Form.buttonSearch.PerformClick(); } catch (Exception e) { error = e; } });
                Assert.Equal("Unable to locate IMU Motion Sensor", FormHost.CloseMessageBox(60000));
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => host.Form.ComPortIsNotAlive() && host.Form.Visible)));
                Assert.Null(error);
                // Reconnecting to the same Sensor shows the form still works after the failed
                // search.
                FormHost.Run(() => host.Form.ChangeSettings(host.Sensor.PtyPath, Parity.None, 8, StopBits.One, 115200));
                Assert.True(FormHost.WaitFor(() => host.Form.Active));
            }
        }
    }
}
