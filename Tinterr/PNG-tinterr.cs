/*
 * Provides the pixel-level work of a colourising image editor form, plus its saved settings.
 * AddMask handles one pixel of an area fill. It weighs how close the pixel's gray and colour are
 * to a reference, blends a paint colour into a 4-byte BGRA buffer by that weight, and records
 * painted pixels, with a visited map so each pixel is handled once. MorphLoader loads same-sized
 * frame images into the form, and MorphLoaderStart wraps one index in a parameterless Start call.
 * ErrorBlendContext merges several frames by alpha-weighted averaging, and ColorizeContext tints a
 * luminance image with a lower-resolution colour layer; both split their rows into quarters, three
 * handled by DoWork-style handlers that signal AutoResetEvents. Configuration keeps the settings
 * and reads and writes them as XML.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Management;

namespace Tinterr
{
	public partial class Form_app : Form
	{
		/// <summary>
		/// All the state of one area fill, passed by ref into AddMask so its counter and colour
		/// fields persist between calls; pixPointerMix is read as the existing pixels and
		/// pixPointer receives the results.
		/// </summary>
		struct AreaConstraints
		{
			/// <summary>
			/// Per-pixel visit state at mask resolution: 0 not yet tested, 1 tested and left
			/// unpainted, 255 painted.
			/// </summary>
			public byte[] mipmap_visited;

			public int toolsource;
			/// <summary>
			/// Reference gray level that mipmap_gray values are compared against.
			/// </summary>
			public int sl;
			/// <summary>
			/// 0 demands an exact match; above 0, differences up to tolerance get full weight,
			/// fading linearly to none at twice tolerance.
			/// </summary>
			public int tolerance;
			public unsafe byte* pixPointerMix;
			/// <summary>
			/// Reference colour that pixPointerMix pixels are compared against, and from which
			/// keepdiff offsets are measured.
			/// </summary>
			public int sr, sg, sb;
			/// <summary>
			/// Scales the final weight; with both match weights at 255 the mix amount equals
			/// opacity.
			/// </summary>
			public int opacity;
			/// <summary>
			/// When set, pixels are shifted by difr, difg and difb instead of being moved toward r,
			/// g, b, so their own variation survives.
			/// </summary>
			public bool keepdiff;
			/// <summary>
			/// Gradient end colours and positions passed to GetGradientColourAt when gradient mode
			/// is checked.
			/// </summary>
			public Color cc;
			public int point1;
			public Color cd;
			public int point2;
			/// <summary>
			/// Paint colour; overwritten for every painted pixel in gradient mode.
			/// </summary>
			public int r, g, b;
			public int difr, difg, difb;
			public unsafe byte* pixPointer;

			/// <summary>
			/// Number of entries filled in points.
			/// </summary>
			public int last;
			public System.Drawing.Point[] points; // Each point has two coordinates, X and Y.
		}

		/// <summary>
		/// sratio is built once at type initialisation as the ratio with a leading minus, "-2", so
		/// later changes to maskratio do not update it.
		/// </summary>
		static int maskratio = 2;
		static string sratio = "-" + maskratio.ToString();

		/// <summary>
		/// Tests the pixel at (cx, cy) in mask coordinates and, if it matches, blends the paint
		/// colour into it and appends it to a.points. Out-of-range and already visited pixels
		/// return at once, so a pixel is never painted twice in one fill.
		/// </summary>
		void AddMask(int cx, int cy, ref AreaConstraints a)
		{
			if (cx < 0 || cx >= xsizem || cy < 0 || cy >= ysizem)
				return;

			unsafe
			{
				// The gray map and both 4-byte buffers are indexed from this, so all must share
				// the xsizem by xsizem-wide layout with no row padding.
				int indexm = cy * xsizem + cx;

				if (a.mipmap_visited[indexm] > 0) return;

				// Gray match weight; stays 255 for the mask tool, which ignores gray.
				int wei2 = 255;

				if (a.toolsource != TOOLSOURCE_MASK) //Mask compares colour only.
				{
					int grayvalue = Math.Abs(this.mipmap_gray[indexm] - a.sl);
					if (a.tolerance > 0)
					{
						// Example with tolerance 10: a difference of 5 gives 382, clamped to 255;
						// 15 gives 128; 20 gives 0.
						wei2 = (255 - (grayvalue - a.tolerance) * 255 / a.tolerance);
					}
					else //no tolerance
					{
                        // A difference of 0 gives 255; any other difference gives 0 or less,
                        // clamped to 0.
                        wei2 = 255 * (1 - grayvalue);
                    }
					if (wei2 > 255) wei2 = 255;
					if (wei2 < 0) wei2 = 0;
				}

				int wei1;
				
				{
					wei1 = 255;
					if (a.toolsource != TOOLSOURCE_GRAY) //Gray compares gray only.
					{
						// Mean absolute difference of red, green and blue from the reference; byte
						// 2 is red, 1 green and 0 blue.
						int y = ((Math.Abs(a.pixPointerMix[indexm * 4 + 2] - a.sr) +
									 Math.Abs(a.pixPointerMix[indexm * 4 + 1] - a.sg) +
									 Math.Abs(a.pixPointerMix[indexm * 4 + 0] - a.sb)
					   ) / 3);
						if (a.tolerance > 0)
						{
							wei1 = (255 - (y - a.tolerance) * 255 / a.tolerance);
						}
						else //no tolerance
						{
                            wei1 = 255 * (1 - y);
                        }
						if (wei1 > 255) wei1 = 255;
						if (wei1 < 0) wei1 = 0;
					}
				}

				// 65025 is 255 squared, so two full weights yield opacity; weights 255 and 128
				// with opacity 255 yield 128.
				int whereIsWeMixing = (wei2 * wei1 * a.opacity / 65025);

				if (whereIsWeMixing > 0)
				{
					// The existing pixel keeps the share the new colour leaves, scaled by its own
					// alpha, so a transparent pixel contributes no colour.
					int sourceRemains = (255 - whereIsWeMixing);
					int destAlpha = a.pixPointerMix[indexm * 4 + 3];
					int destRemains = destAlpha*sourceRemains/255;

					if (a.keepdiff)
					{
						if (this.checkBox_gradientmode.Checked)
						{
							// The gradient colour depends on the pixel, so the offsets from the
							// reference colour are recomputed for each one.
							GetGradientColourAt(a.cc,a.point1, a.cd,a.point2, indexm, ref a.r, ref a.g, ref a.b);
							a.difr = (a.r - a.sr);
							a.difg = (a.g - a.sg);
							a.difb = (a.b - a.sb);
                        }

						// New alpha is the mix weight plus the old alpha's remaining share, i.e.
						// whereIsWeMixing + destRemains up to rounding.
						a.pixPointer[indexm * 4 + 3] = (byte)((255 * whereIsWeMixing + sourceRemains * destAlpha) / 255);

						int r;
						
						r = a.pixPointerMix[indexm * 4 + 2];
						r += a.difr;
						// Weighted mean of shifted and original channel; the divisor is at least
						// whereIsWeMixing, positive here. Example with alpha 255, red 100, difr
						// 50, mix 128: destRemains 127, (150*128 + 100*127)/255 = 125.
						r = (r * whereIsWeMixing + a.pixPointerMix[indexm * 4 + 2] * destRemains) / (whereIsWeMixing + destRemains);
						if (r > 255) r = 255; else if (r < 0) r = 0;
						a.pixPointer[indexm * 4 + 2] = (byte)r;

						r = a.pixPointerMix[indexm * 4 + 1];
						r += a.difg;
						r = (r * whereIsWeMixing + a.pixPointerMix[indexm * 4 + 1] * destRemains) / (whereIsWeMixing + destRemains);
						if (r > 255) r = 255; else if (r < 0) r = 0;
						a.pixPointer[indexm * 4 + 1] = (byte)r;

						r = a.pixPointerMix[indexm * 4 + 0];
						r += a.difb;
						r = (r * whereIsWeMixing + a.pixPointerMix[indexm * 4 + 0] * destRemains) / (whereIsWeMixing + destRemains);
						if (r > 255) r = 255; else if (r < 0) r = 0;
						a.pixPointer[indexm * 4 + 0] = (byte)r;
					}
					else
					{
						if (this.checkBox_gradientmode.Checked == true)
						{
							GetGradientColourAt(a.cc,a.point1, a.cd,a.point2, indexm, ref a.r, ref a.g, ref a.b);
						}

						// Same weighted mean, with the flat or gradient colour in place of the
						// shifted channel.
						a.pixPointer[indexm * 4 + 3] = (byte)(whereIsWeMixing + destRemains);
						a.pixPointer[indexm * 4 + 2] =
							(byte)( (a.r * whereIsWeMixing + a.pixPointerMix[indexm * 4 + 2] * destRemains) / (whereIsWeMixing + destRemains));
						a.pixPointer[indexm * 4 + 1] =
							(byte)( (a.g * whereIsWeMixing + a.pixPointerMix[indexm * 4 + 1] * destRemains) / (whereIsWeMixing + destRemains));
						a.pixPointer[indexm * 4 + 0] =
							(byte)( (a.b * whereIsWeMixing + a.pixPointerMix[indexm * 4 + 0] * destRemains) / (whereIsWeMixing + destRemains));
					}

					// Pixels beyond 400000 are still painted and marked but no longer recorded.
					if (a.last < 400000)
					{
						a.points[a.last].X = cx;
						a.points[a.last].Y = cy;
						a.last++;
					}
					// Any nonzero mark blocks a later visit, whether 255 here or 1 below.
					a.mipmap_visited[indexm] = 255;
				}
				else
				{
					// Rejected pixels are remembered too, so they are not tested again.
					a.mipmap_visited[indexm] = 1;
				}
			}
		}

		/// <summary>
		/// Loads numbered frame images into the parent form's bitmap_frank array, checking each
		/// against the mask size xsizem by ysizem.
		/// </summary>
		class MorphLoader
		{
			public Form_app parent;
			public string[] morphnames;

			/// <summary>
			/// Loads morphnames[ii] into bitmap_frank[ii]. A file the Bitmap constructor rejects
			/// with ArgumentException, or one of the wrong size, is logged and leaves
			/// bitmap_frank[ii] unchanged; other exceptions propagate.
			/// </summary>
			public void LoadThread(int ii)
			{
				System.Drawing.Bitmap bm;

				try
				{
					parent.AddInfoCommon("LoadMorphs (" + (ii).ToString() + "): " + morphnames [ii], false);
					bm = new Bitmap(morphnames[ii]);
					if (parent.xsizem != bm.Width || parent.ysizem != bm.Height)
					{
						bm.Dispose();
						bm = null;
						parent.AddInfoCommon("Incorrect morph size! ", false);
					}
				}
				catch (ArgumentException)
				{
					bm = null;
					// This message counts from 1, while the log line above prints ii itself.
					parent.AddInfoCommon("No morph " + (ii + 1).ToString() + ". ", true);
				}

				if (bm != null)
				{
					// Storing a copy and disposing the loaded bitmap releases the file, which GDI+
					// keeps open for a Bitmap built from a path.
					parent.bitmap_frank[ii] = new Bitmap(bm);
					bm.Dispose();
				}
			}

		}

		/// <summary>
		/// Binds a fixed index to a loader so LoadThread can run through a parameterless Start
		/// method, each instance holding its own copy of the index.
		/// </summary>
		class MorphLoaderStart
		{
			public int safei;
			public MorphLoader loader;

			public void Start()
			{
				loader.LoadThread(safei);
			}
		}

		/// <summary>
		/// Blends the bitmaps chosen by bitmask, each a 4-byte BGRA BitmapData in bDatas, into
		/// bData3, and sums a per-pixel transparency value. Each worker writes its err field before
		/// setting its event, so read err2 to err4 only after the matching event fires.
		/// </summary>
		class ErrorBlendContext
		{
			public int bitmapcount;
			/// <summary>
			/// Bit i set means bDatas[i] takes part; only bits below bitmapcount are tested.
			/// </summary>
			public int bitmask;

			public int method;

            /// <summary>
            /// Extra per-bitmap weight, used only by METHOD_DISTANCE.
            /// </summary>
            public int[] distance_weights;

            public int xsize, ysize;

            public long err2, err3, err4;
            public AutoResetEvent doneEvent2, doneEvent3, doneEvent4;

            public System.Drawing.Imaging.BitmapData[] bDatas;
            public System.Drawing.Imaging.BitmapData bData3;

            /// <summary>
            /// Writes rows y1 up to but excluding y2 and returns the sum, over those pixels, of the
            /// smallest 255 minus alpha among the selected bitmaps, or 256 per pixel if none is
            /// selected. Pointers step 4 bytes straight across row ends, so each buffer's Stride
            /// must equal xsize times 4.
            /// </summary>
            public long BlendRows(int y1, int y2)
            {
                long err = 0;

                unsafe
                {
                    int x, y;

                    // Only selected bitmaps get a pointer; the others stay null and are never
                    // read.
                    byte*[] frpix = new byte*[bitmapcount];
                    for (int i = 0; i < bitmapcount; i++)
                    {
                        if ((bitmask & (1 << i)) > 0)
                            frpix[i] = (byte*)bDatas[i].Scan0 + y1 * bDatas[i].Stride;
                    }

                    byte* compositionPixel = (byte*)bData3.Scan0;
                    compositionPixel += y1 * bData3.Stride;

                    for (y = y1; y < y2; y++)
                    {
                        for (x = 0; x < xsize; x++)
                        {
                            // 256 is above any possible 255 minus alpha, so the first selected
                            // bitmap always lowers it.
                            long wei = 256;

                            //make new texture composition:
                            int napRed, napGreen, napBlue;
                            long mixweights = 1;
                            long effectiveness = 0;
                            long mixRed = 0, mixGreen = 0, mixBlue = 0;

                            // Every mix starts from neutral gray 128 with this weight: 48 to the
                            // fourth, 5308416, for METHOD_ERROR (what alpha 48 gets under
                            // fourth-power weighting), otherwise 1.
                            if (method == METHOD_ERROR)
                            {
                                effectiveness = 48;
                                effectiveness *= effectiveness;
                                effectiveness *= effectiveness;
                            }
                            else
                            {
                                effectiveness = 1;
                            }

                            mixweights = effectiveness;
                            mixRed += 128 * effectiveness;
                            mixGreen += 128 * effectiveness;
                            mixBlue += 128 * effectiveness;

                            for (int i = 0; i < bitmapcount; i++)
                            {
                                if ((bitmask & (1 << i)) == 0)
                                    continue;

                                // A source's weight starts as its alpha byte.
                                effectiveness = frpix[i][3];

                                long inverweight = 255 - effectiveness;
                                if (inverweight < wei)
                                    wei = inverweight;

                                switch (method)
                                {
                                    case METHOD_AVERAGE: //weighted
                                        break;
                                    case METHOD_DISTANCE: //weekly weighted
                                        effectiveness *= distance_weights[i];
                                        break;
                                    case METHOD_BESTMATCH: //majoritarian
                                        // Keeps only the most opaque source: an alpha above the
                                        // running total discards everything so far, gray seed
                                        // included, and any other adds nothing, so ties go to the
                                        // earlier bitmap.
                                        if (effectiveness > mixweights)
                                        {
                                            mixweights = 0;
                                            mixRed = 0;
                                            mixGreen = 0;
                                            mixBlue = 0;
                                        }
                                        else
                                        {
                                            effectiveness = 0;
                                        }
                                        break;
                                    default: //quad weighted
                                        // Fourth power: alpha 255 weighs about 4.2e9 and alpha 128
                                        // about 2.7e8, so the most opaque source dominates; long
                                        // keeps the sums from overflowing.
                                        effectiveness *= effectiveness;
                                        effectiveness *= effectiveness;
                                        break;
                                }

                                mixweights += effectiveness;
                                mixRed += frpix[i][2] * effectiveness;
                                mixGreen += frpix[i][1] * effectiveness;
                                mixBlue += frpix[i][0] * effectiveness;

                                // Only the selected pointers advance, matching the ones set above.
                                frpix[i] += 4;
                            }

                            // mixweights is the seed weight of at least 1 plus non-negative
                            // weights, or after a best-match reset a positive alpha, so it is
                            // never zero.
                            napRed = (int)(mixRed / mixweights);
                            napGreen = (int)(mixGreen / mixweights);
                            napBlue = (int)(mixBlue / mixweights);

                            // The output is always opaque.
                            compositionPixel[3] = 255;
                            compositionPixel[2] = (byte)napRed;
                            compositionPixel[1] = (byte)napGreen;
                            compositionPixel[0] = (byte)napBlue;

                            err += wei;
                            compositionPixel += 4;
                        }
                    }
                }

                return err;
            }

            public void Work2(Object sender, DoWorkEventArgs args)
            {
                try
                {
                    // Second quarter of the rows; doneEvent2 is set even if BlendRows throws.
                    err2 = BlendRows((ysize / 4), (ysize / 2));
                }
                finally { doneEvent2.Set(); }
            }

            public void Work3(Object sender, DoWorkEventArgs args)
            {
                try
                {
                    // With integer division the quarters meet exactly: ysize 10 gives rows 5 to 6
                    // here and 7 to 9 in Work4.
                    err3 = BlendRows((ysize / 2), (ysize * 3 / 4));
                }
                finally { doneEvent3.Set(); }
            }

            public void Work4(Object sender, DoWorkEventArgs args)
            {
                try
                {
                    err4 = BlendRows((ysize * 3 / 4), ysize);
                }
                finally { doneEvent4.Set(); }
            }
        }

        /// <summary>
        /// Tints the luminance of bData1 with the colour of bData2, read at 1/localratio
        /// resolution, writing into bData3 within rectupdate1. All three are 4-byte BGRA, and
        /// bData1 and bData3 share offsets, so they need the same Stride.
        /// </summary>
        class ColorizeContext
        {
            public Form_app formParent;

            public int localratio;
            /// <summary>
            /// Fraction of the colour layer's distance from its luminosity that is kept; 1.0 skips
            /// that step.
            /// </summary>
            public double perc;

            public Rectangle rectupdate1;

            public AutoResetEvent doneEvent2, doneEvent3, doneEvent4;

            public System.Drawing.Imaging.BitmapData bData1;
            public System.Drawing.Imaging.BitmapData bData2;
            public System.Drawing.Imaging.BitmapData bData3;
            public double dcurve, dsaturation;

            /// <summary>
            /// Processes rows y1 up to but excluding y2, counted from rectupdate1.Y. A quadratic
            /// curve maps each source luminosity so that black stays 0, white stays 1, and the
            /// colour sample's own luminosity maps to exactly the target colour.
            /// </summary>
            public void ColorizeRows(int y1, int y2)
            {
                unsafe
                {
                    int v, x;
                    byte* r1 = (byte*)bData1.Scan0;
                    byte* r2 = (byte*)bData2.Scan0;
                    byte* r3 = (byte*)bData3.Scan0;

                    // The shadow colour is divided by its own luminosity, so multiplying by a
                    // pixel's luminosity gives that tint at the same brightness. Black has no
                    // tint and counts as gray.
                    double blackl = formParent.label_shadowbox.BackColor.R / 255.0;
                    double blackg = formParent.label_shadowbox.BackColor.G / 255.0;
                    double blackb = formParent.label_shadowbox.BackColor.B / 255.0;
                    double countedblacklum = formParent.countLuminosity(blackl, blackg, blackb);
                    if (countedblacklum == 0) { countedblacklum = blackl = blackg = blackb = 1.0; }
                    blackl /= countedblacklum;
                    blackg /= countedblacklum;
                    blackb /= countedblacklum;

                    for (v = y1; v < y2; v++)
                    {
                        // Row starts are recomputed from Stride for every row; the colour layer's
                        // row and column are the full-size ones divided by localratio.
                        int tmp1 = (rectupdate1.Y + v) * bData1.Stride + rectupdate1.X * 4;
                        int tmp2 = ((rectupdate1.Y + v) / localratio) * bData2.Stride + rectupdate1.X / localratio * 4;
                        r1 = (byte*)bData1.Scan0 + tmp1;
                        r2 = (byte*)bData2.Scan0 + tmp2;
                        r3 = (byte*)bData3.Scan0 + tmp1;
                        for (x = 0; x < rectupdate1.Width; x++)
                        {
                            int alph = r2[3];
                            double color2l = r2[2];
                            double color2g = r2[1];
                            double color2b = r2[0];

                            // Partly transparent colour fades toward gray 128, fully transparent
                            // becomes plain gray; alpha 128 with red 255 gives (255*128 +
                            // 128*127)/255, about 191.7.
                            if (alph != 255)
                            {
                                if (alph == 0)
                                {
                                    color2l = 128;
                                    color2g = 128;
                                    color2b = 128;
                                }
                                else
                                {
                                    int alpha2nd = (255 - alph);
                                    color2l = (color2l * alph + 128 * alpha2nd) / 255;
                                    color2g = (color2g * alph + 128 * alpha2nd) / 255;
                                    color2b = (color2b * alph + 128 * alpha2nd) / 255;
                                }
                            }

                            double color2lum = formParent.countLuminosity(color2l, color2g, color2b);

                            // Moves each channel toward the colour's luminosity, perc 0.5 keeping
                            // half its distance, and then recomputes the luminosity.
                            if (perc != 1.0) //percentage of effect applied.
                            {
                                color2l = (color2l * perc + color2lum * (1.0 - perc));
                                color2g = (color2g * perc + color2lum * (1.0 - perc));
                                color2b = (color2b * perc + color2lum * (1.0 - perc));
                                color2lum = formParent.countLuminosity(color2l, color2g, color2b);
                            }

                            double r1l = formParent.countLuminosity(r1[2], r1[1], r1[0]);

                            // A colour at full luminosity leaves the source pixel as it is, since
                            // the curve below divides by color2lum minus 1.
                            if (color2lum == 255)
                            {
                                r3[2] = r1[2];
                                r3[1] = r1[1];
                                r3[0] = r1[0];
                            }
                            else
                            {
                                color2lum /= 255.0;
                                r1l /= 255.0;
                                color2l /= 255.0;
                                color2g /= 255.0;
                                color2b /= 255.0;

                                //avoid too much light:
                                double skinBound = 0.75;

                                // Caps the colour's luminosity at 0.75 by scaling all channels
                                // alike: 0.9 becomes 0.75, each channel times about 0.833.
                                if (color2lum > skinBound)
                                {
                                    double ratio = (skinBound / color2lum);
                                    color2lum = skinBound;
                                    color2l *= ratio;
                                    color2g *= ratio;
                                    color2b *= ratio;
                                }

                                //saturation change:
                                double mixblack = (1.0 - (dcurve * (r1l - 0.7) * (r1l - 0.7)));

                                // mixblack is the share of colour kept, the rest being shadow tint
                                // at the colour's luminosity; before dsaturation it is 1 at source
                                // luminosity 0.7 and, with dcurve 1, 0.51 at luminosity 0.
                                mixblack *= dsaturation;

                                color2l = (color2l * mixblack + color2lum * blackl * (1.0 - mixblack));
                                color2g = (color2g * mixblack + color2lum * blackg * (1.0 - mixblack));
                                color2b = (color2b * mixblack + color2lum * blackb * (1.0 - mixblack));

                                //curves by division:
                                double cc2r = ((color2l - color2lum) / color2lum) / (color2lum - 1.0);
                                double cc2g = ((color2g - color2lum) / color2lum) / (color2lum - 1.0);
                                double cc2b = ((color2b - color2lum) / color2lum) / (color2lum - 1.0);

                                // Quadratic in source luminosity r1l: 0 at 0, 1 at 1, the target
                                // channel where r1l equals L.
                                double color1l = (cc2r * r1l * r1l) + ((1.0 - cc2r) * r1l);
                                double color1g = (cc2g * r1l * r1l) + ((1.0 - cc2g) * r1l);
                                double color1b = (cc2b * r1l * r1l) + ((1.0 - cc2b) * r1l);

                                int cv3r = (int)(color1l * 255);
                                int cv3g = (int)(color1g * 255);
                                int cv3b = (int)(color1b * 255);

                                // For large cc the quadratic leaves 0 to 1; cc -3 at r1l 0.5 gives
                                // 1.25, so the values are clamped.
                                if (cv3r > 255) cv3r = 255; if (cv3r < 0) cv3r = 0;
                                if (cv3g > 255) cv3g = 255; if (cv3g < 0) cv3g = 0;
                                if (cv3b > 255) cv3b = 255; if (cv3b < 0) cv3b = 0;

                                r3[3] = 255;
                                r3[2] = (byte)cv3r;
                                r3[1] = (byte)cv3g;
                                r3[0] = (byte)cv3b;
                            }

                            r1 += 4;
                            r3 += 4;

                            // The colour pointer advances once per localratio full-size pixels, so
                            // with localratio 2, pixels 0 and 1 share one sample.
                            if (x % localratio == localratio - 1)
                                r2 += 4; //the second bitmap is sampled at 1/localratio.
                        }
                    }
                }
            }

            public void Work2(object sender, DoWorkEventArgs args)
            {
                try
                {
                    // Rows from a quarter to half of rectupdate1.Height; doneEvent2 is set even if
                    // ColorizeRows throws.
                    ColorizeRows(rectupdate1.Height * 1 / 4, rectupdate1.Height * 2 / 4);
                }
                finally { doneEvent2.Set(); }
            }

            public void Work3(object sender, DoWorkEventArgs args)
            {
                try
                {
                    ColorizeRows(rectupdate1.Height * 2 / 4, rectupdate1.Height * 3 / 4);
                }
                finally { doneEvent3.Set(); }
            }

            public void Work4(object sender, DoWorkEventArgs args)
            {
                try
                {
                    // Height*4/4 equals Height, so this quarter reaches the last row.
                    ColorizeRows(rectupdate1.Height * 3 / 4, rectupdate1.Height * 4 / 4);
                }
                finally { doneEvent4.Set(); }
            }
        }
    }

	/// <summary>
	/// Settings stored as XML by XmlSerializer, which writes the public fields; the serializer runs
	/// this constructor before filling fields, so fields absent from a file keep these defaults.
	/// </summary>
	public class Configuration
	{
		public string projectpath;
		public string grayscalepath;

		public FormWindowState windowstate;

		public int tcount, fcount;

		public bool matchlevels;
		public int usedepth;
		public int keyframesources;

        public int saturation;
        public int curve;

        public int colorshadows;

        public int method;
        public int blur;
        public int frankactive;

        /// <summary>
        /// Not set in the constructor, so they start at 0.
        /// </summary>
        public int color1, color2;

        public byte point1, point2;
		public bool usegradient;

        public bool selfadjusting;
        public bool savesnapshots;

        public bool renderblended, rendercoloured;

        public bool saveeventlog;
        public bool saveworklog;

        /// <summary>
        /// Null unless assigned elsewhere or loaded from a file; the constructor does not create
        /// them.
        /// </summary>
        public int[] pal;
        public int[] points;
        public string[] names;

        public Configuration()
		{
			// Taken when the object is constructed, so it is the working directory at that moment.
			projectpath = System.IO.Directory.GetCurrentDirectory();
			grayscalepath = "3-denoise";
			windowstate = FormWindowState.Normal;

			tcount = 2;
			fcount = 1;

			usedepth = 2;
			matchlevels = false;
			keyframesources = 0;

			saturation = 100;
			curve = 100;

			// Stored as a packed ARGB integer with alpha 255, so it serializes as a plain number.
			colorshadows = Color.FromArgb (135, 149, 163).ToArgb();

			method = 2;
			blur = 0;
			frankactive = 4;

			savesnapshots = false;
			renderblended = false;
			rendercoloured = true;

            saveeventlog = false;
            saveworklog = true;
		}

		/// <summary>
		/// Writes tinterr-cfg.xml relative to the current working directory; any exception is
		/// caught and ignored, so the caller cannot tell whether the file was written.
		/// </summary>
		public void SaveXMLConfig()
		{
			try
			{
				System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer (typeof (Configuration));
                var path = "tinterr-cfg.xml";
				StreamWriter file = new StreamWriter (path);
				writer.Serialize (file, this);
                file.Close();
            }
			catch {}
		}

        /// <summary>
        /// Returns the constructor defaults when the file is missing, unreadable or not a valid
        /// Configuration, because every exception is swallowed and cfg still holds the new object.
        /// </summary>
        public static Configuration LoadXMLConfig()
        {
			var cfg = new Configuration();
            try
            {
                var path = "tinterr-cfg.xml";
                var reader = new System.Xml.Serialization.XmlSerializer (typeof (Configuration));
				using (StreamReader file = new StreamReader (path))
					cfg = (Configuration) reader.Deserialize(file);
			}
            catch {}
			return cfg;
		}
		
	}
}
