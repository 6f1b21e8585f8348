using System;
using System.Windows.Forms;

namespace Tinterr
{
    public partial class Form_adjust : Form
    {
        public Form_adjust()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Recomputes the owner's local mask from the copy taken when the dialog opened. Saturation
        /// runs from -20 (gray) to 20, each colour curve from -127 to 127; 0 leaves it as it was.
        /// Requires the dialog to be shown with a Form_app owner.
        /// </summary>
        private void Adjust()
        {
            ((Form_app)Owner).AdjustBitmap((int)numericUpDown_saturation.Value, (int)numericUpDown_red.Value,
                (int)numericUpDown_green.Value, (int)numericUpDown_blue.Value);
        }

        private void trackBar_saturation_Scroll(object sender, EventArgs e)
        {
            numericUpDown_saturation.Value = trackBar_saturation.Value;
        }

        private void numericUpDown_saturation_ValueChanged(object sender, EventArgs e)
        {
            trackBar_saturation.Value = (int)numericUpDown_saturation.Value;
            Adjust();
        }

        private void trackBar_red_Scroll(object sender, EventArgs e)
        {
            numericUpDown_red.Value = trackBar_red.Value;
        }

        private void numericUpDown_red_ValueChanged(object sender, EventArgs e)
        {
            trackBar_red.Value = (int)numericUpDown_red.Value;
            Adjust();
        }

        private void trackBar_green_Scroll(object sender, EventArgs e)
        {
            numericUpDown_green.Value = trackBar_green.Value;
        }

        private void numericUpDown_green_ValueChanged(object sender, EventArgs e)
        {
            trackBar_green.Value = (int)numericUpDown_green.Value;
            Adjust();
        }

        private void trackBar_blue_Scroll(object sender, EventArgs e)
        {
            numericUpDown_blue.Value = trackBar_blue.Value;
        }

        private void numericUpDown_blue_ValueChanged(object sender, EventArgs e)
        {
            trackBar_blue.Value = (int)numericUpDown_blue.Value;
            Adjust();
        }
    }
}
