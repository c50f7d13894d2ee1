using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using IMU;
using MiteVex.CraneVisualization;

namespace MiteVex
{
    /// <summary>
    /// Crane nodes and the crane drawing.
    /// </summary>
    public partial class MainForm : Form
    {
        #region Crane

        /// <summary>
        /// Sends one node as "node,axisX,axisY,axisZ,offset,distX,distY,distZ,mode": the turning
        /// axis carries the direction the way GotCraneData reads it back, the distance is along Z
        /// and mode 1 marks a telescopic node.
        /// </summary>
        private void SetCraneData(int node, double offset, double distance, bool counterClockwise, bool telescopic)
        {
            int sign = counterClockwise ? -1 : 1;
            int axisY = 0, axisZ;
            if (node == 1 && _craneType == CraneType.Rotating)
                axisZ = telescopic ? -sign : sign;
            else if (telescopic)
                axisZ = sign;
            else
            {
                axisY = sign;
                axisZ = 0;
            }
            SendCommand(Command.CMD_SET_CRN, string.Join(",", node, 0, axisY, axisZ, offset.ToString("0.00", provider), "0.00", "0.00", distance.ToString("0.00", provider), telescopic ? 1 : 0));
            WaitForAnswerSlow();
        }

        private void GetCraneData(int node)
        {
            SendCommand(Command.CMD_GET_CRN, node.ToString());
            WaitForAnswerSlow();
        }

        private void GetCraneSettings()
        {
            if (_applicationType != ApplicationType.Crane)
                return;
            Ask(Command.CMD_GET_CRT);
            for (int node = 1; node <= 5; node++)
                GetCraneData(node);
        }

        private void GotCraneAnswer(string value, string[] parts)
        {
            int node = 0, mode = 0;
            double[] nodeValues = new double[7];
            if (parts.Length < 9 || !Parser.TryParseCraneQuery(value, ref node, ref nodeValues[0], ref nodeValues[1], ref nodeValues[2], ref nodeValues[3], ref nodeValues[4], ref nodeValues[5], ref nodeValues[6], ref mode))
                return;
            GotCraneData(node, nodeValues[0], nodeValues[1], nodeValues[2], nodeValues[3], nodeValues[4], nodeValues[5], nodeValues[6], mode);
            DrawCrane();
        }

        /// <summary>
        /// Converts the typed node offsets when the angle unit changes between degrees and radians,
        /// so the same angles are sent in the new unit.
        /// </summary>
        private void ConvertCraneOffsets(AngleType newType, AngleType oldType)
        {
            if (newType == AngleType.Hex || oldType == AngleType.Hex)
                return;
            foreach (TextBox offset in new[] { textOffset1, textOffset2, textOffset3, textOffset4, textOffset5 })
            {
                double value;
                if (double.TryParse(offset.Text, NumberStyles.Float, provider, out value))
                    offset.Text = ConvertToUser(value, newType, oldType).ToString("0.00", provider);
            }
        }

        /// <summary>
        /// Shows the angle unit of the answer "mount,unit" without sending it again. Hex is sent as
        /// Degrees, so a Degrees answer leaves Hex selected.
        /// </summary>
        private void ShowAngleUnit(string[] parts)
        {
            int unit;
            if (parts.Length < 2 || !int.TryParse(parts[1].Trim(), out unit) || !textAngleUnit.Items.Contains((AngleType)unit)
                || (unit == (int)AngleType.Degrees && _angle == AngleType.Hex))
                return;
            _angleChanging = true;
            textAngleUnit.SelectedItem = _angle = (AngleType)unit;
            _angleChanging = false;
        }

        private void ApplyCraneAnswer(Command command, string value, string[] parts, double number)
        {
            switch (command)
            {
                case Command.CMD_SET_CRN:
                case Command.CMD_GET_CRN:
                    GotCraneAnswer(value, parts);
                    break;
                case Command.CMD_GET_CRT:
                    SetCheckedByTag(checkCraneMount, number == -1);
                    ShowAngleUnit(parts);
                    break;
                case Command.CMD_QUERY_CRANE:
                    if (parts.Length >= 3)
                    {
                        labelAidingInstrumentValue3.Text = ExternalInput.ParseType(parts[0].Trim()).ToString();
                        labelLastReadingValue3.Text = parts[1].Trim();
                        labelAgeValue3.Text = parts[2].Trim() + " s";
                    }
                    break;
                default:
                    ApplyEthernetAnswer(command, value, parts, number);
                    break;
            }
        }

        #endregion

        #region Crane drawing

        private Timer craneTimer;

