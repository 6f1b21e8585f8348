/*
 * Turns mouse input on the picture box into edits of a local colour mask and rebuilds the shown
 * image from it. MouseDown snapshots the mask into bitmap_undo and starts the paint buffer. Each
 * drag step restores the changed rectangle from that snapshot, adds a line of brush dabs with
 * PlaceLine and blends the whole buffer into the mask with ApplyPaintbuffer, so a stroke is always
 * drawn fresh over the snapshot. rect_changed is shared state: PlaceLine grows it,
 * ApplyPaintbuffer and UpdateView work only inside it, and UpdateView clears it once the button is
 * up. SetActiveColor keeps every colour control in step with one picked colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Management;
using System.Windows.Forms;
namespace Tinterr
{
	public partial class Form_app : Form
	{
		private void SetActiveColor(Color c)
		{
			// The opacity already in the colour box is kept and only the RGB channels change,
			// while label_colorfull always shows the same colour fully opaque.
			Color color = Color.FromArgb(this.label_colorbox.BackColor.A, c.R, c.G, c.B);
			this.label_colorbox.BackColor = color;
			this.label_colorfull.BackColor = Color.FromArgb(255, c.R, c.G, c.B);
			this.colour_lum = this.countLuminosity(color.R, color.G, color.B);
			// Saturation is the straight-line distance in RGB space from the colour to the grey
			// point (lum, lum, lum). For example, if countLuminosity gave 100 for (200, 100, 0),
			// the offsets are 100, 0 and -100, and saturation is sqrt(20000), about 141.
			this.colour_sat = Math.Sqrt((this.colour_lum - color.R) * (this.colour_lum - color.R) + (this.colour_lum - color.G) * (this.colour_lum - color.G) + (this.colour_lum - color.B) * (this.colour_lum - color.B));
			this.colour_hue = c.GetHue();
			// Each slider and number box gets the same value, so these assignments must stay
			// inside the ranges the controls accept.
			this.trackBar_red.Value = color.R;
			this.trackBar_green.Value = color.G;
			this.trackBar_blue.Value = color.B;
			this.trackBar_hue.Value = (int)this.colour_hue;
			this.trackBar_lightness.Value = (int)this.colour_lum;
			this.trackBar_sat.Value = (int)this.colour_sat;
			this.numericUpDown_red.Value = color.R;
			this.numericUpDown_green.Value = color.G;
			this.numericUpDown_blue.Value = color.B;
			this.numericUpDown_hue.Value = (int)this.colour_hue;
			this.numericUpDown_lightness.Value = (int)this.colour_lum;
			this.numericUpDown_sat.Value = (int)this.colour_sat;
			// Six hex digits, RRGGBB, with no alpha.
			this.textBox_hexa.Text = color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
			this.label_gradientcolour1.BackColor = this.label_colorfull.BackColor;
			this.textBox_palette.Text = "";
		}
		private void SetActiveOpacity(int opacity)
		{
			// The colour box takes the opacity exactly as passed, so 0 is stored there.
			this.label_colorbox.BackColor = Color.FromArgb(opacity, this.label_colorbox.BackColor.R, this.label_colorbox.BackColor.G, this.label_colorbox.BackColor.B);
			// Only the slider and the number box show 255 in place of a value below 1.
			if (opacity < 1)
			{
				opacity = 255;
			}
			this.trackBar_alpha.Value = opacity;
			this.numericUpDown_opacity.Value = opacity;
		}
		private void SetActiveSaturation(int saturation)
		{
			Color c = this.label_colorbox.BackColor;
			// While the saturation slider has focus, scaling starts from the stored
			// colour_slider_sat rather than the current colour. Repeated slider moves therefore
			// scale one fixed colour and do not build on their own rounded results.
			if (this.trackBar_sat.Focused)
			{
				c = this.colour_slider_sat;
				this.colour_lum = this.countLuminosity(c.R, c.G, c.B);
				this.colour_sat = Math.Sqrt((this.colour_lum - c.R) * (this.colour_lum - c.R) + (this.colour_lum - c.G) * (this.colour_lum - c.G) + (this.colour_lum - c.B) * (this.colour_lum - c.B));
			}
			// A colour at the grey point has no direction to scale along, so it is passed on
			// unchanged. Otherwise the colour_lum and colour_sat cached by the last SetActiveColor
			// are used.
			if (this.colour_sat != 0.0)
			{
				double offr = c.R - this.colour_lum;
				double offg = c.G - this.colour_lum;
				double offb = c.B - this.colour_lum;
				// Each offset from grey is rescaled so that its length becomes the requested
				// saturation. Example: lum 100 and colour (200, 100, 0) with saturation 141.4,
				// asked for 70.7, give offsets 50, 0 and -50, which is (150, 100, 50). Asking for
				// 0 gives grey (100, 100, 100).
				offr = offr / this.colour_sat * saturation;
				offg = offg / this.colour_sat * saturation;
				offb = offb / this.colour_sat * saturation;
				// Scaling up can push a channel past the byte range, so each channel is clamped to
				// 0..255 on its own, which can shift the hue a little.
				double channel = this.colour_lum + offr;
				if (channel < 0.0)
				{
					channel = 0.0;
				}
				else if (channel > 255.0)
				{
					channel = 255.0;
				}
				double red = channel;
				channel = this.colour_lum + offg;
				if (channel < 0.0)
				{
					channel = 0.0;
				}
				else if (channel > 255.0)
				{
					channel = 255.0;
				}
				double green = channel;
				channel = this.colour_lum + offb;
				if (channel < 0.0)
				{
					channel = 0.0;
				}
				else if (channel > 255.0)
				{
					channel = 255.0;
				}
				double blue = channel;
				c = Color.FromArgb(255, (int)red, (int)green, (int)blue);
			}
			// SetActiveColor recomputes luminosity, saturation and hue from the clamped result and
			// refreshes every control.
			this.SetActiveColor(c);
		}
		private void pictureBox_MouseWheel(object sender, MouseEventArgs e)
		{
			// Zooming is anchored at the picture point under the cursor. Wheel up lowers the zoom
			// value and wheel down raises it.
			if (this.pictureBox.Image != null)
			{
				Point point = this.PictureCoords(e.Location);
				if (e.Delta > 0)
				{
					this.SetZoom(this.zoom - 1, false, point.X, point.Y);
				}
				if (e.Delta < 0)
				{
					this.SetZoom(this.zoom + 1, false, point.X, point.Y);
				}
			}
			((HandledMouseEventArgs)e).Handled = true;
		}
		private void pictureBox_MouseMove(object sender, MouseEventArgs e)
		{
			Point point = this.PictureCoords(e.Location);
			string text = "";
			if (this.imageRatio > 0f)
			{
				// Picture coordinates are shown once a ratio is known. Otherwise the raw control
				// coordinates are shown.
				text = text + point.X.ToString() + " x " + point.Y.ToString();
			}
			else
			{
				text = text + e.X.ToString() + " x " + e.Y.ToString();
			}
			if (this.pictureBox.Image != null)
			{
				Bitmap bitmap = (Bitmap)this.pictureBox.Image;
				// Integer ratio of the displayed image width to the mask width, used to turn a
				// mask-space point into a pixel of the shown image. For example, an image twice
				// the mask width gives factor 2, and mask point (10, 5) reads pixel (20, 10).
				int factor = this.pictureBox.Image.Width / this.xsizem;
				int x = point.X * factor;
				int y = point.Y * factor;
				if (x >= 0 && x < this.pictureBox.Image.Width && y >= 0 && y < this.pictureBox.Image.Height)
				{
					Color pixel = bitmap.GetPixel(x, y);
					int value = (int)this.countLuminosity(pixel.R, pixel.G, pixel.B);
					text += " / ARGB " + pixel.A.ToString() + " " + pixel.R.ToString() + " " + pixel.G.ToString() + " " + pixel.B.ToString() + " / L " + value.ToString();
				}
			}
			this.label_pos.Text = text;
			// Right button or a held Space pans the view. The pan offset is measured from the last
			// position stored before panning, and moves of 4 pixels or less are ignored.
			if (e.Button == MouseButtons.Right || this.holding_space)
			{
				int dx = this.last_right_mouse_x - e.X;
				int dy = this.last_right_mouse_y - e.Y;
				if (Math.Abs(dx) > 4 || Math.Abs(dy) > 4)
				{
					// Scroll positions are clamped to the scroll bar limits before being set.
					int scrollx = this.panel_picture.HorizontalScroll.Value + dx;
					if (scrollx < this.panel_picture.HorizontalScroll.Minimum)
					{
						scrollx = this.panel_picture.HorizontalScroll.Minimum;
					}
					if (scrollx >= this.panel_picture.HorizontalScroll.Maximum)
					{
						scrollx = this.panel_picture.HorizontalScroll.Maximum;
					}
					int scrolly = this.panel_picture.VerticalScroll.Value + dy;
					if (scrolly < this.panel_picture.VerticalScroll.Minimum)
					{
						scrolly = this.panel_picture.VerticalScroll.Minimum;
					}
					if (scrolly >= this.panel_picture.VerticalScroll.Maximum)
					{
						scrolly = this.panel_picture.VerticalScroll.Maximum;
					}
					this.panel_picture.AutoScrollPosition = new Point(scrollx, scrolly);
				}
				// The stored mouse position is not updated while panning.
				return;
			}
			this.last_right_mouse_x = e.X;
			this.last_right_mouse_y = e.Y;
			// A drag paints only with the left button down, no colour pick pending and no Space or
			// Ctrl held. It starts once the pointer has moved more than dragmin from the press
			// point in either axis, and once started it keeps going whatever the distance.
			if (this.b_mousedown && !this.pickacolour && !this.holding_space && !this.holding_ctrl && (Math.Abs(e.X - this.mousedownx) > dragmin || Math.Abs(e.Y - this.mousedowny) > dragmin || this.b_dragged))
			{
				if (!this.b_dragged)
				{
					this.b_dragged = true;
				}
				// Painting needs both a shown mask and the snapshot taken at MouseDown.
				if (this.bitmap_maskmix == null)
				{
					return;
				}
				if (this.bitmap_undo == null)
				{
					return;
				}
				Point point2 = this.PictureCoords(new Point(e.X, e.Y));
				if (this.comboBox_tool.SelectedIndex == TOOL_BRUSH || this.comboBox_tool.SelectedIndex == TOOL_ERASER)
				{
					// Nothing is redrawn until the pointer reaches a different mask pixel.
					if (point2.X != this.last_brush_x || point2.Y != this.last_brush_y)
					{
						using (Graphics graphics = Graphics.FromImage(this.bitmap_masklocal))
						{
							// SourceCopy replaces pixels, alpha included, so the changed area goes
							// back exactly to the snapshot before the accumulated buffer is
							// applied again. Without this, the partly transparent dabs would pile
							// up on each move.
							graphics.CompositingMode = CompositingMode.SourceCopy;
							graphics.DrawImage(this.bitmap_undo, this.rect_changed, this.rect_changed, GraphicsUnit.Pixel);
						}
						this.PlaceLine(this.last_brush_x, this.last_brush_y, point2.X, point2.Y);
						this.ApplyPaintbuffer(this.comboBox_tool.SelectedIndex);
						this.UpdateView(2);
						return;
					}
				}
			}
		}
		private void pictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			// The panel takes focus so that later key presses, such as Space or Ctrl, reach this
			// form's handlers.
			if (!this.panel_picture.Focused)
			{
				this.panel_picture.Focus();
			}
			// Mono raises no Activated when a modal dialog closes, so a Ctrl released there is
			// read here from the real modifier state, as the Alt check below reads it.
			if (this.holding_ctrl && (Control.ModifierKeys & Keys.Control) != Keys.Control)
			{
				this.holding_ctrl = false;
				this.SetCursor();
			}
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			// The eraser does nothing when no local mask exists yet.
			if (this.bitmap_masklocal == null && this.comboBox_tool.SelectedIndex == TOOL_ERASER)
			{
				return;
			}
			this.b_mousedown = true;
			this.mousedownx = e.X;
			this.mousedowny = e.Y;
			this.b_dragged = false;
			this.form_logmouse.AddEntry("Mouse down at " + e.Location.ToString());
			Point point = this.PictureCoords(new Point(e.X, e.Y));
			this.last_brush_x = point.X;
			this.last_brush_y = point.Y;
			// Ctrl+click sets gradient point 1 from the grey level under the cursor and starts no
			// stroke. The index is widened to long so that y * xsizem cannot overflow int.
			if (this.holding_ctrl)
			{
				if (this.mipmap_gray == null)
				{
					this.GenerateGrayMipmap(this.bitmap_gray, out this.mipmap_gray);
				}
				byte b = this.mipmap_gray[point.X + point.Y * (long)this.xsizem];
				this.SetGradientPoint1(b);
				return;
			}
			// Alt only marks a colour pick, which MouseUp completes. The grey mipmap is built here
			// so that MouseUp can also set the gradient point.
			if (Control.ModifierKeys == Keys.Alt)
			{
				this.pickacolour = true;
				if (this.mipmap_gray == null && this.checkBox_gradientmode.Checked)
				{
					this.GenerateGrayMipmap(this.bitmap_gray, out this.mipmap_gray);
				}
				return;
			}
			if (this.comboBox_frametype.SelectedIndex == Const.FRAME_KEY && this.comboBox_tool.SelectedIndex == TOOL_ERASER)
			{
				this.ConvertFrameToPartialKeyframe();
			}
			// The previous snapshot is released before a new one is taken, so only one undo level
			// exists.
			if (this.bitmap_undo != null)
			{
				this.bitmap_undo.Dispose();
				this.bitmap_undo = null;
			}
			if (this.bitmap_masklocal != null)
			{
				this.bitmap_undo = new Bitmap(this.bitmap_masklocal);
			}
			else
			{
				// With no mask yet, the snapshot is a blank bitmap of mask size in the grey
				// bitmap's pixel format.
				this.bitmap_undo = new Bitmap(this.xsizem, this.ysizem, this.bitmap_gray.PixelFormat);
				this.ConvertFrameToPartialKeyframe();
			}
			// The change count at stroke start is stored along with the snapshot.
			this.undo_changes = this.changes;
			this.button_undo.Enabled = true;
			// Fill, separate and gradient mode all read grey levels, so the mipmap is built before
			// they need it.
			if (this.mipmap_gray == null && (this.comboBox_tool.SelectedIndex == TOOL_FILL || this.comboBox_tool.SelectedIndex == TOOL_SEPARATE || this.checkBox_gradientmode.Checked))
			{
				this.GenerateGrayMipmap(this.bitmap_gray, out this.mipmap_gray);
			}
			if (this.checkBox_gradientmode.Checked && this.checkBox_selfadjusting.Checked)
			{
				// The self-adjust window reaches 2 + brush/3 pixels each way. For example, brush 9
				// gives half 5, an 11 x 11 window around the press point.
				int half = 2 + this.brush / 3;
				this.SelfAdjust(this.last_brush_x - half, this.last_brush_y - half, this.last_brush_x + half, this.last_brush_y + half);
			}
			this.PaintbufferInit();
		}
		private void pictureBox_MouseUp(object sender, MouseEventArgs e)
		{
			// Checks run in a fixed order: not left button, no matching press, Space, Ctrl, colour
			// pick, double-click second half, drag, then single click by tool.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			this.form_logmouse.AddEntry("Mouse up at " + e.Location.ToString());
			if (!this.b_mousedown)
			{
				return;
			}
			this.b_mousedown = false;
			if (this.holding_space)
			{
				this.form_logmouse.AddEntry("Ignored because of holding Space");
				return;
			}
			if (this.holding_ctrl)
			{
				this.form_logmouse.AddEntry("Ignored because of holding Control");
				return;
			}
			if (this.pickacolour)
			{
				this.pickacolour = false;
				Point point = this.PictureCoords(e.Location);
				this.form_logmouse.AddEntry("Colour pick at " + e.Location.ToString());
				// With no mask shown there is no colour to pick.
				if (this.bitmap_maskmix != null)
				{
					// The picked colour comes from the shown mix of masks, not from the grey
					// image.
					this.SetActiveColor(this.bitmap_maskmix.GetPixel(point.X, point.Y));
				}
				this.label_colorpicked.BackColor = this.label_colorfull.BackColor;
				if (this.mipmap_gray != null)
				{
					byte b2 = this.mipmap_gray[point.X + point.Y * (long)this.xsizem];
					this.SetGradientPoint1(b2);
				}
				this.last_palette_item = null;
				return;
			}
			// A release within 500 ms and 4 pixels of the last left release counts as the second
			// half of a double-click. It paints nothing and only shifts the click history that
			// pictureBox_DoubleClick reads.
			long now = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			if (now - this.last_left_mouse_time < 500L && Math.Abs(e.X - this.last_left_mouse_x) < 4 && Math.Abs(e.Y - this.last_left_mouse_y) < 4)
			{
				this.form_logmouse.AddEntry("Dblclk exception " + this.last_left_point2.ToString());
				this.last_left_mouse_time = now;
				this.last_left_point2 = this.last_left_point;
				this.last_left_mouse_x = e.X;
				this.last_left_mouse_y = e.Y;
				this.last_left_point = this.PictureCoords(new Point(this.last_left_mouse_x, this.last_left_mouse_y));
				return;
			}
			if (Math.Abs(e.X - this.mousedownx) > dragmin || Math.Abs(e.Y - this.mousedowny) > dragmin)
			{
				this.b_dragged = true;
			}
			// The drag was already painted during MouseMove. Here it is only recorded as action 3,
			// with its start and end points, and then the rectangle and buffer are cleared.
			if (this.b_dragged)
			{
				this.last_action = 3;
				Point point2 = this.PictureCoords(new Point(this.mousedownx, this.mousedowny));
				this.last_action_x1 = point2.X;
				this.last_action_y1 = point2.Y;
				Point point3 = this.PictureCoords(new Point(e.X, e.Y));
				this.last_action_x2 = point3.X;
				this.last_action_y2 = point3.Y;
				this.last_left_point = new Point(this.last_action_x2, this.last_action_y2);
				this.rect_changed = Rectangle.Empty;
				this.form_logmouse.AddEntry("Rectangle has been reset.");
				this.PaintbufferClear();
				this.SetChanges(this.changes + 1);
				return;
			}
			Point point4 = this.PictureCoords(new Point(e.X, e.Y));
			if (this.comboBox_tool.SelectedIndex == TOOL_BRUSH || this.comboBox_tool.SelectedIndex == TOOL_ERASER)
			{
				// A single click places one dab and applies it at once.
				this.PlaceBrushToBuffer(point4.X, point4.Y);
				this.ApplyPaintbuffer(this.comboBox_tool.SelectedIndex);
				this.last_left_mouse_time = now;
				this.last_left_point2 = this.last_left_point;
				this.last_left_mouse_x = e.X;
				this.last_left_mouse_y = e.Y;
				this.last_left_point = this.PictureCoords(new Point(this.last_left_mouse_x, this.last_left_mouse_y));
				// History for double-click lines: the previous click point moves to x2 and this
				// click becomes x1.
				this.last_action = 1;
				this.last_action_x2 = this.last_action_x1;
				this.last_action_y2 = this.last_action_y1;
				this.last_action_x1 = point4.X;
				this.last_action_y1 = point4.Y;
				this.PaintbufferClear();
			}
			else if (this.comboBox_tool.SelectedIndex == TOOL_FILL)
			{
				this.ActionFill(point4.X, point4.Y);
			}
			else if (this.comboBox_tool.SelectedIndex == TOOL_SEPARATE)
			{
				this.ActionSeparate(point4.X, point4.Y);
			}
			// Every branch that reaches here, including a fill or separate, counts as one change
			// and redraws from level 2.
			this.SetChanges(this.changes + 1);
			this.UpdateView(2);
		}
		/// <summary>
		/// Linear gradient over the grey level. Levels at or above point1 get cc, and levels at or
		/// below point2 get cd. For example, with point1 200, point2 100 and level 150, the result
		/// is half of each. Callers must ensure point1 &gt; point2, otherwise range can be zero.
		/// </summary>
		private void GetGradientColourAt(Color cc, int point1, Color cd, int point2, long pos, ref int r, ref int g, ref int b)
		{
			byte level = this.mipmap_gray[pos];
			if (level >= point1)
			{
				r = cc.R;
				g = cc.G;
				b = cc.B;
				return;
			}
			if (level <= point2)
			{
				r = cd.R;
				g = cd.G;
				b = cd.B;
				return;
			}
			// The two weights always add up to range, so each channel stays between the two
			// colours' values.
			int range = point1 - point2;
			int below = point1 - level;
			int above = level - point2;
			r = (above * cc.R + below * cd.R) / range;
			g = (above * cc.G + below * cd.G) / range;
			b = (above * cc.B + below * cd.B) / range;
		}
		/// <summary>
		/// Arranges the pair so that point1 is the larger value, swapping colours to match. When
		/// both values are equal they stay equal, and GetGradientColourAt then resolves every level
		/// by its first two tests without dividing.
		/// </summary>
		private void SortGradientValues(ref Color cc, ref int point1, ref Color cd, ref int point2)
		{
			point1 = (int)this.numericUpDown_gradientpoint1.Value;
			point2 = (int)this.numericUpDown_gradientpoint2.Value;
			if (point1 > point2)
			{
				cc = this.label_gradientcolour1.BackColor;
				cd = this.label_gradientcolour2.BackColor;
				return;
			}
			point1 = (int)this.numericUpDown_gradientpoint2.Value;
			point2 = (int)this.numericUpDown_gradientpoint1.Value;
			cc = this.label_gradientcolour2.BackColor;
			cd = this.label_gradientcolour1.BackColor;
		}
		private unsafe void ApplyPaintbuffer(int tool)
		{
			// Gradient mode takes its colour per pixel from the grey mipmap, so without one
			// nothing is painted.
			bool gm = this.checkBox_gradientmode.Checked;
			if (gm && this.mipmap_gray == null)
			{
				return;
			}
			if (this.rect_changed.Width <= 0 || this.rect_changed.Height <= 0)
			{
				return;
			}
			int alpha = this.trackBar_alpha.Value;
			int cc_r = 0;
			int cc_g = 0;
			int cc_b = 0;
			Color cc = Color.Gray;
			Color cd = Color.Gray;
			int point1 = 255;
			int point2 = 0;
			if (!gm)
			{
				// Outside gradient mode one fixed colour from the colour box is used for every
				// pixel.
				cc = this.label_colorbox.BackColor;
				cd = Color.Black;
				cc_r = cc.R;
				cc_g = cc.G;
				cc_b = cc.B;
			}
			else
			{
				this.SortGradientValues(ref cc, ref point1, ref cd, ref point2);
			}
			int left = this.rect_changed.Left;
			int top = this.rect_changed.Top;
			int right = this.rect_changed.Right;
			int bottom = this.rect_changed.Bottom;
			// The whole mask is locked: libgdiplus (Mono) writes a part-locked rectangle back to
			// the top-left corner too.
			BitmapData bitmapData = this.bitmap_masklocal.LockBits(this.rect_mask, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			byte* ptr = (byte*)bitmapData.Scan0;
			for (int i = top; i < bottom; i++)
			{
				// Both the bitmap offset and the buffer index pos use full-image coordinates.
				long offset = (long)i * bitmapData.Stride + left * 4;
				long pos = left + i * this.xsizem;
				for (int j = left; j < right; j++)
				{
					// Strength scales the buffer value by the opacity slider. For example, opacity
					// 128 and buffer value 255 give 128, and a buffer value of 0 leaves the pixel
					// untouched.
					byte strength = (byte)(alpha * this.paintbuffer[pos] / 255);
					if (strength > 0)
					{
						if (gm)
						{
							this.GetGradientColourAt(cc, point1, cd, point2, pos, ref cc_r, ref cc_g, ref cc_b);
						}
						// At full strength the brush overwrites the pixel fully opaque and the
						// eraser clears its alpha. In the locked 32bpp ARGB data the bytes sit in
						// the order B, G, R, A.
						if (strength == 255)
						{
							if (tool == TOOL_BRUSH)
							{
								ptr[offset + 3] = 255;
								ptr[offset + 2] = (byte)cc_r;
								ptr[offset + 1] = (byte)cc_g;
								ptr[offset] = (byte)cc_b;
							}
							else
							{
								ptr[offset + 3] = 0;
							}
						}
						else
						{
							int value = 0;
							int oldAlpha = ptr[offset + 3];
							if (strength > 0)
							{
								// This is over-compositing: remaining is the share of the old
								// alpha that the new paint leaves visible. For example, strength
								// 128 on old alpha 255 gives remaining 127, new alpha 255, and
								// each channel is (new * 128 + old * 127) / 255. On a transparent
								// pixel remaining is 0 and the new colour is taken as is.
								int remaining = (255 - strength) * oldAlpha / 255;
								if (tool == TOOL_BRUSH)
								{
									value = strength + remaining;
									ptr[offset + 3] = (byte)value;
									value = (cc_r * strength + ptr[offset + 2] * remaining) / (strength + remaining);
									ptr[offset + 2] = (byte)value;
									value = (cc_g * strength + ptr[offset + 1] * remaining) / (strength + remaining);
									ptr[offset + 1] = (byte)value;
									value = (cc_b * strength + ptr[offset] * remaining) / (strength + remaining);
									ptr[offset] = (byte)value;
								}
								else
								{
									// The eraser keeps only the uncovered share of the old alpha.
									// For example, strength 128 on alpha 255 leaves 127.
									ptr[offset + 3] = (byte)remaining;
								}
							}
						}
					}
					offset += 4;
					pos += 1;
				}
			}
			this.bitmap_masklocal.UnlockBits(bitmapData);
		}
		private void SelfAdjust(int sx1, int sy1, int sx2, int sy2)
		{
			// Computes min, mean and max grey level in a window clamped to the mask, then moves
			// both gradient points toward them.
			int max = 0;
			int min = 255;
			int sum = 0;
			if (sx1 < 0)
			{
				sx1 = 0;
			}
			if (sy1 < 0)
			{
				sy1 = 0;
			}
			if (sx2 >= this.xsizem)
			{
				sx2 = this.xsizem - 1;
			}
			if (sy2 >= this.ysizem)
			{
				sy2 = this.ysizem - 1;
			}
			for (int i = sy1; i <= sy2; i++)
			{
				long index = sx1 + i * this.xsizem;
				for (int j = sx1; j <= sx2; j++)
				{
					byte b = this.mipmap_gray[index];
					if (b > max)
					{
						max = b;
					}
					if (b < min)
					{
						min = b;
					}
					sum += b;
					index += 1;
				}
			}
			// The mean divides by the row count and then by the column count using integer
			// division.
			int mean = sum / (sy2 - sy1 + 1) / (sx2 - sx1 + 1);
			this.AddInfoCommon("Self adjust: " + sx1.ToString() + " " + sy1.ToString() + " " + sx2.ToString() + " " + sy2.ToString() + ": " + min.ToString() + " " + mean.ToString() + " " + max.ToString(), false);
			// A flat window (max equal to min) leaves both points unchanged. Otherwise each point
			// goes halfway between the mean and an extreme, keeping the current order of the
			// points. For example, min 40, mean 100 and max 200 give 150 and 70.
			if (max > min)
			{
				if (this.numericUpDown_gradientpoint1.Value >= this.numericUpDown_gradientpoint2.Value)
				{
					this.numericUpDown_gradientpoint1.Value = (max + mean) / 2;
					this.numericUpDown_gradientpoint2.Value = (min + mean) / 2;
					return;
				}
				this.numericUpDown_gradientpoint1.Value = (min + mean) / 2;
				this.numericUpDown_gradientpoint2.Value = (max + mean) / 2;
			}
		}
		private void PlaceLine(int sx1, int sy1, int sx2, int sy2)
		{
			// Dabs are placed every half diameter along the segment. For example, diameter 8 on a
			// length of 40 gives step 0.1, which places 10 dabs at t = 0 to 0.9. The end point
			// itself is left to the next segment or the next dab.
			int diameter = this.brush * 2 / Form_app.maskratio;
			double length = Math.Sqrt(Math.Pow(sx1 - sx2, 2.0) + Math.Pow(sy1 - sy2, 2.0));
			// A zero-length segment makes the step infinite. The loop then places one dab at the
			// start point. A brush under one mask pixel steps by half a pixel.
			double step = Math.Max(diameter, 1) / length / 2.0;
			if (this.bitmap_masklocal == null)
			{
				this.bitmap_masklocal = new Bitmap(this.xsizem, this.ysizem, this.bitmap_gray.PixelFormat);
			}
			this.form_logmouse.AddEntry("Line " + sx1.ToString() + " x " + sy1.ToString() + " > " + sx2.ToString() + " x " + sy2.ToString());
			// The segment's bounding box, grown by the diameter and clipped to the mask, is merged
			// into rect_changed. A zero width there means the rectangle is empty.
			Rectangle rectangle = Rectangle.Union(new Rectangle(sx1, sy1, 0, 0), new Rectangle(sx2, sy2, 0, 0));
			rectangle.Inflate(diameter, diameter);
			rectangle = Rectangle.Intersect(rectangle, this.rect_mask);
			if (this.rect_changed.Width == 0)
			{
				this.rect_changed = rectangle;
			}
			else
			{
				this.rect_changed = Rectangle.Union(this.rect_changed, rectangle);
			}
			double t = 0.0;
			while (t < 1.0)
			{
				int x = (int)Math.Round((1.0 - t) * sx1 + t * sx2);
				int y = (int)Math.Round((1.0 - t) * sy1 + t * sy2);
				this.PlaceBrushToBuffer(x, y);
				t += step;
			}
			// The next drag segment starts where this one ended.
			this.last_brush_x = sx2;
			this.last_brush_y = sy2;
		}
		private void label_zoom_Click(object sender, EventArgs e)
		{
			this.SetZoom(this.zoom + 1, false, -1, -1);
		}
		/// <summary>
		/// Joins this point and the click before the double-click with a straight line. WinForms
		/// raises DoubleClick before the second MouseUp, so last_left_point2 still holds the
		/// earlier click, which the first click's MouseUp pushed back.
		/// </summary>
		private void pictureBox_DoubleClick(object sender, EventArgs e)
		{
			if (((MouseEventArgs)e).Button != MouseButtons.Left)
			{
				return;
			}
			if (this.holding_alt)
			{
				return;
			}
			if (this.holding_ctrl)
			{
				return;
			}
			if (this.b_dragged)
			{
				this.form_logmouse.AddEntry("Ignored double click - dragged");
				return;
			}
			if (this.comboBox_tool.SelectedIndex != TOOL_BRUSH && this.comboBox_tool.SelectedIndex != TOOL_ERASER)
			{
				this.form_logmouse.AddEntry("Ignored double click - wrong tool");
				return;
			}
			MouseEventArgs e2 = (MouseEventArgs)e;
			Point point = this.PictureCoords(new Point(e2.X, e2.Y));
			this.AddInfoCommon("Double " + point.X.ToString() + " x " + point.Y.ToString(), false);
			this.form_logmouse.AddEntry("Double click at " + point.X.ToString() + " x " + point.Y.ToString());
			if (this.bitmap_coloured == null)
			{
				return;
			}
			this.last_action_x1 = point.X;
			this.last_action_y1 = point.Y;
			// With no earlier action on record, only the end points are stored and nothing is
			// drawn.
			if (this.last_action <= 0 || this.last_action_x2 < 0)
			{
				this.form_logmouse.AddEntry("Can't paint line! last_action_x2 = " + this.last_action_x2.ToString());
				this.last_action_x2 = this.last_left_point2.X;
				this.last_action_y2 = this.last_left_point2.Y;
				return;
			}
			this.last_action = 2;
			this.last_action_x2 = this.last_left_point2.X;
			this.last_action_y2 = this.last_left_point2.Y;
			this.PlaceLine(this.last_action_x1, this.last_action_y1, this.last_action_x2, this.last_action_y2);
			this.ApplyPaintbuffer(this.comboBox_tool.SelectedIndex);
			this.SetChanges(this.changes + 1);
			this.UpdateView(2);
			this.PaintbufferClear();
			// The click history is advanced here, so the following MouseUp falls inside the 500 ms
			// window and is taken as the second half of the double-click.
			this.last_left_mouse_time = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			this.last_left_point2 = this.last_left_point;
			this.last_left_mouse_x = e2.X;
			this.last_left_mouse_y = e2.Y;
			this.last_left_point = this.PictureCoords(new Point(this.last_left_mouse_x, this.last_left_mouse_y));
		}
		private void checkBox_viewGray_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateView(0);
		}
		private void checkBox_viewMask_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateView(0);
		}
		private bool AreMorphsReady()
		{
			// With no active frames, the result is true.
			bool ready = true;
			for (int i = 0; i < this.frank_active; i++)
			{
				ready &= this.b_morph_readies[i];
			}
			return ready;
		}
		/// <summary>
		/// Levels cascade downward: 3 rebuilds the blended mask from the checked frames, 2 the mix
		/// of local and blended masks, 1 the colourised image and 0 only picks what to show. Each
		/// level runs every lower one.
		/// </summary>
		private void UpdateView(int level = 0)
		{
			if (this.bitmap_gray == null)
			{
				return;
			}
			bool ready = this.AreMorphsReady();
			// Blending runs only when every active frame's morph is ready. Bit i of the mask marks
			// frame i as checked and having a bitmap.
			if (level >= 3 && ready)
			{
				bool[] selected = new bool[this.frank_active];
				int bitmask = 0;
				for (int i = 0; i < this.frank_active; i++)
				{
					selected[i] = (this.frank_checkboxes[i].Checked && this.bitmap_frank[i] != null);
					if (selected[i])
					{
						bitmask |= 1 << i;
					}
				}
				this.bitmap_maskblended = new Bitmap(this.xsizem, this.ysizem, this.bitmap_gray.PixelFormat);
				this.GenerateErrorBlendedBitmap(ref this.bitmap_frank, bitmask, this.frank_active, ref this.bitmap_maskblended);
			}
			if (level >= 2)
			{
				if (this.checkBox_viewMaskLocal.Checked && this.bitmap_masklocal != null)
				{
					if (this.checkBox_viewMaskBlended.Checked && this.bitmap_maskblended != null)
					{
						// A non-empty rect_changed means a stroke is in progress. The existing
						// bitmaps are then reused and only that rectangle is copied or
						// regenerated, while an empty one allocates fresh bitmaps.
						if (this.rect_changed.Width == 0)
						{
							this.bitmap_maskmix = new Bitmap(this.xsizem, this.ysizem, this.bitmap_gray.PixelFormat);
						}
						this.GenerateAlphaBlendedBitmap(this.bitmap_masklocal, this.bitmap_maskblended, this.bitmap_maskmix);
					}
					else if (this.rect_changed.Width == 0)
					{
						this.bitmap_maskmix = new Bitmap(this.bitmap_masklocal);
					}
					else
					{
						using (Graphics graphics = Graphics.FromImage(this.bitmap_maskmix))
						{
							graphics.CompositingMode = CompositingMode.SourceCopy;
							graphics.DrawImage(this.bitmap_masklocal, this.rect_changed, this.rect_changed, GraphicsUnit.Pixel);
						}
					}
				}
				else if (this.checkBox_viewMaskBlended.Checked && this.bitmap_maskblended != null)
				{
					this.bitmap_maskmix = new Bitmap(this.bitmap_maskblended);
				}
				else
				{
					this.bitmap_maskmix = null;
				}
			}
			if (level >= 1)
			{
				if (this.bitmap_masklocal != null && this.checkBox_viewMaskLocal.Checked && this.bitmap_maskblended != null && this.checkBox_viewMaskBlended.Checked)
				{
					if (this.rect_changed.Width == 0)
					{
						// The colourised bitmap takes the grey image's size, xsizeg by ysizeg, not
						// the mask size.
						this.bitmap_coloured = new Bitmap(this.xsizeg, this.ysizeg, this.bitmap_gray.PixelFormat);
					}
					this.GenerateColorizedBitmap(this.bitmap_gray, this.bitmap_maskmix, this.bitmap_coloured, 1.0);
				}
				else if (this.bitmap_masklocal != null && this.checkBox_viewMaskLocal.Checked)
				{
					if (this.rect_changed.Width == 0)
					{
						this.bitmap_coloured = new Bitmap(this.xsizeg, this.ysizeg, this.bitmap_gray.PixelFormat);
					}
					this.GenerateColorizedBitmap(this.bitmap_gray, this.bitmap_masklocal, this.bitmap_coloured, 1.0);
				}
				else if (this.bitmap_maskblended != null && this.checkBox_viewMaskBlended.Checked)
				{
					if (this.rect_changed.Width == 0)
					{
						this.bitmap_coloured = new Bitmap(this.xsizeg, this.ysizeg, this.bitmap_gray.PixelFormat);
					}
					this.GenerateColorizedBitmap(this.bitmap_gray, this.bitmap_maskblended, this.bitmap_coloured, 1.0);
				}
				else
				{
					this.bitmap_coloured = null;
				}
			}
			if (level >= 0)
			{
				if (this.checkBox_viewGray.Checked)
				{
					if (this.checkBox_viewMask.Checked && this.bitmap_coloured != null)
					{
						this.pictureBox.Image = this.bitmap_coloured;
					}
					else
					{
						this.pictureBox.Image = this.bitmap_gray;
					}
				}
				else if (this.checkBox_viewMask.Checked)
				{
					this.pictureBox.Image = this.bitmap_maskmix;
				}
				else
				{
					this.pictureBox.Image = null;
				}
			}
			// The rectangle is kept while the button is down, so it keeps growing over a drag and
			// is cleared after the release redraw.
			if (!this.b_mousedown && this.rect_changed.Width > 0)
			{
				this.form_logmouse.AddEntry("Rect " + this.rect_changed.ToString() + "/" + this.b_mousedown.ToString() + "/" + this.b_dragged.ToString());
				this.rect_changed = Rectangle.Empty;
				this.form_logmouse.AddEntry("Rectangle has been reset.");
			}
			// Refresh repaints at once instead of waiting for the next paint message.
			this.pictureBox.Refresh();
		}
		private void numericUpDown_brush_ValueChanged(object sender, EventArgs e)
		{
			this.SetBrush((int)this.numericUpDown_brush.Value);
		}
		private void checkBox_viewMaskLocal_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateView(2);
		}
		private void checkBox_viewMaskBlended_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateView(2);
		}
		private unsafe void MovePicture(int translatex, int translatey)
		{
			if (this.bitmap_masklocal == null)
			{
				return;
			}
			if (this.bitmap_undo != null)
			{
				this.bitmap_undo.Dispose();
				this.bitmap_undo = null;
			}
			// The current mask is snapshotted as the undo state and then read as the source for
			// the shift.
			this.bitmap_undo = new Bitmap(this.bitmap_masklocal);
			if (this.bitmap_undo == null)
			{
				return;
			}
			Rectangle rect = new Rectangle(0, 0, this.xsizem, this.ysizem);
			BitmapData bitmapData = this.bitmap_masklocal.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			byte* ptr = (byte*)bitmapData.Scan0;
			// Source index is the destination index minus the shift, which is the pixel at (j -
			// translatex, i - translatey). For example, a move of (3, 0) copies column 0 into
			// column 3. Destination pixels whose source lies outside the mask keep their old
			// contents.
			long shift = translatex + translatey * this.xsizem;
			BitmapData bitmapData2 = this.bitmap_undo.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			byte* ptr2 = (byte*)bitmapData2.Scan0;
			for (int i = 0; i < this.ysizem; i++)
			{
				for (int j = 0; j < this.xsizem; j++)
				{
					if (j - translatex >= 0 && j - translatex < this.xsizem)
					{
						if (i - translatey >= 0 && i - translatey < this.ysizem)
						{
							int index = j + i * this.xsizem;
							ptr[index * 4] = ptr2[(index - shift) * 4];
							ptr[index * 4 + 1] = ptr2[(index - shift) * 4 + 1];
							ptr[index * 4 + 2] = ptr2[(index - shift) * 4 + 2];
							ptr[index * 4 + 3] = ptr2[(index - shift) * 4 + 3];
						}
					}
				}
			}
			this.bitmap_masklocal.UnlockBits(bitmapData);
			if (bitmapData2 != null)
			{
				this.bitmap_undo.UnlockBits(bitmapData2);
			}
			this.SetChanges(this.changes + 1);
			this.UpdateView(2);
			this.AddInfoCommon("Moved by " + translatex.ToString() + " x " + translatey.ToString(), false);
		}
		private void comboBox_tool_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Brush and eraser show the simple tool options, and every other tool shows the mass
			// options.
			if (this.comboBox_tool.SelectedIndex == TOOL_BRUSH || this.comboBox_tool.SelectedIndex == TOOL_ERASER)
			{
				this.flowLayoutPanel_toolsimple.Visible = true;
				this.flowLayoutPanel_toolmass.Visible = false;
			}
			else
			{
				this.flowLayoutPanel_toolsimple.Visible = false;
				this.flowLayoutPanel_toolmass.Visible = true;
			}
			this.SetCursor();
		}
	}
}
