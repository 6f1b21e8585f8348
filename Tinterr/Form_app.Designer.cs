namespace Tinterr
{
    partial class Form_app
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel_MainMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.button_settings = new System.Windows.Forms.Button();
            this.textBox_number = new System.Windows.Forms.TextBox();
            this.label_total = new System.Windows.Forms.Label();
            this.button_prev = new System.Windows.Forms.Button();
            this.button_next = new System.Windows.Forms.Button();
            this.label_filename = new System.Windows.Forms.Label();
            this.button_save = new System.Windows.Forms.Button();
            this.button_discard = new System.Windows.Forms.Button();
            this.button_undo = new System.Windows.Forms.Button();
            this.checkBox_autosavecur = new System.Windows.Forms.CheckBox();
            this.label_changes = new System.Windows.Forms.Label();
            this.comboBox_frametype = new System.Windows.Forms.ComboBox();
            this.button_render = new System.Windows.Forms.Button();
            this.button_dissolve = new System.Windows.Forms.Button();
            this.button_adjust = new System.Windows.Forms.Button();
            this.flowLayoutPanel_view = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBox_viewGray = new System.Windows.Forms.CheckBox();
            this.checkBox_viewMask = new System.Windows.Forms.CheckBox();
            this.checkBox_viewMaskLocal = new System.Windows.Forms.CheckBox();
            this.checkBox_viewMaskBlended = new System.Windows.Forms.CheckBox();
            this.checkBox_stretch = new System.Windows.Forms.CheckBox();
            this.label_zoom = new System.Windows.Forms.Label();
            this.flowLayoutPanel_timeline = new System.Windows.Forms.FlowLayoutPanel();
            this.label_timelineitem = new System.Windows.Forms.Label();
            this.panel_picture = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel_side = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel_tools = new System.Windows.Forms.FlowLayoutPanel();
            this.comboBox_tool = new System.Windows.Forms.ComboBox();
            this.label_shape = new System.Windows.Forms.Label();
            this.flowLayoutPanel_toolsimple = new System.Windows.Forms.FlowLayoutPanel();
            this.label_brushsize = new System.Windows.Forms.Label();
            this.numericUpDown_brush = new System.Windows.Forms.NumericUpDown();
            this.flowLayoutPanel_toolmass = new System.Windows.Forms.FlowLayoutPanel();
            this.label_toolsource = new System.Windows.Forms.Label();
            this.comboBox_toolsource = new System.Windows.Forms.ComboBox();
            this.label_tolerance = new System.Windows.Forms.Label();
            this.numericUpDown_tolerance = new System.Windows.Forms.NumericUpDown();
            this.checkBox_keepdifferences = new System.Windows.Forms.CheckBox();
            this.groupBox_colorboxes = new System.Windows.Forms.GroupBox();
            this.label_colorbox = new System.Windows.Forms.Label();
            this.label_colorfull = new System.Windows.Forms.Label();
            this.label_colorpicked = new System.Windows.Forms.Label();
            this.label_hexa = new System.Windows.Forms.Label();
            this.textBox_hexa = new System.Windows.Forms.TextBox();
            this.groupBox_ARGB = new System.Windows.Forms.GroupBox();
            this.label_opacity = new System.Windows.Forms.Label();
            this.trackBar_alpha = new System.Windows.Forms.TrackBar();
            this.numericUpDown_opacity = new System.Windows.Forms.NumericUpDown();
            this.tabControl_colormode = new System.Windows.Forms.TabControl();
            this.tabRGB = new System.Windows.Forms.TabPage();
            this.tabHSL = new System.Windows.Forms.TabPage();
            this.label_red = new System.Windows.Forms.Label();
            this.trackBar_red = new System.Windows.Forms.TrackBar();
            this.numericUpDown_red = new System.Windows.Forms.NumericUpDown();
            this.label_green = new System.Windows.Forms.Label();
            this.trackBar_green = new System.Windows.Forms.TrackBar();
            this.numericUpDown_green = new System.Windows.Forms.NumericUpDown();
            this.label_blue = new System.Windows.Forms.Label();
            this.trackBar_blue = new System.Windows.Forms.TrackBar();
            this.numericUpDown_blue = new System.Windows.Forms.NumericUpDown();
            this.label_hue = new System.Windows.Forms.Label();
            this.trackBar_hue = new System.Windows.Forms.TrackBar();
            this.numericUpDown_hue = new System.Windows.Forms.NumericUpDown();
            this.label_sat = new System.Windows.Forms.Label();
            this.trackBar_sat = new System.Windows.Forms.TrackBar();
            this.numericUpDown_sat = new System.Windows.Forms.NumericUpDown();
            this.label_lightness = new System.Windows.Forms.Label();
            this.trackBar_lightness = new System.Windows.Forms.TrackBar();
            this.numericUpDown_lightness = new System.Windows.Forms.NumericUpDown();
            this.checkBox_gradientmode = new System.Windows.Forms.CheckBox();
            this.checkBox_selfadjusting = new System.Windows.Forms.CheckBox();
            this.groupBox_gradient = new System.Windows.Forms.GroupBox();
            this.label_gradientcolour1 = new System.Windows.Forms.Label();
            this.label_gradientpoint1 = new System.Windows.Forms.Label();
            this.numericUpDown_gradientpoint1 = new System.Windows.Forms.NumericUpDown();
            this.button_swapcolours = new System.Windows.Forms.Button();
            this.label_gradientcolour2 = new System.Windows.Forms.Label();
            this.label_gradientpoint2 = new System.Windows.Forms.Label();
            this.numericUpDown_gradientpoint2 = new System.Windows.Forms.NumericUpDown();
            this.button_swappoints = new System.Windows.Forms.Button();
            this.flowLayoutPanel_parameters = new System.Windows.Forms.FlowLayoutPanel();
            this.label_saturation = new System.Windows.Forms.Label();
            this.numericUpDown_blendsaturation = new System.Windows.Forms.NumericUpDown();
            this.label_curve = new System.Windows.Forms.Label();
            this.numericUpDown_blendcurve = new System.Windows.Forms.NumericUpDown();
            this.label_shadows = new System.Windows.Forms.Label();
            this.label_shadowbox = new System.Windows.Forms.Label();
            this.comboBox_blur = new System.Windows.Forms.ComboBox();
            this.tabControl_palette = new System.Windows.Forms.TabControl();
            this.tabPagePal = new System.Windows.Forms.TabPage();
            this.tabPageExIm = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel_palette = new System.Windows.Forms.FlowLayoutPanel();
            this.label_paletteitem = new System.Windows.Forms.Label();
            this.textBox_palette = new System.Windows.Forms.TextBox();
            this.button_pal_export = new System.Windows.Forms.Button();
            this.button_pal_export_as = new System.Windows.Forms.Button();
            this.button_pal_import_add = new System.Windows.Forms.Button();
            this.button_pal_import_over = new System.Windows.Forms.Button();
            this.button_pal_reset = new System.Windows.Forms.Button();
            this.panel_localmask = new System.Windows.Forms.Panel();
            this.flowLayoutPanel_common = new System.Windows.Forms.FlowLayoutPanel();
            this.label_layers = new System.Windows.Forms.Label();
            this.comboBox_method = new System.Windows.Forms.ComboBox();
            this.comboBox_keyframesources = new System.Windows.Forms.ComboBox();
            this.label_upto = new System.Windows.Forms.Label();
            this.numericUpDown_frankactive = new System.Windows.Forms.NumericUpDown();
            this.button_addFrank = new System.Windows.Forms.Button();
            this.checkBox_matchlevels = new System.Windows.Forms.CheckBox();
            this.comboBox_usedepth = new System.Windows.Forms.ComboBox();
            this.comboBox_tcount = new System.Windows.Forms.ComboBox();
            this.label_tpngargs = new System.Windows.Forms.Label();
            this.label_tpngargsval = new System.Windows.Forms.Label();
            this.panel_countanderr = new System.Windows.Forms.Panel();
            this.label_blending = new System.Windows.Forms.Label();
            this.label_errperpix = new System.Windows.Forms.Label();
            this.label_errperpixval = new System.Windows.Forms.Label();
            this.checkBox_frank1 = new System.Windows.Forms.CheckBox();
            this.panel_bottom = new System.Windows.Forms.Panel();
            this.label_info = new System.Windows.Forms.Label();
            this.label_translations = new System.Windows.Forms.Label();
            this.label_pos = new System.Windows.Forms.Label();
            this.textBox_tasklist = new System.Windows.Forms.TextBox();
            this.toolTip_slow = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_quick = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel_MainMenu.SuspendLayout();
            this.flowLayoutPanel_view.SuspendLayout();
            this.flowLayoutPanel_timeline.SuspendLayout();
            this.panel_picture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.flowLayoutPanel_side.SuspendLayout();
            this.flowLayoutPanel_tools.SuspendLayout();
            this.flowLayoutPanel_toolsimple.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_brush)).BeginInit();
            this.flowLayoutPanel_toolmass.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tolerance)).BeginInit();
            this.groupBox_colorboxes.SuspendLayout();
            this.groupBox_ARGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_alpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_opacity)).BeginInit();
            this.tabControl_colormode.SuspendLayout();
            this.tabRGB.SuspendLayout();
            this.tabHSL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_red)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_red)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_green)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_green)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_blue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_hue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_hue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_sat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_lightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_lightness)).BeginInit();
            this.groupBox_gradient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_gradientpoint1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_gradientpoint2)).BeginInit();
            this.flowLayoutPanel_parameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blendsaturation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blendcurve)).BeginInit();
            this.tabControl_palette.SuspendLayout();
            this.tabPagePal.SuspendLayout();
            this.tabPageExIm.SuspendLayout();
            this.flowLayoutPanel_palette.SuspendLayout();
            this.panel_localmask.SuspendLayout();
            this.flowLayoutPanel_common.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_frankactive)).BeginInit();
            this.panel_countanderr.SuspendLayout();
            this.panel_bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel_MainMenu
            // 
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_settings);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.textBox_number);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.label_total);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_prev);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_next);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.label_filename);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_save);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_discard);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_undo);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.checkBox_autosavecur);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.label_changes);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.comboBox_frametype);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_render);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_dissolve);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.button_adjust);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.flowLayoutPanel_view);
            this.flowLayoutPanel_MainMenu.Controls.Add(this.flowLayoutPanel_timeline);
            this.flowLayoutPanel_MainMenu.AutoSize = true;
            this.flowLayoutPanel_MainMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel_MainMenu.Name = "flowLayoutPanel_MainMenu";
            this.flowLayoutPanel_MainMenu.TabIndex = 0;
            this.flowLayoutPanel_MainMenu.SizeChanged += new System.EventHandler(this.flowLayoutPanel_MainMenu_SizeChanged);
            // 
            // button_settings
            // 
            this.button_settings.AutoSize = true;
            this.button_settings.Name = "button_settings";
            this.button_settings.TabIndex = 0;
            this.button_settings.Text = "Settings";
            this.button_settings.UseVisualStyleBackColor = true;
            this.button_settings.Click += new System.EventHandler(this.button_settings_Click);
            // 
            // textBox_number
            // 
            this.textBox_number.Name = "textBox_number";
            this.textBox_number.Size = new System.Drawing.Size(50, 20);
            this.textBox_number.TabIndex = 1;
            this.textBox_number.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_number.TextChanged += new System.EventHandler(this.textBox_number_TextChanged);
            this.textBox_number.Leave += new System.EventHandler(this.textBox_number_Leave);
            // 
            // label_total
            // 
            this.label_total.AutoSize = true;
            this.label_total.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.label_total.Name = "label_total";
            this.label_total.TabIndex = 2;
            this.label_total.Text = "/ 0";
            // 
            // button_prev
            // 
            this.button_prev.AutoSize = true;
            this.button_prev.Name = "button_prev";
            this.button_prev.TabIndex = 3;
            this.button_prev.Text = "<";
            this.button_prev.UseVisualStyleBackColor = true;
            this.button_prev.Click += new System.EventHandler(this.button_prev_Click);
            // 
            // button_next
            // 
            this.button_next.AutoSize = true;
            this.button_next.Name = "button_next";
            this.button_next.TabIndex = 4;
            this.button_next.Text = ">";
            this.button_next.UseVisualStyleBackColor = true;
            this.button_next.Click += new System.EventHandler(this.button_next_Click);
            // 
            // label_filename
            // 
            this.label_filename.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.label_filename.Name = "label_filename";
            this.label_filename.Size = new System.Drawing.Size(100, 15);
            this.label_filename.TabIndex = 5;
            this.label_filename.Text = "-";
            this.label_filename.Click += new System.EventHandler(this.label_filename_Click);
            // 
            // button_save
            // 
            this.button_save.AutoSize = true;
            this.button_save.Name = "button_save";
            this.button_save.TabIndex = 6;
            this.button_save.Text = "Save";
            this.button_save.UseVisualStyleBackColor = true;
            this.button_save.Click += new System.EventHandler(this.button_save_Click);
            // 
            // button_discard
            // 
            this.button_discard.AutoSize = true;
            this.button_discard.Name = "button_discard";
            this.button_discard.TabIndex = 7;
            this.button_discard.Text = "Discard";
            this.button_discard.UseVisualStyleBackColor = true;
            this.button_discard.Click += new System.EventHandler(this.button_discard_Click);
            // 
            // button_undo
            // 
            this.button_undo.AutoSize = true;
            this.button_undo.Name = "button_undo";
            this.button_undo.TabIndex = 8;
            this.button_undo.Text = "Undo";
            this.button_undo.UseVisualStyleBackColor = true;
            this.button_undo.Click += new System.EventHandler(this.button_Undo_Click);
            // 
            // checkBox_autosavecur
            // 
            this.checkBox_autosavecur.AutoSize = true;
            this.checkBox_autosavecur.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_autosavecur.Checked = true;
            this.checkBox_autosavecur.Name = "checkBox_autosavecur";
            this.checkBox_autosavecur.TabIndex = 9;
            this.checkBox_autosavecur.Text = "Autosave";
            // 
            // label_changes
            // 
            this.label_changes.AutoSize = true;
            this.label_changes.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.label_changes.Name = "label_changes";
            this.label_changes.TabIndex = 10;
            this.label_changes.Text = "Changes:  0";
            // 
            // comboBox_frametype
            // 
            this.comboBox_frametype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_frametype.Name = "comboBox_frametype";
            this.comboBox_frametype.Size = new System.Drawing.Size(90, 21);
            this.comboBox_frametype.TabIndex = 11;
            this.comboBox_frametype.SelectedIndexChanged += new System.EventHandler(this.comboBox_frametype_SelectedIndexChanged);
            this.comboBox_frametype.SelectionChangeCommitted += new System.EventHandler(this.comboBox_frametype_SelectionChangeCommitted);
            // 
            // button_render
            // 
            this.button_render.AutoSize = true;
            this.button_render.Name = "button_render";
            this.button_render.TabIndex = 12;
            this.button_render.Text = "Render";
            this.button_render.UseVisualStyleBackColor = true;
            this.button_render.Click += new System.EventHandler(this.button_render_Click);
            // 
            // button_dissolve
            // 
            this.button_dissolve.AutoSize = true;
            this.button_dissolve.Name = "button_dissolve";
            this.button_dissolve.TabIndex = 13;
            this.button_dissolve.Text = "Dissolve";
            this.button_dissolve.UseVisualStyleBackColor = true;
            this.button_dissolve.Click += new System.EventHandler(this.button_dissolve_Click);
            // 
            // button_adjust
            // 
            this.button_adjust.AutoSize = true;
            this.button_adjust.Name = "button_adjust";
            this.button_adjust.TabIndex = 14;
            this.button_adjust.Text = "Adjust";
            this.button_adjust.UseVisualStyleBackColor = true;
            this.button_adjust.Click += new System.EventHandler(this.button_adjust_Click);
            // 
            // flowLayoutPanel_view
            // 
            this.flowLayoutPanel_view.Controls.Add(this.checkBox_viewGray);
            this.flowLayoutPanel_view.Controls.Add(this.checkBox_viewMask);
            this.flowLayoutPanel_view.Controls.Add(this.checkBox_viewMaskLocal);
            this.flowLayoutPanel_view.Controls.Add(this.checkBox_viewMaskBlended);
            this.flowLayoutPanel_view.Controls.Add(this.checkBox_stretch);
            this.flowLayoutPanel_view.Controls.Add(this.label_zoom);
            this.flowLayoutPanel_view.AutoSize = true;
            this.flowLayoutPanel_view.Name = "flowLayoutPanel_view";
            this.flowLayoutPanel_view.TabIndex = 15;
            // 
            // checkBox_viewGray
            // 
            this.checkBox_viewGray.AutoSize = true;
            this.checkBox_viewGray.Name = "checkBox_viewGray";
            this.checkBox_viewGray.TabIndex = 0;
            this.checkBox_viewGray.Text = "Gray (X)";
            this.checkBox_viewGray.CheckedChanged += new System.EventHandler(this.checkBox_viewGray_CheckedChanged);
            // 
            // checkBox_viewMask
            // 
            this.checkBox_viewMask.AutoSize = true;
            this.checkBox_viewMask.Name = "checkBox_viewMask";
            this.checkBox_viewMask.TabIndex = 1;
            this.checkBox_viewMask.Text = "Colour (C)";
            this.checkBox_viewMask.CheckedChanged += new System.EventHandler(this.checkBox_viewMask_CheckedChanged);
            // 
            // checkBox_viewMaskLocal
            // 
            this.checkBox_viewMaskLocal.AutoSize = true;
            this.checkBox_viewMaskLocal.Name = "checkBox_viewMaskLocal";
            this.checkBox_viewMaskLocal.TabIndex = 2;
            this.checkBox_viewMaskLocal.Text = "Local";
            this.checkBox_viewMaskLocal.CheckedChanged += new System.EventHandler(this.checkBox_viewMaskLocal_CheckedChanged);
            // 
            // checkBox_viewMaskBlended
            // 
            this.checkBox_viewMaskBlended.AutoSize = true;
            this.checkBox_viewMaskBlended.Name = "checkBox_viewMaskBlended";
            this.checkBox_viewMaskBlended.TabIndex = 3;
            this.checkBox_viewMaskBlended.Text = "Morphed (Z)";
            this.checkBox_viewMaskBlended.CheckedChanged += new System.EventHandler(this.checkBox_viewMaskBlended_CheckedChanged);
            // 
            // checkBox_stretch
            // 
            this.checkBox_stretch.AutoSize = true;
            this.checkBox_stretch.Name = "checkBox_stretch";
            this.checkBox_stretch.TabIndex = 4;
            this.checkBox_stretch.Text = "Stretch";
            this.checkBox_stretch.CheckedChanged += new System.EventHandler(this.checkBox_stretch_CheckedChanged);
            // 
            // label_zoom
            // 
            this.label_zoom.AutoSize = true;
            this.label_zoom.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label_zoom.Name = "label_zoom";
            this.label_zoom.TabIndex = 5;
            this.label_zoom.Text = "Zoom: 1";
            this.label_zoom.Click += new System.EventHandler(this.label_zoom_Click);
            // 
            // flowLayoutPanel_timeline
            // 
            this.flowLayoutPanel_timeline.Controls.Add(this.label_timelineitem);
            this.flowLayoutPanel_timeline.AutoSize = true;
            this.flowLayoutPanel_timeline.Name = "flowLayoutPanel_timeline";
            this.flowLayoutPanel_timeline.TabIndex = 16;
            // 
            // label_timelineitem
            // 
            this.label_timelineitem.Margin = new System.Windows.Forms.Padding(1);
            this.label_timelineitem.Name = "label_timelineitem";
            this.label_timelineitem.Size = new System.Drawing.Size(14, 20);
            this.label_timelineitem.TabIndex = 0;
            this.label_timelineitem.Text = "K";
            this.label_timelineitem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_timelineitem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_timelineitem_Click);
            // 
            // panel_picture
            // 
            this.panel_picture.Controls.Add(this.pictureBox);
            this.panel_picture.AutoScroll = true;
            this.panel_picture.Location = new System.Drawing.Point(3, 60);
            this.panel_picture.Name = "panel_picture";
            this.panel_picture.Size = new System.Drawing.Size(587, 620);
            this.panel_picture.TabIndex = 1;
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(640, 360);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
            this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
            this.pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
            // 
            // flowLayoutPanel_side
            // 
            this.flowLayoutPanel_side.Controls.Add(this.flowLayoutPanel_tools);
            this.flowLayoutPanel_side.Controls.Add(this.groupBox_colorboxes);
            this.flowLayoutPanel_side.Controls.Add(this.groupBox_ARGB);
            this.flowLayoutPanel_side.Controls.Add(this.checkBox_gradientmode);
            this.flowLayoutPanel_side.Controls.Add(this.checkBox_selfadjusting);
            this.flowLayoutPanel_side.Controls.Add(this.groupBox_gradient);
            this.flowLayoutPanel_side.Controls.Add(this.flowLayoutPanel_parameters);
            this.flowLayoutPanel_side.Controls.Add(this.tabControl_palette);
            this.flowLayoutPanel_side.Controls.Add(this.panel_localmask);
            this.flowLayoutPanel_side.AutoScroll = true;
            this.flowLayoutPanel_side.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel_side.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel_side.Name = "flowLayoutPanel_side";
            this.flowLayoutPanel_side.Size = new System.Drawing.Size(500, 620);
            this.flowLayoutPanel_side.TabIndex = 2;
            // 
            // flowLayoutPanel_tools
            // 
            this.flowLayoutPanel_tools.Controls.Add(this.comboBox_tool);
            this.flowLayoutPanel_tools.Controls.Add(this.label_shape);
            this.flowLayoutPanel_tools.Controls.Add(this.flowLayoutPanel_toolsimple);
            this.flowLayoutPanel_tools.Controls.Add(this.flowLayoutPanel_toolmass);
            this.flowLayoutPanel_tools.Name = "flowLayoutPanel_tools";
            this.flowLayoutPanel_tools.Size = new System.Drawing.Size(240, 58);
            this.flowLayoutPanel_tools.TabIndex = 0;
            // 
            // comboBox_tool
            // 
            this.comboBox_tool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_tool.Name = "comboBox_tool";
            this.comboBox_tool.Size = new System.Drawing.Size(80, 21);
            this.comboBox_tool.TabIndex = 0;
            this.comboBox_tool.SelectedIndexChanged += new System.EventHandler(this.comboBox_tool_SelectedIndexChanged);
            // 
            // label_shape
            // 
            this.label_shape.AutoSize = true;
            this.label_shape.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_shape.Name = "label_shape";
            this.label_shape.TabIndex = 1;
            this.label_shape.Text = "●";
            this.label_shape.Click += new System.EventHandler(this.label_shape_Click);
            // 
            // flowLayoutPanel_toolsimple
            // 
            this.flowLayoutPanel_toolsimple.Controls.Add(this.label_brushsize);
            this.flowLayoutPanel_toolsimple.Controls.Add(this.numericUpDown_brush);
            this.flowLayoutPanel_toolsimple.AutoSize = true;
            this.flowLayoutPanel_toolsimple.Name = "flowLayoutPanel_toolsimple";
            this.flowLayoutPanel_toolsimple.TabIndex = 2;
            // 
            // label_brushsize
            // 
            this.label_brushsize.AutoSize = true;
            this.label_brushsize.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_brushsize.Name = "label_brushsize";
            this.label_brushsize.TabIndex = 0;
            this.label_brushsize.Text = "Brush";
            // 
            // numericUpDown_brush
            // 
            this.numericUpDown_brush.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_brush.Name = "numericUpDown_brush";
            this.numericUpDown_brush.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown_brush.TabIndex = 1;
            this.numericUpDown_brush.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown_brush.ValueChanged += new System.EventHandler(this.numericUpDown_brush_ValueChanged);
            // 
            // flowLayoutPanel_toolmass
            // 
            this.flowLayoutPanel_toolmass.Controls.Add(this.label_toolsource);
            this.flowLayoutPanel_toolmass.Controls.Add(this.comboBox_toolsource);
            this.flowLayoutPanel_toolmass.Controls.Add(this.label_tolerance);
            this.flowLayoutPanel_toolmass.Controls.Add(this.numericUpDown_tolerance);
            this.flowLayoutPanel_toolmass.Controls.Add(this.checkBox_keepdifferences);
            this.flowLayoutPanel_toolmass.Name = "flowLayoutPanel_toolmass";
            this.flowLayoutPanel_toolmass.Size = new System.Drawing.Size(235, 52);
            this.flowLayoutPanel_toolmass.TabIndex = 3;
            this.flowLayoutPanel_toolmass.Visible = false;
            // 
            // label_toolsource
            // 
            this.label_toolsource.AutoSize = true;
            this.label_toolsource.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_toolsource.Name = "label_toolsource";
            this.label_toolsource.TabIndex = 0;
            this.label_toolsource.Text = "Source";
            // 
            // comboBox_toolsource
            // 
            this.comboBox_toolsource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_toolsource.Name = "comboBox_toolsource";
            this.comboBox_toolsource.Size = new System.Drawing.Size(60, 21);
            this.comboBox_toolsource.TabIndex = 1;
            // 
            // label_tolerance
            // 
            this.label_tolerance.AutoSize = true;
            this.label_tolerance.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_tolerance.Name = "label_tolerance";
            this.label_tolerance.TabIndex = 2;
            this.label_tolerance.Text = "Tolerance";
            // 
            // numericUpDown_tolerance
            // 
            this.numericUpDown_tolerance.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_tolerance.Name = "numericUpDown_tolerance";
            this.numericUpDown_tolerance.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_tolerance.TabIndex = 3;
            // 
            // checkBox_keepdifferences
            // 
            this.checkBox_keepdifferences.AutoSize = true;
            this.checkBox_keepdifferences.Name = "checkBox_keepdifferences";
            this.checkBox_keepdifferences.TabIndex = 4;
            this.checkBox_keepdifferences.Text = "Keep differences";
            // 
            // groupBox_colorboxes
            // 
            this.groupBox_colorboxes.Controls.Add(this.label_colorbox);
            this.groupBox_colorboxes.Controls.Add(this.label_colorfull);
            this.groupBox_colorboxes.Controls.Add(this.label_colorpicked);
            this.groupBox_colorboxes.Controls.Add(this.label_hexa);
            this.groupBox_colorboxes.Controls.Add(this.textBox_hexa);
            this.groupBox_colorboxes.Name = "groupBox_colorboxes";
            this.groupBox_colorboxes.Size = new System.Drawing.Size(240, 50);
            this.groupBox_colorboxes.TabIndex = 1;
            this.groupBox_colorboxes.Text = "Colour";
            // 
            // label_colorbox
            // 
            this.label_colorbox.BackColor = System.Drawing.Color.Gray;
            this.label_colorbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_colorbox.Location = new System.Drawing.Point(8, 19);
            this.label_colorbox.Name = "label_colorbox";
            this.label_colorbox.Size = new System.Drawing.Size(40, 22);
            this.label_colorbox.TabIndex = 0;
            // 
            // label_colorfull
            // 
            this.label_colorfull.BackColor = System.Drawing.Color.Gray;
            this.label_colorfull.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_colorfull.Location = new System.Drawing.Point(54, 19);
            this.label_colorfull.Name = "label_colorfull";
            this.label_colorfull.Size = new System.Drawing.Size(30, 22);
            this.label_colorfull.TabIndex = 1;
            this.label_colorfull.Click += new System.EventHandler(this.label_colorsaturated_Click);
            // 
            // label_colorpicked
            // 
            this.label_colorpicked.BackColor = System.Drawing.Color.Gray;
            this.label_colorpicked.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_colorpicked.Location = new System.Drawing.Point(90, 19);
            this.label_colorpicked.Name = "label_colorpicked";
            this.label_colorpicked.Size = new System.Drawing.Size(30, 22);
            this.label_colorpicked.TabIndex = 2;
            this.label_colorpicked.Click += new System.EventHandler(this.label_colorpicked_Click);
            // 
            // label_hexa
            // 
            this.label_hexa.AutoSize = true;
            this.label_hexa.Location = new System.Drawing.Point(132, 23);
            this.label_hexa.Name = "label_hexa";
            this.label_hexa.TabIndex = 3;
            this.label_hexa.Text = "#";
            // 
            // textBox_hexa
            // 
            this.textBox_hexa.Location = new System.Drawing.Point(148, 20);
            this.textBox_hexa.Name = "textBox_hexa";
            this.textBox_hexa.Size = new System.Drawing.Size(60, 20);
            this.textBox_hexa.TabIndex = 4;
            this.textBox_hexa.Text = "808080";
            this.textBox_hexa.Leave += new System.EventHandler(this.textBox_hexa_Leave);
            // 
            // groupBox_ARGB
            // 
            this.groupBox_ARGB.Controls.Add(this.label_opacity);
            this.groupBox_ARGB.Controls.Add(this.trackBar_alpha);
            this.groupBox_ARGB.Controls.Add(this.numericUpDown_opacity);
            this.groupBox_ARGB.Controls.Add(this.tabControl_colormode);
            this.groupBox_ARGB.Name = "groupBox_ARGB";
            this.groupBox_ARGB.Size = new System.Drawing.Size(240, 230);
            this.groupBox_ARGB.TabIndex = 2;
            this.groupBox_ARGB.Text = "Opacity and colour";
            // 
            // label_opacity
            // 
            this.label_opacity.AutoSize = true;
            this.label_opacity.Location = new System.Drawing.Point(6, 24);
            this.label_opacity.Name = "label_opacity";
            this.label_opacity.TabIndex = 0;
            this.label_opacity.Text = "Opacity";
            this.label_opacity.Click += new System.EventHandler(this.label_opacity_Click);
            // 
            // trackBar_alpha
            // 
            this.trackBar_alpha.AutoSize = false;
            this.trackBar_alpha.Location = new System.Drawing.Point(50, 20);
            this.trackBar_alpha.Maximum = 255;
            this.trackBar_alpha.Name = "trackBar_alpha";
            this.trackBar_alpha.Size = new System.Drawing.Size(140, 24);
            this.trackBar_alpha.TabIndex = 1;
            this.trackBar_alpha.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_alpha.Value = 255;
            this.trackBar_alpha.Scroll += new System.EventHandler(this.trackBar_alpha_Scroll);
            // 
            // numericUpDown_opacity
            // 
            this.numericUpDown_opacity.Location = new System.Drawing.Point(194, 20);
            this.numericUpDown_opacity.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_opacity.Name = "numericUpDown_opacity";
            this.numericUpDown_opacity.Size = new System.Drawing.Size(40, 20);
            this.numericUpDown_opacity.TabIndex = 2;
            this.numericUpDown_opacity.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_opacity.ValueChanged += new System.EventHandler(this.numericUpDown_opacity_ValueChanged);
            // 
            // tabControl_colormode
            // 
            this.tabControl_colormode.Controls.Add(this.tabRGB);
            this.tabControl_colormode.Controls.Add(this.tabHSL);
            this.tabControl_colormode.Location = new System.Drawing.Point(6, 76);
            this.tabControl_colormode.Name = "tabControl_colormode";
            this.tabControl_colormode.SelectedIndex = 0;
            this.tabControl_colormode.Size = new System.Drawing.Size(228, 148);
            this.tabControl_colormode.TabIndex = 3;
            // 
            // tabRGB
            // 
            this.tabRGB.Controls.Add(this.label_red);
            this.tabRGB.Controls.Add(this.trackBar_red);
            this.tabRGB.Controls.Add(this.numericUpDown_red);
            this.tabRGB.Controls.Add(this.label_green);
            this.tabRGB.Controls.Add(this.trackBar_green);
            this.tabRGB.Controls.Add(this.numericUpDown_green);
            this.tabRGB.Controls.Add(this.label_blue);
            this.tabRGB.Controls.Add(this.trackBar_blue);
            this.tabRGB.Controls.Add(this.numericUpDown_blue);
            this.tabRGB.Location = new System.Drawing.Point(4, 22);
            this.tabRGB.Name = "tabRGB";
            this.tabRGB.Size = new System.Drawing.Size(220, 122);
            this.tabRGB.TabIndex = 0;
            this.tabRGB.Text = "RGB";
            // 
            // tabHSL
            // 
            this.tabHSL.Controls.Add(this.label_hue);
            this.tabHSL.Controls.Add(this.trackBar_hue);
            this.tabHSL.Controls.Add(this.numericUpDown_hue);
            this.tabHSL.Controls.Add(this.label_sat);
            this.tabHSL.Controls.Add(this.trackBar_sat);
            this.tabHSL.Controls.Add(this.numericUpDown_sat);
            this.tabHSL.Controls.Add(this.label_lightness);
            this.tabHSL.Controls.Add(this.trackBar_lightness);
            this.tabHSL.Controls.Add(this.numericUpDown_lightness);
            this.tabHSL.Location = new System.Drawing.Point(4, 22);
            this.tabHSL.Name = "tabHSL";
            this.tabHSL.Size = new System.Drawing.Size(220, 122);
            this.tabHSL.TabIndex = 1;
            this.tabHSL.Text = "HSL";
            // 
            // label_red
            // 
            this.label_red.AutoSize = true;
            this.label_red.Location = new System.Drawing.Point(4, 14);
            this.label_red.Name = "label_red";
            this.label_red.TabIndex = 0;
            this.label_red.Text = "R";
            // 
            // trackBar_red
            // 
            this.trackBar_red.AutoSize = false;
            this.trackBar_red.Location = new System.Drawing.Point(24, 10);
            this.trackBar_red.Maximum = 255;
            this.trackBar_red.Name = "trackBar_red";
            this.trackBar_red.Size = new System.Drawing.Size(140, 24);
            this.trackBar_red.TabIndex = 1;
            this.trackBar_red.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_red.Scroll += new System.EventHandler(this.trackBar_red_Scroll);
            // 
            // numericUpDown_red
            // 
            this.numericUpDown_red.Location = new System.Drawing.Point(168, 10);
            this.numericUpDown_red.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_red.Name = "numericUpDown_red";
            this.numericUpDown_red.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown_red.TabIndex = 2;
            this.numericUpDown_red.ValueChanged += new System.EventHandler(this.numericUpDown_red_ValueChanged);
            // 
            // label_green
            // 
            this.label_green.AutoSize = true;
            this.label_green.Location = new System.Drawing.Point(4, 48);
            this.label_green.Name = "label_green";
            this.label_green.TabIndex = 3;
            this.label_green.Text = "G";
            // 
            // trackBar_green
            // 
            this.trackBar_green.AutoSize = false;
            this.trackBar_green.Location = new System.Drawing.Point(24, 44);
            this.trackBar_green.Maximum = 255;
            this.trackBar_green.Name = "trackBar_green";
            this.trackBar_green.Size = new System.Drawing.Size(140, 24);
            this.trackBar_green.TabIndex = 4;
            this.trackBar_green.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_green.Scroll += new System.EventHandler(this.trackBar_green_Scroll);
            // 
            // numericUpDown_green
            // 
            this.numericUpDown_green.Location = new System.Drawing.Point(168, 44);
            this.numericUpDown_green.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_green.Name = "numericUpDown_green";
            this.numericUpDown_green.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown_green.TabIndex = 5;
            this.numericUpDown_green.ValueChanged += new System.EventHandler(this.numericUpDown_green_ValueChanged);
            // 
            // label_blue
            // 
            this.label_blue.AutoSize = true;
            this.label_blue.Location = new System.Drawing.Point(4, 82);
            this.label_blue.Name = "label_blue";
            this.label_blue.TabIndex = 6;
            this.label_blue.Text = "B";
            // 
            // trackBar_blue
            // 
            this.trackBar_blue.AutoSize = false;
            this.trackBar_blue.Location = new System.Drawing.Point(24, 78);
            this.trackBar_blue.Maximum = 255;
            this.trackBar_blue.Name = "trackBar_blue";
            this.trackBar_blue.Size = new System.Drawing.Size(140, 24);
            this.trackBar_blue.TabIndex = 7;
            this.trackBar_blue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_blue.Scroll += new System.EventHandler(this.trackBar_blue_Scroll);
            // 
            // numericUpDown_blue
            // 
            this.numericUpDown_blue.Location = new System.Drawing.Point(168, 78);
            this.numericUpDown_blue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_blue.Name = "numericUpDown_blue";
            this.numericUpDown_blue.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown_blue.TabIndex = 8;
            this.numericUpDown_blue.ValueChanged += new System.EventHandler(this.numericUpDown_blue_ValueChanged);
            // 
            // label_hue
            // 
            this.label_hue.AutoSize = true;
            this.label_hue.Location = new System.Drawing.Point(4, 14);
            this.label_hue.Name = "label_hue";
            this.label_hue.TabIndex = 0;
            this.label_hue.Text = "H";
            // 
            // trackBar_hue
            // 
            this.trackBar_hue.AutoSize = false;
            this.trackBar_hue.Location = new System.Drawing.Point(24, 10);
            this.trackBar_hue.Maximum = 360;
            this.trackBar_hue.Name = "trackBar_hue";
            this.trackBar_hue.Size = new System.Drawing.Size(140, 24);
            this.trackBar_hue.TabIndex = 1;
            this.trackBar_hue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_hue.Scroll += new System.EventHandler(this.trackBar_hue_Scroll);
            this.trackBar_hue.Enter += new System.EventHandler(this.trackBar_hue_Enter);
            // 
            // numericUpDown_hue
            // 
            this.numericUpDown_hue.Location = new System.Drawing.Point(168, 10);
            this.numericUpDown_hue.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numericUpDown_hue.Name = "numericUpDown_hue";
            this.numericUpDown_hue.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown_hue.TabIndex = 2;
            this.numericUpDown_hue.ValueChanged += new System.EventHandler(this.numericUpDown_hue_ValueChanged);
            this.numericUpDown_hue.Enter += new System.EventHandler(this.trackBar_hue_Enter);
            // 
            // label_sat
            // 
            this.label_sat.AutoSize = true;
            this.label_sat.Location = new System.Drawing.Point(4, 48);
            this.label_sat.Name = "label_sat";
            this.label_sat.TabIndex = 3;
            this.label_sat.Text = "S";
            // 
            // trackBar_sat
            // 
            this.trackBar_sat.AutoSize = false;
            this.trackBar_sat.Location = new System.Drawing.Point(24, 44);
            this.trackBar_sat.Maximum = 442;
            this.trackBar_sat.Name = "trackBar_sat";
            this.trackBar_sat.Size = new System.Drawing.Size(140, 24);
            this.trackBar_sat.TabIndex = 4;
            this.trackBar_sat.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_sat.Scroll += new System.EventHandler(this.trackBar_sat_Scroll);
            this.trackBar_sat.Enter += new System.EventHandler(this.trackBar_sat_Enter);
            // 
            // numericUpDown_sat
            // 
            this.numericUpDown_sat.Location = new System.Drawing.Point(168, 44);
            this.numericUpDown_sat.Maximum = new decimal(new int[] {
            442,
            0,
            0,
            0});
            this.numericUpDown_sat.Name = "numericUpDown_sat";
            this.numericUpDown_sat.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown_sat.TabIndex = 5;
            this.numericUpDown_sat.ValueChanged += new System.EventHandler(this.numericUpDown_sat_ValueChanged);
            // 
            // label_lightness
            // 
            this.label_lightness.AutoSize = true;
            this.label_lightness.Location = new System.Drawing.Point(4, 82);
            this.label_lightness.Name = "label_lightness";
            this.label_lightness.TabIndex = 6;
            this.label_lightness.Text = "L";
            // 
            // trackBar_lightness
            // 
            this.trackBar_lightness.AutoSize = false;
            this.trackBar_lightness.Location = new System.Drawing.Point(24, 78);
            this.trackBar_lightness.Maximum = 255;
            this.trackBar_lightness.Name = "trackBar_lightness";
            this.trackBar_lightness.Size = new System.Drawing.Size(140, 24);
            this.trackBar_lightness.TabIndex = 7;
            this.trackBar_lightness.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // numericUpDown_lightness
            // 
            this.numericUpDown_lightness.Location = new System.Drawing.Point(168, 78);
            this.numericUpDown_lightness.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_lightness.Name = "numericUpDown_lightness";
            this.numericUpDown_lightness.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown_lightness.TabIndex = 8;
            // 
            // checkBox_gradientmode
            // 
            this.checkBox_gradientmode.AutoSize = true;
            this.checkBox_gradientmode.Name = "checkBox_gradientmode";
            this.checkBox_gradientmode.TabIndex = 3;
            this.checkBox_gradientmode.Text = "Gradient mode (A)";
            this.checkBox_gradientmode.CheckedChanged += new System.EventHandler(this.checkBox_gradientmode_CheckedChanged);
            // 
            // checkBox_selfadjusting
            // 
            this.checkBox_selfadjusting.AutoSize = true;
            this.checkBox_selfadjusting.Name = "checkBox_selfadjusting";
            this.checkBox_selfadjusting.TabIndex = 4;
            this.checkBox_selfadjusting.Text = "Self-adjusting (E)";
            // 
            // groupBox_gradient
            // 
            this.groupBox_gradient.Controls.Add(this.label_gradientcolour1);
            this.groupBox_gradient.Controls.Add(this.label_gradientpoint1);
            this.groupBox_gradient.Controls.Add(this.numericUpDown_gradientpoint1);
            this.groupBox_gradient.Controls.Add(this.button_swapcolours);
            this.groupBox_gradient.Controls.Add(this.label_gradientcolour2);
            this.groupBox_gradient.Controls.Add(this.label_gradientpoint2);
            this.groupBox_gradient.Controls.Add(this.numericUpDown_gradientpoint2);
            this.groupBox_gradient.Controls.Add(this.button_swappoints);
            this.groupBox_gradient.Enabled = false;
            this.groupBox_gradient.Name = "groupBox_gradient";
            this.groupBox_gradient.Size = new System.Drawing.Size(240, 80);
            this.groupBox_gradient.TabIndex = 5;
            this.groupBox_gradient.Text = "Gradient";
            this.groupBox_gradient.Visible = false;
            // 
            // label_gradientcolour1
            // 
            this.label_gradientcolour1.BackColor = System.Drawing.Color.Gray;
            this.label_gradientcolour1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_gradientcolour1.Location = new System.Drawing.Point(8, 20);
            this.label_gradientcolour1.Name = "label_gradientcolour1";
            this.label_gradientcolour1.Size = new System.Drawing.Size(30, 20);
            this.label_gradientcolour1.TabIndex = 0;
            // 
            // label_gradientpoint1
            // 
            this.label_gradientpoint1.BackColor = System.Drawing.Color.White;
            this.label_gradientpoint1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_gradientpoint1.Location = new System.Drawing.Point(42, 20);
            this.label_gradientpoint1.Name = "label_gradientpoint1";
            this.label_gradientpoint1.Size = new System.Drawing.Size(30, 20);
            this.label_gradientpoint1.TabIndex = 1;
            // 
            // numericUpDown_gradientpoint1
            // 
            this.numericUpDown_gradientpoint1.Location = new System.Drawing.Point(76, 20);
            this.numericUpDown_gradientpoint1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_gradientpoint1.Name = "numericUpDown_gradientpoint1";
            this.numericUpDown_gradientpoint1.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown_gradientpoint1.TabIndex = 2;
            this.numericUpDown_gradientpoint1.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_gradientpoint1.ValueChanged += new System.EventHandler(this.numericUpDown_gradientpoint1_ValueChanged);
            // 
            // button_swapcolours
            // 
            this.button_swapcolours.AutoSize = true;
            this.button_swapcolours.Location = new System.Drawing.Point(130, 18);
            this.button_swapcolours.Name = "button_swapcolours";
            this.button_swapcolours.TabIndex = 3;
            this.button_swapcolours.Text = "Swap colours (Q)";
            this.button_swapcolours.UseVisualStyleBackColor = true;
            this.button_swapcolours.Click += new System.EventHandler(this.button_swapcolours_Click);
            // 
            // label_gradientcolour2
            // 
            this.label_gradientcolour2.BackColor = System.Drawing.Color.Black;
            this.label_gradientcolour2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_gradientcolour2.Location = new System.Drawing.Point(8, 50);
            this.label_gradientcolour2.Name = "label_gradientcolour2";
            this.label_gradientcolour2.Size = new System.Drawing.Size(30, 20);
            this.label_gradientcolour2.TabIndex = 4;
            // 
            // label_gradientpoint2
            // 
            this.label_gradientpoint2.BackColor = System.Drawing.Color.Black;
            this.label_gradientpoint2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_gradientpoint2.Location = new System.Drawing.Point(42, 50);
            this.label_gradientpoint2.Name = "label_gradientpoint2";
            this.label_gradientpoint2.Size = new System.Drawing.Size(30, 20);
            this.label_gradientpoint2.TabIndex = 5;
            // 
            // numericUpDown_gradientpoint2
            // 
            this.numericUpDown_gradientpoint2.Location = new System.Drawing.Point(76, 50);
            this.numericUpDown_gradientpoint2.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_gradientpoint2.Name = "numericUpDown_gradientpoint2";
            this.numericUpDown_gradientpoint2.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown_gradientpoint2.TabIndex = 6;
            this.numericUpDown_gradientpoint2.ValueChanged += new System.EventHandler(this.numericUpDown_gradientpoint2_ValueChanged);
            // 
            // button_swappoints
            // 
            this.button_swappoints.AutoSize = true;
            this.button_swappoints.Location = new System.Drawing.Point(130, 48);
            this.button_swappoints.Name = "button_swappoints";
            this.button_swappoints.TabIndex = 7;
            this.button_swappoints.Text = "Swap points (W)";
            this.button_swappoints.UseVisualStyleBackColor = true;
            this.button_swappoints.Click += new System.EventHandler(this.button_swappoints_Click);
            // 
            // flowLayoutPanel_parameters
            // 
            this.flowLayoutPanel_parameters.Controls.Add(this.label_saturation);
            this.flowLayoutPanel_parameters.Controls.Add(this.numericUpDown_blendsaturation);
            this.flowLayoutPanel_parameters.Controls.Add(this.label_curve);
            this.flowLayoutPanel_parameters.Controls.Add(this.numericUpDown_blendcurve);
            this.flowLayoutPanel_parameters.Controls.Add(this.label_shadows);
            this.flowLayoutPanel_parameters.Controls.Add(this.label_shadowbox);
            this.flowLayoutPanel_parameters.Controls.Add(this.comboBox_blur);
            this.flowLayoutPanel_parameters.Name = "flowLayoutPanel_parameters";
            this.flowLayoutPanel_parameters.Size = new System.Drawing.Size(240, 58);
            this.flowLayoutPanel_parameters.TabIndex = 6;
            this.flowLayoutPanel_side.SetFlowBreak(this.flowLayoutPanel_parameters, true);
            // 
            // label_saturation
            // 
            this.label_saturation.AutoSize = true;
            this.label_saturation.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_saturation.Name = "label_saturation";
            this.label_saturation.TabIndex = 0;
            this.label_saturation.Text = "Saturation";
            // 
            // numericUpDown_blendsaturation
            // 
            this.numericUpDown_blendsaturation.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDown_blendsaturation.Name = "numericUpDown_blendsaturation";
            this.numericUpDown_blendsaturation.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_blendsaturation.TabIndex = 1;
            this.numericUpDown_blendsaturation.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown_blendsaturation.ValueChanged += new System.EventHandler(this.numericUpDown_saturation_ValueChanged);
            // 
            // label_curve
            // 
            this.label_curve.AutoSize = true;
            this.label_curve.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_curve.Name = "label_curve";
            this.label_curve.TabIndex = 2;
            this.label_curve.Text = "Curve";
            // 
            // numericUpDown_blendcurve
            // 
            this.numericUpDown_blendcurve.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDown_blendcurve.Name = "numericUpDown_blendcurve";
            this.numericUpDown_blendcurve.Size = new System.Drawing.Size(45, 20);
            this.numericUpDown_blendcurve.TabIndex = 3;
            this.numericUpDown_blendcurve.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown_blendcurve.ValueChanged += new System.EventHandler(this.numericUpDown_curve_ValueChanged);
            // 
            // label_shadows
            // 
            this.label_shadows.AutoSize = true;
            this.label_shadows.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_shadows.Name = "label_shadows";
            this.label_shadows.TabIndex = 4;
            this.label_shadows.Text = "Shadows";
            // 
            // label_shadowbox
            // 
            this.label_shadowbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_shadowbox.Name = "label_shadowbox";
            this.label_shadowbox.Size = new System.Drawing.Size(20, 20);
            this.label_shadowbox.TabIndex = 5;
            this.label_shadowbox.Click += new System.EventHandler(this.label_shadowbox_Click);
            this.label_shadowbox.BackColorChanged += new System.EventHandler(this.label_shadowbox_BackColorChanged);
            // 
            // comboBox_blur
            // 
            this.comboBox_blur.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_blur.Name = "comboBox_blur";
            this.comboBox_blur.Size = new System.Drawing.Size(140, 21);
            this.comboBox_blur.TabIndex = 6;
            this.comboBox_blur.SelectedIndexChanged += new System.EventHandler(this.comboBox_blur_SelectedIndexChanged);
            // 
            // tabControl_palette
            // 
            this.tabControl_palette.Controls.Add(this.tabPagePal);
            this.tabControl_palette.Controls.Add(this.tabPageExIm);
            this.tabControl_palette.Name = "tabControl_palette";
            this.tabControl_palette.SelectedIndex = 0;
            this.tabControl_palette.Size = new System.Drawing.Size(240, 160);
            this.tabControl_palette.TabIndex = 7;
            // 
            // tabPagePal
            // 
            this.tabPagePal.Controls.Add(this.flowLayoutPanel_palette);
            this.tabPagePal.Controls.Add(this.textBox_palette);
            this.tabPagePal.Location = new System.Drawing.Point(4, 22);
            this.tabPagePal.Name = "tabPagePal";
            this.tabPagePal.Size = new System.Drawing.Size(232, 134);
            this.tabPagePal.TabIndex = 0;
            this.tabPagePal.Text = "Palette";
            // 
            // tabPageExIm
            // 
            this.tabPageExIm.Controls.Add(this.button_pal_export);
            this.tabPageExIm.Controls.Add(this.button_pal_export_as);
            this.tabPageExIm.Controls.Add(this.button_pal_import_add);
            this.tabPageExIm.Controls.Add(this.button_pal_import_over);
            this.tabPageExIm.Controls.Add(this.button_pal_reset);
            this.tabPageExIm.Location = new System.Drawing.Point(4, 22);
            this.tabPageExIm.Name = "tabPageExIm";
            this.tabPageExIm.Size = new System.Drawing.Size(232, 134);
            this.tabPageExIm.TabIndex = 1;
            this.tabPageExIm.Text = "Export / Import";
            // 
            // flowLayoutPanel_palette
            // 
            this.flowLayoutPanel_palette.Controls.Add(this.label_paletteitem);
            this.flowLayoutPanel_palette.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel_palette.Name = "flowLayoutPanel_palette";
            this.flowLayoutPanel_palette.Size = new System.Drawing.Size(226, 102);
            this.flowLayoutPanel_palette.TabIndex = 0;
            // 
            // label_paletteitem
            // 
            this.label_paletteitem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_paletteitem.Margin = new System.Windows.Forms.Padding(2);
            this.label_paletteitem.Name = "label_paletteitem";
            this.label_paletteitem.Size = new System.Drawing.Size(20, 20);
            this.label_paletteitem.TabIndex = 0;
            this.label_paletteitem.Text = "•";
            this.label_paletteitem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_paletteitem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_paletteitem_MouseDown);
            // 
            // textBox_palette
            // 
            this.textBox_palette.Enabled = false;
            this.textBox_palette.Location = new System.Drawing.Point(3, 108);
            this.textBox_palette.Name = "textBox_palette";
            this.textBox_palette.Size = new System.Drawing.Size(226, 20);
            this.textBox_palette.TabIndex = 1;
            this.textBox_palette.TextChanged += new System.EventHandler(this.textBox_palette_TextChanged);
            this.textBox_palette.Leave += new System.EventHandler(this.textBox_palette_Leave);
            this.textBox_palette.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_palette_KeyPress);
            // 
            // button_pal_export
            // 
            this.button_pal_export.AutoSize = true;
            this.button_pal_export.Location = new System.Drawing.Point(6, 6);
            this.button_pal_export.Name = "button_pal_export";
            this.button_pal_export.TabIndex = 0;
            this.button_pal_export.Text = "Export";
            this.button_pal_export.UseVisualStyleBackColor = true;
            this.button_pal_export.Click += new System.EventHandler(this.button_pal_export_Click);
            // 
            // button_pal_export_as
            // 
            this.button_pal_export_as.AutoSize = true;
            this.button_pal_export_as.Location = new System.Drawing.Point(100, 6);
            this.button_pal_export_as.Name = "button_pal_export_as";
            this.button_pal_export_as.TabIndex = 1;
            this.button_pal_export_as.Text = "Export as ...";
            this.button_pal_export_as.UseVisualStyleBackColor = true;
            this.button_pal_export_as.Click += new System.EventHandler(this.button_pal_export_as_Click);
            // 
            // button_pal_import_add
            // 
            this.button_pal_import_add.AutoSize = true;
            this.button_pal_import_add.Location = new System.Drawing.Point(6, 38);
            this.button_pal_import_add.Name = "button_pal_import_add";
            this.button_pal_import_add.TabIndex = 2;
            this.button_pal_import_add.Text = "Import and add";
            this.button_pal_import_add.UseVisualStyleBackColor = true;
            this.button_pal_import_add.Click += new System.EventHandler(this.button_pal_import_add_Click);
            // 
            // button_pal_import_over
            // 
            this.button_pal_import_over.AutoSize = true;
            this.button_pal_import_over.Location = new System.Drawing.Point(100, 38);
            this.button_pal_import_over.Name = "button_pal_import_over";
            this.button_pal_import_over.TabIndex = 3;
            this.button_pal_import_over.Text = "Import and overwrite";
            this.button_pal_import_over.UseVisualStyleBackColor = true;
            this.button_pal_import_over.Click += new System.EventHandler(this.button_pal_import_over_Click);
            // 
            // button_pal_reset
            // 
            this.button_pal_reset.AutoSize = true;
            this.button_pal_reset.Location = new System.Drawing.Point(6, 70);
            this.button_pal_reset.Name = "button_pal_reset";
            this.button_pal_reset.TabIndex = 4;
            this.button_pal_reset.Text = "Reset";
            this.button_pal_reset.UseVisualStyleBackColor = true;
            this.button_pal_reset.Click += new System.EventHandler(this.button_pal_reset_Click);
            // 
            // panel_localmask
            // 
            this.panel_localmask.Controls.Add(this.flowLayoutPanel_common);
            this.panel_localmask.Name = "panel_localmask";
            this.panel_localmask.Size = new System.Drawing.Size(240, 400);
            this.panel_localmask.TabIndex = 8;
            // 
            // flowLayoutPanel_common
            // 
            this.flowLayoutPanel_common.Controls.Add(this.label_layers);
            this.flowLayoutPanel_common.Controls.Add(this.comboBox_method);
            this.flowLayoutPanel_common.Controls.Add(this.comboBox_keyframesources);
            this.flowLayoutPanel_common.Controls.Add(this.label_upto);
            this.flowLayoutPanel_common.Controls.Add(this.numericUpDown_frankactive);
            this.flowLayoutPanel_common.Controls.Add(this.button_addFrank);
            this.flowLayoutPanel_common.Controls.Add(this.checkBox_matchlevels);
            this.flowLayoutPanel_common.Controls.Add(this.comboBox_usedepth);
            this.flowLayoutPanel_common.Controls.Add(this.comboBox_tcount);
            this.flowLayoutPanel_common.Controls.Add(this.label_tpngargs);
            this.flowLayoutPanel_common.Controls.Add(this.label_tpngargsval);
            this.flowLayoutPanel_common.Controls.Add(this.panel_countanderr);
            this.flowLayoutPanel_common.Controls.Add(this.checkBox_frank1);
            this.flowLayoutPanel_common.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel_common.Name = "flowLayoutPanel_common";
            this.flowLayoutPanel_common.TabIndex = 0;
            // 
            // label_layers
            // 
            this.label_layers.AutoSize = true;
            this.label_layers.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_layers.Name = "label_layers";
            this.label_layers.TabIndex = 0;
            this.label_layers.Text = "Morphing";
            // 
            // comboBox_method
            // 
            this.comboBox_method.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_method.Name = "comboBox_method";
            this.comboBox_method.Size = new System.Drawing.Size(120, 21);
            this.comboBox_method.TabIndex = 1;
            this.comboBox_method.SelectedIndexChanged += new System.EventHandler(this.comboBox_method_SelectedIndexChanged);
            // 
            // comboBox_keyframesources
            // 
            this.comboBox_keyframesources.Items.AddRange(new object[] {
            "Normal",
            "Strict"});
            this.comboBox_keyframesources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_keyframesources.Name = "comboBox_keyframesources";
            this.comboBox_keyframesources.Size = new System.Drawing.Size(80, 21);
            this.comboBox_keyframesources.TabIndex = 2;
            this.comboBox_keyframesources.SelectedIndexChanged += new System.EventHandler(this.comboBox_keyframesources_SelectedIndexChanged);
            // 
            // label_upto
            // 
            this.label_upto.AutoSize = true;
            this.label_upto.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_upto.Name = "label_upto";
            this.label_upto.TabIndex = 3;
            this.label_upto.Text = "Up to";
            // 
            // numericUpDown_frankactive
            // 
            this.numericUpDown_frankactive.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown_frankactive.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_frankactive.Name = "numericUpDown_frankactive";
            this.numericUpDown_frankactive.Size = new System.Drawing.Size(40, 20);
            this.numericUpDown_frankactive.TabIndex = 4;
            this.numericUpDown_frankactive.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDown_frankactive.ValueChanged += new System.EventHandler(this.numericUpDown_frankactive_ValueChanged);
            // 
            // button_addFrank
            // 
            this.button_addFrank.AutoSize = true;
            this.button_addFrank.Name = "button_addFrank";
            this.button_addFrank.TabIndex = 5;
            this.button_addFrank.Text = "Add temporarily";
            this.button_addFrank.UseVisualStyleBackColor = true;
            this.button_addFrank.Click += new System.EventHandler(this.button_addFrank_Click);
            // 
            // checkBox_matchlevels
            // 
            this.checkBox_matchlevels.AutoSize = true;
            this.checkBox_matchlevels.Name = "checkBox_matchlevels";
            this.checkBox_matchlevels.TabIndex = 6;
            this.checkBox_matchlevels.Text = "Match levels (M)";
            this.checkBox_matchlevels.CheckedChanged += new System.EventHandler(this.checkBox_matchlevels_CheckedChanged);
            // 
            // comboBox_usedepth
            // 
            this.comboBox_usedepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_usedepth.Name = "comboBox_usedepth";
            this.comboBox_usedepth.Size = new System.Drawing.Size(130, 21);
            this.comboBox_usedepth.TabIndex = 7;
            this.comboBox_usedepth.SelectedIndexChanged += new System.EventHandler(this.comboBox_usedepth_SelectedIndexChanged);
            // 
            // comboBox_tcount
            // 
            this.comboBox_tcount.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4"});
            this.comboBox_tcount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_tcount.Name = "comboBox_tcount";
            this.comboBox_tcount.Size = new System.Drawing.Size(40, 21);
            this.comboBox_tcount.TabIndex = 8;
            this.comboBox_tcount.SelectedIndexChanged += new System.EventHandler(this.comboBox_tcount_SelectedIndexChanged);
            // 
            // label_tpngargs
            // 
            this.label_tpngargs.AutoSize = true;
            this.label_tpngargs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_tpngargs.Name = "label_tpngargs";
            this.label_tpngargs.TabIndex = 9;
            this.label_tpngargs.Text = "Args:";
            this.label_tpngargs.Click += new System.EventHandler(this.label_tpngargs_Click);
            // 
            // label_tpngargsval
            // 
            this.label_tpngargsval.AutoSize = true;
            this.label_tpngargsval.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label_tpngargsval.Name = "label_tpngargsval";
            this.label_tpngargsval.TabIndex = 10;
            this.label_tpngargsval.Text = "-";
            // 
            // panel_countanderr
            // 
            this.panel_countanderr.Controls.Add(this.label_blending);
            this.panel_countanderr.Controls.Add(this.label_errperpix);
            this.panel_countanderr.Controls.Add(this.label_errperpixval);
            this.panel_countanderr.Name = "panel_countanderr";
            this.panel_countanderr.Size = new System.Drawing.Size(230, 20);
            this.panel_countanderr.TabIndex = 11;
            // 
            // label_blending
            // 
            this.label_blending.AutoSize = true;
            this.label_blending.Location = new System.Drawing.Point(0, 3);
            this.label_blending.Name = "label_blending";
            this.label_blending.TabIndex = 0;
            this.label_blending.Text = "Blend";
            // 
            // label_errperpix
            // 
            this.label_errperpix.AutoSize = true;
            this.label_errperpix.Location = new System.Drawing.Point(60, 3);
            this.label_errperpix.Name = "label_errperpix";
            this.label_errperpix.TabIndex = 1;
            this.label_errperpix.Text = "error per pixel:";
            // 
            // label_errperpixval
            // 
            this.label_errperpixval.AutoSize = true;
            this.label_errperpixval.Location = new System.Drawing.Point(160, 3);
            this.label_errperpixval.Name = "label_errperpixval";
            this.label_errperpixval.TabIndex = 2;
            this.label_errperpixval.Text = "0";
            // 
            // checkBox_frank1
            // 
            this.checkBox_frank1.AutoCheck = false;
            this.checkBox_frank1.AutoSize = true;
            this.checkBox_frank1.Name = "checkBox_frank1";
            this.checkBox_frank1.TabIndex = 12;
            this.checkBox_frank1.Text = "Frank 1";
            this.checkBox_frank1.Click += new System.EventHandler(this.checkBox_frank1_Click);
            this.checkBox_frank1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox_frank_MouseClick);
            // 
            // panel_bottom
            // 
            this.panel_bottom.Controls.Add(this.label_info);
            this.panel_bottom.Controls.Add(this.label_translations);
            this.panel_bottom.Controls.Add(this.label_pos);
            this.panel_bottom.Controls.Add(this.textBox_tasklist);
            this.panel_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_bottom.Name = "panel_bottom";
            this.panel_bottom.Size = new System.Drawing.Size(1090, 44);
            this.panel_bottom.TabIndex = 3;
            // 
            // label_info
            // 
            this.label_info.Location = new System.Drawing.Point(3, 3);
            this.label_info.Name = "label_info";
            this.label_info.Size = new System.Drawing.Size(580, 18);
            this.label_info.TabIndex = 0;
            this.label_info.Click += new System.EventHandler(this.label_info_Click);
            // 
            // label_translations
            // 
            this.label_translations.Location = new System.Drawing.Point(3, 23);
            this.label_translations.Name = "label_translations";
            this.label_translations.Size = new System.Drawing.Size(580, 18);
            this.label_translations.TabIndex = 1;
            this.label_translations.Click += new System.EventHandler(this.label_translations_Click);
            // 
            // label_pos
            // 
            this.label_pos.Location = new System.Drawing.Point(590, 3);
            this.label_pos.Name = "label_pos";
            this.label_pos.Size = new System.Drawing.Size(490, 18);
            this.label_pos.TabIndex = 2;
            this.label_pos.Click += new System.EventHandler(this.label_pos_Click);
            // 
            // textBox_tasklist
            // 
            this.textBox_tasklist.Location = new System.Drawing.Point(590, 21);
            this.textBox_tasklist.Name = "textBox_tasklist";
            this.textBox_tasklist.ReadOnly = true;
            this.textBox_tasklist.Size = new System.Drawing.Size(490, 20);
            this.textBox_tasklist.TabIndex = 3;
            // 
            // Form_app
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1090, 730);
            this.Controls.Add(this.panel_picture);
            this.Controls.Add(this.flowLayoutPanel_side);
            this.Controls.Add(this.panel_bottom);
            this.Controls.Add(this.flowLayoutPanel_MainMenu);
            this.Name = "Form_app";
            this.Text = "Tinterr";
            this.Activated += new System.EventHandler(this.Form_app_Activated);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.panel_bottom.ResumeLayout(false);
            this.panel_bottom.PerformLayout();
            this.panel_countanderr.ResumeLayout(false);
            this.panel_countanderr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_frankactive)).EndInit();
            this.flowLayoutPanel_common.ResumeLayout(false);
            this.flowLayoutPanel_common.PerformLayout();
            this.panel_localmask.ResumeLayout(false);
            this.panel_localmask.PerformLayout();
            this.flowLayoutPanel_palette.ResumeLayout(false);
            this.flowLayoutPanel_palette.PerformLayout();
            this.tabPageExIm.ResumeLayout(false);
            this.tabPageExIm.PerformLayout();
            this.tabPagePal.ResumeLayout(false);
            this.tabPagePal.PerformLayout();
            this.tabControl_palette.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blendcurve)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blendsaturation)).EndInit();
            this.flowLayoutPanel_parameters.ResumeLayout(false);
            this.flowLayoutPanel_parameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_gradientpoint2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_gradientpoint1)).EndInit();
            this.groupBox_gradient.ResumeLayout(false);
            this.groupBox_gradient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_lightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_lightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_sat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_hue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_hue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_blue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_green)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_green)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_red)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_red)).EndInit();
            this.tabHSL.ResumeLayout(false);
            this.tabHSL.PerformLayout();
            this.tabRGB.ResumeLayout(false);
            this.tabRGB.PerformLayout();
            this.tabControl_colormode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_opacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_alpha)).EndInit();
            this.groupBox_ARGB.ResumeLayout(false);
            this.groupBox_ARGB.PerformLayout();
            this.groupBox_colorboxes.ResumeLayout(false);
            this.groupBox_colorboxes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tolerance)).EndInit();
            this.flowLayoutPanel_toolmass.ResumeLayout(false);
            this.flowLayoutPanel_toolmass.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_brush)).EndInit();
            this.flowLayoutPanel_toolsimple.ResumeLayout(false);
            this.flowLayoutPanel_toolsimple.PerformLayout();
            this.flowLayoutPanel_tools.ResumeLayout(false);
            this.flowLayoutPanel_tools.PerformLayout();
            this.flowLayoutPanel_side.ResumeLayout(false);
            this.flowLayoutPanel_side.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panel_picture.ResumeLayout(false);
            this.panel_picture.PerformLayout();
            this.flowLayoutPanel_timeline.ResumeLayout(false);
            this.flowLayoutPanel_timeline.PerformLayout();
            this.flowLayoutPanel_view.ResumeLayout(false);
            this.flowLayoutPanel_view.PerformLayout();
            this.flowLayoutPanel_MainMenu.ResumeLayout(false);
            this.flowLayoutPanel_MainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