        /// <summary>
        /// Places the crane parts and draws each on its own layer (pbBase..pbHook), at most once
        /// per TimeRefresh; a change that comes sooner is drawn when that time is over.
        /// </summary>
        private void DrawCrane()
        {
            PlaceCrane();
            if (DateTime.Now - lastCraneDraw < TimeRefresh)
            {
                if (craneTimer == null)
                {
                    craneTimer = new Timer { Interval = (int)TimeRefresh.TotalMilliseconds };
                    craneTimer.Tick += delegate
                    {
                        craneTimer.Stop();
                        if (!IsDisposed)
                            DrawCrane();
                    };
                }
                craneTimer.Start();
                return;
            }
            lastCraneDraw = DateTime.Now;
            var v = CraneVisualizationValues;
            bool[] isTelescopic = { v.IsTelescopic1, v.IsTelescopic2, v.IsTelescopic3, v.IsTelescopic4, v.IsTelescopic5 };
            PictureBox[] boxes = { pbArm1, pbArm2, pbArm3, pbArm4, pbArm5 };
            Arm[] arms = { arm1, arm2, arm3, arm4, arm5 };
            int plainCount = 0, telescopicCount = 0;
            SetLayer(pbBase, g => g.DrawImage(bmpBase, based.point));
            for (int i = 0; i < 5; i++)
            {
                Image image = isTelescopic[i] ? armImages[3 + Math.Min(telescopicCount++, 2)] : armImages[Math.Min(plainCount++, 2)];
                Arm arm = arms[i];
                SetLayer(boxes[i], g => DrawArm(g, image, arm));
            }
            SetLayer(pbHook, g => g.DrawImage(bmpHook, pointHook));
        }

        /// <summary>
        /// The base stands in the middle of the wide drawing: when the tab is shown, the drawing is
        /// scrolled to have the base a third into the view.
        /// </summary>
        private void panelCrane_VisibleChanged(object sender, EventArgs e)
        {
            if (panelCrane.Visible)
                panelCrane.AutoScrollPosition = new Point((int)based.rotPoint.X - panelCrane.ClientSize.Width / 3, -panelCrane.AutoScrollPosition.Y);
        }

        /// <summary>
        /// Arm n turns about the end of arm n-1 (arm 1 about the top of the base) by the offsets of
        /// nodes 1..n, each clockwise on the screen unless its node is counter-clockwise; its length
        /// is the node distance in metres, scaled down for long cranes by the track ratio. point is
        /// an arm's far end as placed, fixPoint that end before turning; the hook hangs from the
        /// last end.
        /// </summary>
        private void PlaceCrane()
        {
            var v = CraneVisualizationValues;
            double[] lengths = { v.Length1, v.Length2, v.Length3, v.Length4, v.Length5 };
            double[] offsets = { v.Offset1, v.Offset2, v.Offset3, v.Offset4, v.Offset5 };
            bool[] ccw = { v.IsCounterClockwise1, v.IsCounterClockwise2, v.IsCounterClockwise3, v.IsCounterClockwise4, v.IsCounterClockwise5 };
            Arm[] arms = { arm1, arm2, arm3, arm4, arm5 };
            double total = 0;
            foreach (double length in lengths)
                total += Math.Abs(length);
            // Three millimetres on the screen per metre, divided by the track ratio of long cranes.
            double scale = pixelsPerMillimetre * 3 / Utilities.GetTrackRatioValueForTotalArmsLength(total);
            PointF joint = based.rotPoint;
            double angle = 0;
            for (int i = 0; i < 5; i++)
            {
                // The sensor takes Hex offsets as degrees (SetCrane sends Hex as Degrees).
                angle += (ccw[i] ? -1 : 1) * (_angle == AngleType.Hex ? Utilities.DegreeToRadian(offsets[i]) : ConvertToRadians(offsets[i]));
                float length = (float)(lengths[i] * scale);
                arms[i].rotPoint = arms[i].fixRotPoint = joint;
                arms[i].fixPoint = new PointF(joint.X + length, joint.Y);
                arms[i].point = joint = new PointF(joint.X + length * (float)Math.Cos(angle), joint.Y + length * (float)Math.Sin(angle));
            }
            lastArm = arm5;
            pointHook = new PointF(lastArm.point.X - bmpHook.Width / 2f, lastArm.point.Y);
        }

        /// <summary>
        /// Draws an arm's image from its turning point to its far end, joinSpace longer so that
        /// the arms overlap at their joints.
        /// </summary>
        private void DrawArm(Graphics g, Image image, Arm arm)
        {
            float dx = arm.point.X - arm.rotPoint.X, dy = arm.point.Y - arm.rotPoint.Y;
            float length = (float)Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
                return;
            g.TranslateTransform(arm.rotPoint.X, arm.rotPoint.Y);
            g.RotateTransform((float)Utilities.RadianToDegree(Math.Atan2(dy, dx)));
            g.DrawImage(image, -joinSpace / 2, -image.Height / 2f, length + joinSpace, image.Height);
        }

        /// <summary>
        /// Gives a layer a transparent picture of pbBase's size with one part drawn on it.
        /// </summary>
        private void SetLayer(PictureBox box, Action<Graphics> draw)
        {
            var bitmap = new Bitmap(pbBase.Width, pbBase.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                draw(g);
            Image old = box.Image;
            box.Image = bitmap;
            if (old != null)
                old.Dispose();
        }

        #endregion
    }
}
