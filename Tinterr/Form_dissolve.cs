/*
 * Dialog for a dissolving keyframe between a previous and a following keyframe: each change to a
 * percentage, offset, visibility or composition box makes the owning Form_app redraw its preview
 * through UpdateDissolvePreview. The two percentages are kept summing to 100. Show the form with a
 * Form_app as Owner, since the handlers cast Owner to that type.
 */
using System;
using System.Windows.Forms;

namespace Tinterr
{
    public partial class Form_dissolve : Form
    {
        public Form_dissolve()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the partner box to the complement: 70 gives 30. The partner's handler then writes
        /// back 70, which is unchanged, so NumericUpDown raises no further event and the loop
        /// stops.
        /// </summary>
        private void numericUpDown_percentage1_ValueChanged(object sender, EventArgs e)
        {
            numericUpDown_percentage2.Value = 100 - numericUpDown_percentage1.Value;
            Form_app pb = (Form_app)Owner;
            pb.UpdateDissolvePreview();
        }

        /// <summary>
        /// Refreshes the preview only indirectly: changing the first percentage runs its handler,
        /// which redraws.
        /// </summary>
        private void numericUpDown_percentage2_ValueChanged(object sender, EventArgs e)
        {
            numericUpDown_percentage1.Value = 100 - numericUpDown_percentage2.Value;
        }

        private void checkBox_visible1_CheckedChanged(object sender, EventArgs e)
        {
            Form_app pb = (Form_app)Owner;
            pb.UpdateDissolvePreview();
        }

        private void checkBox_visible2_CheckedChanged(object sender, EventArgs e)
        {
            Form_app pb = (Form_app)Owner;
            pb.UpdateDissolvePreview();
        }

        private void numericUpDown_offsetx1_ValueChanged(object sender, EventArgs e)
        {
            Form_app pb = (Form_app)Owner;
            pb.UpdateDissolvePreview();
        }

        private void numericUpDown_offsety1_ValueChanged(object sender, EventArgs e)
        {
            Form_app pb = (Form_app)Owner;
            pb.UpdateDissolvePreview();
        }

        private void numericUpDown_offsetx2_ValueChanged(object sender, EventArgs e)
        {
            Form_app pb = (Form_app)Owner;
            pb.UpdateDissolvePreview();
        }

        private void numericUpDown_offsety2_ValueChanged(object sender, EventArgs e)
        {
            Form_app pb = (Form_app)Owner;
            pb.UpdateDissolvePreview();
        }

        private void checkBox_wholerange_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBox_mixwithgray_CheckedChanged(object sender, EventArgs e)
        {
            Form_app pb = (Form_app)Owner;
            pb.UpdateDissolvePreview();
        }
    }
}
