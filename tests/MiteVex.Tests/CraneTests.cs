/*
 * Tests for the crane tab of the main form, run through FormHost. They set node values in the
 * form's text boxes, press the Set button or call private handlers by name, and check three
 * things: the record the Sensor object stores, the values read back into the boxes, and the crane
 * data object the form draws from. They also check arm geometry after DrawCrane, the bitmap export
 * of the scrolled crane panel, and the resending of angles when the angle unit changes. Tests that
 * use the Sensor object wait for its settings before they touch the form.
 */
using System.Drawing;
using System.Linq;
using MiteVex.CraneVisualization;
using Xunit;

namespace MiteVex.Tests
{
    public class CraneTests
    {
        /// <summary>
        /// Adds the crane page to the tab control and selects it, so its controls are shown and
        /// laid out before a test reads or draws them.
        /// </summary>
        private static MainForm ShowCraneTab(FormHost host)
        {
            var f = host.Form;
            FormHost.Run(() =>
            {
                f.tabControl.TabPages.Add(f.tabCrane);
                f.tabControl.SelectedTab = f.tabCrane;
            });
            return f;
        }

        /// <summary>
        /// Reads the form's private crane data object by field name; tests change its lengths and
        /// offsets and then call DrawCrane to see the result.
        /// </summary>
        private static CraneVisualisationData Values(MainForm f)
        {
            return FormHost.Field<CraneVisualisationData>(f, "CraneVisualizationValues");
        }

