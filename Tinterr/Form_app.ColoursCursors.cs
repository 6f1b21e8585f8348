/*
 * Handles colour, gradient, palette and brush-cursor work for the main form, plus the steps taken
 * on shutdown. Control events route either to small helpers or to recalculation through
 * InterpolationSettingsWasUpdated and SetPos. Palettes are written to and read from a text format:
 * a header line, then one "RRGGBB<tab>name" line per entry, with each name kept in the entry's
 * tooltip. Brush cursors are built as cursor-file byte arrays: CreateCursorByteArray makes an
 * all-ones header and bitmap, then the circle and square builders clear outline bits through
 * SetBit. Dispose saves the settings and then waits for any subprocesses to finish.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace Tinterr
{
public partial class Form_app : Form
	{
	private void DisplayLogMouse()
		{
		form_logmouse.ShowDialog(this);
		}

	/// <summary>
	/// The info label and the translations label both open the frames log.
	/// </summary>
	private void label_info_Click(object sender, EventArgs e)
		{
		DisplayLogFrames();
		}

	private void label_translations_Click(object sender, EventArgs e)
		{
		DisplayLogFrames();
		}

	private void label_pos_Click(object sender, EventArgs e)
		{
		DisplayLogMouse();
		}

	private void label_tpngargs_Click(object sender, EventArgs e)
		{
		ToggleTpngArgT();
		}
		
	/// <summary>
	/// Recalculation runs only once a grayscale source is loaded (file_gray_array set); before that
	/// the change is only kept in the control.
	/// </summary>
	private void UpdateDepthSettings()
		{
		if (file_gray_array != null)
			InterpolationSettingsWasUpdated(true);
		}

	private void UpdateMatchSettings()
		{
		if (file_gray_array != null)
			InterpolationSettingsWasUpdated(true);
		}
		
	// when dark is limited to light (or vice versa), it may happen,
	// that the limit is always the same. So, the min or max value is reached,
	// and not all pixels are corrected needlesly. In this case it may
	// be reasonable, to detect a frame where this min or max is
	// not reached and prefer even this frame.
	
	private void FindFrameWithError(int sourcepos, int lasterr)
		{
		// -1 in thepos means nothing has been found yet, and -1 in thecnt lets a count of zero
		// qualify.
		int thepos = -1;
		int thecnt = -1;

		// First pass: frames after sourcepos whose count equals lasterr. The test is strictly
		// greater, so the earliest such frame wins; for example, with lasterr 5, counts [5,3,5,5]
		// and sourcepos 1, frame 2 is taken and frame 3 is not.
		for (int p = (sourcepos+1); p < file_errperpix_array.Length; p++)
			{
			if (file_errperpix_array[p] >  thecnt)
			if (file_errperpix_array[p] == lasterr)
				{
				thepos = p;
				thecnt = file_errperpix_array[p];
				}
			}
			
		// Second pass, over every frame: take the largest count strictly below lasterr, with ties
		// going to the earliest index.
		if (thepos < 0)
			{
			for (int p = 0; p < file_errperpix_array.Length; p++)
				{
				if (file_errperpix_array[p] >  thecnt)
				if (file_errperpix_array[p] <  lasterr)
					{
					thepos = p;
					thecnt = file_errperpix_array[p];
					}
				}
			}

		// If neither pass finds a frame, the position and the stored results stay unchanged.
		if (thepos >= 0)
			{
			lastfoundid = thepos;
			lastdounderr = thecnt;
			
			SetPos(thepos,false);
			}
		}
		
	private void button_dissolve_Click(object sender, EventArgs e)
		{
		OpenDissolve();
		}
		
	/// <summary>
	/// The gradient group box is enabled and shown together, and disabled and hidden together.
	/// </summary>
	private void checkBox_gradientmode_CheckedChanged(object sender, EventArgs e)
		{
		if (checkBox_gradientmode.Checked)
			{
			groupBox_gradient.Enabled = true;
			groupBox_gradient.Visible = true;
			}
		else
			{
			groupBox_gradient.Enabled = false;
			groupBox_gradient.Visible = false;
			}
		}

	private void button_swapcolours_Click(object sender, EventArgs e)
		{
		SwapGradient();
		}

	private void button_swappoints_Click(object sender, EventArgs e)
		{
		SwapGradientPoints();
		}

	private void SetGradientPoint1(byte val)
		{
		// Setting Value raises ValueChanged, which calls this method again with the same value;
		// that second set changes nothing, so no further event follows.
		numericUpDown_gradientpoint1.Value = val;
		Color c = Color.FromArgb(255, val, val, val);
		label_gradientpoint1.BackColor = c;
		}

	private void SetGradientPoint2(byte val)
		{
		numericUpDown_gradientpoint2.Value = val;
		Color c = Color.FromArgb(255, val, val, val);
		label_gradientpoint2.BackColor = c;
		}

	private void SwapGradient()
		{
		// Colour 1 is read before SetActiveColor runs, so the swap still has it afterwards.
		Color c = label_gradientcolour1.BackColor;
		SetActiveColor(label_gradientcolour2.BackColor);
		label_gradientcolour2.BackColor = c;
		// The points are swapped as well, so each level stays with its colour.
		SwapGradientPoints();
		last_palette_item = null;
		}

	private void SwapGradientPoints()
		{
		// The first point is kept in val because SetGradientPoint1 overwrites its control before
		// SetGradientPoint2 needs the old value.
		byte val = (byte)numericUpDown_gradientpoint1.Value;
		SetGradientPoint1((byte)numericUpDown_gradientpoint2.Value);
		SetGradientPoint2(val);
		}

	private void numericUpDown_gradientpoint1_ValueChanged(object sender, EventArgs e)
		{
		SetGradientPoint1((byte)numericUpDown_gradientpoint1.Value);
		}

	private void numericUpDown_gradientpoint2_ValueChanged(object sender, EventArgs e)
		{
		SetGradientPoint2((byte)numericUpDown_gradientpoint2.Value);
		}
		
	/// <summary>
	/// Normalises the input to 6 hex digits and adds an opaque alpha. Example: "1A2" becomes
	/// "000001A2", then "0001A2", then "FF0001A2", which parses to an opaque colour. Longer input
	/// keeps its first 6 digits. Input that can't be parsed, such as non-hex text, null or an empty
	/// string, ends in the catch and returns Black.
	/// </summary>
	public Color CreateColorFromHexaString (String shexa)
	    {
	    try
		{
		if (shexa.Length > 6)
		    shexa = shexa.Substring(0, 6);
		if (shexa.Length < 6)
		    {
		    shexa = "00000" + shexa;
		    shexa = shexa.Substring (shexa.Length - 6, 6);
		    }
		shexa = "FF" + shexa;
		// "FF......" is above Int32.MaxValue, so it parses to a negative int; FromArgb reads that
		// int as ARGB bits with alpha 255.
		return Color.FromArgb(Int32.Parse (shexa, NumberStyles.HexNumber)); 
		}
	    catch { return Color.Black; }
	    }

	private void textBox_hexa_Leave(object sender, EventArgs e)
		{
		SetActiveColor(CreateColorFromHexaString(textBox_hexa.Text));
		}

	private void button_adjust_Click(object sender, EventArgs e)
		{
		OpenAdjustment();
		}

	private void comboBox_frametype_SelectedIndexChanged(object sender, EventArgs e)
		{
		// The selected index is copied into safecopy_frametype on every change.
		safecopy_frametype = comboBox_frametype.SelectedIndex;
		// The blended frame type disables the adjustment button; every other type enables it.
		if (comboBox_frametype.SelectedIndex == Const.FRAME_BLENDED)
			{
			button_adjust.Enabled = false;
			}
		else
			{
			button_adjust.Enabled = true;
			}
		}

	private void trackBar_sat_Enter(object sender, EventArgs e)
		{
		colour_slider_sat = label_colorfull.BackColor;
		}

	private void numericUpDown_hue_ValueChanged(object sender, EventArgs e)
		{
		// The hue is applied only while the numeric box or the hue slider has focus, so value
		// changes made while another control has focus are not fed back into the colour.
		if (ActiveControl == numericUpDown_hue || ActiveControl == trackBar_hue)
			SetActiveHue((int)numericUpDown_hue.Value);
		}

	private void trackBar_hue_Scroll(object sender, EventArgs e)
		{
		SetActiveHue(trackBar_hue.Value);
		}

	/// <summary>
	/// Converts HSL to RGB using the saturation and lightness captured in trackBar_hue_Enter.
	/// Example: hue 0, saturation 255, lightness 128 gives a≈0.498. Then f(0) clamps to -1, so red
	/// ≈1.0 (255); f(8) and f(4) clamp to 1, so green and blue ≈0.004, which casts to 1.
	/// </summary>
	void SetActiveHue(int newhue)
		{
		float degrees = newhue;
		float s01 = old_saturation/255.0f;
		float l01 = old_luminosity /255.0f;

		float a = s01 * Math.Min(l01, 1 - l01);

		float f(float n)
			{
		    float k = (n + degrees / 30) % 12;
		    return l01 - a * Math.Max(-1f, Math.Min(k - 3, Math.Min(9 - k, 1)));
		    }

		// The channel offsets 0, 8 and 4 pick red, green and blue on the 12-step hue wheel, where
		// each step is 30 degrees.
		float r = f(0);
		float g = f(8);
		float b = f(4);

		// The casts truncate rather than round.
		Color col = Color.FromArgb((int) (r*255f), (int) (g*255f), (int) (b*255f));
	    SetActiveColor(col);
        }

	private void trackBar_hue_Enter(object sender, EventArgs e)
		{
		// Lightness and saturation are fixed when the hue control gains focus, so repeated hue
		// steps don't re-derive them from the colour each step produces. GetSaturation returns
		// 0..1, which is scaled to 0..255.
		old_luminosity = (int)numericUpDown_lightness.Value;
        old_saturation = (int)(label_colorfull.BackColor.GetSaturation()*255);
		}

	private void comboBox_keyframesources_SelectedIndexChanged(object sender, EventArgs e)
		{
		// The frame is re-set only when frank_active is above 4 and the position is past frame 0.
		if (frank_active > 4)
		if (position > 0)
			SetPos(position,true);
		}

	private void button_pal_export_Click(object sender, EventArgs e)
		{
		// The path is relative, so the file is written to the current working directory.
		PalExport("palette.txt");
		}

	private void PalExport(string palname)
		{
		// The header must start with "Palette " because ImportPalette checks the first 8
		// characters. The blank line after it has no tab, so import skips it.
		string s = "Palette " + path_project + Environment.NewLine + Environment.NewLine;
		for (int i = 0; i < palette_count; i++)
			{
			string str = toolTip_quick.GetToolTip(palette[i]);
			// A tooltip with a newline would break the one-entry-per-line format, so it is written
			// as "N/A".
			if (str.IndexOf("\n") >= 0)
				str = "N/A";
			Color c = palette[i].BackColor;
			s = s + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2") + "\t" + str + Environment.NewLine;
			}

		try
		{
		File.WriteAllText(palname, s);
		AddInfoCommon("Palette succesfully exported.", false);
		}
		catch (Exception) {
		AddInfoCommon("Could not export palette.", false);
		}
		}

	private void button_pal_export_as_Click(object sender, EventArgs e)
		{
		SaveFileDialog fbd = new SaveFileDialog();
		fbd.AddExtension = true;
		fbd.Filter       = "Text palette (*.txt)|*.txt";
		fbd.Title        = "Export palette as ...";
		if (fbd.ShowDialog(this) == DialogResult.OK)
			PalExport(fbd.FileName);
		}

	private void button_pal_import_add_Click(object sender, EventArgs e)
		{
		ImportPalette(false);
		}

	private void button_pal_import_over_Click(object sender, EventArgs e)
		{
		ImportPalette(true);
		}

	/// <summary>
	/// With overwrite, entries are written from slot 0 in order. Otherwise, only slots still
	/// holding the empty grey (227,227,227) are filled, and colours already in the palette are
	/// skipped. Reading stops once the slots run out.
	/// </summary>
	private void ImportPalette(bool overwrite)
		{
		OpenFileDialog fbd = new OpenFileDialog();
		fbd.AddExtension = true;
		fbd.Filter       = "Text palette (*.txt)|*.txt";
		fbd.Title        = "Import palette";
		if (fbd.ShowDialog(this) == DialogResult.OK)
			{
			try
			{
			using (StreamReader sr = new StreamReader(fbd.FileName))
				{
				String line = sr.ReadLine();
				// A first line shorter than 8 characters, or an empty file, throws here and is
				// reported by the catch as a failed import.
				if (line.Substring(0,8) != "Palette ")
					{
					AddInfoCommon("Wrong format of the file!", false);
					// This return leaves the whole method, so the palette tab is not selected and
					// no success message is shown.
					return;
					}
				else
					{
					int index = 0;
					Color empty = Color.FromArgb(255,227,227,227);
					if (!overwrite)
					while (index < palette_count && palette[index].BackColor != empty)
						index ++;
					while ((line = sr.ReadLine()) != null && index < palette_count)
						{
						String[] s = line.Split('\t');
						if (s.Length > 1)
							{
							Color c = CreateColorFromHexaString(s[0]);
							// Black is also CreateColorFromHexaString's failure value, so a real
							// 000000 line is skipped too.
							bool ok = c != Color.Black;
							if (!overwrite)
							for (int i = 0; i < palette_count; i++)
								if (palette[i].BackColor == c)
									ok = false;
							if (ok)
								{
								palette[index].BackColor = c;
								toolTip_quick.SetToolTip(palette[index], s[1]);
								index ++;
								// After each placement in add mode, the index moves on to the next
								// slot that is still empty.
								if (!overwrite)
									while (index < palette_count && palette[index].BackColor != empty)
										index ++;
								}
							}
						}
					}
					}
				tabControl_palette.SelectedIndex = 0;
				AddInfoCommon("The palette has been imported.", false);
				}
			catch (Exception) {
			AddInfoCommon("The import of palette failed.", false);
			}
			}
		}

	private void Form_app_Activated(object sender, EventArgs e)
		{
		// Key releases that happen while another window has focus never reach this form, so both
		// modifier flags are cleared and the cursor is rebuilt.
		holding_alt = false;
		holding_ctrl = false;
		SetCursor();
		form_logmouse.AddEntry("Form activated - Alt and Control up");
		}

	private void label_shadowbox_Click(object sender, EventArgs e)
		{
		dialog_colorshadow.Color = label_shadowbox.BackColor;
		// Only an OK result changes the colour. BackColorChanged then fires only if the colour
		// differs, and that triggers UpdateView(1).
		if (dialog_colorshadow.ShowDialog() == DialogResult.OK)
			label_shadowbox.BackColor = dialog_colorshadow.Color;
		}

	private void label_shadowbox_BackColorChanged(object sender, EventArgs e)
		{
		UpdateView(1);
		}

	private void button_pal_reset_Click(object sender, EventArgs e)
		{
		ResetPalette();
		}

	private void checkBox_matchlevels_CheckedChanged(object sender, EventArgs e)
		{
		UpdateMatchSettings();
		}

	private void comboBox_tcount_SelectedIndexChanged(object sender, EventArgs e)
		{
		// Unlike UpdateMatchSettings, this recalculates without checking that file_gray_array is
		// loaded.
		SetTcount(comboBox_tcount.SelectedIndex);
		InterpolationSettingsWasUpdated(true);
		}

	private void label_opacity_Click(object sender, EventArgs e)
		{
		// Toggles between the heights 230 and 77; any other current height goes to 230.
		if (groupBox_ARGB.Size.Height == 230)
			groupBox_ARGB.Size = new Size(groupBox_ARGB.Size.Width,77);
		else
			groupBox_ARGB.Size = new Size(groupBox_ARGB.Size.Width,230);
		}

	private void comboBox_usedepth_SelectedIndexChanged(object sender, EventArgs e)
		{
		UpdateDepthSettings();
		}
		
	private void label_shape_Click(object sender, EventArgs e)
		{
		SwitchBrushShape();
		}

	private void SwitchBrushShape()
		{
		// Any positive brush_shape becomes 0 (the circle glyph), and 0 becomes 1 (the square
		// glyph). SetCursor then rebuilds the cursor.
		if (brush_shape > 0)
			{
			brush_shape = 0;
			label_shape.Text = "●";
			}
		else
			{
			brush_shape = 1;
			label_shape.Text = "■";
			}
		SetCursor();
		}

	public void SetBit(ref byte[] curdata, int size, int cplanesize, int sx, int sy, int val)
		{
		// Coordinates outside the size×size square are ignored, which clips outlines that reach
		// past the cursor's edge.
		if (sx < 0) return;
		if (sy < 0) return;
		if (sx >= size ) return;
		if (sy >= size ) return;
		// Pixels are numbered row by row, and the most significant bit comes first. Example: size
		// 32, sx 10, sy 1 gives idx 42, byte 5, bit 2 and mask 0x20.
		int  idx = sx + sy * size;
		int byte_idx = idx / 8;
		int bit_idx  = idx % 8;
		byte bit_val = (byte)(128 >> bit_idx);
		// The plane offset counts from 66, four bytes before the end of the cheadersize header
		// that CreateCursorByteArray writes.
		if ((val & 1) > 0) curdata[66      + byte_idx] &= (byte)~bit_val;
		// val is a two-bit plane mask: 1 clears the bit in the first plane, 2 in the second plane,
		// and 3 in both. Bits can only be cleared, because the planes start as all ones.
		if ((val & 2) > 0) curdata[66+cplanesize + byte_idx] &= (byte)~bit_val;
		}
	
	// size of a cursor is 32, 64, 96, 128, 160, 192 or 224
	public byte[] CreateCursorByteArrayCircle(int radius)
		{
		// The size is the smallest multiple of 32 that is strictly above the diameter, capped at
		// 224. For example, radius 20 gives 40, so the size is 64. Radii of 112 or more get 224,
		// and SetBit clips the rest.
		int size_hint = 2*radius;
		int size;
		if      (size_hint <  32) size =  32;
		else if (size_hint <  64) size =  64;
		else if (size_hint <  96) size =  96;
		else if (size_hint < 128) size = 128;
		else if (size_hint < 160) size = 160;
		else if (size_hint < 192) size = 192;
		else if (size_hint < 224) size = 224;
		else                      size = 224;

		byte[] data = CreateCursorByteArray(size,size);
		int curdatasize      = size*size / 8;
		// The centre size/2-1 matches the hotspot that CreateCursorByteArray writes.
		int curcenterx       = size / 2 - 1;
		int curcentery       = size / 2 - 1;

		int r2 = radius * radius;
		int xpos    = 0;
		int ypos    = -radius;
		int incx    = 1;
		int incy    = 1;
		int colchg  = 2;
		bool finished = false;
		// Walks the outline from the top point (0,-radius), one unit step at a time, choosing the
		// horizontal or vertical step whose |x²+y²-r²| is smaller. A direction flips each time the
		// walk crosses an axis, and the loop ends once the walk is back at the top point.
		while (!finished)
			{
			SetBit(ref data, size, curdatasize,
				curcenterx + xpos,
				curcentery + ypos, colchg);
			// colchg alternates 2, 3, 2, 3: every pixel clears the second plane, and every other
			// pixel also clears the first, which gives a two-tone dashed outline.
			colchg = 5 - colchg;

			long dist0x = xpos + incx;
			long dist0y = ypos + 0;
			long dist0  = Math.Abs( dist0x * dist0x + dist0y * dist0y - r2);

			long dist1x = xpos + 0;
			long dist1y = ypos + incy;
			long dist1  = Math.Abs( dist1x * dist1x + dist1y * dist1y - r2);

			if (dist0 < dist1)
				xpos += incx;
			else
				ypos += incy;

			if (xpos == 0) incy = -incy;
			if (ypos == 0) incx = -incx;

			if (xpos == 0 && ypos == -radius)
				finished = true;
			}

		return data;
		}

	// size of a cursor is 32, 64, 96, 128, 160, 192 or 224
	public byte[] CreateCursorByteArraySquare(int halfedge)
		{
		int size_hint = 2*halfedge;
		int size;
		if      (size_hint <  32) size =  32;
		else if (size_hint <  64) size =  64;
		else if (size_hint <  96) size =  96;
		else if (size_hint < 128) size = 128;
		else if (size_hint < 160) size = 160;
		else if (size_hint < 192) size = 192;
		else if (size_hint < 224) size = 224;
		else                      size = 224;

		byte[] data = CreateCursorByteArray(size,size);
		int curdatasize   = size*size / 8;

		int curcenterx       = size / 2 - 1;     // cursor center position
		int curcentery       = size / 2 - 1;

		int cchange = 2;

		// Each edge has 2*halfedge+1 pixels. Corners are cleared twice, which changes nothing, and
		// cchange keeps alternating across all four edges.
		for (int x = -halfedge; x <= halfedge; x ++)
			{
			SetBit(ref data, size, curdatasize,
				curcenterx      + x,
				curcentery      - halfedge, cchange);
			cchange = 5 - cchange;
			}

		for (int x = -halfedge; x <= halfedge; x ++)
			{
			SetBit(ref data, size, curdatasize,
				curcenterx      + x,
				curcentery      + halfedge, cchange);
			cchange = 5 - cchange;
			}

		for (int y = -halfedge; y <= halfedge; y ++)
			{
			SetBit(ref data, size, curdatasize,
				curcenterx      - halfedge,
				curcentery      + y,       cchange);
			cchange = 5 - cchange;
			}

		for (int y = -halfedge; y <= halfedge; y ++)
			{
			SetBit(ref data, size, curdatasize,
				curcenterx      + halfedge,
				curcentery      + y,       cchange);
			cchange = 5 - cchange;
			}

		return data;

		}


	public byte[] CreateCursorByteArray(int cxsize, int cysize)
		{
		// Each plane holds one bit per pixel; the buffer holds the header followed by two planes.
		int curdatasize = cxsize * cysize / 8;
		int datasize    = cheadersize + 2 * curdatasize;
		byte[] data     = new byte[datasize];

		// The width is clamped only after the buffer is sized, so the byte-sized header fields can
		// hold it; the sizes the shape builders pass are at most 224.
		if (cxsize >= 256) cxsize = 255;

		data[ 2] = 2;                               // image type

		data[ 4] = 0x01;                            // image count

		data[ 6] = (byte)cxsize;                    // width of cursor
		data[ 7] = (byte)cysize;                    // height of cursor

		data[10] = (byte)(cxsize / 2 - 1);          // x position of hotspot
		data[12] = (byte)(cysize / 2 - 1);          // y position of hotspot
		
		data[14] = 0x30;                            // size of image data
		data[15] = (byte)(2 * curdatasize / 256);   //

		data[18] = 22;                              // offset of image data

		data[22] = 0x28;                            // bitmap header size

		data[26] = (byte)(cxsize & 0xff);           // w
		data[27] = (byte)(cxsize >> 8);             //

		// The bitmap height is doubled because the image holds both masks stacked.
		data[30] = (byte)(cysize * 2 & 0xff);       // h
		data[31] = (byte)(cysize * 2 >> 8);         //

		data[34] =    0x01;                         // planes - must be 1

		data[36] =    0x01;                         // bit/pixel

		data[42] = (byte)(curdatasize & 0xff);
		data[43] = (byte)(curdatasize >> 8);        //

		data[54] =    0x01;

		data[58] =    0x01;
		
		// Everything from byte 62 onward starts as 0xFF, so the shape builders only need to clear
		// bits.
		for (int i = 62; i < datasize; i ++)
			data[i] = 0xff;

		return data;
		}


	protected override void Dispose(bool disposing)
		{
		// Shutdown work runs only when disposing with components present; base.Dispose runs in
		// every case.
		if (disposing && (components != null))
			{
			b_exiting = true;
			// The master image is auto-saved only when the option is checked and there are unsaved
			// changes.
			if (checkBox_autosavecur.Checked)
				if (changes > 0)
					SaveMasterImage();

			SaveErrPerPixFile();

			conf.projectpath      = path_project;
			conf.grayscalepath    = path_gray;
			conf.windowstate      = WindowState;
			conf.fcount           = fcount;
			conf.usedepth         = comboBox_usedepth      .SelectedIndex;
			conf.keyframesources  = comboBox_keyframesources.SelectedIndex;
			conf.saturation       = (int)numericUpDown_blendsaturation.Value;
			conf.curve            = (int)numericUpDown_blendcurve.Value;
			conf.colorshadows     = label_shadowbox.BackColor.ToArgb();
			conf.method           = comboBox_method.SelectedIndex;
			conf.blur             = comboBox_blur    .SelectedIndex;
			conf.frankactive      = (int)numericUpDown_frankactive.Value;
			conf.savesnapshots    = save_snapshots;
			conf.renderblended    = render_blended;
			conf.rendercoloured   = render_coloured;
			conf.saveeventlog     = save_eventlog;
			conf.saveworklog      = save_worklog;
			conf.color1           = label_colorbox             .BackColor.ToArgb();
			conf.color2           = label_gradientcolour2      .BackColor.ToArgb();
			conf.point1           = (byte)numericUpDown_gradientpoint1.Value;
			conf.point2           = (byte)numericUpDown_gradientpoint2.Value;
			conf.usegradient      = checkBox_gradientmode      .Checked;
			conf.matchlevels      = checkBox_matchlevels.Checked;
			conf.selfadjusting    = checkBox_selfadjusting.Checked;
			// The conf arrays are sized to the current palette, and each slot takes its background
			// colour, tooltip name and foreground colour.
			conf.pal              = new int        [palette_count];
			conf.points           = new int        [palette_count];
			conf.names            = new string     [palette_count];
			for (int i = 0; i < palette_count; i++)
				{
				conf.pal   [i] = palette[i].BackColor.ToArgb();
				conf.names [i] = toolTip_quick.GetToolTip(palette[i]);
				conf.points[i] = palette[i].ForeColor.ToArgb();
				}
			conf.SaveXMLConfig();

			ManagementObjectCollection gracefulcloses = GetSubprocesses();
			// Polls every 200 ms until no subprocesses remain. Each collection is disposed before
			// it is queried again, and the calling thread is blocked the whole time.
			while (gracefulcloses.Count > 0)
				{
				label_info.ForeColor = Color.Red;
				AddInfoCommon("Waiting for running subprocesses: " + gracefulcloses.Count.ToString(), false);
				Thread.Sleep(200);
				gracefulcloses.Dispose();
				gracefulcloses = GetSubprocesses();
				}
			label_info.ForeColor = Color.Black;
			AddInfoCommon("No running subprocesses left.", false);
			Thread.Sleep(500);
			form_logframes.AddEntry("CPU usage @ TPNG creation: " + string.Join(" ", cpuusagelist));

			if (save_eventlog)
				form_logframes.SaveLogFile();
			if (save_worklog)
				form_logframes.SaveWorkLogFile();
			components.Dispose();
			}
		base.Dispose(disposing);
		}
	}

}
