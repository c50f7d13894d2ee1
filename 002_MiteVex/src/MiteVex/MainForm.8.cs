using System;
using System.Globalization;
using System.Windows.Forms;
using IMU;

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
            if (_aptType != ApplicationType.Crane)
                return;
            Ask(Command.CMD_GET_CRT);
            for (int node = 1; node <= 5; node++)
                GetCraneData(node);
        }

        private void GotCraneAnswer(string value, string[] parts)
        {
            if (parts.Length < 9 || !Parser.TryParseCraneQuery(value, 0, 0, 0, 0, 0, 0, 0, 0, 0))
                return;
            double[] v = new double[9];
            for (int i = 0; i < 9; i++)
                v[i] = double.Parse(parts[i], NumberStyles.Float, provider);
            GotCraneData((int)v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], (int)v[8]);
        }

        private void ApplyCraneAnswer(Command command, string value, string[] parts, double number)
        {
            switch (command)
            {
                case Command.CMD_GET_CRN:
                    GotCraneAnswer(value, parts);
                    break;
                case Command.CMD_GET_CRT:
                    SetCheckedByTag(checkCraneMount, number == -1);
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
    }
}
