/*
 * Builds the main form and loads a project. The constructor fills the combo boxes and clones the
 * first Frank check box, the timeline label and the palette label into control arrays. It then
 * builds cursors from resources and from generated circle and square shapes, and applies the saved
 * XML configuration. InitPartTwo finds PNG-frank3.exe, makes the project folder the working
 * directory so the relative folder names resolve inside it, and lists the grayscale PNGs. It
 * classifies each frame as key, partial or blended by merging those names with the sorted names in
 * the master folder. Two helpers then start alignment work for key and partial frames, either over
 * all frames or around the current position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Tinterr
{
    public partial class Form_app : Form
	{
		public Thread thread_main = Thread.CurrentThread;
		private List<float> cpuusagelist = new List<float>();
		private Configuration conf = new Configuration();
		public int tcount = 2;
		public int fcount = 1;
		public string tpngarg = "";
		private string path_exe = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
		private string path_initial = Directory.GetCurrentDirectory();
		public string path_project = Directory.GetCurrentDirectory();
		/// <summary>
		/// These folder names are relative to the working directory, which InitPartTwo sets to
		/// path_project. path_gray is replaced from the configuration and can fall back to
		/// path_gray_old when the project folder can't be entered.
		/// </summary>
		public string path_gray = "1-grayscale";
		private string path_gray_old = "3-denoise";
		private string path_depth = "2-depth";
		private string path_trans = "4-translations";
		private string path_master = "5-master";
		private string path_snapshots = "5-snapshots";
		private string path_mask = "6-mask";
		private string path_blended = "7-blended";
		private string path_coloured = "8-colored";
		private string path_frank = "";
		private string errname = "errperpix.csv"; // see frankensteiner

		private int pasted_at_id = -1;
		private int clipboard_id = -1;
		private Rectangle rect_mask = Rectangle.Empty;
		private Rectangle rect_changed = Rectangle.Empty;
		private int frank_active = 4;

		/// <summary>
		/// Parallel arrays indexed by Frank slot. The set-up loops touch only the first frank_max
		/// entries, and -1 in the id arrays marks a slot with no frame.
		/// </summary>
		private Bitmap[] bitmap_frank = new Bitmap[10]; // full scale morphed coloured images for blending, slot-based
		private int[] keyframe_ids = new int[10];
		private int[] secondary_ids = new int[10];
		private bool[] b_morph_readies = new bool[10];
		private CheckBox[] frank_checkboxes = new CheckBox[10];

		private int brush = 1;

		private int position = -1; // current position
		private bool render_coloured = true;
		private bool save_worklog = true;

		private Color colour_slider_sat = Color.Black;

		public Point last_left_point = new Point(0, 0); // evaluated by mouseup for movelines feature
		public Point last_left_point2 = new Point(0, 0); // evaluated by mouseup for movelines feature

		public int last_action_x1 = -1; // evaluated by mouseup, see comment above
		public int last_action_y1 = -1; // evaluated by mouseup, see comment above
		public int last_action_x2 = -1; // evaluated by mouseup, see comment above
		public int last_action_y2 = -1; // evaluated by mouseup, see comment above

		/// <summary>
		/// Index 0 stays null. Indices 1 to 5 hold resource cursors, 6 up to cursorsizes - 1 hold
		/// circles, the next 104 hold squares, and 212 to 217 hold further resource cursors.
		/// </summary>
		private Cursor[] cursors = new Cursor[218];

		public int mousedownx = -1000; // used to only allow moves in uninterrupted drags
		public int mousedowny = -1000; // used to only allow moves in uninterrupted drags
		private int lastdounderr = int.MaxValue;

		public Form_app()
		{
			string str_start = DateTime.Now.ToString("u"); // yields 2013-10-28 17:06:29Z

			InitializeComponent();
			form_logframes = new Form_logframes(this);
			form_logmouse = new Form_logframes(this);

			AddInfoCommon("Started at " + str_start, false);
			AddInfoCommon("Components have been initialized.", false);

			args = Environment.GetCommandLineArgs();
			// Only the first argument is logged here; InitPartTwo later reads it again to render
			// and exit.
			if (args != null && args.Length > 1)
			{
				AddInfoCommon("Argument: " + args[1], false);
			}

			dialog_colorshadow = new ColorDialog();
			dialog_colorshadow.AllowFullOpen = true;
			dialog_colorshadow.CustomColors = new int[] { 0xA39587, 0xA08080, 0x80A080, 0x8080A0, 0xA0A080, 0xA080A0, 0x80A0A0 };

			System.Version version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
			// Only the major and minor version parts are appended, as in " 1.2".
			this.Text += " " + version.Major.ToString() + "." + version.Minor.ToString();

			// Performance Counter
			try
			{
				// If the counter can't be created, the warning is shown and construction carries
				// on without it.
				cpuUsage = new PerformanceCounter("Processor", "% Processor Time", "_Total");
			}
			catch (Exception)
			{
				MessageBox.Show("Can't create CPU PerformanceCounter", "Problem",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// combo boxes
			comboBox_usedepth.Items.Add("Don't use depth maps");
			comboBox_usedepth.Items.Add("Use depth 4:1");
			comboBox_usedepth.Items.Add("Use depth 2:1");
			comboBox_usedepth.Items.Add("Use depth 1:1");
			comboBox_usedepth.Items.Add("Use depth 1:2");
			comboBox_usedepth.Items.Add("Use depth 1:4");
			comboBox_usedepth.SelectedIndex = INPUT_WEIGHT_BALANCED;
			comboBox_toolsource.Items.Add("Gray");
			comboBox_toolsource.Items.Add("Mask");
			comboBox_toolsource.Items.Add("Both");
			comboBox_toolsource.SelectedIndex = TOOLSOURCE_MASK;
			comboBox_frametype.Items.Add(FRAMETEXT_KEY);
			comboBox_frametype.Items.Add(FRAMETEXT_PART);
			comboBox_frametype.Items.Add(FRAMETEXT_BLENDED);
			comboBox_frametype.SelectedIndex = Const.FRAME_KEY;
			comboBox_tool.Items.Add("Brush");
			comboBox_tool.Items.Add("Eraser");
			comboBox_tool.Items.Add("Fill");
			comboBox_tool.Items.Add("Separate");
			comboBox_tool.SelectedIndex = TOOL_BRUSH;

			// sliders
			numericUpDown_tolerance.Value = 5;

			// checkboxes
			checkBox_keepdifferences.Checked = false;

			checkBox_viewGray.Checked = true;
			checkBox_viewMask.Checked = true;
			checkBox_viewMaskLocal.Checked = true;
			checkBox_viewMaskBlended.Checked = true;

			frank_checkboxes[0] = checkBox_frank1;
			// Slot 0 is the designer's check box. The other slots copy its look and handlers and
			// stack below it, with slot i at its Top plus i * 20.
			for (int i = 1; i < frank_max; i++)
			{
				frank_checkboxes[i] = new CheckBox();
				frank_checkboxes[i].AutoCheck = checkBox_frank1.AutoCheck;
				frank_checkboxes[i].AutoSize = checkBox_frank1.AutoSize;
				frank_checkboxes[i].Name = "checkBox_frank" + (i + 1).ToString();
				frank_checkboxes[i].Top = checkBox_frank1.Top + i * 20;
				frank_checkboxes[i].Left = checkBox_frank1.Left;
				frank_checkboxes[i].Margin = checkBox_frank1.Margin;
				frank_checkboxes[i].Padding = checkBox_frank1.Padding;
				frank_checkboxes[i].Text = "Frank " + (i + 1).ToString();
				frank_checkboxes[i].TabIndex = checkBox_frank1.TabIndex + i;
				// Even slots get blue and odd slots green, except slot 2, which is violet, and
				// slot 3, which is olive.
				if (i % 2 == 0)
				{
					if (i != 2)
					{
						frank_checkboxes[i].ForeColor = Color.FromArgb(0, 96, 255);
					}
					else
					{
						frank_checkboxes[i].ForeColor = Color.FromArgb(128, 96, 255); // frank 3 violet
					}
				}
				else
				{
					if (i != 3)
					{
						frank_checkboxes[i].ForeColor = Color.FromArgb(0, 176, 0);
					}
					else
					{
						frank_checkboxes[i].ForeColor = Color.FromArgb(128, 176, 0); // frank 4 olive
					}
				}
				frank_checkboxes[i].Click += new System.EventHandler(checkBox_frank1_Click);
				frank_checkboxes[i].MouseDown += new System.Windows.Forms.MouseEventHandler(checkBox_frank_MouseClick);
				flowLayoutPanel_side.Controls.Add(frank_checkboxes[i]);
				// Setting Parent after the add moves the box into whichever container holds the
				// first box.
				frank_checkboxes[i].Parent = checkBox_frank1.Parent;
			}
			// original frank colours
			frank_checkboxes[0].ForeColor = Color.FromArgb(0, 0, 255);
			// Slots 0 and 1 get their colours last, which overrides the green the loop gave slot
			// 1.
			frank_checkboxes[1].ForeColor = Color.FromArgb(0, 128, 0);

			comboBox_keyframesources.SelectedIndex = 0;

			comboBox_method.Items.Add(METHODTEXT_AVERAGE);
			comboBox_method.Items.Add(METHODTEXT_DISTANCE);
			comboBox_method.Items.Add(METHODTEXT_BESTMATCH);
			comboBox_method.Items.Add(METHODTEXT_ERROR);
			comboBox_method.SelectedIndex = METHOD_BESTMATCH;
			comboBox_blur.Items.Add(FXTEXT_NO);
			comboBox_blur.Items.Add(FXTEXT_CLASSIC);
			comboBox_blur.Items.Add(FXTEXT_UPSCALE_BL);
			comboBox_blur.Items.Add(FXTEXT_UPSCALE_BC);
			comboBox_blur.SelectedIndex = FXID_NO;

			tabControl_colormode.SelectedTab = this.tabHSL;

			// Every slot starts checked, with no key or secondary frame and no morph ready.
			for (int i = 0; i < frank_max; i++)
			{
				frank_checkboxes[i].Checked = true;
				keyframe_ids[i] = -1;
				secondary_ids[i] = -1;
				b_morph_readies[i] = false;
			}

			pictureBox.MouseWheel += new MouseEventHandler(pictureBox_MouseWheel);
			// Mono sends the wheel to the focused control and its parents, and the picture box
			// takes no focus, so the form hands a wheel over the picture on to it.
			MouseWheel += (sender, e) =>
			{
				Point p = pictureBox.PointToClient(MousePosition);
				// The second test limits the wheel to the part of the picture box that
				// panel_picture actually shows.
				if (pictureBox.ClientRectangle.Contains(p) && panel_picture.ClientRectangle.Contains(panel_picture.PointToClient(MousePosition)))
					pictureBox_MouseWheel(pictureBox, new HandledMouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
			};
			toolTip_slow.AutomaticDelay = 1000; // delay in ms
			toolTip_slow.SetToolTip(textBox_number, "number of the current image");
			toolTip_slow.SetToolTip(label_total, "number of all images");
			toolTip_slow.SetToolTip(label_filename, "file name of the current image");
			toolTip_slow.SetToolTip(label_changes, "number of unsaved changes");
			toolTip_slow.SetToolTip(numericUpDown_brush, "brush size\n" + "[\n" + "decrease\n" + "]\n" + "increase\n" + "Ctrl + [\n" + "decrease by one\n" + "Ctrl + ]\n" + "increase by one");
			toolTip_slow.SetToolTip(button_prev, "Left arrow\n" + "move to the previous image\n" + "Ctrl + Left arrow\n" + "move by 100 images\n" + "Ctrl + Alt + Left arrow\n" + "move by 100 images\n" + "Shift + Left arrow\n" + "move to the previous keyframe\n" + "Alt + Shift + Left arrow\n" + "move to the previous partial keyframe");
			toolTip_slow.SetToolTip(button_next, "Right arrow\n" + "move to the following image\n" + "Ctrl + Right arrow\n" + "move by 10 images\n" + "Ctrl + Alt + Right arrow\n" + "move by 100 images\n" + "Shift + Right arrow\n" + "move to the following keyframe\n" + "Alt + Shift + Right arrow\n" + "move to the following partial keyframe");
			toolTip_slow.SetToolTip(button_discard, "Shift + Escape\n" + "discard all unsaved changes");
			toolTip_slow.SetToolTip(button_undo, "Ctrl + Z\n" + "undo last change");
			toolTip_slow.SetToolTip(button_save, "Ctrl + S\n" + "save the current state of the image");
			toolTip_slow.SetToolTip(checkBox_autosavecur, "automatically save changes when moving to another image");
			toolTip_slow.SetToolTip(checkBox_stretch, "F5\n" + "display mode");
			toolTip_slow.SetToolTip(flowLayoutPanel_timeline, "timeline");
			toolTip_slow.SetToolTip(comboBox_frametype, "K\n" + "convert frame to keyframe\n" + "Shift + P\n" + "convert frame to partial keyframe aka combined\n" + "Shift + Delete\n" + "delete local mask and convert frame to generated");
			toolTip_slow.SetToolTip(comboBox_tool, "B\n" + "brush\n" + "E\n" + "eraser\n" + "F\n" + "fill\n" + "S\n" + "separation");
			toolTip_slow.SetToolTip(comboBox_toolsource, "Shift + F\n" + "define affected area based on grayscale and/or mask");
			toolTip_slow.SetToolTip(checkBox_keepdifferences, "Shift + D\n" + "keep differences from the clicked colours");
			toolTip_slow.SetToolTip(comboBox_blur, "U\n" + "toggle blur");
			toolTip_slow.SetToolTip(checkBox_viewGray, "X\n" + "toggle visibility of the grayscale layer");
			toolTip_slow.SetToolTip(checkBox_viewMask, "C\n" + "toggle visibility of all colour layers");
			toolTip_slow.SetToolTip(checkBox_viewMaskBlended, "Z\n" + "toggle visibility of morphed colour layers");
			toolTip_slow.SetToolTip(label_zoom, "+/-\n" + "zoom level");
			toolTip_slow.SetToolTip(label_info, "Ctrl + L\n" + "display full log of frame related events");
			toolTip_slow.SetToolTip(label_pos, "Ctrl + M\n" + "display full log of mouse events");

			// rapid tooltips
			toolTip_quick.AutomaticDelay = 10; // delay before hyperfast tooltips
			toolTip_quick.AutoPopDelay = 10000; // how long tooltips will be visible

			this.Text += " Public";

			bitmap_logo = new Bitmap(Tinterr.Properties.Resources.tinterr100);

			MemoryStream[] ms = new MemoryStream[cursorcount];
			int cursorindex = 1;

			ms[cursorindex++] = new MemoryStream(Tinterr.Properties.Resources.cursor_01);
			ms[cursorindex++] = new MemoryStream(Tinterr.Properties.Resources.cursor_05);
			ms[cursorindex++] = new MemoryStream(Tinterr.Properties.Resources.cursor_09);
			ms[cursorindex++] = new MemoryStream(Tinterr.Properties.Resources.cursor_13);
			ms[cursorindex++] = new MemoryStream(Tinterr.Properties.Resources.cursor_17);

			for (int i = 6; i < cursorsizes; i++)
			{
				// The radius is 1.5 * i rounded half to even, so i = 6 gives 9, i = 7 gives 10 and
				// i = 9 gives 14.
				int radius = (int)Math.Round(1.5f * i);
				byte[] cclist = CreateCursorByteArrayCircle(radius);
				ms[i] = new MemoryStream(cclist);
			}

			for (int i = 0; i < 104; i++)
			{
				// The side is 2 * i, so the first square has side 0 and the last has side 206.
				int side = 2 * i;
				byte[] ccsqare = CreateCursorByteArraySquare(side);
				ms[cursorsizes + i] = new MemoryStream(ccsqare);
			}

			ms[212] = new MemoryStream(Tinterr.Properties.Resources.cursor_g);
			ms[213] = new MemoryStream(Tinterr.Properties.Resources.cursor_hand);
			ms[214] = new MemoryStream(Tinterr.Properties.Resources.cursor_big);
			ms[215] = new MemoryStream(Tinterr.Properties.Resources.cursor_f);
			ms[216] = new MemoryStream(Tinterr.Properties.Resources.cursor_s);
			ms[217] = new MemoryStream(Tinterr.Properties.Resources.cursor_p);

			// Index 0, and any index left without a stream, gets no cursor.
			for (cursorindex = 1; cursorindex < cursorcount; cursorindex++)
			{
				if (ms[cursorindex] != null)
				{
					cursors[cursorindex] = new Cursor(ms[cursorindex]);
				}
			}

			// Item 0 is the designer's label. The others copy its look and share one click
			// handler.
			timelineitems = new Label[timeline_count];
			timelineitems[0] = label_timelineitem;
			timelineitems[0].Name = "label_timelineitem_" + 0.ToString();
			for (int i = 1; i < timeline_count; i++)
			{
				timelineitems[i] = new System.Windows.Forms.Label();
				timelineitems[i].AutoSize = this.label_timelineitem.AutoSize;
				timelineitems[i].BackColor = this.label_timelineitem.BackColor;
				timelineitems[i].BorderStyle = this.label_timelineitem.BorderStyle;
				timelineitems[i].Name = "label_timelineitem_" + i.ToString();
				timelineitems[i].Size = this.label_timelineitem.Size;
				timelineitems[i].Left = this.label_timelineitem.Left + 20;
				timelineitems[i].Top = this.label_timelineitem.Top;
				timelineitems[i].Margin = this.label_timelineitem.Margin;
				timelineitems[i].TextAlign = this.label_timelineitem.TextAlign;
				timelineitems[i].Text = "K";
				timelineitems[i].MouseDown += new System.Windows.Forms.MouseEventHandler(label_timelineitem_Click);
				flowLayoutPanel_timeline.Controls.Add(timelineitems[i]);
			}
			// The item at timeline_half is set apart with a border, 6 extra pixels of width and
			// bold white text.
			this.timelineitems[timeline_half].BorderStyle = BorderStyle.FixedSingle;
			this.timelineitems[timeline_half].Width += 6;
			this.timelineitems[timeline_half].ForeColor = Color.White;
			this.timelineitems[timeline_half].Font = new Font(timelineitems[timeline_half].Font,
																timelineitems[timeline_half].Font.Style | FontStyle.Bold);

			palette = new Label[palette_count];
			palette[0] = label_paletteitem;
			for (int i = 1; i < palette_count; i++)
			{
				palette[i] = new System.Windows.Forms.Label();
				palette[i].AutoSize = this.label_paletteitem.AutoSize;
				palette[i].BorderStyle = this.label_paletteitem.BorderStyle;
				palette[i].Name = "label_paletteitem" + i.ToString();
				palette[i].Size = this.label_paletteitem.Size;
				palette[i].Left = this.label_paletteitem.Left + 20;
				palette[i].Top = this.label_paletteitem.Top;
				palette[i].Margin = this.label_paletteitem.Margin;
				palette[i].Text = this.label_paletteitem.Text;
				palette[i].TextAlign = this.label_paletteitem.TextAlign;
				palette[i].Font = this.label_paletteitem.Font;
				palette[i].MouseDown += new System.Windows.Forms.MouseEventHandler(label_paletteitem_MouseDown);
				flowLayoutPanel_palette.Controls.Add(palette[i]);
			}
			ResetPalette();

			// continue loading settings
			conf = Configuration.LoadXMLConfig();
			// A missing or unset project folder falls back to the folder the program started in.
			if (System.IO.Directory.Exists(conf.projectpath))
			{
			}
			else
			{
				conf.projectpath = path_initial;
			}
			path_project = conf.projectpath;
			this.Text += " - " + path_project;
			path_gray = conf.grayscalepath;
			WindowState = conf.windowstate;
			SetTcount(conf.tcount);
			fcount = conf.fcount;
			checkBox_matchlevels.Checked = conf.matchlevels;
			// SelectedIndex and NumericUpDown.Value throw on out-of-range values, so these
			// configuration entries must be valid. Only frankactive is guarded.
			comboBox_usedepth.SelectedIndex = conf.usedepth;
			comboBox_keyframesources.SelectedIndex = conf.keyframesources;
			// Derives maskratio and sratio from the loaded fcount.
			SetMipMapLevelByFCount(fcount);
			numericUpDown_blendsaturation.Value = (decimal)conf.saturation;
			numericUpDown_blendcurve.Value = (decimal)conf.curve;
			label_shadowbox.BackColor = Color.FromArgb(conf.colorshadows);
			comboBox_method.SelectedIndex = conf.method;
			comboBox_blur.SelectedIndex = conf.blur;
			try
			{
				// An out-of-range value throws here and is ignored, so the control keeps its
				// previous value.
				numericUpDown_frankactive.Value = (decimal)conf.frankactive;
			}
			catch (Exception)
			{
			}
			save_snapshots = conf.savesnapshots;
			render_blended = conf.renderblended;
			render_coloured = conf.rendercoloured;
			save_eventlog = conf.saveeventlog;
			save_worklog = conf.saveworklog;
			// Colours and palette are restored only when the saved palette has at least
			// palette_count entries. names and points are read at the same indices, so they need
			// that many entries too. Entry 0 is skipped, so the first palette label keeps its
			// current look.
			if (conf.pal != null && conf.pal.Count() >= palette_count)
			{
				Color colour = Color.FromArgb(conf.color1);
				SetActiveColor(colour);
				// The opacity comes from the saved colour's alpha byte.
				SetActiveOpacity(colour.A);
				label_gradientcolour2.BackColor = Color.FromArgb(conf.color2);
				SetGradientPoint1(conf.point1);
				SetGradientPoint2(conf.point2);
				checkBox_gradientmode.Checked = conf.usegradient;
				checkBox_selfadjusting.Checked = conf.selfadjusting;
				for (int i = 1; i < palette_count; i++)
				{
					palette[i].BackColor = Color.FromArgb(conf.pal[i]);
					toolTip_quick.SetToolTip(palette[i], conf.names[i]);
					palette[i].ForeColor = Color.FromArgb(conf.points[i]);
				}
			}
			pictureBox.Dock = DockStyle.None;
		}

		/// <summary>
		/// Second start-up stage. It finds the helper, enters the project folder and loads the
		/// grayscale list, opening the settings until the list loads or OpenSettings returns false.
		/// It then classifies every frame and moves to the first one. With no grayscale images it
		/// returns before b_path_set is set or the data folders are created.
		/// </summary>
		private void InitPartTwo()
		{
			bool b;

			// The executable's folder is searched first, then the starting folder. path_frank
			// keeps the found folder with a trailing slash, or stays empty when neither folder has
			// the file.
			if (File.Exists(path_exe + "/PNG-frank3.exe"))
			{
				b_frank_exe_ready = true;
				path_frank = path_exe + "/";
				string tempstr = path_frank;
				// The logged path is cut to at most palette_count characters.
				if (tempstr.Length > palette_count)
				{
					tempstr = tempstr.Substring(0, palette_count);
				}
				AddInfoTranslations("PNG-frank3.exe " + tempstr, false);
			}
			else if (File.Exists(path_initial + "/PNG-frank3.exe"))
			{
				b_frank_exe_ready = true;
				path_frank = path_initial + "/";
				string tempstr = path_frank;
				if (tempstr.Length > palette_count)
				{
					tempstr = tempstr.Substring(0, palette_count);
				}
				AddInfoTranslations("PNG-frank3.exe " + tempstr, false);
			}
			else
			{
				AddInfoTranslations("PNG-frank3.exe not found!", false);
			}
			try
			{
				// Any failure, such as a missing file, is ignored, and only the version line is
				// left out.
				FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(path_frank + frankname);
				AddInfoTranslations("Frankensteiner version " + fvi.FileVersion, false);
			}
			catch { }

			try
			{
				Directory.SetCurrentDirectory(path_project);
			}
			catch (DirectoryNotFoundException)
			{
				AddInfoTranslations("Wrong project path: " + path_project, false);
				// This test is relative to the unchanged working directory, since entering the
				// project folder failed.
				if (!Directory.Exists(path_gray))
				{
					if (System.IO.Directory.Exists(path_gray_old))
					{
						path_gray = path_gray_old;
					}
					else
					{
						OpenSettings(true);
					}
				}
			}
			b = true;
			// Repeats until the list loads. Each failure opens the settings, and a false result
			// ends the loop with the list still null.
			while (b && file_gray_array == null)
			{
				try
				{
					// The settings may have chosen another project, whose folders are relative to it.
					Directory.SetCurrentDirectory(path_project);
					// new version cutting away the full path
					file_gray_array = Directory.GetFiles(path_gray, "*.png");
					// The merge below needs sorted names; only some file systems list them sorted.
					Array.Sort(file_gray_array, StringComparer.Ordinal);
					for (int i = 0; i < file_gray_array.Length; i++)
					{
						// Only base names are kept, so "1-grayscale/000123.png" becomes "000123".
						file_gray_array[i] = Path.GetFileNameWithoutExtension(file_gray_array[i]);
					}
				}
				catch (Exception)
				{
					b = OpenSettings(true);
				}
			}
			if (file_gray_array == null || file_gray_array.Length == 0)
			{
				// we didn't load any image yet so bypass loading here
				return;
			}

			InterpolationSettingsWasUpdated(true);
			b_path_set = true;
			CreateDataFolders();

			file_mask_array = Directory.GetFiles(path_master, "*.png");
			Array.Sort(file_mask_array, StringComparer.Ordinal);
			// One entry per grayscale frame. An error of -1 means none known and 0 marks a
			// keyframe. GenerateTPNGsInDaHood treats a pregenerated entry of 0 as still needing
			// work.
			file_errperpix_array = new int[file_gray_array.Length];
			pregenerated_array = new int[file_gray_array.Length];

			for (int i = 0; i < file_mask_array.Length; i++)
			{
				file_mask_array[i] = Path.GetFileNameWithoutExtension(file_mask_array[i]);
			}

			// Merge of the two sorted lists: i1 walks grayscale names, j1 walks mask names, and
			// names match on their first six characters. A mask whose name equals the grayscale
			// name, after dropping a trailing dash and one character, makes a keyframe. Any other
			// mask with that prefix makes a partial keyframe unless the frame is already a key.
			// Example: gray 000124 with mask 000124-2 is a key, and with mask 000124b a partial.
			int i1 = 0;
			int j1 = 0;
			file_frametype_array = new int[file_gray_array.Length];
			for (int i = 0; i < file_gray_array.Length; i++)
			{
				file_frametype_array[i] = Const.FRAME_NONE;
			}

			while (i1 < file_gray_array.Length)
			{
				file_errperpix_array[i1] = -1;
				bool trackedthis = true;

				while (j1 < file_mask_array.Length & trackedthis)
				{
					string graycomp = file_gray_array[i1];
					if (graycomp.Length > 6)
					{
						graycomp = graycomp.Substring(0, 6);
					}
					string maskcomp = file_mask_array[j1];
					if (maskcomp.Length > 6)
					{
						maskcomp = maskcomp.Substring(0, 6);
					}

					if (graycomp == maskcomp)
					{
						string maskname = file_mask_array[j1];
						// Only a dash in the second-to-last place is cut, so 000124-2 becomes
						// 000124 while 000124-12 stays whole.
						if (maskname[maskname.Length - 2] == '-') maskname = maskname.Substring(0, maskname.Length - 2);
						if (file_gray_array[i1] == maskname)
						{
							file_frametype_array[i1] = Const.FRAME_KEY;
							file_errperpix_array[i1] = 0;
						}
						else
						{
							if (file_frametype_array[i1] != Const.FRAME_KEY) file_frametype_array[i1] = Const.FRAME_PART;
						}

						// A matched mask is consumed and the same grayscale frame is compared with
						// the next mask, so several masks can feed one frame.
						j1++;
						trackedthis = true;
					}
					else
					{
						// The first mismatch ends this frame's scan. A frame that matched nothing
						// becomes blended, and one that matched keeps its type.
						if (file_frametype_array[i1] == Const.FRAME_NONE) file_frametype_array[i1] = Const.FRAME_BLENDED;
						trackedthis = false;
					}
				}
				// Once the masks run out the inner loop no longer runs, so any remaining untyped
				// frame is set to blended here.
				if (j1 >= file_mask_array.Length && file_frametype_array[i1] == Const.FRAME_NONE) file_frametype_array[i1] = Const.FRAME_BLENDED;
				i1++;
			}
			LoadErrPerPixFile();
			SetTotal();
			SetPos(0, false);
			if (ysizeg <= 1080) SetZoom(1, false, -1, -1);
			else { zoom = 1; SetZoom(0, false, -1, -1); }
			SetBrush(5);
			label_colorpicked.BackColor = label_colorfull.BackColor;
			UpdatePanelPosition();

			// --- begin of alpha tools ---
			args = Environment.GetCommandLineArgs();
			// A command-line argument turns start-up into a one-shot render: tpngarg carries it to
			// RenderForward, and the program exits afterwards.
			if (args != null && args.Length > 1)
			{
				tpngarg = args[1];
				RenderForward(false);
				Application.Exit();
			}
			// --- end of alpha tools ---
		}

		// generate alignments in the background from all keyframes and partial keyframes
		private void GenerateTPNGsInAdvance()
		{
			// Walks the frames in order and starts generation from each key or partial keyframe,
			// passing its type. Blended and untyped frames are skipped.
			for (int i = 0; i < file_gray_array.Length; i++)
			{
				if (file_frametype_array[i] == Const.FRAME_KEY)
				{
					GenerateTPNGsFrom(i, Const.FRAME_KEY);
				}
				else if (file_frametype_array[i] == Const.FRAME_PART)
				{
					GenerateTPNGsFrom(i, Const.FRAME_PART);
				}
			}
		}

		// generate alignments around the current position
		private void GenerateTPNGsInDaHood()
		{
			// The start position is read once, so the window stays centred on it even if position
			// changes during the calls.
			int pos_init = position;
			// Covers positions from 10 before to 10 after the current one. Keyframes and
			// positions already pregenerated are skipped.
			for (int i = -10; i <= 10; i++)
			{
				int p = pos_init + i;
				// p is checked against both ends, so near the first or last frame the window is
				// simply cut short.
				if (p >= 0 && p < file_gray_array.Length && file_frametype_array[p] != Const.FRAME_KEY && pregenerated_array[p] == 0)
				{
					GenerateAllTo(pos_init + i, -1);
				}
			}
		}
	}
}
