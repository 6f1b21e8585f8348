using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tinterr
{
    partial class Form_dissolve
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label label_percentage1;
        private Label offsetx1;
        private Label offsety1;
        private Label label_visible1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        public CheckBox checkBox_wholerange;
        private Label label_percentage2;
        private Label label4;
        private Label label_offsetx2;
        private Label label_offsety2;
        public NumericUpDown numericUpDown_percentage1;
        public NumericUpDown numericUpDown_offsetx1;
        public NumericUpDown numericUpDown_offsety1;
        public NumericUpDown numericUpDown_offsety2;
        public NumericUpDown numericUpDown_offsetx2;
        public Label label_keyframe1;
        public Label label_kayframeid1;
        private Button button_ok;
        private Button button_cancel;
        public Label label_keyframe2;
        public Label label_kayframeid2;
        public NumericUpDown numericUpDown_percentage2;
        public CheckBox checkBox_visible1;
        public CheckBox checkBox_visible2;
        public CheckBox checkBox_mixwithgray;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_keyframe1 = new System.Windows.Forms.Label();
            this.numericUpDown_percentage1 = new System.Windows.Forms.NumericUpDown();
            this.label_percentage1 = new System.Windows.Forms.Label();
            this.offsetx1 = new System.Windows.Forms.Label();
            this.numericUpDown_offsetx1 = new System.Windows.Forms.NumericUpDown();
            this.label_kayframeid1 = new System.Windows.Forms.Label();
            this.offsety1 = new System.Windows.Forms.Label();
            this.numericUpDown_offsety1 = new System.Windows.Forms.NumericUpDown();
            this.label_visible1 = new System.Windows.Forms.Label();
            this.checkBox_visible1 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label_keyframe2 = new System.Windows.Forms.Label();
            this.checkBox_visible2 = new System.Windows.Forms.CheckBox();
            this.label_kayframeid2 = new System.Windows.Forms.Label();
            this.numericUpDown_offsety2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_percentage2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_offsetx2 = new System.Windows.Forms.NumericUpDown();
            this.label_percentage2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label_offsetx2 = new System.Windows.Forms.Label();
            this.label_offsety2 = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.checkBox_wholerange = new System.Windows.Forms.CheckBox();
            this.checkBox_mixwithgray = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_percentage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_offsetx1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_offsety1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_offsety2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_percentage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_offsetx2)).BeginInit();
            this.SuspendLayout();
            // 
            // label_keyframe1
            // 
            this.label_keyframe1.AutoSize = true;
            this.label_keyframe1.Location = new System.Drawing.Point(6, 26);
            this.label_keyframe1.Name = "label_keyframe1";
            this.label_keyframe1.Size = new System.Drawing.Size(51, 13);
            this.label_keyframe1.TabIndex = 0;
            this.label_keyframe1.Text = "Keyframe";
            // 
            // numericUpDown_percentage1
            // 
            this.numericUpDown_percentage1.Location = new System.Drawing.Point(74, 50);
            this.numericUpDown_percentage1.Name = "numericUpDown_percentage1";
            this.numericUpDown_percentage1.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_percentage1.TabIndex = 3;
            this.numericUpDown_percentage1.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown_percentage1.ValueChanged += new System.EventHandler(this.numericUpDown_percentage1_ValueChanged);
            // 
            // label_percentage1
            // 
            this.label_percentage1.AutoSize = true;
            this.label_percentage1.Location = new System.Drawing.Point(6, 52);
            this.label_percentage1.Name = "label_percentage1";
            this.label_percentage1.Size = new System.Drawing.Size(62, 13);
            this.label_percentage1.TabIndex = 2;
            this.label_percentage1.Text = "Percentage";
            // 
            // offsetx1
            // 
            this.offsetx1.AutoSize = true;
            this.offsetx1.Location = new System.Drawing.Point(6, 78);
            this.offsetx1.Name = "offsetx1";
            this.offsetx1.Size = new System.Drawing.Size(45, 13);
            this.offsetx1.TabIndex = 3;
            this.offsetx1.Text = "Offset X";
            // 
            // numericUpDown_offsetx1
            // 
            this.numericUpDown_offsetx1.Location = new System.Drawing.Point(74, 76);
            this.numericUpDown_offsetx1.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_offsetx1.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.numericUpDown_offsetx1.Name = "numericUpDown_offsetx1";
            this.numericUpDown_offsetx1.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_offsetx1.TabIndex = 4;
            this.numericUpDown_offsetx1.ValueChanged += new System.EventHandler(this.numericUpDown_offsetx1_ValueChanged);
            // 
            // label_kayframeid1
            // 
            this.label_kayframeid1.AutoSize = true;
            this.label_kayframeid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label_kayframeid1.Location = new System.Drawing.Point(71, 26);
            this.label_kayframeid1.Name = "label_kayframeid1";
            this.label_kayframeid1.Size = new System.Drawing.Size(49, 13);
            this.label_kayframeid1.TabIndex = 0;
            this.label_kayframeid1.Text = "000000";
            // 
            // offsety1
            // 
            this.offsety1.AutoSize = true;
            this.offsety1.Location = new System.Drawing.Point(6, 104);
            this.offsety1.Name = "offsety1";
            this.offsety1.Size = new System.Drawing.Size(45, 13);
            this.offsety1.TabIndex = 3;
            this.offsety1.Text = "Offset Y";
            // 
            // numericUpDown_offsety1
            // 
            this.numericUpDown_offsety1.Location = new System.Drawing.Point(74, 102);
            this.numericUpDown_offsety1.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_offsety1.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.numericUpDown_offsety1.Name = "numericUpDown_offsety1";
            this.numericUpDown_offsety1.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_offsety1.TabIndex = 5;
            this.numericUpDown_offsety1.ValueChanged += new System.EventHandler(this.numericUpDown_offsety1_ValueChanged);
            // 
            // label_visible1
            // 
            this.label_visible1.AutoSize = true;
            this.label_visible1.Location = new System.Drawing.Point(6, 128);
            this.label_visible1.Name = "label_visible1";
            this.label_visible1.Size = new System.Drawing.Size(37, 13);
            this.label_visible1.TabIndex = 3;
            this.label_visible1.Text = "Visible";
            // 
            // checkBox_visible1
            // 
            this.checkBox_visible1.AutoSize = true;
            this.checkBox_visible1.Checked = true;
            this.checkBox_visible1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_visible1.Location = new System.Drawing.Point(74, 128);
            this.checkBox_visible1.Name = "checkBox_visible1";
            this.checkBox_visible1.Size = new System.Drawing.Size(15, 14);
            this.checkBox_visible1.TabIndex = 6;
            this.checkBox_visible1.UseVisualStyleBackColor = true;
            this.checkBox_visible1.CheckedChanged += new System.EventHandler(this.checkBox_visible1_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label_keyframe1);
            this.groupBox1.Controls.Add(this.checkBox_visible1);
            this.groupBox1.Controls.Add(this.label_kayframeid1);
            this.groupBox1.Controls.Add(this.numericUpDown_offsety1);
            this.groupBox1.Controls.Add(this.numericUpDown_percentage1);
            this.groupBox1.Controls.Add(this.numericUpDown_offsetx1);
            this.groupBox1.Controls.Add(this.label_percentage1);
            this.groupBox1.Controls.Add(this.label_visible1);
            this.groupBox1.Controls.Add(this.offsetx1);
            this.groupBox1.Controls.Add(this.offsety1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 13, 3, 3);
            this.groupBox1.Size = new System.Drawing.Size(128, 153);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Previous keyframe";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label_keyframe2);
            this.groupBox2.Controls.Add(this.checkBox_visible2);
            this.groupBox2.Controls.Add(this.label_kayframeid2);
            this.groupBox2.Controls.Add(this.numericUpDown_offsety2);
            this.groupBox2.Controls.Add(this.numericUpDown_percentage2);
            this.groupBox2.Controls.Add(this.numericUpDown_offsetx2);
            this.groupBox2.Controls.Add(this.label_percentage2);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label_offsetx2);
            this.groupBox2.Controls.Add(this.label_offsety2);
            this.groupBox2.Location = new System.Drawing.Point(146, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 13, 3, 3);
            this.groupBox2.Size = new System.Drawing.Size(128, 153);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Following keyframe";
            // 
            // label_keyframe2
            // 
            this.label_keyframe2.AutoSize = true;
            this.label_keyframe2.Location = new System.Drawing.Point(6, 26);
            this.label_keyframe2.Name = "label_keyframe2";
            this.label_keyframe2.Size = new System.Drawing.Size(51, 13);
            this.label_keyframe2.TabIndex = 0;
            this.label_keyframe2.Text = "Keyframe";
            // 
            // checkBox_visible2
            // 
            this.checkBox_visible2.AutoSize = true;
            this.checkBox_visible2.Checked = true;
            this.checkBox_visible2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_visible2.Location = new System.Drawing.Point(74, 128);
            this.checkBox_visible2.Name = "checkBox_visible2";
            this.checkBox_visible2.Size = new System.Drawing.Size(15, 14);
            this.checkBox_visible2.TabIndex = 10;
            this.checkBox_visible2.UseVisualStyleBackColor = true;
            this.checkBox_visible2.CheckedChanged += new System.EventHandler(this.checkBox_visible2_CheckedChanged);
            // 
            // label_kayframeid2
            // 
            this.label_kayframeid2.AutoSize = true;
            this.label_kayframeid2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label_kayframeid2.Location = new System.Drawing.Point(71, 26);
            this.label_kayframeid2.Name = "label_kayframeid2";
            this.label_kayframeid2.Size = new System.Drawing.Size(49, 13);
            this.label_kayframeid2.TabIndex = 0;
            this.label_kayframeid2.Text = "000000";
            // 
            // numericUpDown_offsety2
            // 
            this.numericUpDown_offsety2.Location = new System.Drawing.Point(74, 102);
            this.numericUpDown_offsety2.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_offsety2.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.numericUpDown_offsety2.Name = "numericUpDown_offsety2";
            this.numericUpDown_offsety2.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_offsety2.TabIndex = 9;
            this.numericUpDown_offsety2.ValueChanged += new System.EventHandler(this.numericUpDown_offsety2_ValueChanged);
            // 
            // numericUpDown_percentage2
            // 
            this.numericUpDown_percentage2.Location = new System.Drawing.Point(74, 50);
            this.numericUpDown_percentage2.Name = "numericUpDown_percentage2";
            this.numericUpDown_percentage2.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_percentage2.TabIndex = 7;
            this.numericUpDown_percentage2.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown_percentage2.ValueChanged += new System.EventHandler(this.numericUpDown_percentage2_ValueChanged);
            // 
            // numericUpDown_offsetx2
            // 
            this.numericUpDown_offsetx2.Location = new System.Drawing.Point(74, 76);
            this.numericUpDown_offsetx2.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_offsetx2.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.numericUpDown_offsetx2.Name = "numericUpDown_offsetx2";
            this.numericUpDown_offsetx2.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_offsetx2.TabIndex = 8;
            this.numericUpDown_offsetx2.ValueChanged += new System.EventHandler(this.numericUpDown_offsetx2_ValueChanged);
            // 
            // label_percentage2
            // 
            this.label_percentage2.AutoSize = true;
            this.label_percentage2.Location = new System.Drawing.Point(6, 52);
            this.label_percentage2.Name = "label_percentage2";
            this.label_percentage2.Size = new System.Drawing.Size(62, 13);
            this.label_percentage2.TabIndex = 2;
            this.label_percentage2.Text = "Percentage";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Visible";
            // 
            // label_offsetx2
            // 
            this.label_offsetx2.AutoSize = true;
            this.label_offsetx2.Location = new System.Drawing.Point(6, 78);
            this.label_offsetx2.Name = "label_offsetx2";
            this.label_offsetx2.Size = new System.Drawing.Size(45, 13);
            this.label_offsetx2.TabIndex = 3;
            this.label_offsetx2.Text = "Offset X";
            // 
            // label_offsety2
            // 
            this.label_offsety2.AutoSize = true;
            this.label_offsety2.Location = new System.Drawing.Point(6, 104);
            this.label_offsety2.Name = "label_offsety2";
            this.label_offsety2.Size = new System.Drawing.Size(45, 13);
            this.label_offsety2.TabIndex = 3;
            this.label_offsety2.Text = "Offset Y";
            // 
            // button_ok
            // 
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok.Location = new System.Drawing.Point(21, 217);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(110, 23);
            this.button_ok.TabIndex = 1;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(155, 217);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(110, 23);
            this.button_cancel.TabIndex = 2;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // checkBox_wholerange
            // 
            this.checkBox_wholerange.AutoSize = true;
            this.checkBox_wholerange.Location = new System.Drawing.Point(21, 194);
            this.checkBox_wholerange.Name = "checkBox_wholerange";
            this.checkBox_wholerange.Size = new System.Drawing.Size(163, 17);
            this.checkBox_wholerange.TabIndex = 7;
            this.checkBox_wholerange.Text = "Fill the whole range of frames";
            this.checkBox_wholerange.UseVisualStyleBackColor = true;
            this.checkBox_wholerange.CheckedChanged += new System.EventHandler(this.checkBox_wholerange_CheckedChanged);
            // 
            // checkBox_mixwithgray
            // 
            this.checkBox_mixwithgray.AutoSize = true;
            this.checkBox_mixwithgray.Checked = true;
            this.checkBox_mixwithgray.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_mixwithgray.Location = new System.Drawing.Point(21, 171);
            this.checkBox_mixwithgray.Name = "checkBox_mixwithgray";
            this.checkBox_mixwithgray.Size = new System.Drawing.Size(159, 17);
            this.checkBox_mixwithgray.TabIndex = 7;
            this.checkBox_mixwithgray.Text = "Display the final composition";
            this.checkBox_mixwithgray.UseVisualStyleBackColor = true;
            this.checkBox_mixwithgray.CheckedChanged += new System.EventHandler(this.checkBox_mixwithgray_CheckedChanged);
            // 
            // Form_dissolve
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(286, 253);
            this.Controls.Add(this.checkBox_mixwithgray);
            this.Controls.Add(this.checkBox_wholerange);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "Form_dissolve";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Create a new dissolving keyframe";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_percentage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_offsetx1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_offsety1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_offsety2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_percentage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_offsetx2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
