using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Tinterr
{
	public partial class Form_app : Form
	{
		/// <summary>
		/// Shows the tool's cursor over the picture. Fill and Separate have their own cursors. Brush
		/// and eraser show the cursor nearest to the brush as it appears on screen, a radius of
		/// brush * scaleFactor display pixels: slots 1 to 5 are circles 1, 5, 9, 13 and 17 pixels
		/// wide, slot i from 6 on a circle of radius 1.5*i, and slot cursorsizes+i a square with a
		/// half edge of 2*i. Anything larger gets cursor_big.
		/// </summary>
		private void SetCursor()
		{
			if (comboBox_tool.SelectedIndex == TOOL_FILL)
			{
				pictureBox.Cursor = cursors[215];
				return;
			}
			if (comboBox_tool.SelectedIndex == TOOL_SEPARATE)
			{
				pictureBox.Cursor = cursors[216];
				return;
			}
			double radius = brush * scaleFactor;
			int slot;
			if (brush_shape == 0)
			{
				// Radius 8.5 is the largest resource cursor, 17 pixels wide.
				if (radius <= 8.75)
					slot = Math.Max(1, (int)Math.Round((2 * radius + 3) / 4));
				else
					slot = Math.Max(6, (int)Math.Round(radius / 1.5));
				if (slot >= cursorsizes)
					slot = 214;
			}
			else
			{
				slot = (int)Math.Round(radius / 2);
				slot = slot < 104 ? cursorsizes + slot : 214;
			}
			pictureBox.Cursor = cursors[slot];
		}

		/// <summary>
		/// Puts one dab of the brush, centred on mask pixel x, y, into paintbuffer: a disc for
		/// brush_shape 0 and a square for 1, of radius brush/maskratio, clipped to the mask.
		/// rect_changed grows by the dab, since ApplyPaintbuffer only works inside it.
		/// </summary>
		private void PlaceBrushToBuffer(int x, int y)
		{
			int radius = brush / maskratio;
			Rectangle dab = Rectangle.Intersect(new Rectangle(x - radius, y - radius, 2 * radius + 1, 2 * radius + 1), rect_mask);
			if (dab.Width <= 0 || dab.Height <= 0)
				return;
			if (rect_changed.Width == 0)
				rect_changed = dab;
			else
				rect_changed = Rectangle.Union(rect_changed, dab);
			for (int py = dab.Top; py < dab.Bottom; py++)
			{
				for (int px = dab.Left; px < dab.Right; px++)
				{
					if (brush_shape == 0 && (px - x) * (px - x) + (py - y) * (py - y) > radius * radius)
						continue;
					paintbuffer[py * xsizem + px] = 255;
				}
			}
		}

		/// <summary>
		/// Fill: paints the area connected to the clicked mask pixel that AddMask() accepts.
		/// </summary>
		private void ActionFill(int x, int y)
		{
			ActionArea(x, y, true);
		}

		/// <summary>
		/// Separate: paints every pixel of the mask that AddMask() accepts, connected to the clicked
		/// one or not.
		/// </summary>
		private void ActionSeparate(int x, int y)
		{
			ActionArea(x, y, false);
		}

		/// <summary>
		/// Sets the AreaConstraints from the controls and the clicked pixel, then runs AddMask() either
		/// as a flood fill from that pixel or over the whole mask. The shown mask (the mix, or the
		/// local mask where there is no mix) is compared and blended; the result goes into the
		/// local mask.
		/// </summary>
		private unsafe void ActionArea(int x, int y, bool connected)
		{
			if (bitmap_masklocal == null || x < 0 || x >= xsizem || y < 0 || y >= ysizem)
				return;
			if (mipmap_gray == null)
				GenerateGrayMipmap(bitmap_gray, out mipmap_gray);

			AreaConstraints a = new AreaConstraints();
			a.toolsource = comboBox_toolsource.SelectedIndex;
			a.tolerance = (int)numericUpDown_tolerance.Value;
			a.opacity = trackBar_alpha.Value;
			a.keepdiff = checkBox_keepdifferences.Checked;
			a.mipmap_visited = new byte[xsizem * ysizem];
			a.points = new Point[400000];
			a.last = 0;
			SortGradientValues(ref a.cc, ref a.point1, ref a.cd, ref a.point2);

			int seed = y * xsizem + x;
			a.sl = mipmap_gray[seed];

			Bitmap shown = bitmap_maskmix ?? bitmap_masklocal;
			BitmapData datalocal = bitmap_masklocal.LockBits(rect_mask, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			BitmapData datamix = datalocal;
			if (shown != bitmap_masklocal)
				datamix = shown.LockBits(rect_mask, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				a.pixPointer = (byte*)datalocal.Scan0;
				a.pixPointerMix = (byte*)datamix.Scan0;
				a.sr = a.pixPointerMix[seed * 4 + 2];
				a.sg = a.pixPointerMix[seed * 4 + 1];
				a.sb = a.pixPointerMix[seed * 4 + 0];
				Color colour = label_colorbox.BackColor;
				a.r = colour.R;
				a.g = colour.G;
				a.b = colour.B;
				a.difr = a.r - a.sr;
				a.difg = a.g - a.sg;
				a.difb = a.b - a.sb;

				if (connected)
				{
					AddMask(x, y, ref a);
					// Every painted pixel is recorded, so its neighbours are tested in turn until
					// no recorded point is left.
					for (int i = 0; i < a.last; i++)
					{
						Point p = a.points[i];
						AddMask(p.X + 1, p.Y, ref a);
						AddMask(p.X - 1, p.Y, ref a);
						AddMask(p.X, p.Y + 1, ref a);
						AddMask(p.X, p.Y - 1, ref a);
					}
				}
				else
				{
					for (int py = 0; py < ysizem; py++)
						for (int px = 0; px < xsizem; px++)
							AddMask(px, py, ref a);
				}
			}
			finally
			{
				if (datamix != datalocal)
					shown.UnlockBits(datamix);
				bitmap_masklocal.UnlockBits(datalocal);
			}
			AddInfoCommon((connected ? "Filled " : "Separated ") + a.last + " pixels.", false);
		}

		/// <summary>
		/// Lists every frame with its number, file name and type letter as on the timeline (k, p,
		/// o), the current one selected. A double click or Enter moves to the chosen frame.
		/// </summary>
		private void ShowFileList()
		{
			if (file_gray_array == null || file_gray_array.Length == 0)
				return;
			using (Form form_list = new Form())
			{
				ListBox listBox_files = new ListBox();
				listBox_files.Dock = DockStyle.Fill;
				listBox_files.Font = new Font(FontFamily.GenericMonospace, 9f);
				for (int i = 0; i < file_gray_array.Length; i++)
				{
					char type = 'o';
					if (file_frametype_array[i] == Const.FRAME_KEY)
						type = 'k';
					else if (file_frametype_array[i] == Const.FRAME_PART)
						type = 'p';
					listBox_files.Items.Add((i + 1).ToString().PadLeft(6) + "  " + type + "  " + file_gray_array[i]);
				}
				listBox_files.SelectedIndex = position;
				listBox_files.DoubleClick += (sender, e) => { form_list.DialogResult = DialogResult.OK; };
				listBox_files.KeyDown += (sender, e) =>
				{
					if (e.KeyCode == Keys.Enter)
						form_list.DialogResult = DialogResult.OK;
					else if (e.KeyCode == Keys.Escape)
						form_list.DialogResult = DialogResult.Cancel;
				};
				form_list.Text = "Frames";
				form_list.ClientSize = new Size(360, 480);
				form_list.StartPosition = FormStartPosition.CenterParent;
				form_list.Controls.Add(listBox_files);
				if (form_list.ShowDialog(this) == DialogResult.OK && listBox_files.SelectedIndex >= 0)
					SetPos(listBox_files.SelectedIndex);
			}
		}
	}
}