        [Fact]
        public void Node2SetWithItsButtonIsHeldAndReadBack()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                var f = ShowCraneTab(host);
                FormHost.Run(() =>
                {
                    f.textOffset2.Text = "30";
                    f.textDistance2.Text = "12.5";
                    f.checkTelescopic2.Checked = true;
                    // Entered values are sent with two decimals, so "30" arrives as 30.00 and
                    // "12.5" as 12.50 in the node 2 record checked below.
                    f.buttonOFCSet2.PerformClick();
                });
                Assert.Equal("2,0,0,1,30.00,0.00,0.00,12.50,1", host.Sensor.Get(90, "2"));
                // The distance box is rewritten as "12.50" only after the read-back, so the test
                // polls rather than reading it once.
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => f.textDistance2.Text) == "12.50"));

                FormHost.Run(() =>
                {
                    // The boxes are emptied and unticked before GetCraneData, so any value seen
                    // afterwards must come from the sensor reply and not from the earlier typing.
                    f.textOffset2.Text = f.textDistance2.Text = "";
                    f.checkTelescopic2.Checked = false;
                    FormHost.Call(f, "GetCraneData", 2);
                });
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => f.textDistance2.Text) == "12.50"));
                Assert.Equal("30.00", FormHost.Run(() => f.textOffset2.Text));
                Assert.True(FormHost.Run(() => f.checkTelescopic2.Checked && !f.checkCounterClockWise2.Checked));
                var v = Values(f);
                // The reply is also parsed into the data object as numbers and flags, not only
                // shown as text.
                Assert.Equal(new object[] { 12.5, 30.0, true, false }, new object[] { v.Length2, v.Offset2, v.IsTelescopic2, v.IsCounterClockwise2 });
            }
        }

        [Theory]
        [InlineData("30", "12,5", false, true)]
        [InlineData("3O", "12.5", true, false)]
        public void ABadNumberTurnsItsFieldRedAndSendsNothing(string offset, string distance, bool offsetRed, bool distanceRed)
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                var f = ShowCraneTab(host);
                FormHost.Run(() =>
                {
                    f.textOffset2.Text = offset;
                    f.textDistance2.Text = distance;
                    f.buttonOFCSet2.PerformClick();
                });
                Assert.Equal(offsetRed, FormHost.Run(() => f.textOffset2.BackColor) == Color.Firebrick);
                Assert.Equal(distanceRed, FormHost.Run(() => f.textDistance2.BackColor) == Color.Firebrick);
                // Neither case may send a line starting with $SMC089, even though the other field
                // in the pair was valid.
                Assert.DoesNotContain(host.Sensor.Received, line => line.StartsWith("$SMC089"));
            }
        }

        [Fact]
        public void ArmsFollowTheNodeLengthsOffsetsAndDirections()
        {
            using (var host = new FormHost())
            {
                var f = host.Form;
                // Arm 2's start, its end less its start, and arm 1's end.
                System.Func<double, double, bool, PointF[]> place = (length, offset, ccw) => FormHost.Run(() =>
                {
                    var v = Values(f);
                    v.Length1 = 5;
                    v.Length2 = length;
                    v.Offset2 = offset;
                    v.IsCounterClockwise2 = ccw;
                    FormHost.Call(f, "DrawCrane");
                    Arm arm1 = FormHost.Field<Arm>(f, "arm1"), arm2 = FormHost.Field<Arm>(f, "arm2");
                    return new[] { arm2.rotPoint, new PointF(arm2.point.X - arm2.rotPoint.X, arm2.point.Y - arm2.rotPoint.Y), arm1.point };
                });
                // Arm 1 is fixed at length 5. The calls vary arm 2's length (5 or 8), its offset
                // (0 or 90) and its direction.
                PointF[] level = place(5, 0, false), longer = place(8, 0, false), down = place(5, 90, false), up = place(5, 90, true);

                // Arm 2 starts where arm 1 ends.
                Assert.Equal(level[2], level[0]);
                Assert.True(level[1].X > 0);
                Assert.Equal(0, level[1].Y, 3);
                // Arm 2 scales with its length: going from 5 to 8 stretches the level vector by
                // 8/5.
                Assert.Equal(level[1].X * 8 / 5, longer[1].X, 3);
                Assert.Equal(0, down[1].X, 3);
                // Screen Y grows downward, so a clockwise 90 offset turns the level vector
                // straight down, and a counter-clockwise one turns it straight up.
                Assert.Equal(level[1].X, down[1].Y, 3);
                Assert.Equal(-level[1].X, up[1].Y, 3);
            }
        }

        [Fact]
        public void TheCranePanelExportsToOneBitmapOfItsWholeContent()
        {
            using (var host = new FormHost())
            {
                var f = ShowCraneTab(host);
                FormHost.Run(() =>
                {
                    Values(f).Length1 = 6;
                    FormHost.Call(f, "DrawCrane");
                });
                // The hook image is filled in after drawing, so the test waits for it before
                // exporting.
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => f.pbHook.Image != null)));
                Size content = FormHost.Run(() => f.panelCrane.DisplayRectangle.Size);
                Bitmap export = FormHost.Run(() => new ScrollablePanelExporter().SaveBitmap(f, f.panelCrane));

                // The export covers the panel's full scrollable content, not only its visible
                // client area.
                Assert.Equal(content, export.Size);
                // The hook hangs beyond the panel's visible width; the base stands in it.
                PointF hook = FormHost.Field<PointF>(f, "pointHook");
                PointF foot = FormHost.Field<Arm>(f, "based").point;
                foreach (var part in new[] { new { Box = f.pbHook, At = new Point((int)hook.X + 10, (int)hook.Y + 15) }, new { Box = f.pbBase, At = new Point((int)foot.X + 30, (int)foot.Y + 40) } })
                {
                    // Each sample point lies inside the drawn part. The alpha check makes sure it
                    // hits a painted pixel rather than transparent background, so the match with
                    // the export means something.
                    Color drawn = FormHost.Run(() => ((Bitmap)part.Box.Image).GetPixel(part.At.X, part.At.Y));
                    Assert.Equal(255, drawn.A);
                    // The same coordinates are used in the part's image and in the export, so the
                    // picture and the panel content share one origin here.
                    Assert.Equal(drawn.ToArgb(), export.GetPixel(part.At.X, part.At.Y).ToArgb());
                }
            }
        }

        [Fact]
        public void ChangingTheAngleUnitSendsTheSameAnglesInTheNewUnit()
        {
            using (var host = new FormHost(connect: true))
            {
                host.WaitForSettings();
                var f = ShowCraneTab(host);
                FormHost.Run(() =>
                {
                    // The angles are typed while Degrees is active. Switching to Radians then
                    // resends them, so 90 degrees goes out as 1.57 (π/2 to two decimals).
                    f.textAngleUnit.SelectedItem = AngleType.Degrees;
                    f.textOffset1.Text = "90";
                    f.textDistance1.Text = "5";
                    f.textAngleUnit.SelectedItem = AngleType.Radians;
                });
                Assert.Equal("1,0,0,1,1.57,0.00,0.00,5.00,0", host.Sensor.Get(90, "1"));
                Assert.EndsWith(",1", host.Sensor.Get(88));

                // PenCO has no Hex unit: choosing it while Hex is shown switches to Degrees.
                FormHost.Run(() =>
                {
                    // PenCR is chosen first so that Hex can be selected before the protocol
                    // changes to PenCO.
                    f.comboCraneProtocol.SelectedItem = CraneProtocol.PenCR;
                    f.textAngleUnit.SelectedItem = AngleType.Hex;
                    f.comboCraneProtocol.SelectedItem = CraneProtocol.PenCO;
                });
                Assert.Equal(AngleType.Degrees, FormHost.Run(() => f.textAngleUnit.SelectedItem));
            }
        }
    }
}
