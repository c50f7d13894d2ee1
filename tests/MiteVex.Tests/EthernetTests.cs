/*
 * Tests for Ethernet use of the main form against a Sensor object that speaks UDP. One test
 * switches the link from serial to UDP through the Select sensor dialog. It checks that readings
 * stream in, that the Ethernet tab is filled from sensor replies, and that saving and custom sends
 * reach the sensor, then switches back to serial. Another test checks that bad IMU addresses or
 * ports raise a message and send nothing. The last runs the network scanner inside a Linux network
 * namespace built with the ip tool and entered through libc's setns. The helpers at the end read
 * and write private controls by name and open the dialog.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ImuStandIn;
using Xunit;

namespace MiteVex.Tests
{
    public class EthernetTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OverUdpReadingsArriveTheEthernetTabIsReadAndSavedThenSerialWorksAgain(bool firmwareBelow324)
        {
            // The dialog below uses the same ports: the IMU port is 19500, where the Sensor object
            // listens, and the local receive port is 19501, where it sends.
            using (var sensor = new Sensor(new SensorOptions { HardwareId = 212, UdpListen = End("127.0.0.1", 19500), UdpSend = End("127.0.0.1", 19501) }))
            using (var host = new FormHost())
            {
                sensor.Set(103, "6");
                sensor.Set(107, "10,0,0,9");
                sensor.Set(118, "2,1,10,0,0,7,503");
                sensor.Set(128, "30,6,4");
                sensor.Set(133, "19600");
                sensor.Set(130, "1");
                sensor.Start();
                // A command to the known address goes out before any packet has come in.
                var early = new MiteVex.AppCode.UDPCommunicator(19500, 19502, "127.0.0.1", false);
                Assert.True(early.SendData("$SMC025#"));
                early.StopListening();
                Assert.True(FormHost.WaitFor(() => sensor.Received.Contains("$SMC025#")));
                var form = host.Form;
                var dialog = OpenSelectSensor(form);
                FormHost.Run(() =>
                {
                    FormHost.Field<RadioButton>(dialog, "rbUseEthernetForCommunication").Checked = true;
                    SetText(dialog, "txtIMUPort", "19500");
                    SetText(dialog, "txtLocalPortReceiving", "19501");
                    SetText(dialog, "txtIMUIPAddress", "127.0.0.1");
                    FormHost.Field<CheckBox>(dialog, "chkFwVersionLessThan324").Checked = firmwareBelow324;
                    form.chkReceiveUDPData.Checked = form.chkShowEthernetCommands.Checked = true;
                    FormHost.Call(dialog, "btnOK_Click", null, EventArgs.Empty);
                });
                // A changing roll value shows that live readings are arriving over UDP. Only after
                // that does the test wait for the settings read.
                Func<string> roll = () => FormHost.Run(() => ((ElriTra.Modules.mmsModule.Controls.Value)form.flowValues.Controls["valueRoll"]).Text);
                string first = roll();
                Assert.True(FormHost.WaitFor(() => roll() != first));
                host.WaitForSettings();
                Assert.Equal("127.0.0.1 19500 19501 Ethernet standard 2 10.0.0.9 True 10.0.0.7:503 30 19600 Enabled", FormHost.Run(() => string.Join(" ",
                    Address(form, "txtIMUIPAddress"), form.txtIMUPort.Text, form.txtLocalPortReceiving.Text, form.lblCurrentEthernetProtocol.Text,
                    Address(form, "txtTargetIP2"), form.chkSlaveIP2Enabled.Checked, Address(form, "txtSlaveIP2") + ":" + form.txtSlavePort2.Text,
                    FormHost.Field<frmTCPAdvancedSettings>(form, "frmTCPAdvSettings").ARPTimeout, form.txtEncoderUDPInputPort.Text, form.cbRPYRates.Text)));

                // The field is cleared after saving: only the read-back can fill it again.
                FormHost.Run(() =>
                {
                    // Section 4 is set to 5 and saved. The sensor then stores 127,0,0,5.
                    form.txtTargetIPSection4.Text = "5";
                    FormHost.Call(form, "btnSaveTargetIPAddress_Click", null, EventArgs.Empty);
                    form.txtTargetIPSection4.Text = string.Empty;
                    // The custom command goes out the same way, and its reply must appear in the
                    // Ethernet list.
                    form.txtCustomData.Text = "$SMC025#";
                    FormHost.Call(form, "btnSendCustomData_Click", null, EventArgs.Empty);
                });
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => form.txtTargetIPSection4.Text) == "5"));
                Assert.Equal("127,0,0,5", sensor.Get(105));
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => form.lboxEthernetData.Items.Contains("$SMC025#3.88"))));
                var listed = FormHost.Run(() => form.lboxEthernetData.Items.Cast<string>().ToList());
                // Sent commands appear in the list with a leading ">", and received datagrams
                // appear as lines starting with "Packet ", because the show-commands box was
                // ticked.
                Assert.Contains(">$SMC105#127,0,0,5", listed);
                Assert.Contains(listed, line => line.StartsWith("Packet "));

                // Old received lines are cleared, so the check for $SMC029# below can only match
                // traffic sent after the switch back to serial.
                sensor.ClearReceived();
                dialog = OpenSelectSensor(form);
                FormHost.Run(() =>
                {
                    FormHost.Field<RadioButton>(dialog, "rbUseSerialForCommunication").Checked = true;
                    SetText(dialog, "cbComport", sensor.PtyPath);
                    SetText(dialog, "cbBaudrate", "115200");
                    SetText(dialog, "cbDataBits", "8");
                    FormHost.Field<ComboBox>(dialog, "cbParity").SelectedIndex = FormHost.Field<ComboBox>(dialog, "cbStopBits").SelectedIndex = 0;
                    FormHost.Call(dialog, "btnOK_Click", null, EventArgs.Empty);
                });
                // A serial protocol line in the status label shows that data flows over the pty
                // again.
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => form.lblProtocol.Text).StartsWith("$PSMCA")));
                host.WaitForSettings();
                // Leaving Ethernet drops the UDP communicator entirely.
                Assert.Null(FormHost.Field<object>(form, "_udpCommunicator"));
                Assert.Contains("$SMC029#", sensor.Received);
            }
        }

        [Theory]
        [InlineData("256.0.0.1", "19500", "The IMU address is not a valid IP address.")]
        [InlineData("255.255.255.255", "19500", "The IMU address cannot be a broadcast or all-zero address.")]
        [InlineData("10.0.0.7", "70000", "The IMU port must be a number from 0 to 65535.")]
        public void ABadImuAddressOrPortIsRefusedAndNothingIsSent(string address, string port, string message)
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                var form = host.Form;
                host.Sensor.ClearReceived();
                // Post is used because the click handler shows a modal message box.
                // CloseMessageBox then reads its text and dismisses it from the test thread.
                FormHost.Post(() =>
                {
                    form.rbIMUIPAddressIsStatic.Checked = true;
                    for (int i = 0; i < 4; i++)
                        SetText(form, "txtIMUIPAddressSection" + (i + 1), address.Split('.')[i]);
                    form.txtIMUPort.Text = port;
                    FormHost.Call(form, "btnSaveIMUIPAddressAndPort_Click", null, EventArgs.Empty);
                });
                Assert.Equal(message, FormHost.CloseMessageBox());
                // An empty Run lets queued UI work finish. The sleep then gives any stray send
                // time to arrive, so a zero command count means nothing was sent.
                FormHost.Run(() => { });
                Thread.Sleep(300);
                Assert.Equal(0, host.Sensor.CommandCount);
            }
        }

        /// <summary>
        /// The scan broadcasts, so it runs in a network namespace made here (a veth pair with both
        /// ends inside): the UI thread, where the scanner opens its socket, joins it while the
        /// stand-in's sockets are made, and goes back at the end. The scan goes to 10.200.0.255 once
        /// per address of the namespace, so the stand-in answers twice.
        /// </summary>
        [Fact]
        public void TheScannerInATestMadeNamespaceListsTheStandInOnceAndFillsTheDialog()
        {
            // The process id makes the namespace name unique, so concurrent test runs do not
            // clash.
            string ns = "mitevex-test-" + Process.GetCurrentProcess().Id;
            Ip("netns add " + ns);
            // Keeps a handle to the current network namespace so the UI thread can be moved back
            // into it later.
            int home = open("/proc/self/ns/net", 0), inside = -1;
            try
            {
                foreach (var command in new[] { "link set lo up", "link add mv0 type veth peer name mv1", "link set mv0 up", "link set mv1 up",
                    "addr add 10.200.0.1/24 brd 10.200.0.255 dev mv0", "addr add 10.200.0.2/24 brd 10.200.0.255 dev mv0" })
                    Ip("-n " + ns + " " + command);
                // Opened only after the namespace is set up. It stays -1 if an earlier step fails.
                inside = open("/run/netns/" + ns, 0);
                using (var host = new FormHost())
                {
                    Sensor sensor = null;
                    try
                    {
                        FormHost.Run(() =>
                        {
                            // setns changes only the calling thread's namespace. It is called from
                            // inside Run, so the Sensor object's sockets and the scanner's later
                            // socket are all created inside the test namespace.
                            Assert.Equal(0, setns(inside, CLONE_NEWNET));
                            sensor = new Sensor(new SensorOptions { Pty = false, UdpListen = End("10.200.0.2", 19510), UdpSend = End("10.200.0.1", 19511) });
                            sensor.Start();
                        });
                        var dialog = OpenSelectSensor(host.Form);
                        FormHost.Post(() =>
                        {
                            FormHost.Field<RadioButton>(dialog, "rbUseEthernetForCommunication").Checked = true;
                            SetText(dialog, "txtIMUPort", "19510");
                            SetText(dialog, "txtLocalPortReceiving", "19511");
                            FormHost.Call(dialog, "btnScanNetwork_Click", null, EventArgs.Empty);
                        });
                        NetworkScanner scanner = null;
                        Func<DataGridView> grid = () => FormHost.Field<DataGridView>(scanner, "dgwSensors");
                        // Polls until the scanner form is open and its grid holds at least one
                        // row.
                        Assert.True(FormHost.WaitFor(() => FormHost.Run(() => (scanner = Application.OpenForms.OfType<NetworkScanner>().FirstOrDefault()) != null && grid().Rows.Count > 0)));
                        // The second answer needs time to arrive. Without this wait the single-row
                        // check could pass before the duplicate shows up.
                        Thread.Sleep(500);
                        Assert.Equal(new[] { "10.200.0.2 02-00-00-10-88-D0 1083600 8.6 19510 19511" }, FormHost.Run(() =>
                            grid().Rows.Cast<DataGridViewRow>().Select(row => string.Join(" ", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value))).ToArray()));
                        FormHost.Run(() =>
                        {
                            // Choosing the row and pressing OK must copy its address and both
                            // ports into the Select sensor dialog.
                            grid().Rows[0].Selected = true;
                            FormHost.Call(scanner, "btnOK_Click", null, EventArgs.Empty);
                        });
                        Assert.True(FormHost.WaitFor(() => FormHost.Run(() => string.Join(" ",
                            new[] { "txtIMUIPAddress", "txtIMUPort", "txtLocalPortReceiving" }.Select(name => FormHost.Field<TextBox>(dialog, name).Text))) == "10.200.0.2 19510 19511"));
                        FormHost.Run(() => dialog.Close());
                    }
                    finally
                    {
                        // The Sensor object is disposed and the UI thread restored while the host
                        // still runs. Otherwise later UI work would stay in the namespace that is
                        // about to be deleted.
                        sensor?.Dispose();
                        FormHost.Run(() => setns(home, CLONE_NEWNET));
                    }
                }
            }
            finally
            {
                // Runs even if setup failed partway, so the namespace is always deleted.
                close(home);
                close(inside);
                Ip("netns del " + ns);
            }
        }

        /// <summary>
        /// Linux's namespace-type flag for network namespaces. Passing it makes setns reject a
        /// descriptor of any other namespace kind.
        /// </summary>
        private const int CLONE_NEWNET = 0x40000000;

        /// <summary>
        /// A flags value of 0 is O_RDONLY, which is enough for a namespace handle. A failure
        /// returns -1.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);

        /// <summary>
        /// Returns 0 on success. That is why the test asserts 0 when entering the namespace.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        private static extern int setns(int fd, int nstype);

        [DllImport("libc")]
        private static extern int close(int fd);

        /// <summary>
        /// Runs the ip tool and fails the test with its error text if the exit code is nonzero.
        /// </summary>
        private static void Ip(string arguments)
        {
            using (var ip = Process.Start(new ProcessStartInfo("ip", arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                // Standard error is read to the end before waiting, so a full pipe cannot block
                // the child while the test waits for it to exit.
                string error = ip.StandardError.ReadToEnd();
                ip.WaitForExit();
                Assert.True(ip.ExitCode == 0, "ip " + arguments + ": " + error);
            }
        }

        private static IPEndPoint End(string address, int port)
        {
            return new IPEndPoint(IPAddress.Parse(address), port);
        }

        /// <summary>
        /// Joins the four section boxes of an address control with dots; for example, txtTargetIP2
        /// reads Section1 to Section4.
        /// </summary>
        private static string Address(MainForm form, string name)
        {
            return string.Join(".", Enumerable.Range(1, 4).Select(i => FormHost.Field<TextBox>(form, name + "Section" + i).Text));
        }

        /// <summary>
        /// Goes through Control so one helper can set both text boxes and the editable combo boxes
        /// of the dialog.
        /// </summary>
        private static void SetText(object form, string field, string text)
        {
            FormHost.Field<Control>(form, field).Text = text;
        }

        /// <summary>Presses Select sensor and gives its dialog once it is open.</summary>
        private static ComPortDialog OpenSelectSensor(MainForm form)
        {
            // Posted because the dialog is modal, and a blocking call would not return until it
            // closed. The open form is then found by polling OpenForms.
            FormHost.Post(() => FormHost.Call(form, "buttonSelectSensor_Click", null, EventArgs.Empty));
            ComPortDialog dialog = null;
            Assert.True(FormHost.WaitFor(() => (dialog = FormHost.Run(() => Application.OpenForms.OfType<ComPortDialog>().FirstOrDefault())) != null));
            return dialog;
        }
    }
}
