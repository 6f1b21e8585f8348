using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tinterr
{
    partial class Form_logframes
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public TextBox textBox_log;
        public Button button_close;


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
            this.textBox_log = new System.Windows.Forms.TextBox();
            this.button_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox_log
            // 
            this.textBox_log.AcceptsReturn = true;
            this.textBox_log.AcceptsTab = true;
            this.textBox_log.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.textBox_log.Font = new Font("Consolas", 8.142858F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.textBox_log.Location = new Point(8, 8);
            this.textBox_log.Multiline = true;
            this.textBox_log.Name = "textBox_log";
            this.textBox_log.ReadOnly = true;
            this.textBox_log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_log.Size = new Size(690, 542);
            this.textBox_log.TabIndex = 1;
            // 
            // button_close
            // 
            this.button_close.Anchor = AnchorStyles.Bottom;
            this.button_close.Location = new Point(307, 559);
            this.button_close.Name = "button_close";
            this.button_close.Size = new Size(98, 30);
            this.button_close.TabIndex = 5;
            this.button_close.Text = "Close";
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new EventHandler(this.button_close_Click);
            this.button_close.KeyPress += new KeyPressEventHandler(this.button_close_KeyPress);
            // 
            // Form_logframes
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(704, 601);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.textBox_log);
            this.Name = "Form_logframes";
            this.Text = "Event Log";
            this.Activated += new EventHandler(this.Form_log_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
