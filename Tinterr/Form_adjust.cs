using System;
using System.Windows.Forms;

namespace Tinterr
{
    public partial class Form_adjust : Form
    {
        // Each slider with its number box.
        private readonly TrackBar[] tracks;
        private readonly NumericUpDown[] numbers;

        public Form_adjust()
        {
            InitializeComponent();
            tracks = new[] { trackBar_saturation, trackBar_red, trackBar_green, trackBar_blue };
            numbers = new[] { numericUpDown_saturation, numericUpDown_red, numericUpDown_green, numericUpDown_blue };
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

        private void trackBar_Scroll(object sender, EventArgs e)
        {
            numbers[Array.IndexOf(tracks, sender)].Value = ((TrackBar)sender).Value;
        }

        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            tracks[Array.IndexOf(numbers, sender)].Value = (int)((NumericUpDown)sender).Value;
            Adjust();
        }
    }
}
