/*
 * Pixel-processing routines of the main form that work directly on locked Format32bppArgb bitmap
 * memory: a grey block preview, an alpha composite, a shifted weighted blend, a distance-weighted
 * blend of several keyframes, and a mask colourization followed by a logo overlay. Shared fields
 * tie them together: maskratio is the size factor between the grey image and its mask, and a
 * non-empty rect_changed limits the composite and the colourization to a changed area. Each
 * routine returns 0 on success and -5 for a null input, with -6 or -2 for size mismatches. The
 * keyframe blend and the colourization split rows between the calling thread and three
 * BackgroundWorkers, wait for all of them, unlock, and then log their time to form_logframes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Media;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using SysConsole = System.Console;
using System.ComponentModel;


namespace Tinterr
{
	public partial class Form_app : System.Windows.Forms.Form
	{
		/// <summary>
		/// GenerateErrorBlendedBitmap and GenerateColorizedBitmap write timing entries to
		/// form_logframes once their pixel work is done, so it has to be set before either runs.
		/// </summary>
		Form_logframes form_logframes = null;
		Form_logframes form_logmouse = null;
		Form_dissolve form_dissolve = null;
		public bool b_exiting = false;
		private System.Windows.Forms.ColorDialog dialog_colorshadow;
		private System.Diagnostics.PerformanceCounter cpuUsage = null;

		string[] args = null;
		private const int TOOL_BRUSH = 0;
		private const int TOOL_ERASER = 1;
		private const int TOOL_FILL = 2;
		private const int TOOL_SEPARATE = 3;
		private const int TOOLSOURCE_GRAY = 0;
		private const int TOOLSOURCE_MASK = 1;
		private const int TOOLSOURCE_BOTH = 2;
		private const string FRAMETEXT_KEY = "Keyframe";
		private const string FRAMETEXT_PART = "Combined";
		private const string FRAMETEXT_BLENDED = "Generated";
		private const int METHOD_AVERAGE = 0;
		private const int METHOD_DISTANCE = 1;
		private const int METHOD_BESTMATCH = 2;
		private const int METHOD_ERROR = 3;
		private const string METHODTEXT_AVERAGE = "Average";
		private const string METHODTEXT_DISTANCE = "Distance ratios";
		private const string METHODTEXT_BESTMATCH = "Best match";
		private const string METHODTEXT_ERROR = "Error ratios";
		private const int INPUT_WEIGHT_BALANCED = 3;
		/// <summary>
		/// These are compared with comboBox_blur.SelectedIndex in GenerateColorizedBitmap, so they
		/// must follow the order of that box's items; FXID_NO matches no branch and leaves the mask
		/// as given.
		/// </summary>
		private const int FXID_NO = 0;
		private const int FXID_CLASSIC = 1;
		private const int FXID_UPSCALE_BL = 2;
		private const int FXID_UPSCALE_BC = 3;
		private const string FXTEXT_NO = "No additional FX";
		private const string FXTEXT_CLASSIC = "Blur colour mask";
		private const string FXTEXT_UPSCALE_BL = "Upscale bilinear";
		private const string FXTEXT_UPSCALE_BC = "Upscale bicubic";
		private const string spng = ".png";
		private const string strans = ".upng";
		private const char bs = '\\';
		private const string _ = " ";
		/// <summary>
		/// One Format32bppArgb pixel is four bytes, stored in memory as blue, green, red, alpha,
		/// which is why the loops read ptr[0] as blue and ptr[3] as alpha.
		/// </summary>
		private const int bytePerPixel = 4;
		private bool b_depthmap_failed = false;
		private bool b_regenerated = false;
		private const string frankname = "PNG-frank3.exe";
		private bool b_frank_exe_ready = false;
		public bool b_path_set = false;
		private Bitmap bitmap_gray;
		private byte[] mipmap_gray = null;
		private byte[] mipmap_diff = null;
		private Bitmap bitmap_masklocal, bitmap_maskblended, bitmap_maskmix, bitmap_maskkeyprev, bitmap_maskkeynext;
		private Bitmap bitmap_clipboard;
		/// <summary>
		/// GenerateColorizedBitmap draws the logo at its own size times maskratio divided by this;
		/// a 300-pixel-wide logo with maskratio 4 is drawn 400 pixels wide.
		/// </summary>
		private const int logo_divider = 3;
		private Bitmap bitmap_logo;

		private const int frank_max = 10;
		private CheckBox last_soloed_frank = null;
		private int safecopy_frametype;
		private Bitmap bitmap_coloured, bitmap_temp = null;
		private Bitmap bitmap_undo = null;
		private int xsizeg, ysizeg;
		private int xsizem, ysizem;
		private int brush_shape;
		public string[] file_gray_array = null;
		public string[] file_mask_array = null;
		public int[] file_frametype_array = null;
		private int[] file_errperpix_array = null;
		private int[] pregenerated_array = null;
		private int changes;
		private int undo_changes;
		private double colour_lum;
		private double colour_sat;
		private double colour_hue;
		private const int timeline_half = 15;
		private const int timeline_count = 31;
		private Label[] timelineitems;
		private const int palette_count = 30;
		private Label[] palette;
		private Label edited_palette_item = null;
		private Label last_palette_item = null;
		private const int size_base = 5;
		private bool render_in_progress = false;
		private bool frame_in_progress = false;
		private bool dissolve_in_progress = false;
		private bool save_snapshots = false;
		private bool render_blended = false;
		private bool save_eventlog = true;
		float imageRatio; //ratio of the image before resizing
		float containerRatio; //ratio of the container before resizing
		float scaleFactor; //multiply by the original size to get the scaled size
		float scaledWidth; //image dimensions after resizing
		float scaledHeight;
		float filler_x;
		float filler_y;
		int zoom;
		long last_left_mouse_time;
		int last_left_mouse_x, last_left_mouse_y;
		int last_right_mouse_x, last_right_mouse_y;
		int last_action;
		int last_brush_x, last_brush_y;

		private const int cursorsizes = 106;
		private const int cursorspecials = 6;
		private const int cursorcount = 218;
		private bool b_mousedown;
		private const int dragmin = 4;
		private bool b_dragged;
		private bool pickacolour;
		private bool holding_alt, holding_space, holding_ctrl;
		private int lastfoundid;
		private int old_saturation;
		private int old_luminosity;
		private byte[] paintbuffer;
		private const int WM_KEYDOWN = 256;
		private const int WM_KEYUP = 257;
		private const int WM_ALTUP = 261;
		private const int WM_CTRLUP = 258;
		private const int cheadersize = 70;
		private const int cmasksize = 4;
		private IContainer components;
		private FlowLayoutPanel flowLayoutPanel_MainMenu;
		private TextBox textBox_number;
		private Label label_total;
		private Label label_filename;
		private Button button_prev;
		private Button button_next;
		private PictureBox pictureBox;
		private Label label_pos;
		private Label label_info;
		private Button button_save;
		private Button button_discard;
		private CheckBox checkBox_autosavecur;
		private ToolTip toolTip_slow;
		private Button button_undo;
		private Label label_changes;
		private Panel panel_picture;
		private CheckBox checkBox_stretch;
		private Label label_zoom;
		private FlowLayoutPanel flowLayoutPanel_common;
		private Label label_translations;
		private FlowLayoutPanel flowLayoutPanel_view;
		private CheckBox checkBox_viewGray;
		private CheckBox checkBox_viewMask;
		private Label label_brushsize;
		private NumericUpDown numericUpDown_brush;
		private ComboBox comboBox_tool;
		private FlowLayoutPanel flowLayoutPanel_side;
		private CheckBox checkBox_viewMaskLocal;
		private CheckBox checkBox_viewMaskBlended;
		private ComboBox comboBox_frametype;
		private CheckBox checkBox_keepdifferences;
		private FlowLayoutPanel flowLayoutPanel_toolsimple;
		private FlowLayoutPanel flowLayoutPanel_toolmass;
		private Label label_toolsource;
		private ComboBox comboBox_toolsource;
		private NumericUpDown numericUpDown_tolerance;
		private Label label_tolerance;
		private FlowLayoutPanel flowLayoutPanel_tools;
		private FlowLayoutPanel flowLayoutPanel_parameters;
		private Label label_saturation;
		private NumericUpDown numericUpDown_blendsaturation;
		private Label label_curve;
		private NumericUpDown numericUpDown_blendcurve;
		private CheckBox checkBox_frank1;
		private NumericUpDown numericUpDown_opacity;
		private Button button_render;
		private Label label_colorbox;
		private TrackBar trackBar_alpha;
		private TrackBar trackBar_red;
		private TrackBar trackBar_green;
		private TrackBar trackBar_blue;
		private GroupBox groupBox_ARGB;
		private Label label_red;
		private Label label_opacity;
		private NumericUpDown numericUpDown_red;
		private GroupBox groupBox_colorboxes;
		private Label label_colorfull;
		private Label label_blue;
		private Label label_green;
		private NumericUpDown numericUpDown_blue;
		private NumericUpDown numericUpDown_green;
		private TrackBar trackBar_sat;
		private Label label_sat;
		private NumericUpDown numericUpDown_sat;
		private Label label_layers;
		private Label label_colorpicked;
		private Button button_addFrank;
		public NumericUpDown numericUpDown_frankactive;
		private TextBox textBox_palette;
		private Panel panel_bottom;
		private Button button_settings;
		private ToolTip toolTip_quick;
		private ComboBox comboBox_method;
		private Label label_errperpix;
		private FlowLayoutPanel flowLayoutPanel_timeline;
		private Label label_timelineitem;
		private Label label_tpngargs;
		private ComboBox comboBox_blur;
		private Button button_dissolve;
		private GroupBox groupBox_gradient;
		private Label label_gradientcolour1;
		private CheckBox checkBox_gradientmode;
		private Button button_swappoints;
		private Button button_swapcolours;
		private Label label_gradientcolour2;
		private Label label_gradientpoint2;
		private Label label_gradientpoint1;
		private NumericUpDown numericUpDown_gradientpoint2;
		private NumericUpDown numericUpDown_gradientpoint1;
		private FlowLayoutPanel flowLayoutPanel_palette;
		private Label label_paletteitem;
		private TextBox textBox_hexa;
		private Label label_hexa;
		private Panel panel_localmask;
		private Button button_adjust;
		private TextBox textBox_tasklist;
		private TabControl tabControl_colormode;
		private TabPage tabRGB;
		private TabPage tabHSL;
		private Label label_hue;
		private TrackBar trackBar_hue;
		private NumericUpDown numericUpDown_hue;
		private Label label_lightness;
		private TrackBar trackBar_lightness;
		private NumericUpDown numericUpDown_lightness;
		private ComboBox comboBox_keyframesources;
		private TabControl tabControl_palette;
		private TabPage tabPagePal;
		private TabPage tabPageExIm;
		private Button button_pal_export;
		private Button button_pal_export_as;
		private Button button_pal_import_add;
		private Button button_pal_import_over;
		private CheckBox checkBox_selfadjusting;
		private Label label_shadowbox;
		private Label label_shadows;
		private Button button_pal_reset;
		private CheckBox checkBox_matchlevels;
		private ComboBox comboBox_tcount;
		private Panel panel_countanderr;
		private Label label_blending;
		private Label label_upto;
		private Label label_errperpixval;
		private Label label_tpngargsval;
		private ComboBox comboBox_usedepth;
		private Label label_shape;

		/// <summary>
		/// Builds a one-byte-per-block grey preview: the image is split into maskratio × maskratio
		/// blocks, and each block's value is the mean of the blue, green and red channels of the
		/// pixels it samples, stored row by row. Integer division drops edge pixels that don't fill
		/// a whole block, so a 1001 × 601 image with maskratio 2 gives 500 × 300 bytes.
		/// </summary>
		public unsafe int GenerateGrayMipmap(Bitmap bitmap, out byte[] mipmap)
		{
			int result = 0;
			// mipmap is assigned before the null check so the out parameter is set on the -5 path
			// as well.
			mipmap = null;
			if (bitmap == null)
				return -5;

			int width = bitmap.Width;
			int height = bitmap.Height;
			Rectangle rect = new Rectangle(0, 0, width, height);
			int mipwidth = width / maskratio;
			int mipheight = height / maskratio;
			mipmap = new byte[mipwidth * mipheight];
			int x, y;

			// With a ratio of 1 every pixel is its own block, so the pointer just runs through
			// consecutive pixels; a 32-bit row is width × 4 bytes, so rows follow on directly.
			if (maskratio == 1)
			{
				BitmapData bdata = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				byte* ptr = (byte*)bdata.Scan0;
				int index = 0;
				for (y = 0; y < mipheight; y++)
				{
					for (x = 0; x < mipwidth; x++)
					{
						// Example: red 90, green 60 and blue 30 sum to 180, stored as 60.
						int gray = ptr[2] + ptr[1] + ptr[0];
						gray /= 3;
						mipmap[index] = (byte)gray;
						ptr += 4;
						index++;
					}
				}
				bitmap.UnlockBits(bdata);
			}
			else
			{
				BitmapData bdata = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				byte* ptr = (byte*)bdata.Scan0;
				int index = 0;
				// For larger blocks the 2 × 2 sample is moved (maskratio − 2) / 2 pixels right and
				// down toward the block centre: with maskratio 4 the shift is 1, so pixels 1 and 2
				// of 0–3 are read; ratios 2 and 3 keep the sample at the block's corner.
				if (maskratio > 3)
				{
					int shift = (maskratio - 2) / 2;
					ptr += 4 * shift;
					ptr += width * 4 * shift;
				}
				for (y = 0; y < mipheight; y++)
				{
					for (x = 0; x < mipwidth; x++)
					{
						// Sums the colour channels of a 2 × 2 square (this pixel, its right
						// neighbour and the two below them) and divides by 12, four pixels times
						// three channels; the alpha bytes are not read.
						int gray = ptr[2] + ptr[1] + ptr[0];
						gray += ptr[6] + ptr[5] + ptr[4];
						gray += ptr[width * 4 + 2] + ptr[width * 4 + 1] + ptr[width * 4];
						gray += ptr[(width + 1) * 4 + 2] + ptr[(width + 1) * 4 + 1] + ptr[(width + 1) * 4];
						gray /= 12;
						mipmap[index] = (byte)gray;
						ptr += 4 * maskratio;
						index++;
					}
					// After a row of blocks the leftover edge pixels are skipped, so the pointer
					// sits at the start of the block's second row. This skips the remaining
					// maskratio - 1 rows to reach the next block row.
					ptr += 4 * (width - mipwidth * maskratio);
					ptr += width * 4 * (maskratio - 1);
				}
				bitmap.UnlockBits(bdata);
			}
			return result;
		}

		/// <summary>
		/// Composites bitmap1 over bitmap2 into bitmap3 by bitmap1's alpha: colour = (c1·a1 +
		/// c2·(255 − a1)) / 255 and alpha = a1 + a2·(255 − a1) / 255. All three must share one
		/// size, otherwise -6 is returned.
		/// </summary>
		public unsafe int GenerateAlphaBlendedBitmap(Bitmap bitmap1, Bitmap bitmap2, Bitmap bitmap3)
		{
			int result = 0;
			if (bitmap1 == null || bitmap2 == null || bitmap3 == null)
				return -5;

			int width = bitmap1.Width;
			int height = bitmap1.Height;
			if (width != bitmap2.Width || height != bitmap2.Height || width != bitmap3.Width || height != bitmap3.Height)
				return -6;

			// Outside the area left after clipping by rect_changed, bitmap3 keeps its old pixels;
			// a rect_changed that misses the image intersects to an empty rectangle, and then
			// nothing is written.
			Rectangle rect = new Rectangle(0, 0, width, height);
			// A non-empty rect_changed limits the work to the changed area.
			if (rect_changed.Width > 0)
				rect = Rectangle.Intersect(rect, rect_changed);

			int x, y;
			// The whole bitmaps are locked: libgdiplus (Mono) writes a part-locked rectangle back
			// to the top-left corner too.
			Rectangle whole = new Rectangle(0, 0, width, height);
			BitmapData bdata1 = bitmap1.LockBits(whole, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData bdata2 = bitmap2.LockBits(whole, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData bdata3 = bitmap3.LockBits(whole, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

			for (y = 0; y < rect.Height; y++)
			{
				// The three bitmaps have the same width and format, so bdata1's stride serves for
				// all of them; the offset addresses column rect.X of row rect.Y + y.
				int offset = (rect.Y + y) * bdata1.Stride + rect.X * 4;
				byte* src1 = (byte*)bdata1.Scan0 + offset;
				byte* src2 = (byte*)bdata2.Scan0 + offset;
				byte* dst = (byte*)bdata3.Scan0 + offset;
				for (x = 0; x < rect.Width; x++)
				{
					int alpha1 = src1[3];
					int alpha2 = src2[3];
					int inverse1 = 255 - alpha1;
					// Example: a1 = 128 over a2 = 255 gives 128 + 255·127/255 = 255, and reds 200
					// over 100 give (200·128 + 100·127)/255 = 150. Colour is not scaled by a2, so
					// bitmap2's colour counts in full wherever bitmap1 is transparent.
					int alpha = alpha1 + alpha2 * inverse1 / 255;
					int red = (src1[2] * alpha1 + src2[2] * inverse1) / 255;
					int green = (src1[1] * alpha1 + src2[1] * inverse1) / 255;
					int blue = (src1[0] * alpha1 + src2[0] * inverse1) / 255;
					if (alpha > 255)
						alpha = 255;
					if (red > 255)
						red = 255;
					if (green > 255)
						green = 255;
					if (blue > 255)
						blue = 255;
					dst[3] = (byte)alpha;
					dst[2] = (byte)red;
					dst[1] = (byte)green;
					dst[0] = (byte)blue;
					src1 += 4;
					src2 += 4;
					dst += 4;
				}
			}
			bitmap1.UnlockBits(bdata1);
			bitmap2.UnlockBits(bdata2);
			bitmap3.UnlockBits(bdata3);
			return result;
		}

		/// <summary>
		/// Writes an opaque mix of bitmap1 and bitmap2 into bitmap3, with each source shifted by
		/// its own pixel offset and percentage as bitmap1's share. Source rows and columns that
		/// fall outside the image repeat the nearest edge row or column instead. Returns -6 when
		/// the sizes differ.
		/// </summary>
		public unsafe int GenerateBlendedBitmapWithOffsets(Bitmap bitmap1, Bitmap bitmap2, Bitmap bitmap3, double percentage = 0.5, int ox1 = 0, int oy1 = 0, int ox2 = 0, int oy2 = 0)
		{
			int result = 0;
			if (bitmap1 == null || bitmap2 == null || bitmap3 == null)
				return -5;

			int width = bitmap1.Width;
			int height = bitmap1.Height;
			if (width != bitmap2.Width || height != bitmap2.Height || width != bitmap3.Width || height != bitmap3.Height)
				return -6;

			Rectangle rect = new Rectangle(0, 0, width, height);
			int x, y;
			BitmapData bdata1 = bitmap1.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData bdata2 = bitmap2.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData bdata3 = bitmap3.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			// Example: percentage 0.5 gives weight1 = (int)127.5 = 127 and weight2 = 128; the
			// weights add to 255, so for percentage from 0 to 1 every channel stays within 0–255.
			int weight1 = (int)(255d * percentage);
			int weight2 = 255 - weight1;

			for (y = 0; y < rect.Height; y++)
			{
				// Each source pointer is first set to the row this output row reads, row y − oy,
				// clamped to the first or last row.
				int offset = y * bdata1.Stride;

				byte* src1 = (byte*)bdata1.Scan0 + offset;
				// A negative oy shifts the content up: output row y reads row y + |oy|, and from
				// height − 1 on the last row is used. Example: height 100, oy1 = −5, y = 96 reads
				// row 99.
				if (oy1 < 0)
				{
					if (y - oy1 >= height - 1)
						src1 = (byte*)bdata1.Scan0 + (height - 1) * bdata1.Stride;
					else
						src1 -= oy1 * bdata1.Stride;
				}
				else if (oy1 > 0)
				{
					// A positive oy shifts the content down; output rows above oy all read the
					// first row.
					if (y - oy1 < 0)
						src1 = (byte*)bdata1.Scan0;
					else
						src1 -= oy1 * bdata1.Stride;
				}
				// A negative ox starts the row |ox| pixels to the right, shifting the content
				// left; a positive ox is handled in the pixel loop.
				if (ox1 < 0)
					src1 -= ox1 * 4;

				// bitmap2 gets the same row and column treatment with its own offsets.
				byte* src2 = (byte*)bdata2.Scan0 + offset;
				if (oy2 < 0)
				{
					if (y - oy2 >= height - 1)
						src2 = (byte*)bdata2.Scan0 + (height - 1) * bdata2.Stride;
					else
						src2 -= oy2 * bdata2.Stride;
				}
				else if (oy2 > 0)
				{
					if (y - oy2 < 0)
						src2 = (byte*)bdata2.Scan0;
					else
						src2 -= oy2 * bdata2.Stride;
				}
				if (ox2 < 0)
					src2 -= ox2 * 4;

				byte* dst = (byte*)bdata3.Scan0 + offset;
				for (x = 0; x < rect.Width; x++)
				{
					int red = (src1[2] * weight1 + src2[2] * weight2) / 255;
					int green = (src1[1] * weight1 + src2[1] * weight2) / 255;
					int blue = (src1[0] * weight1 + src2[0] * weight2) / 255;
					// A pure black mix is replaced by mid-grey 128, 128, 128, so no output pixel
					// of this method is black.
					if (red + green + blue == 0)
					{
						red = 128;
						green = 128;
						blue = 128;
					}
					// Alpha is set to 255, so the result is opaque whatever the sources' alpha.
					dst[3] = 255;
					dst[2] = (byte)red;
					dst[1] = (byte)green;
					dst[0] = (byte)blue;

					// A source pointer advances only while its source column x − ox lies in 0 …
					// width − 2. A positive ox therefore repeats column 0 for the first ox + 1
					// output pixels, and a negative ox repeats the last column at the right edge.
					// Example: ox1 = 2 reads column 0 at x = 0, 1 and 2, and column 1 at x = 3.
					int sx1 = x - ox1;
					if (sx1 < width - 1 && sx1 >= 0)
						src1 += 4;
					int sx2 = x - ox2;
					if (sx2 < width - 1 && sx2 >= 0)
						src2 += 4;
					dst += 4;
				}
			}
			bitmap1.UnlockBits(bdata1);
			bitmap2.UnlockBits(bdata2);
			bitmap3.UnlockBits(bdata3);
			return result;
		}

		/// <summary>
		/// Blends the keyframe bitmaps chosen by bitmask (bit i picks bitmaps[i]) into bitmap3,
		/// weighting each one by how close its keyframe_ids entry is to position, and hands
		/// comboBox_method's index to the context. On a null or mismatched input it returns -5 or
		/// -6 before any lock is taken; otherwise it logs the time, shows the mean error per pixel
		/// and refreshes the timeline.
		/// </summary>
		public int GenerateErrorBlendedBitmap(ref Bitmap[] bitmaps, int bitmask, int bitmapcount, ref Bitmap bitmap3)
		{
			ErrorBlendContext context = new ErrorBlendContext();
			context.bitmapcount = bitmapcount;
			context.bitmask = bitmask;
			int result = 0;
			context.method = comboBox_method.SelectedIndex;
			long starttime = DateTime.Now.Ticks;
			long errors = 0;
			if (bitmap3 == null)
				return -5;

			context.xsize = bitmap3.Width;
			context.ysize = bitmap3.Height;
			int[] distances = new int[context.bitmapcount];
			context.distance_weights = new int[context.bitmapcount];
			int distance_sum = 0;
			Rectangle rect;
			BackgroundWorker worker2, worker3, worker4;
			long elapsed;

			for (int i = 0; i < context.bitmapcount; i++)
			{
				// bitmask & 1 << i parses as bitmask & (1 << i), so this tests bit i; only
				// selected entries are checked, and unselected entries may be null.
				if ((context.bitmask & 1 << i) > 0)
				{
					if (bitmaps[i] == null)
						return -5;
					if (context.xsize != bitmaps[i].Width || context.ysize != bitmaps[i].Height)
						return -6;
					distances[i] = Math.Abs(keyframe_ids[i] - position);
					distance_sum += distances[i];
				}
			}

			rect = new Rectangle(0, 0, context.xsize, context.ysize);
			worker2 = new BackgroundWorker();
			worker3 = new BackgroundWorker();
			worker4 = new BackgroundWorker();
			context.doneEvent2 = new AutoResetEvent(false);
			context.doneEvent3 = new AutoResetEvent(false);
			context.doneEvent4 = new AutoResetEvent(false);
			context.err2 = 0;
			context.err3 = 0;
			context.err4 = 0;
			context.bDatas = new BitmapData[context.bitmapcount];

			for (int i = 0; i < context.bitmapcount; i++)
			{
				if ((context.bitmask & 1 << i) > 0)
				{
					context.bDatas[i] = bitmaps[i].LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
					// The weight is distance_sum minus the frame's own distance, so nearer
					// keyframes weigh more. Example: keyframes 10 and 20 at position 13 give
					// distances 3 and 7, a sum of 10, and weights 7 and 3. A frame whose distance
					// equals the whole sum gets 1 instead of 0; this is the case for a lone
					// selected frame, or for the far frame when the other sits at distance 0.
					if (distance_sum == distances[i])
						context.distance_weights[i] = 1;
					else
						context.distance_weights[i] = distance_sum - distances[i];
				}
			}
			// The locks are held from before the workers start until after all three done events,
			// so the BitmapData kept in the context stays valid for the whole parallel pass.
			context.bData3 = bitmap3.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

			worker2.DoWork += new DoWorkEventHandler(context.Work2);
			worker3.DoWork += new DoWorkEventHandler(context.Work3);
			worker4.DoWork += new DoWorkEventHandler(context.Work4);
			// Work2–Work4 run on the workers while the calling thread blends the rows from 0 to
			// ysize / 4 itself. Each WaitOne blocks until that worker's event is set, and only
			// after that are err2–err4 read and added.
			worker2.RunWorkerAsync();
			worker3.RunWorkerAsync();
			worker4.RunWorkerAsync();
			errors = context.BlendRows(0, context.ysize / 4);
			context.doneEvent2.WaitOne();
			context.doneEvent3.WaitOne();
			context.doneEvent4.WaitOne();
			errors += context.err2;
			errors += context.err3;
			errors += context.err4;

			for (int i = 0; i < context.bitmapcount; i++)
			{
				if ((context.bitmask & 1 << i) > 0)
					bitmaps[i].UnlockBits(context.bDatas[i]);
			}
			bitmap3.UnlockBits(context.bData3);

			// DateTime ticks are 100 ns, so dividing by 10,000 gives milliseconds.
			elapsed = DateTime.Now.Ticks - starttime;
			elapsed /= 10000;
			form_logframes.AddEntry("Blended in " + elapsed.ToString() + " ms");
			// The summed error divided by the pixel count is the mean per pixel; 2,073,600 over
			// 1920 × 1080 gives 1.
			errors = errors / context.xsize / context.ysize;
			SetErrPerPixInfo((int)errors);
			UpdateTimeline();
			return result;
		}

		/// <summary>
		/// Colours the grey image bitmap1 from the mask bitmap2 into bitmap3, then draws the logo
		/// near the top-right corner. The mask may be smaller by a whole-number factor, localratio:
		/// 1920 × 1080 over 480 × 270 gives 4. With 500 × 270, 1920 / 500 gives 3 and fails the
		/// check, so result becomes -2 and colouring is skipped, though the logo is still drawn.
		/// </summary>
		public int GenerateColorizedBitmap(Bitmap bitmap1, Bitmap bitmap2, Bitmap bitmap3, double perc = 1d)
		{
			ColorizeContext context = new ColorizeContext();
			context.formParent = this;
			context.perc = perc;
			int result = 0;
			long starttime = DateTime.Now.Ticks;
			if (bitmap1 == null || bitmap2 == null || bitmap3 == null)
				return -5;

			int width1 = bitmap1.Width;
			int height1 = bitmap1.Height;
			int width2 = bitmap2.Width;
			int height2 = bitmap2.Height;
			Rectangle rect1 = new Rectangle(0, 0, width1, height1);
			Rectangle rect2 = new Rectangle(0, 0, width2, height2);
			context.localratio = 1;
			if (width1 != width2 || height1 != height2)
			{
				context.localratio = width1 / width2;
				if (width2 * context.localratio != width1 || height2 * context.localratio != height1)
					result = -2;
			}

			int logo_x, logo_y;
			long elapsed;
			if (result == 0)
			{
				Bitmap bitmap_mask = bitmap2;
				Rectangle rect_mask;
				BackgroundWorker worker2, worker3;
				// FXID_CLASSIC blurs a copy and keeps the ratio; when maskratio > 1, the two
				// upscale modes redraw the mask at the grey size and set localratio to 1, so the
				// mask is read pixel for pixel.
				if (comboBox_blur.SelectedIndex == FXID_CLASSIC)
				{
					bitmap_mask = new Bitmap(bitmap2);
					GenerateBlurredBitmap(bitmap2, bitmap_mask);
				}
				else if (comboBox_blur.SelectedIndex == FXID_UPSCALE_BL && maskratio > 1)
				{
					bitmap_mask = new Bitmap(bitmap2, width1, height1);
					context.localratio = 1;
				}
				else if (comboBox_blur.SelectedIndex == FXID_UPSCALE_BC && maskratio > 1)
				{
					bitmap_mask = new Bitmap(width1, height1);
					using (Graphics graphics_mask = Graphics.FromImage(bitmap_mask))
					{
						graphics_mask.InterpolationMode = InterpolationMode.HighQualityBicubic;
						graphics_mask.DrawImage(bitmap2, rect1, rect2, GraphicsUnit.Pixel);
					}
					context.localratio = 1;
				}

				context.rectupdate1 = rect1;
				rect_mask = rect2;
				// rect_changed is in mask coordinates; the clipped area is scaled by maskratio
				// into grey coordinates. Example: (10, 5, 20, 8) with maskratio 4 gives
				// rectupdate1 (40, 20, 80, 32).
				if (rect_changed.Width > 0)
				{
					rect_mask = Rectangle.Intersect(rect_mask, rect_changed);
					context.rectupdate1.X = rect_mask.X * maskratio;
					context.rectupdate1.Y = rect_mask.Y * maskratio;
					context.rectupdate1.Width = rect_mask.Width * maskratio;
					context.rectupdate1.Height = rect_mask.Height * maskratio;
				}

				worker2 = new BackgroundWorker();
				worker3 = new BackgroundWorker();
				BackgroundWorker worker4 = new BackgroundWorker();
				context.doneEvent2 = new AutoResetEvent(false);
				context.doneEvent3 = new AutoResetEvent(false);
				context.doneEvent4 = new AutoResetEvent(false);
				// The whole bitmaps are locked (libgdiplus writes a part-locked rectangle back to the
				// top-left corner too); the workers start at rectupdate1 within them.
				context.bData1 = bitmap1.LockBits(rect1, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				context.bData3 = bitmap3.LockBits(rect1, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				// A full-size mask is locked like the grey image, a smaller one at its own size.
				if (context.localratio == 1)
					context.bData2 = bitmap_mask.LockBits(rect1, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				else
					context.bData2 = bitmap_mask.LockBits(rect2, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				// Both spinner values are percentages, so 150 becomes 1.5.
				context.dsaturation = (double)numericUpDown_blendsaturation.Value / 100d;
				context.dcurve = (double)numericUpDown_blendcurve.Value / 100d;

				worker2.DoWork += new DoWorkEventHandler(context.Work2);
				worker3.DoWork += new DoWorkEventHandler(context.Work3);
				worker4.DoWork += new DoWorkEventHandler(context.Work4);
				worker2.RunWorkerAsync();
				worker3.RunWorkerAsync();
				worker4.RunWorkerAsync();
				// As in GenerateErrorBlendedBitmap, the calling thread colours its share (from row
				// 0 to a quarter of the update height) while three workers run, and the bitmaps
				// are unlocked only after all three events are set.
				context.ColorizeRows(0, context.rectupdate1.Height / 4);
				context.doneEvent2.WaitOne();
				context.doneEvent3.WaitOne();
				context.doneEvent4.WaitOne();
				bitmap3.UnlockBits(context.bData3);
				bitmap_mask.UnlockBits(context.bData2);
				bitmap1.UnlockBits(context.bData1);
				// A blurred or upscaled mask is this call's own.
				if (bitmap_mask != bitmap2)
					bitmap_mask.Dispose();
			}

			// SourceOver lets the logo's transparent parts keep bitmap3's pixels; this step runs
			// even when result is -2.
			Graphics graphics = Graphics.FromImage(bitmap3);
			graphics.CompositingMode = CompositingMode.SourceOver;
			// The logo is scaled by maskratio / logo_divider and placed with a right margin of a
			// twentieth of the width and a top margin of a seventeenth of the height. Example: a
			// 1920 × 1080 output with a 300-pixel logo and maskratio 4 draws it 400 wide at x =
			// 1920 − 400 − 96 = 1424 and y = 63.
			logo_x = bitmap3.Width - bitmap_logo.Width * maskratio / logo_divider - bitmap3.Width / 20;
			logo_y = bitmap3.Height / 17;
			graphics.DrawImage(bitmap_logo, logo_x, logo_y, bitmap_logo.Width * maskratio / logo_divider, bitmap_logo.Height * maskratio / logo_divider);
			graphics.Dispose();

			elapsed = DateTime.Now.Ticks - starttime;
			elapsed /= 10000;
			form_logframes.AddEntry("Colorized in " + elapsed.ToString() + " ms");
			return result;
		}
	}
}
