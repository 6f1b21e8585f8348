/*
 * Pixel helpers and paint buffer upkeep for the form. GenerateBlurredBitmap and AdjustBitmap each
 * lock whole 32bpp ARGB bitmaps, walk their bytes through pointers while reading one bitmap and
 * writing another, and unlock both before returning. AdjustBitmap then calls UpdateView(2). The
 * paint buffer holds one byte per cell of an xsizem by ysizem grid: PaintbufferInit sizes it,
 * PaintbufferClear zeroes it, and PaintbufferExport dumps a corner of it as text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Tinterr
{
	public partial class Form_app : Form
	{
		/// <summary>
		/// Each interior pixel of blurred becomes the alpha-weighted average colour of a five-point
		/// cross in original: the pixel itself and its left, right, upper and lower neighbours. Its
		/// alpha becomes the mean of those five alphas. Border rows and columns are not written.
		/// One rectangle locks both bitmaps, so they must be the same size. The return value is
		/// always 0.
		/// </summary>
		public unsafe int GenerateBlurredBitmap(Bitmap original, Bitmap blurred)
		{
			int err = 0;
			int x, y;
			int xs = original.Width;
			int ys = original.Height;
			Rectangle rect = new Rectangle(0, 0, xs, ys);
			BitmapData bitmapDatao = original.LockBits(rect, ImageLockMode.ReadOnly,
															PixelFormat.Format32bppArgb);
			BitmapData bitmapDatab = blurred.LockBits(rect, ImageLockMode.ReadWrite,
															PixelFormat.Format32bppArgb);
			byte* scano = (byte*)bitmapDatao.Scan0;
			byte* scanb = (byte*)bitmapDatab.Scan0;
			int stride = xs * 4;
			for (y = 1; y < ys - 1; y++)
			{
				for (x = 1; x < xs - 1; x++)
				{
					// Bytes si to si+3 are blue, green, red and alpha in Format32bppArgb memory
					// order, and each is written back at the offset it was read from.
					int si = (y * xs + x) * 4;
					int Ha = 0;
					double sw = 0.0;
					Ha = scano[si + 3];
					double b = scano[si + 2] * Ha;
					double g = scano[si + 1] * Ha;
					double r = scano[si] * Ha;
					sw += Ha;
					Ha = scano[si - 4 + 3];
					b += scano[si - 4 + 2] * Ha;
					g += scano[si - 4 + 1] * Ha;
					r += scano[si - 4] * Ha;
					sw += Ha;
					Ha = scano[si + 4 + 3];
					b += scano[si + 4 + 2] * Ha;
					g += scano[si + 4 + 1] * Ha;
					r += scano[si + 4] * Ha;
					sw += Ha;
					Ha = scano[si - stride + 3];
					b += scano[si - stride + 2] * Ha;
					g += scano[si - stride + 1] * Ha;
					r += scano[si - stride] * Ha;
					sw += Ha;
					Ha = scano[si + stride + 3];
					b += scano[si + stride + 2] * Ha;
					g += scano[si + stride + 1] * Ha;
					r += scano[si + stride] * Ha;
					sw += Ha;
					// Example: centre alpha 255 with all four neighbours at alpha 0 gives sw 255,
					// so the colour is the centre's own and the alpha written below is 255 / 5 =
					// 51.
					b /= sw;
					g /= sw;
					r /= sw;
					Ha = (int)(sw / 5.0);
					scanb[si + 3] = (byte)Ha;
					scanb[si + 2] = (byte)b;
					scanb[si + 1] = (byte)g;
					scanb[si + 0] = (byte)r;
				}
			}
			blurred.UnlockBits(bitmapDatab);
			original.UnlockBits(bitmapDatao);
			return err;
		}

		/// <summary>
		/// Recolours bitmap_temp into bitmap_masklocal in three steps: an optional saturation
		/// change around the pixel's luma, an optional per-channel curve, and a clamp to 0..255.
		/// Alpha is copied unchanged, and a zero argument skips its step. Both bitmaps must share
		/// size and stride, because bitmap_temp's rectangle and stride address both.
		/// </summary>
		public unsafe void AdjustBitmap(int adjusts, int adjustr, int adjustg, int adjustb)
		{
			int x, y;
			int xs = bitmap_temp.Width;
			int ys = bitmap_temp.Height;
			Rectangle rect = new Rectangle(0, 0, xs, ys);

			float saturation = 1.0f;
			float redmul = 0.00f;
			float redadd = 1.00f;
			float greenmul = 0.00f;
			float greenadd = 1.00f;
			float bluemul = 0.00f;
			float blueadd = 1.00f;
			if (adjusts != 0)
			{
				// adjusts 0 keeps a factor of 1, 20 gives 2, and -20 gives 0, which turns every
				// pixel grey.
				saturation = (adjusts + 20.0f) / 20.0f;
			}
			if (adjustr != 0)
			{
				// The curve c * (mul * c + add) keeps 0 at 0 and 255 at 255, because add is 1 -
				// mul * 255. Since 16256 is 127 * 128, adjustr 127 gives mul -1/128 and add about
				// 2.99, so red 128 maps to 255. Negative values bend the curve the other way and
				// darken mid tones.
				redmul = adjustr / -16256.0f;
				redadd = 1.0f - (redmul * 255.0f);
			}
			if (adjustg != 0)
			{
				greenmul = adjustg / -16256.0f;
				greenadd = 1.0f - (greenmul * 255.0f);
			}
			if (adjustb != 0)
			{
				bluemul = adjustb / -16256.0f;
				blueadd = 1.0f - (bluemul * 255.0f);
			}
			BitmapData bitmapDatat = bitmap_temp.LockBits(rect, ImageLockMode.ReadOnly,
															PixelFormat.Format32bppArgb);
			BitmapData bitmapDatad = bitmap_masklocal.LockBits(rect, ImageLockMode.ReadWrite,
															PixelFormat.Format32bppArgb);
			for (y = 0; y < ys; y++)
			{
				int scanIndex = y * bitmapDatat.Stride;
				byte* scant, scand;
				scant = (byte*)bitmapDatat.Scan0 + scanIndex;
				scand = (byte*)bitmapDatad.Scan0 + scanIndex;
				for (x = 0; x < xs; x++)
				{
					int b = *scant++;
					int g = *scant++;
					int r = *scant++;
					byte a = *scant++;
					if (adjusts != 0)
					{
						float k = 0.3f * r + 0.59f * g + 0.11f * b;
						r = (int)((r * saturation) + (1.0f - saturation) * k);
						g = (int)((g * saturation) + (1.0f - saturation) * k);
						b = (int)((b * saturation) + (1.0f - saturation) * k);
						// Saturation above 1 can push a channel past either bound, so each is
						// clamped before the curves read it.
						r = Math.Max(0, Math.Min(255, r));
						g = Math.Max(0, Math.Min(255, g));
						b = Math.Max(0, Math.Min(255, b));
					}
					if (adjustr != 0)
					{
						r = (int)(r * ((redmul * r) + redadd));
					}
					if (adjustg != 0)
					{
						g = (int)(g * ((greenmul * g) + greenadd));
					}
					if (adjustb != 0)
					{
						b = (int)(b * ((bluemul * b) + blueadd));
					}
					// The curves can leave 0..255 too, and a byte cast would wrap the value.
					*scand++ = (byte)Math.Max(0, Math.Min(255, b));
					*scand++ = (byte)Math.Max(0, Math.Min(255, g));
					*scand++ = (byte)Math.Max(0, Math.Min(255, r));
					*scand++ = a;
				}
			}
			bitmap_masklocal.UnlockBits(bitmapDatad);
			bitmap_temp.UnlockBits(bitmapDatat);
			UpdateView(2);
		}

		/// <summary>
		/// fc below 1 gives maskratio 1, fc 1 gives 2, fc 2 gives 4, and 3 or more gives 8. sratio
		/// then holds the ratio after a dash, such as "-4".
		/// </summary>
		private void SetMipMapLevelByFCount(int fc)
		{
			if (fc < 2)
			{
				if (fc < 1)
				{
					maskratio = 1;
				}
				else
				{
					maskratio = 2;
				}
			}
			else if (fc < 3)
			{
				maskratio = 4;
			}
			else
			{
				maskratio = 8;
			}
			sratio = "-" + maskratio.ToString();
		}

		private void PaintbufferInit()
		{
			// The buffer is reallocated only when it is missing or the grid size changed.
			// Otherwise the old contents stay, and PaintbufferClear is needed to zero them.
			if (paintbuffer == null || paintbuffer.Length != xsizem * ysizem)
			{
				paintbuffer = new byte[xsizem * ysizem];
			}
		}

		private void PaintbufferClear()
		{
			Array.Clear(paintbuffer, 0, paintbuffer.Length);
		}

		/// <summary>
		/// Debug dump of the top-left 100x100 cells of the paint buffer to paintbuffer.txt in the
		/// current directory. Each cell becomes the character 64 plus value divided by 10,
		/// so 0 prints as '@'. This assumes the mask is at least 100 pixels in each direction.
		/// </summary>
		private void PaintbufferExport()
		{
			int srcindex = 0;
			// The dump starts with rect_changed. A cell value of 255 prints as 64 + 25, the letter
			// 'Y'.
			string strpaint = rect_changed.ToString() + Environment.NewLine;
			for (int iy = 0; iy < 100; iy++)
			{
				srcindex = iy * xsizem;
				for (int ix = 0; ix < 100; ix++)
				{
					strpaint += Convert.ToChar(64 + (paintbuffer[srcindex] / 10)).ToString();
					srcindex++;
				}
				strpaint += Environment.NewLine;
			}
			try
			{
				File.WriteAllText("paintbuffer.txt", strpaint);
			}
			catch (Exception)
			{
			}
		}
	}
}
