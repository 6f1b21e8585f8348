namespace Tinterr
{
    partial class Form_settings
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.NumericUpDown numericUpDown_tcount;
        private System.Windows.Forms.Label label_tcount;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label_grayscale;
        private System.Windows.Forms.Label label_tpng;
        private System.Windows.Forms.Label label_master;
        private System.Windows.Forms.Label label_mask;
        private System.Windows.Forms.Label label_coloured;
        public System.Windows.Forms.TextBox textBox_grayscalepath;
        public System.Windows.Forms.TextBox textBox_tpngpath;
        public System.Windows.Forms.TextBox textBox_masterpath;
        public System.Windows.Forms.TextBox textBox_maskpath;
        public System.Windows.Forms.TextBox textBox_colouredpath;
        private System.Windows.Forms.Label label_blended;
        public System.Windows.Forms.TextBox textBox_blendedpath;
        public System.Windows.Forms.CheckBox checkBox_renderblended;
        public System.Windows.Forms.CheckBox checkBox_rendercoloured;
        public System.Windows.Forms.TextBox textBox_projectpath;
        private System.Windows.Forms.Label label_project;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        public System.Windows.Forms.Button button_browse;
        private System.Windows.Forms.Label label_log;
        public System.Windows.Forms.TextBox textBox_logpath;
        public System.Windows.Forms.CheckBox checkBox_savelog;
        private System.Windows.Forms.Label label_worklog;
        public System.Windows.Forms.TextBox textBox_worklogpath;
        public System.Windows.Forms.CheckBox checkBox_saveworklog;
        private System.Windows.Forms.Label label_filecount_translation;
        private System.Windows.Forms.Label label_filecount_master;
        private System.Windows.Forms.Label label_filecount_mask;
        public System.Windows.Forms.Button button_cleanup4;
        private System.Windows.Forms.Label label_filecount_blend;
        private System.Windows.Forms.Label label_filecount_coloured;
        private System.Windows.Forms.Label label_filecount_gray;
        private System.Windows.Forms.GroupBox groupBox_logs;
        private System.Windows.Forms.GroupBox groupBox_paths;
        private System.Windows.Forms.Label label_filesize_coloured;
        private System.Windows.Forms.Label label_filesize_blend;
        private System.Windows.Forms.Label label_filesize_mask;
        private System.Windows.Forms.Label label_filesize_translation;
        private System.Windows.Forms.Label label_filesize_master;
        private System.Windows.Forms.Label label_filesize_gray;
        private System.Windows.Forms.ToolTip toolTipSettings;
        public System.Windows.Forms.Button button_cleanup6;
        private System.Windows.Forms.Label label_fcount;
        public System.Windows.Forms.NumericUpDown numericUpDown_fcount;
        private System.Windows.Forms.GroupBox groupBox_morphing;
        private System.Windows.Forms.Label label_filecount_snapshots;
        public System.Windows.Forms.CheckBox checkBox_savesnapshots;
        public System.Windows.Forms.TextBox textBox_snapspath;
        private System.Windows.Forms.Label label_snapshots;
        private System.Windows.Forms.Label label_filesize_snapshots;
        private System.Windows.Forms.Label label_depth;
        public System.Windows.Forms.TextBox textBox_depthmappath;
        private System.Windows.Forms.Label label_filecount_depth;
        private System.Windows.Forms.Label label_filesize_depth;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_settings));
            this.numericUpDown_tcount = new System.Windows.Forms.NumericUpDown();
            this.label_tcount = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label_grayscale = new System.Windows.Forms.Label();
            this.textBox_grayscalepath = new System.Windows.Forms.TextBox();
            this.label_tpng = new System.Windows.Forms.Label();
            this.textBox_tpngpath = new System.Windows.Forms.TextBox();
            this.label_master = new System.Windows.Forms.Label();
            this.label_mask = new System.Windows.Forms.Label();
            this.label_coloured = new System.Windows.Forms.Label();
            this.textBox_masterpath = new System.Windows.Forms.TextBox();
            this.textBox_maskpath = new System.Windows.Forms.TextBox();
            this.textBox_colouredpath = new System.Windows.Forms.TextBox();
            this.label_blended = new System.Windows.Forms.Label();
            this.textBox_blendedpath = new System.Windows.Forms.TextBox();
            this.checkBox_renderblended = new System.Windows.Forms.CheckBox();
            this.checkBox_rendercoloured = new System.Windows.Forms.CheckBox();
            this.textBox_projectpath = new System.Windows.Forms.TextBox();
            this.label_project = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.button_browse = new System.Windows.Forms.Button();
            this.label_log = new System.Windows.Forms.Label();
            this.textBox_logpath = new System.Windows.Forms.TextBox();
            this.checkBox_savelog = new System.Windows.Forms.CheckBox();
            this.label_worklog = new System.Windows.Forms.Label();
            this.textBox_worklogpath = new System.Windows.Forms.TextBox();
            this.checkBox_saveworklog = new System.Windows.Forms.CheckBox();
            this.label_filecount_translation = new System.Windows.Forms.Label();
            this.label_filecount_master = new System.Windows.Forms.Label();
            this.label_filecount_mask = new System.Windows.Forms.Label();
            this.button_cleanup4 = new System.Windows.Forms.Button();
            this.label_filecount_blend = new System.Windows.Forms.Label();
            this.label_filecount_coloured = new System.Windows.Forms.Label();
            this.label_filecount_gray = new System.Windows.Forms.Label();
            this.groupBox_logs = new System.Windows.Forms.GroupBox();
            this.groupBox_paths = new System.Windows.Forms.GroupBox();
            this.label_depth = new System.Windows.Forms.Label();
            this.label_filecount_snapshots = new System.Windows.Forms.Label();
            this.textBox_depthmappath = new System.Windows.Forms.TextBox();
            this.checkBox_savesnapshots = new System.Windows.Forms.CheckBox();
            this.textBox_snapspath = new System.Windows.Forms.TextBox();
            this.label_filecount_depth = new System.Windows.Forms.Label();
            this.label_snapshots = new System.Windows.Forms.Label();
            this.label_filesize_snapshots = new System.Windows.Forms.Label();
            this.label_filesize_coloured = new System.Windows.Forms.Label();
            this.label_filesize_blend = new System.Windows.Forms.Label();
            this.label_filesize_mask = new System.Windows.Forms.Label();
            this.label_filesize_translation = new System.Windows.Forms.Label();
            this.label_filesize_depth = new System.Windows.Forms.Label();
            this.label_filesize_master = new System.Windows.Forms.Label();
            this.label_filesize_gray = new System.Windows.Forms.Label();
            this.button_cleanup6 = new System.Windows.Forms.Button();
            this.toolTipSettings = new System.Windows.Forms.ToolTip(this.components);
            this.numericUpDown_fcount = new System.Windows.Forms.NumericUpDown();
            this.label_fcount = new System.Windows.Forms.Label();
            this.groupBox_morphing = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tcount)).BeginInit();
            this.groupBox_logs.SuspendLayout();
            this.groupBox_paths.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_fcount)).BeginInit();
            this.groupBox_morphing.SuspendLayout();
            this.SuspendLayout();
            // 
            // numericUpDown_tcount
            // 
            this.numericUpDown_tcount.Location = new System.Drawing.Point(393, 21);
            this.numericUpDown_tcount.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDown_tcount.Name = "numericUpDown_tcount";
            this.numericUpDown_tcount.Size = new System.Drawing.Size(49, 20);
            this.numericUpDown_tcount.TabIndex = 3;
            this.toolTipSettings.SetToolTip(this.numericUpDown_tcount, resources.GetString("numericUpDown_tcount.ToolTip"));
            // 
            // label_tcount
            // 
            this.label_tcount.AutoSize = true;
            this.label_tcount.Location = new System.Drawing.Point(267, 23);
            this.label_tcount.Name = "label_tcount";
            this.label_tcount.Size = new System.Drawing.Size(106, 13);
            this.label_tcount.TabIndex = 1;
            this.label_tcount.Text = "Limitation of distance";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(148, 557);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 41;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(266, 557);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 42;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label_grayscale
            // 
            this.label_grayscale.AutoSize = true;
            this.label_grayscale.Location = new System.Drawing.Point(11, 50);
            this.label_grayscale.Name = "label_grayscale";
            this.label_grayscale.Size = new System.Drawing.Size(78, 13);
            this.label_grayscale.TabIndex = 5;
            this.label_grayscale.Text = "Grayscale path";
            // 
            // textBox_grayscalepath
            // 
            this.textBox_grayscalepath.Location = new System.Drawing.Point(137, 48);
            this.textBox_grayscalepath.Name = "textBox_grayscalepath";
            this.textBox_grayscalepath.ReadOnly = true;
            this.textBox_grayscalepath.Size = new System.Drawing.Size(233, 20);
            this.textBox_grayscalepath.TabIndex = 12;
            // 
            // label_tpng
            // 
            this.label_tpng.AutoSize = true;
            this.label_tpng.Location = new System.Drawing.Point(10, 131);
            this.label_tpng.Name = "label_tpng";
            this.label_tpng.Size = new System.Drawing.Size(88, 13);
            this.label_tpng.TabIndex = 7;
            this.label_tpng.Text = "Translations path";
            // 
            // textBox_tpngpath
            // 
            this.textBox_tpngpath.Location = new System.Drawing.Point(136, 128);
            this.textBox_tpngpath.Name = "textBox_tpngpath";
            this.textBox_tpngpath.ReadOnly = true;
            this.textBox_tpngpath.Size = new System.Drawing.Size(233, 20);
            this.textBox_tpngpath.TabIndex = 14;
            // 
            // label_master
            // 
            this.label_master.AutoSize = true;
            this.label_master.Location = new System.Drawing.Point(10, 171);
            this.label_master.Name = "label_master";
            this.label_master.Size = new System.Drawing.Size(100, 13);
            this.label_master.TabIndex = 9;
            this.label_master.Text = "Colour masters path";
            // 
            // label_mask
            // 
            this.label_mask.AutoSize = true;
            this.label_mask.Location = new System.Drawing.Point(10, 251);
            this.label_mask.Name = "label_mask";
            this.label_mask.Size = new System.Drawing.Size(94, 13);
            this.label_mask.TabIndex = 10;
            this.label_mask.Text = "Colour masks path";
            // 
            // label_coloured
            // 
            this.label_coloured.AutoSize = true;
            this.label_coloured.Location = new System.Drawing.Point(10, 331);
            this.label_coloured.Name = "label_coloured";
            this.label_coloured.Size = new System.Drawing.Size(73, 13);
            this.label_coloured.TabIndex = 11;
            this.label_coloured.Text = "Coloured path";
            // 
            // textBox_masterpath
            // 
            this.textBox_masterpath.Location = new System.Drawing.Point(136, 168);
            this.textBox_masterpath.Name = "textBox_masterpath";
            this.textBox_masterpath.ReadOnly = true;
            this.textBox_masterpath.Size = new System.Drawing.Size(233, 20);
            this.textBox_masterpath.TabIndex = 16;
            // 
            // textBox_maskpath
            // 
            this.textBox_maskpath.Location = new System.Drawing.Point(134, 248);
            this.textBox_maskpath.Name = "textBox_maskpath";
            this.textBox_maskpath.ReadOnly = true;
            this.textBox_maskpath.Size = new System.Drawing.Size(233, 20);
            this.textBox_maskpath.TabIndex = 17;
            // 
            // textBox_colouredpath
            // 
            this.textBox_colouredpath.Location = new System.Drawing.Point(135, 328);
            this.textBox_colouredpath.Name = "textBox_colouredpath";
            this.textBox_colouredpath.ReadOnly = true;
            this.textBox_colouredpath.Size = new System.Drawing.Size(233, 20);
            this.textBox_colouredpath.TabIndex = 21;
            // 
            // label_blended
            // 
            this.label_blended.AutoSize = true;
            this.label_blended.Location = new System.Drawing.Point(10, 291);
            this.label_blended.Name = "label_blended";
            this.label_blended.Size = new System.Drawing.Size(103, 13);
            this.label_blended.TabIndex = 11;
            this.label_blended.Text = "Blended masks path";
            // 
            // textBox_blendedpath
            // 
            this.textBox_blendedpath.Location = new System.Drawing.Point(134, 288);
            this.textBox_blendedpath.Name = "textBox_blendedpath";
            this.textBox_blendedpath.ReadOnly = true;
            this.textBox_blendedpath.Size = new System.Drawing.Size(233, 20);
            this.textBox_blendedpath.TabIndex = 19;
            // 
            // checkBox_renderblended
            // 
            this.checkBox_renderblended.AutoSize = true;
            this.checkBox_renderblended.Location = new System.Drawing.Point(378, 291);
            this.checkBox_renderblended.Margin = new System.Windows.Forms.Padding(2);
            this.checkBox_renderblended.Name = "checkBox_renderblended";
            this.checkBox_renderblended.Size = new System.Drawing.Size(56, 17);
            this.checkBox_renderblended.TabIndex = 20;
            this.checkBox_renderblended.Text = "render";
            this.checkBox_renderblended.UseVisualStyleBackColor = true;
            // 
            // checkBox_rendercoloured
            // 
            this.checkBox_rendercoloured.AutoSize = true;
            this.checkBox_rendercoloured.Checked = true;
            this.checkBox_rendercoloured.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_rendercoloured.Location = new System.Drawing.Point(378, 330);
            this.checkBox_rendercoloured.Margin = new System.Windows.Forms.Padding(2);
            this.checkBox_rendercoloured.Name = "checkBox_rendercoloured";
            this.checkBox_rendercoloured.Size = new System.Drawing.Size(56, 17);
            this.checkBox_rendercoloured.TabIndex = 22;
            this.checkBox_rendercoloured.Text = "render";
            this.checkBox_rendercoloured.UseVisualStyleBackColor = true;
            // 
            // textBox_projectpath
            // 
            this.textBox_projectpath.Location = new System.Drawing.Point(137, 21);
            this.textBox_projectpath.Name = "textBox_projectpath";
            this.textBox_projectpath.ReadOnly = true;
            this.textBox_projectpath.Size = new System.Drawing.Size(233, 20);
            this.textBox_projectpath.TabIndex = 11;
            // 
            // label_project
            // 
            this.label_project.AutoSize = true;
            this.label_project.Location = new System.Drawing.Point(11, 23);
            this.label_project.Name = "label_project";
            this.label_project.Size = new System.Drawing.Size(64, 13);
            this.label_project.TabIndex = 18;
            this.label_project.Text = "Project path";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "png";
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.Filter = "PNG files|*.png";
            this.openFileDialog.Title = "Choose the first grayscale PNG file";
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // button_browse
            // 
            this.button_browse.AutoSize = true;
            this.button_browse.Location = new System.Drawing.Point(381, 48);
            this.button_browse.Margin = new System.Windows.Forms.Padding(2);
            this.button_browse.Name = "button_browse";
            this.button_browse.Size = new System.Drawing.Size(61, 23);
            this.button_browse.TabIndex = 13;
            this.button_browse.Text = "Browse";
            this.button_browse.UseVisualStyleBackColor = true;
            this.button_browse.Click += new System.EventHandler(this.buttonbrowse_Click);
            // 
            // label_log
            // 
            this.label_log.AutoSize = true;
            this.label_log.Location = new System.Drawing.Point(11, 23);
            this.label_log.Name = "label_log";
            this.label_log.Size = new System.Drawing.Size(52, 13);
            this.label_log.TabIndex = 11;
            this.label_log.Text = "Event log";
            // 
            // textBox_logpath
            // 
            this.textBox_logpath.Location = new System.Drawing.Point(137, 20);
            this.textBox_logpath.Name = "textBox_logpath";
            this.textBox_logpath.ReadOnly = true;
            this.textBox_logpath.Size = new System.Drawing.Size(233, 20);
            this.textBox_logpath.TabIndex = 31;
            this.textBox_logpath.Text = "tinterr.log";
            // 
            // checkBox_savelog
            // 
            this.checkBox_savelog.AutoSize = true;
            this.checkBox_savelog.Checked = true;
            this.checkBox_savelog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_savelog.Location = new System.Drawing.Point(381, 23);
            this.checkBox_savelog.Margin = new System.Windows.Forms.Padding(2);
            this.checkBox_savelog.Name = "checkBox_savelog";
            this.checkBox_savelog.Size = new System.Drawing.Size(49, 17);
            this.checkBox_savelog.TabIndex = 32;
            this.checkBox_savelog.Text = "save";
            this.checkBox_savelog.UseVisualStyleBackColor = true;
            // 
            // label_worklog
            // 
            this.label_worklog.AutoSize = true;
            this.label_worklog.Location = new System.Drawing.Point(11, 49);
            this.label_worklog.Name = "label_worklog";
            this.label_worklog.Size = new System.Drawing.Size(50, 13);
            this.label_worklog.TabIndex = 11;
            this.label_worklog.Text = "Work log";
            // 
            // textBox_worklogpath
            // 
            this.textBox_worklogpath.Location = new System.Drawing.Point(137, 46);
            this.textBox_worklogpath.Name = "textBox_worklogpath";
            this.textBox_worklogpath.ReadOnly = true;
            this.textBox_worklogpath.Size = new System.Drawing.Size(233, 20);
            this.textBox_worklogpath.TabIndex = 33;
            this.textBox_worklogpath.Text = "work.log";
            // 
            // checkBox_saveworklog
            // 
            this.checkBox_saveworklog.AutoSize = true;
            this.checkBox_saveworklog.Location = new System.Drawing.Point(381, 49);
            this.checkBox_saveworklog.Margin = new System.Windows.Forms.Padding(2);
            this.checkBox_saveworklog.Name = "checkBox_saveworklog";
            this.checkBox_saveworklog.Size = new System.Drawing.Size(49, 17);
            this.checkBox_saveworklog.TabIndex = 34;
            this.checkBox_saveworklog.Text = "save";
            this.checkBox_saveworklog.UseVisualStyleBackColor = true;
            // 
            // label_filecount_translation
            // 
            this.label_filecount_translation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filecount_translation.Location = new System.Drawing.Point(204, 151);
            this.label_filecount_translation.Name = "label_filecount_translation";
            this.label_filecount_translation.Size = new System.Drawing.Size(89, 13);
            this.label_filecount_translation.TabIndex = 20;
            this.label_filecount_translation.Text = "0 file(s)";
            this.label_filecount_translation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filecount_master
            // 
            this.label_filecount_master.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filecount_master.Location = new System.Drawing.Point(203, 192);
            this.label_filecount_master.Name = "label_filecount_master";
            this.label_filecount_master.Size = new System.Drawing.Size(89, 13);
            this.label_filecount_master.TabIndex = 20;
            this.label_filecount_master.Text = "0 file(s)";
            this.label_filecount_master.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filecount_mask
            // 
            this.label_filecount_mask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filecount_mask.Location = new System.Drawing.Point(202, 271);
            this.label_filecount_mask.Name = "label_filecount_mask";
            this.label_filecount_mask.Size = new System.Drawing.Size(89, 13);
            this.label_filecount_mask.TabIndex = 20;
            this.label_filecount_mask.Text = "0 file(s)";
            this.label_filecount_mask.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_cleanup4
            // 
            this.button_cleanup4.AutoSize = true;
            this.button_cleanup4.Location = new System.Drawing.Point(380, 126);
            this.button_cleanup4.Margin = new System.Windows.Forms.Padding(2);
            this.button_cleanup4.Name = "button_cleanup4";
            this.button_cleanup4.Size = new System.Drawing.Size(61, 23);
            this.button_cleanup4.TabIndex = 15;
            this.button_cleanup4.Text = "Clean-up";
            this.toolTipSettings.SetToolTip(this.button_cleanup4, "Delete unused translation files.");
            this.button_cleanup4.UseVisualStyleBackColor = true;
            this.button_cleanup4.Click += new System.EventHandler(this.button_cleanup4_Click);
            // 
            // label_filecount_blend
            // 
            this.label_filecount_blend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filecount_blend.Location = new System.Drawing.Point(202, 311);
            this.label_filecount_blend.Name = "label_filecount_blend";
            this.label_filecount_blend.Size = new System.Drawing.Size(89, 13);
            this.label_filecount_blend.TabIndex = 20;
            this.label_filecount_blend.Text = "0 file(s)";
            this.label_filecount_blend.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filecount_coloured
            // 
            this.label_filecount_coloured.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filecount_coloured.Location = new System.Drawing.Point(204, 351);
            this.label_filecount_coloured.Name = "label_filecount_coloured";
            this.label_filecount_coloured.Size = new System.Drawing.Size(89, 13);
            this.label_filecount_coloured.TabIndex = 20;
            this.label_filecount_coloured.Text = "0 file(s)";
            this.label_filecount_coloured.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filecount_gray
            // 
            this.label_filecount_gray.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filecount_gray.Location = new System.Drawing.Point(205, 71);
            this.label_filecount_gray.Name = "label_filecount_gray";
            this.label_filecount_gray.Size = new System.Drawing.Size(89, 13);
            this.label_filecount_gray.TabIndex = 20;
            this.label_filecount_gray.Text = "0 file(s)";
            this.label_filecount_gray.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox_logs
            // 
            this.groupBox_logs.Controls.Add(this.label_log);
            this.groupBox_logs.Controls.Add(this.label_worklog);
            this.groupBox_logs.Controls.Add(this.textBox_logpath);
            this.groupBox_logs.Controls.Add(this.textBox_worklogpath);
            this.groupBox_logs.Controls.Add(this.checkBox_savelog);
            this.groupBox_logs.Controls.Add(this.checkBox_saveworklog);
            this.groupBox_logs.Location = new System.Drawing.Point(12, 466);
            this.groupBox_logs.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.groupBox_logs.Name = "groupBox_logs";
            this.groupBox_logs.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.groupBox_logs.Size = new System.Drawing.Size(454, 82);
            this.groupBox_logs.TabIndex = 30;
            this.groupBox_logs.TabStop = false;
            this.groupBox_logs.Text = "Logs";
            // 
            // groupBox_paths
            // 
            this.groupBox_paths.Controls.Add(this.label_project);
            this.groupBox_paths.Controls.Add(this.label_depth);
            this.groupBox_paths.Controls.Add(this.label_grayscale);
            this.groupBox_paths.Controls.Add(this.label_filecount_snapshots);
            this.groupBox_paths.Controls.Add(this.label_filecount_coloured);
            this.groupBox_paths.Controls.Add(this.textBox_depthmappath);
            this.groupBox_paths.Controls.Add(this.textBox_grayscalepath);
            this.groupBox_paths.Controls.Add(this.label_filecount_blend);
            this.groupBox_paths.Controls.Add(this.textBox_projectpath);
            this.groupBox_paths.Controls.Add(this.checkBox_savesnapshots);
            this.groupBox_paths.Controls.Add(this.checkBox_rendercoloured);
            this.groupBox_paths.Controls.Add(this.label_filecount_mask);
            this.groupBox_paths.Controls.Add(this.checkBox_renderblended);
            this.groupBox_paths.Controls.Add(this.button_browse);
            this.groupBox_paths.Controls.Add(this.textBox_blendedpath);
            this.groupBox_paths.Controls.Add(this.textBox_snapspath);
            this.groupBox_paths.Controls.Add(this.textBox_colouredpath);
            this.groupBox_paths.Controls.Add(this.label_filecount_master);
            this.groupBox_paths.Controls.Add(this.label_blended);
            this.groupBox_paths.Controls.Add(this.label_filecount_depth);
            this.groupBox_paths.Controls.Add(this.label_filecount_gray);
            this.groupBox_paths.Controls.Add(this.label_snapshots);
            this.groupBox_paths.Controls.Add(this.label_coloured);
            this.groupBox_paths.Controls.Add(this.label_filesize_snapshots);
            this.groupBox_paths.Controls.Add(this.label_filecount_translation);
            this.groupBox_paths.Controls.Add(this.label_filesize_coloured);
            this.groupBox_paths.Controls.Add(this.label_filesize_blend);
            this.groupBox_paths.Controls.Add(this.label_filesize_mask);
            this.groupBox_paths.Controls.Add(this.label_filesize_translation);
            this.groupBox_paths.Controls.Add(this.label_filesize_depth);
            this.groupBox_paths.Controls.Add(this.label_filesize_master);
            this.groupBox_paths.Controls.Add(this.label_filesize_gray);
            this.groupBox_paths.Controls.Add(this.textBox_maskpath);
            this.groupBox_paths.Controls.Add(this.button_cleanup6);
            this.groupBox_paths.Controls.Add(this.button_cleanup4);
            this.groupBox_paths.Controls.Add(this.textBox_tpngpath);
            this.groupBox_paths.Controls.Add(this.label_mask);
            this.groupBox_paths.Controls.Add(this.label_tpng);
            this.groupBox_paths.Controls.Add(this.label_master);
            this.groupBox_paths.Controls.Add(this.textBox_masterpath);
            this.groupBox_paths.Location = new System.Drawing.Point(12, 78);
            this.groupBox_paths.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.groupBox_paths.Name = "groupBox_paths";
            this.groupBox_paths.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.groupBox_paths.Size = new System.Drawing.Size(454, 379);
            this.groupBox_paths.TabIndex = 10;
            this.groupBox_paths.TabStop = false;
            this.groupBox_paths.Text = "Paths";
            // 
            // label_depth
            // 
            this.label_depth.AutoSize = true;
            this.label_depth.Location = new System.Drawing.Point(11, 90);
            this.label_depth.Name = "label_depth";
            this.label_depth.Size = new System.Drawing.Size(95, 13);
            this.label_depth.TabIndex = 5;
            this.label_depth.Text = "Depth maps path *";
            // 
            // label_filecount_snapshots
            // 
            this.label_filecount_snapshots.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label_filecount_snapshots.Location = new System.Drawing.Point(204, 231);
            this.label_filecount_snapshots.Name = "label_filecount_snapshots";
            this.label_filecount_snapshots.Size = new System.Drawing.Size(89, 13);
            this.label_filecount_snapshots.TabIndex = 20;
            this.label_filecount_snapshots.Text = "0 file(s)";
            this.label_filecount_snapshots.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBox_depthmappath
            // 
            this.textBox_depthmappath.Location = new System.Drawing.Point(137, 87);
            this.textBox_depthmappath.Name = "textBox_depthmappath";
            this.textBox_depthmappath.ReadOnly = true;
            this.textBox_depthmappath.Size = new System.Drawing.Size(233, 20);
            this.textBox_depthmappath.TabIndex = 12;
            // 
            // checkBox_savesnapshots
            // 
            this.checkBox_savesnapshots.AutoSize = true;
            this.checkBox_savesnapshots.Location = new System.Drawing.Point(378, 210);
            this.checkBox_savesnapshots.Margin = new System.Windows.Forms.Padding(2);
            this.checkBox_savesnapshots.Name = "checkBox_savesnapshots";
            this.checkBox_savesnapshots.Size = new System.Drawing.Size(49, 17);
            this.checkBox_savesnapshots.TabIndex = 22;
            this.checkBox_savesnapshots.Text = "save";
            this.checkBox_savesnapshots.UseVisualStyleBackColor = true;
            // 
            // textBox_snapspath
            // 
            this.textBox_snapspath.Location = new System.Drawing.Point(136, 208);
            this.textBox_snapspath.Name = "textBox_snapspath";
            this.textBox_snapspath.ReadOnly = true;
            this.textBox_snapspath.Size = new System.Drawing.Size(233, 20);
            this.textBox_snapspath.TabIndex = 21;
            // 
            // label_filecount_depth
            // 
            this.label_filecount_depth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label_filecount_depth.Location = new System.Drawing.Point(205, 110);
            this.label_filecount_depth.Name = "label_filecount_depth";
            this.label_filecount_depth.Size = new System.Drawing.Size(89, 13);
            this.label_filecount_depth.TabIndex = 20;
            this.label_filecount_depth.Text = "0 file(s)";
            this.label_filecount_depth.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_snapshots
            // 
            this.label_snapshots.AutoSize = true;
            this.label_snapshots.Location = new System.Drawing.Point(10, 211);
            this.label_snapshots.Name = "label_snapshots";
            this.label_snapshots.Size = new System.Drawing.Size(81, 13);
            this.label_snapshots.TabIndex = 11;
            this.label_snapshots.Text = "Snapshots path";
            // 
            // label_filesize_snapshots
            // 
            this.label_filesize_snapshots.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label_filesize_snapshots.Location = new System.Drawing.Point(299, 231);
            this.label_filesize_snapshots.Name = "label_filesize_snapshots";
            this.label_filesize_snapshots.Size = new System.Drawing.Size(70, 13);
            this.label_filesize_snapshots.TabIndex = 20;
            this.label_filesize_snapshots.Text = "0 MB";
            this.label_filesize_snapshots.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filesize_coloured
            // 
            this.label_filesize_coloured.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filesize_coloured.Location = new System.Drawing.Point(299, 351);
            this.label_filesize_coloured.Name = "label_filesize_coloured";
            this.label_filesize_coloured.Size = new System.Drawing.Size(70, 13);
            this.label_filesize_coloured.TabIndex = 20;
            this.label_filesize_coloured.Text = "0 MB";
            this.label_filesize_coloured.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filesize_blend
            // 
            this.label_filesize_blend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filesize_blend.Location = new System.Drawing.Point(297, 311);
            this.label_filesize_blend.Name = "label_filesize_blend";
            this.label_filesize_blend.Size = new System.Drawing.Size(70, 13);
            this.label_filesize_blend.TabIndex = 20;
            this.label_filesize_blend.Text = "0 MB";
            this.label_filesize_blend.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filesize_mask
            // 
            this.label_filesize_mask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filesize_mask.Location = new System.Drawing.Point(297, 271);
            this.label_filesize_mask.Name = "label_filesize_mask";
            this.label_filesize_mask.Size = new System.Drawing.Size(70, 13);
            this.label_filesize_mask.TabIndex = 20;
            this.label_filesize_mask.Text = "0 MB";
            this.label_filesize_mask.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filesize_translation
            // 
            this.label_filesize_translation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filesize_translation.Location = new System.Drawing.Point(297, 151);
            this.label_filesize_translation.Name = "label_filesize_translation";
            this.label_filesize_translation.Size = new System.Drawing.Size(70, 13);
            this.label_filesize_translation.TabIndex = 20;
            this.label_filesize_translation.Text = "0 MB";
            this.label_filesize_translation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filesize_depth
            // 
            this.label_filesize_depth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filesize_depth.Location = new System.Drawing.Point(300, 110);
            this.label_filesize_depth.Name = "label_filesize_depth";
            this.label_filesize_depth.Size = new System.Drawing.Size(70, 13);
            this.label_filesize_depth.TabIndex = 20;
            this.label_filesize_depth.Text = "0 MB";
            this.label_filesize_depth.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filesize_master
            // 
            this.label_filesize_master.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filesize_master.Location = new System.Drawing.Point(298, 192);
            this.label_filesize_master.Name = "label_filesize_master";
            this.label_filesize_master.Size = new System.Drawing.Size(70, 13);
            this.label_filesize_master.TabIndex = 20;
            this.label_filesize_master.Text = "0 MB";
            this.label_filesize_master.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_filesize_gray
            // 
            this.label_filesize_gray.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_filesize_gray.Location = new System.Drawing.Point(300, 71);
            this.label_filesize_gray.Name = "label_filesize_gray";
            this.label_filesize_gray.Size = new System.Drawing.Size(70, 13);
            this.label_filesize_gray.TabIndex = 20;
            this.label_filesize_gray.Text = "0 MB";
            this.label_filesize_gray.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_cleanup6
            // 
            this.button_cleanup6.AutoSize = true;
            this.button_cleanup6.Location = new System.Drawing.Point(378, 246);
            this.button_cleanup6.Margin = new System.Windows.Forms.Padding(2);
            this.button_cleanup6.Name = "button_cleanup6";
            this.button_cleanup6.Size = new System.Drawing.Size(61, 23);
            this.button_cleanup6.TabIndex = 18;
            this.button_cleanup6.Text = "Clean-up";
            this.button_cleanup6.UseVisualStyleBackColor = true;
            this.button_cleanup6.Click += new System.EventHandler(this.button_cleanup6_Click);
            // 
            // numericUpDown_fcount
            // 
            this.numericUpDown_fcount.Location = new System.Drawing.Point(136, 21);
            this.numericUpDown_fcount.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_fcount.Name = "numericUpDown_fcount";
            this.numericUpDown_fcount.Size = new System.Drawing.Size(49, 20);
            this.numericUpDown_fcount.TabIndex = 2;
            this.toolTipSettings.SetToolTip(this.numericUpDown_fcount, resources.GetString("numericUpDown_fcount.ToolTip"));
            this.numericUpDown_fcount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label_fcount
            // 
            this.label_fcount.AutoSize = true;
            this.label_fcount.Location = new System.Drawing.Point(11, 23);
            this.label_fcount.Name = "label_fcount";
            this.label_fcount.Size = new System.Drawing.Size(123, 13);
            this.label_fcount.TabIndex = 1;
            this.label_fcount.Text = "Level of mask diminution";
            // 
            // groupBox_morphing
            // 
            this.groupBox_morphing.Controls.Add(this.label_fcount);
            this.groupBox_morphing.Controls.Add(this.numericUpDown_tcount);
            this.groupBox_morphing.Controls.Add(this.numericUpDown_fcount);
            this.groupBox_morphing.Controls.Add(this.label_tcount);
            this.groupBox_morphing.Location = new System.Drawing.Point(12, 12);
            this.groupBox_morphing.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.groupBox_morphing.Name = "groupBox_morphing";
            this.groupBox_morphing.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.groupBox_morphing.Size = new System.Drawing.Size(455, 57);
            this.groupBox_morphing.TabIndex = 1;
            this.groupBox_morphing.TabStop = false;
            this.groupBox_morphing.Text = "Morphing";
            // 
            // Form_settings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 591);
            this.Controls.Add(this.groupBox_morphing);
            this.Controls.Add(this.groupBox_paths);
            this.Controls.Add(this.groupBox_logs);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.KeyPreview = true;
            this.Name = "Form_settings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Settings";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tcount)).EndInit();
            this.groupBox_logs.ResumeLayout(false);
            this.groupBox_logs.PerformLayout();
            this.groupBox_paths.ResumeLayout(false);
            this.groupBox_paths.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_fcount)).EndInit();
            this.groupBox_morphing.ResumeLayout(false);
            this.groupBox_morphing.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
