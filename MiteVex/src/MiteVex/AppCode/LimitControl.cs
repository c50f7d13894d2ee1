/*
 * Keeps a committed max/min pair behind two text boxes that use the invariant culture. The text is
 * checked only when a field loses focus or Enter is pressed. Valid text updates the pair and
 * raises ValueChanged; invalid text brings back the last accepted values. SetValues writes both
 * fields without raising the event.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MiteVex
{
    /// <summary>
    /// Two fields for a chart's upper and lower limit. ValueChanged is raised when the user enters
    /// a new number in either of them.
    /// </summary>
    public class LimitControl : UserControl
    {
        private readonly TextBox textMax = new TextBox();
        private readonly TextBox textMin = new TextBox();
        /// <summary>
        /// These hold the last accepted limits and are both 0 until SetValues or a valid entry, so
        /// a rejected first entry restores 0 and 0.
        /// </summary>
        private double _max, _min;

        public event EventHandler ValueChanged;

        public LimitControl()
        {
            Label labelMax = new Label { Text = "Max", AutoSize = true, Left = 0, Top = 4 };
            Label labelMin = new Label { Text = "Min", AutoSize = true, Left = 110, Top = 4 };
            textMax.SetBounds(35, 0, 65, 20);
            textMin.SetBounds(145, 0, 65, 20);
            textMax.Leave += Field_Leave;
            textMin.Leave += Field_Leave;
            textMax.KeyDown += Field_KeyDown;
            textMin.KeyDown += Field_KeyDown;
            Controls.AddRange(new Control[] { labelMax, textMax, labelMin, textMin });
            Size = new System.Drawing.Size(215, 24);
        }

        public double ValueMax { get { return _max; } }

        public double ValueMin { get { return _min; } }

        public void SetValues(double max, double min)
        {
            _max = max;
            _min = min;
            textMax.Text = max.ToString(CultureInfo.InvariantCulture);
            textMin.Text = min.ToString(CultureInfo.InvariantCulture);
        }

        private void Field_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                Field_Leave(sender, e);
        }

        private void Field_Leave(object sender, EventArgs e)
        {
            double max, min;
            // Both fields must parse with '.' as the decimal point, and max must be strictly above
            // min; for example, max 5 and min 5 fail and both fields revert.
            if (!double.TryParse(textMax.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out max)
                || !double.TryParse(textMin.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out min)
                || max <= min)
            {
                SetValues(_max, _min);
                return;
            }
            // Only a real change raises ValueChanged, so leaving an unedited field, or pressing
            // Enter and then leaving the field, fires nothing.
            if (max == _max && min == _min)
                return;
            SetValues(max, min);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }
}
