using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tinterr
{
    partial class Form_adjust
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label_saturation;
        public TrackBar trackBar_saturation;
        public NumericUpDown numericUpDown_saturation;
        private Label label_red;
        public TrackBar trackBar_red;
        public NumericUpDown numericUpDown_red;
        private Label label_green;
        public TrackBar trackBar_green;
        public NumericUpDown numericUpDown_green;
        private Label label_blue;
        public TrackBar trackBar_blue;
        public NumericUpDown numericUpDown_blue;
        private Button button_ok;
        private Button button_cancel;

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
            this.label_saturation = new System.Windows.Forms.Label();
            this.trackBar_saturation = new System.Windows.Forms.TrackBar();
            this.numericUpDown_saturation = new System.Windows.Forms.NumericUpDown();
            this.label_red = new System.Windows.Forms.Label();
            this.trackBar_red = new System.Windows.Forms.TrackBar();
            this.numericUpDown_red = new System.Windows.Forms.NumericUpDown();
            this.label_green = new System.Windows.Forms.Label();
            this.trackBar_green = new System.Windows.Forms.TrackBar();
            this.numericUpDown_green = new System.Windows.Forms.NumericUpDown();
            this.label_blue = new System.Windows.Forms.Label();
            this.trackBar_blue = new System.Windows.Forms.TrackBar();
            this.numericUpDown_blue = new System.Windows.Forms.NumericUpDown();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_saturation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_saturation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_red)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_red)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_green)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_green)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_blue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blue)).BeginInit();
            this.SuspendLayout();
            // 
            // label_saturation
            // 
            this.label_saturation.AutoSize = true;
            this.label_saturation.Location = new System.Drawing.Point(12, 16);
            this.label_saturation.Name = "label_saturation";
            this.label_saturation.TabIndex = 0;
            this.label_saturation.Text = "Saturation";
            // 
            // trackBar_saturation
            // 
            this.trackBar_saturation.AutoSize = false;
            this.trackBar_saturation.Location = new System.Drawing.Point(80, 12);
            this.trackBar_saturation.Maximum = 20;
            this.trackBar_saturation.Minimum = -20;
            this.trackBar_saturation.Name = "trackBar_saturation";
            this.trackBar_saturation.Size = new System.Drawing.Size(200, 24);
            this.trackBar_saturation.TabIndex = 1;
            this.trackBar_saturation.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_saturation.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // numericUpDown_saturation
            // 
            this.numericUpDown_saturation.Location = new System.Drawing.Point(290, 12);
            this.numericUpDown_saturation.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDown_saturation.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.numericUpDown_saturation.Name = "numericUpDown_saturation";
            this.numericUpDown_saturation.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown_saturation.TabIndex = 2;
            this.numericUpDown_saturation.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label_red
            // 
            this.label_red.AutoSize = true;
            this.label_red.Location = new System.Drawing.Point(12, 52);
            this.label_red.Name = "label_red";
            this.label_red.TabIndex = 3;
            this.label_red.Text = "Red";
            // 
            // trackBar_red
            // 
            this.trackBar_red.AutoSize = false;
            this.trackBar_red.Location = new System.Drawing.Point(80, 48);
            this.trackBar_red.Maximum = 127;
            this.trackBar_red.Minimum = -127;
            this.trackBar_red.Name = "trackBar_red";
            this.trackBar_red.Size = new System.Drawing.Size(200, 24);
            this.trackBar_red.TabIndex = 4;
            this.trackBar_red.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_red.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // numericUpDown_red
            // 
            this.numericUpDown_red.Location = new System.Drawing.Point(290, 48);
            this.numericUpDown_red.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.numericUpDown_red.Minimum = new decimal(new int[] {
            127,
            0,
            0,
            -2147483648});
            this.numericUpDown_red.Name = "numericUpDown_red";
            this.numericUpDown_red.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown_red.TabIndex = 5;
            this.numericUpDown_red.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label_green
            // 
            this.label_green.AutoSize = true;
            this.label_green.Location = new System.Drawing.Point(12, 88);
            this.label_green.Name = "label_green";
            this.label_green.TabIndex = 6;
            this.label_green.Text = "Green";
            // 
            // trackBar_green
            // 
            this.trackBar_green.AutoSize = false;
            this.trackBar_green.Location = new System.Drawing.Point(80, 84);
            this.trackBar_green.Maximum = 127;
            this.trackBar_green.Minimum = -127;
            this.trackBar_green.Name = "trackBar_green";
            this.trackBar_green.Size = new System.Drawing.Size(200, 24);
            this.trackBar_green.TabIndex = 7;
            this.trackBar_green.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_green.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // numericUpDown_green
            // 
            this.numericUpDown_green.Location = new System.Drawing.Point(290, 84);
            this.numericUpDown_green.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.numericUpDown_green.Minimum = new decimal(new int[] {
            127,
            0,
            0,
            -2147483648});
            this.numericUpDown_green.Name = "numericUpDown_green";
            this.numericUpDown_green.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown_green.TabIndex = 8;
            this.numericUpDown_green.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label_blue
            // 
            this.label_blue.AutoSize = true;
            this.label_blue.Location = new System.Drawing.Point(12, 124);
            this.label_blue.Name = "label_blue";
            this.label_blue.TabIndex = 9;
            this.label_blue.Text = "Blue";
            // 
            // trackBar_blue
            // 
            this.trackBar_blue.AutoSize = false;
            this.trackBar_blue.Location = new System.Drawing.Point(80, 120);
            this.trackBar_blue.Maximum = 127;
            this.trackBar_blue.Minimum = -127;
            this.trackBar_blue.Name = "trackBar_blue";
            this.trackBar_blue.Size = new System.Drawing.Size(200, 24);
            this.trackBar_blue.TabIndex = 10;
            this.trackBar_blue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_blue.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // numericUpDown_blue
            // 
            this.numericUpDown_blue.Location = new System.Drawing.Point(290, 120);
            this.numericUpDown_blue.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.numericUpDown_blue.Minimum = new decimal(new int[] {
            127,
            0,
            0,
            -2147483648});
            this.numericUpDown_blue.Name = "numericUpDown_blue";
            this.numericUpDown_blue.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown_blue.TabIndex = 11;
            this.numericUpDown_blue.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // button_ok
            // 
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok.Location = new System.Drawing.Point(80, 160);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(110, 23);
            this.button_ok.TabIndex = 12;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(230, 160);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(110, 23);
            this.button_cancel.TabIndex = 13;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // Form_adjust
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(356, 195);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.numericUpDown_blue);
            this.Controls.Add(this.trackBar_blue);
            this.Controls.Add(this.label_blue);
            this.Controls.Add(this.numericUpDown_green);
            this.Controls.Add(this.trackBar_green);
            this.Controls.Add(this.label_green);
            this.Controls.Add(this.numericUpDown_red);
            this.Controls.Add(this.trackBar_red);
            this.Controls.Add(this.label_red);
            this.Controls.Add(this.numericUpDown_saturation);
            this.Controls.Add(this.trackBar_saturation);
            this.Controls.Add(this.label_saturation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_adjust";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Adjust the local mask";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_blue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_green)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_green)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_red)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_red)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_saturation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_saturation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
