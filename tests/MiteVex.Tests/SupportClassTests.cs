/*
 * Exercises a time-windowed buffer, a native serial port, a text packet framer and a chart control
 * through xUnit. The buffer tests cover expiry, merging, statistics and an id directory whose
 * entries go once a buffer is collected. The serial port is driven against a pseudo-terminal
 * opened through libc. The framer is fed split chunks, and the chart's rendered bitmap is probed
 * for pixel colours at computed rows. Windows Forms work runs through FormHost.Run, with
 * conditions polled through FormHost.WaitFor, and Apply and Has turn the chart area's percentage
 * layout into bitmap coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ElmeRo.Core.Cache;
using ElriTra.Modules.Basic.Controls;
using Xunit;

namespace MiteVex.Tests
{
    public class SupportClassTests
    {
        /// <summary>
        /// Raw libc calls open the master side of a pseudo-terminal; read and write return ssize_t,
        /// so IntPtr carries a negative result, such as -1 from a non-blocking read with nothing
        /// pending.
        /// </summary>
        [DllImport("libc")] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern int close(int fd);

        [Fact]
        public void TimeBufferKeepsTimeOrderAndDropsExpiredNodes()
        {
            var buffer = new TimeBuffer(TimeSpan.FromSeconds(10));
            DateTime now = DateTime.Now;
            buffer.Add(new DataNode(5, now.AddSeconds(-15)));
            // Values 1 to 9 land at nine to one second ago, inside the ten-second window, while
            // the first node, fifteen seconds old, is already outside it.
            for (int i = 1; i <= 9; i++)
                buffer.Add(new DataNode(i, now.AddSeconds(i - 10)));

            // The expired node's slot is left as DataNode.Empty, which GetValues must skip.
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, buffer.GetValues());
            var older = new TimeBuffer(TimeSpan.FromSeconds(10));
            older.Add(new DataNode(-1, now.AddSeconds(-2)));
            older.Add(new DataNode(10, now));
            // Only the node at now is expected to be appended: the -1 at two seconds ago is older
            // than the newest held node at one second ago, and the assertions expect it absent
            // from the data and from Min.
            buffer.Add(older);
            List<DataNode> nodes = buffer.GetRawData();
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, nodes.Select(n => n.Value));
            Assert.Equal(nodes.Select(n => n.Time).OrderBy(t => t), nodes.Select(n => n.Time));
            Assert.Equal(new[] { 10d, 1d }, new[] { buffer.Max, buffer.Min });

            // Both old nodes expire in one pass, and the NaN among them leaves the sum as it is.
            var gaps = new TimeBuffer(TimeSpan.FromSeconds(1));
            gaps.Add(new DataNode(double.NaN, now.AddSeconds(-5)));
            gaps.Add(new DataNode(2, now.AddSeconds(-3)));
            gaps.Add(new DataNode(4, now));
            Assert.Equal(new[] { 4d, 4d }, new[] { gaps.Total, gaps.Avg });

            // A buffer with an id is collected once unused, and a replaced one keeps its successor's entry.
            Guid gone = Guid.NewGuid(), kept = Guid.NewGuid();
            // The two buffers are built inside a lambda so that no local variable keeps them
            // reachable when the collector runs.
            new Action(() => { new TimeBuffer(gaps.Length, gone); new TimeBuffer(gaps.Length, kept); })();
            var successor = new TimeBuffer(gaps.Length, kept);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(new[] { false, true }, new[] { TimeBuffer.Directory.ContainsKey(gone), TimeBuffer.Directory.ContainsKey(kept) });
            // KeepAlive holds successor reachable until after the assertion; otherwise it could be
            // collected first and take the kept entry with it.
            GC.KeepAlive(successor);
        }

        [Fact]
        public void SerialPortNativeReadsAndWritesAPseudoTerminal()
        {
            int master = posix_openpt(0x902); // O_RDWR | O_NOCTTY | O_NONBLOCK
            // grantpt and unlockpt must succeed before the slave path returned by ptsname can be
            // opened by the port.
            Assert.True(master >= 0 && grantpt(master) == 0 && unlockpt(master) == 0);
            var received = new StringBuilder();
            var port = new SerialPortNative { PortName = Marshal.PtrToStringAnsi(ptsname(master)), BaudRate = 115200 };
            // The handler runs off the test thread, so appends and reads of received share a lock.
            port.DataReceived += data => { lock (received) received.Append(Encoding.ASCII.GetString(data)); };
            try
            {
                port.Open();
                byte[] hello = Encoding.ASCII.GetBytes("$hello\r\n");
                write(master, hello, (IntPtr)hello.Length);
                Assert.True(FormHost.WaitFor(() => { lock (received) return received.ToString() == "$hello\r\n"; }, 5000));

                port.Write("$ping\r\n");
                var echoed = new StringBuilder();
                var buffer = new byte[256];
                Assert.True(FormHost.WaitFor(() =>
                {
                    // On the non-blocking master a read with nothing pending returns a negative
                    // value, which n > 0 skips; the echo may come in several reads, so bytes
                    // accumulate until the whole line matches.
                    int n = (int)read(master, buffer, (IntPtr)buffer.Length);
                    if (n > 0)
                        echoed.Append(Encoding.ASCII.GetString(buffer, 0, n));
                    return echoed.ToString() == "$ping\r\n";
                }, 5000), echoed.ToString());
            }
            finally
            {
                port.Close();
                close(master);
            }
            Assert.False(port.IsOpen);
        }

        [Theory]
        [InlineData("$", false, "PSMCA,1,2,3")]
        [InlineData(":", true, ":1A0003 -0012U 0150 -0020")]
        public void TextDataPacketJoinsSplitFramesAndDropsBytesOutside(string start, bool include, string expected)
        {
            var packet = new TextDataPacket { startString = start, stopString = "\r\n", includeSubStrings = include };
            var packets = new List<string>();
            packet.OnPacket += packets.Add;
            // The $ frame ends in the second chunk and the : frame in the third, while zz and qq
            // lie outside any frame. With $ as start the : frame yields nothing; with : and
            // includeSubStrings the expected packet keeps the leading : but not the trailing CR
            // LF.
            foreach (string chunk in new[] { "zz$PSMCA,1,2", ",3\r\n:1A0003 -0012U", " 0150 -0020\r\nqq" })
            {
                byte[] data = Encoding.ASCII.GetBytes(chunk);
                int index = 0;
                packet.DataReceived(data, ref index, data.Length);
                // Every byte of each chunk must be consumed, including those outside frames, so
                // the index ends at the chunk length.
                Assert.Equal(data.Length, index);
            }
            Assert.Equal(new[] { expected }, packets);
        }

        [Fact]
        public void ChartDrawsTheBufferLineAndTheCriticalLimitBands()
        {
            var buffer = new TimeBuffer(TimeSpan.FromSeconds(10));
            DateTime now = DateTime.Now;
            // A thousand nodes of value 2, ten milliseconds apart, fill the ten-second window.
            for (int i = 999; i >= 0; i--)
                buffer.Add(new DataNode(2, now.AddMilliseconds(-10 * i)));
            // A column beyond the decimal range, drawn first, must not stop the chart repainting.
            var spike = new TimeBuffer(TimeSpan.FromSeconds(5));
            spike.Add(new DataNode(2, now.AddSeconds(-1)));
            spike.Add(new DataNode(1e30, now.AddSeconds(-0.7)));
            spike.Add(new DataNode(2, now.AddSeconds(-0.5)));
            Form form = null;
            MSChart chart = null;
            bool painted = false;
            FormHost.Run(() =>
            {
                form = new Form { ClientSize = new Size(600, 300) };
                chart = new MSChart { Dock = DockStyle.Fill };
                form.Controls.Add(chart);
                form.Show();
                // With the range 5 to -5, the critical bands at 4 and -4 sit at 90 and 10 percent
                // of the plot height, and the line of 2 sits at 70 percent.
                chart.SetRange(false, 5, -5);
                chart.SetLimitationCritical(4, -4);
                chart.Inner.Paint += delegate { painted = true; };
                chart.Draw(spike);
                chart.Draw(buffer);
            });
            // After a pause, painted is reset and a further Draw must raise Paint again, showing
            // the earlier spike draw left the chart able to repaint.
            Thread.Sleep(300);
            FormHost.Run(() => { painted = false; chart.Draw(buffer); });
            Assert.True(FormHost.WaitFor(() => painted), "repainted");
            RectangleF plot = RectangleF.Empty;
            Color line = Color.Empty;
            Bitmap bitmap = FormHost.Run(() =>
            {
                // Rebuilt while no data comes in, the map keeps the idle time empty at the right.
                chart.Recalculate();
                chart.Draw(buffer);
                var area = chart.Inner.ChartAreas[0];
                // ElementPosition values are percentages, so the chart area is resolved against
                // the control's client size and the inner plot against that area.
                var outer = Apply(new RectangleF(PointF.Empty, chart.Inner.ClientSize), area.Position);
                plot = Apply(outer, area.InnerPlotPosition);
                line = chart.Inner.Series[0].Color;
                var image = new Bitmap(chart.Inner.Width, chart.Inner.Height);
                chart.Inner.DrawToBitmap(image, new Rectangle(Point.Empty, image.Size));
                form.Close();
                return image;
            });
            using (bitmap)
            {
                // Maps a value to its pixel row over the -5 to 5 range; for example, with a
                // 200-pixel plot whose bottom is 250, row(2) is 250 - 0.7 * 200 = 110.
                Func<double, float> row = v => plot.Bottom - (float)(v + 5) / 10 * plot.Height;
                Assert.True(Has(bitmap, line, plot, row(2)), "line");
                // Row 0 is checked for the absence of both colours, so a fill or a stray line
                // across the middle would fail the test.
                Assert.False(Has(bitmap, line, plot, row(0)), "line at 0");
                Assert.True(Has(bitmap, Color.Firebrick, plot, row(4)), "upper limit");
                Assert.True(Has(bitmap, Color.Firebrick, plot, row(-4)), "lower limit");
                Assert.False(Has(bitmap, Color.Firebrick, plot, row(0)), "limit at 0");
                Assert.False(Has(bitmap, line, RectangleF.FromLTRB(plot.Right - 10, plot.Top, plot.Right, plot.Bottom), row(2)), "line in the idle time");
            }

            // VirtualDraw fills the given series afresh; the column of 2 and 8 shows their geometric mean 4.
            var gap = new TimeBuffer(TimeSpan.FromSeconds(10));
            gap.Add(new DataNode(2, now.AddSeconds(-5)));
            gap.Add(new DataNode(8, now.AddSeconds(-4.5)));
            gap.Add(new DataNode(4, now.AddSeconds(-1.5)));
            var series = new System.Windows.Forms.DataVisualization.Charting.Series("External");
            FormHost.Run(() =>
            {
                var other = new MSChart { Algorithm = 4 };
                other.VirtualDraw(series, 10, gap);
                other.Recalculate();
                // Exactly two non-NaN values of 4 are expected after two calls, so the second call
                // must replace the first call's points rather than add to them; the node of 4 at
                // one and a half seconds ago gives the second value.
                other.VirtualDraw(series, 10, gap);
            });
            Assert.Equal(new[] { 4d, 4d }, series.Points.Select(p => p.YValues[0]).Where(y => !double.IsNaN(y)));
        }

        [Fact]
        public void TooltipBoxesKeepTheirTipWhenTheirHandleIsRecreated()
        {
            FormHost.Run(() =>
            {
                // RecreateHandle is non-public on Control, so it is reached through reflection to
                // destroy and rebuild each box's window handle.
                var recreate = typeof(Control).GetMethod("RecreateHandle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                using (var form = new Form())
                {
                    var combo = new ComboBoxEx();
                    var check = new CheckBoxEx();
                    form.Controls.AddRange(new Control[] { combo, check });
                    form.Show();
                    recreate.Invoke(combo, null);
                    recreate.Invoke(check, null);
                    // Setting the tip after recreation must not throw; the test asserts nothing
                    // beyond completing.
                    combo.ToolTipText = check.ToolTipText = "Info";
                    combo.ToolTipAvailable = check.ToolTipAvailable = true;
                }
            });
        }

        private static RectangleF Apply(RectangleF r, System.Windows.Forms.DataVisualization.Charting.ElementPosition p)
        {
            // For example, a 600-wide rectangle with X of 10 percent and Width of 80 percent gives
            // left 60 and width 480.
            return new RectangleF(r.X + r.Width * p.X / 100, r.Y + r.Height * p.Y / 100, r.Width * p.Width / 100, r.Height * p.Height / 100);
        }

        /// <summary>Whether the colour is in the plot area within two rows of y.</summary>
        private static bool Has(Bitmap bitmap, Color color, RectangleF plot, float y)
        {
            // Scans five rows centred on y, skips two pixels at each side of the plot, and returns
            // on the first pixel whose ARGB matches exactly.
            for (int j = (int)y - 2; j <= (int)y + 2; j++)
                for (int i = (int)plot.Left + 2; i < (int)plot.Right - 2; i++)
                    if (bitmap.GetPixel(i, j).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }
    }
}
