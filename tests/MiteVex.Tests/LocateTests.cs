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
        public void WithNoAnsweringPortSearchAbortsAndSaysSo()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                Config.PortName = host.Sensor.PtyPath;
                FormHost.Post(() => host.Form.buttonSearch.PerformClick());
                Assert.Equal("Unable to locate IMU Motion Sensor", FormHost.CloseMessageBox(60000));
                Assert.True(FormHost.WaitFor(() => host.Form.Active));
            }
        }
    }
}
