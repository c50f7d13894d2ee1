/*
 * Checks start-up: argument parsing by the private Program.Parse, the layout of MainForm, the
 * About dialog, and the Config round trip through config.bin under FormHost.Home. Config is static
 * and shared by the tests, so the round-trip test deletes the file and reloads the defaults in a
 * finally block.
 */
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MiteVex.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormShowsItsTabsMenuAndStatusBarAndHelpAboutOpens()
        {
            // A flag with nothing after its "=" is ignored at start.
            typeof(MainForm).Assembly.GetType("MiteVex.Program").GetMethod("Parse", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { "-overlapped=" } });
            using (var host = new FormHost())
            {
                MainForm form = host.Form;
                string[] tabs = FormHost.Run(() => form.tabControl.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray());
                // The tabs are compared in order, so adding, removing or reordering a tab fails
                // this test.
                Assert.Equal(new[] { "tabMonitor", "tabProtocol", "tabEthernet", "tabSettings", "tabAiding", "tabMagnetometer", "tabRemoteHeave", "tabReceivedData" }, tabs);
                Assert.True(FormHost.Run(() => form.Visible && form.MainMenuStrip == form.menuStrip && form.menuStrip.Visible && form.statusStrip.Visible));
                Assert.Equal(form.Angle, FormHost.Run(() => form.textAngleUnit.SelectedItem));

                // Posted, so that a modally shown About dialog does not block the test thread.
                FormHost.Post(() => form.miHelpAbout.PerformClick());
                string text = null;
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() =>
                {
                    AboutDlg about = Application.OpenForms.OfType<AboutDlg>().FirstOrDefault();
                    if (about == null || !about.Visible)
                        return false;
                    // The title and every label text are joined with "|" and the dialog is closed
                    // in the same UI call. The later asserts then read a plain string.
                    text = about.Text + "|" + string.Join("|", about.Controls.OfType<Label>().Select(l => l.Text));
                    about.Close();
                    return true;
                })));
                // The version comes from the assembly attribute, so the test follows whatever
                // version the build stamps.
                string version = typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
                Assert.StartsWith("About MiteVex|", text);
                Assert.Contains("MiteVex\r\nVersion " + version, text);
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => !Application.OpenForms.OfType<AboutDlg>().Any())));
            }
        }

        [Fact]
        public void ConfigSavesAndLoadsConfigBinRoundTrip()
        {
            string file = Path.Combine(FormHost.Home, "SELLEZO IMU Configuration Software", "config.bin");
            try
            {
                // The stored state is loaded first, so the values that are saved start from a
                // known Config.
                Config.Load();
                Set("/dev/ttyUSB3", 57600, Parity.Even, true, 9600, "10.0.0.7", "Yaw", 12.5, -2.5);
                Config.Save();
                Assert.True(File.Exists(file));
                // Config is overwritten with different values, so the next Load passes only if it
                // restores them from the file.
                Set("COM1", 115200, Parity.None, false, 1, "", "Roll", 5, -5);
                Config.Load();
                // 9600 is cast to ushort because boxed values compare by type as well, and
                // Config.UdpIMUPort is a ushort.
                Assert.Equal(new object[] { "/dev/ttyUSB3", 57600, Parity.Even, true, (ushort)9600, "10.0.0.7", "Yaw", 12.5, -2.5 },
                    new object[] { Config.PortName, Config.BaudRate, Config.Parity, Config.UdpCommunicationActive, Config.UdpIMUPort,
                        Config.UdpIMUIpAddress, Config.Value3Name, Config.Value3Max, Config.Value3Min });
            }
            finally
            {
                // The file is deleted and Config reloaded even when an assert fails, so other
                // tests do not start from these values.
                File.Delete(file);
                Config.Load();
            }
        }

        private static void Set(string port, int baud, Parity parity, bool udp, ushort udpPort, string udpIp, string name, double max, double min)
        {
            Config.PortName = port;
            Config.BaudRate = baud;
            Config.Parity = parity;
            Config.UdpCommunicationActive = udp;
            Config.UdpIMUPort = udpPort;
            Config.UdpIMUIpAddress = udpIp;
            Config.Value3Name = name;
            Config.Value3Max = max;
            Config.Value3Min = min;
        }
    }
}
