/*
 * Builds box-filtered mipmap pyramids, holds the run settings and the state shared across a run,
 * and runs the per-level search that finds, for each cell of a translation grid, the offset into
 * the source level whose 3x3 neighbourhood best matches the target level. Main creates one CPUc
 * per mip level and points it at the shared State and at that level's byte maps and translation
 * arrays. It then calls Calculate directly or splits the rows among Worker objects run by
 * BackgroundWorker threads. Each Worker sets its own AutoResetEvent when its band ends, so the
 * caller can wait for all bands before starting the next level. Calculate reads starting offsets
 * from State.translation_temp and writes cheaper offsets and errors into tmia, three ints per
 * cell.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.ComponentModel;

namespace PNG_frank3
{
    // program internals, thread wrap stuff
    partial class Program
    {
        #region Setup

        // the options context
        class Options
        {
            // 0 = PNG->PNG
            // 1 = PNG->PNG using 4 images
            // 2 = PNG->UPNG
            // 3 = UPNG->PNG
            // 5 = UPNG->UPNG
            public int mode;
            /// <summary>
            /// Levels keep being halved while both sides exceed this size; Main sets it to three
            /// times the mipmap coefficient, which gives 12 by default.
            /// </summary>
            public int miplimit;

            // builds the smaller levels from level 0, returns the level count
            internal int BuildMipmaps(ref byte[][] mipmap, ref Size[] msizes)
            {
                // Level 0 must already be filled and its size stored in msizes[0]. Each pass
                // halves both sides, rounding up, so 1024x896 with miplimit 12 gives 512x448,
                // 256x224 and so on down to 8x7, and the method returns 8.
                int level = 1;
                int mw = msizes[0].Width;
                int mh = msizes[0].Height;
                while (mw > miplimit && mh > miplimit)
                {
                    mw = (mw + 1) >> 1;
                    mh = (mh + 1) >> 1;
                    // The indexing treats the level above as exactly twice as wide, which holds
                    // for the widths Main builds as a base size times a power of two.
                    int upperwidth = mw << 1;
                    msizes[level] = new Size(mw, mh);
                    mipmap[level] = new byte[mw * mh];
                    byte[] upper = mipmap[level - 1];
                    int ind = 0;
                    for (int y = 0; y < mh; y++)
                    {
                        // ind is y*mw at the start of each row, so ind*4 is the start of row 2y in
                        // the level above, whose width is 2*mw.
                        int src = ind << 2;
                        for (int x = 0; x < mw; x++)
                        {
                            // average of a 2x2 block
                            int sum = upper[src++];
                            sum += upper[src];
                            // Steps from the block's top-right pixel to its bottom-left one. The
                            // next lines walk right and then jump back up, so src lands on the
                            // top-left pixel of the next block.
                            src += upperwidth - 1;
                            sum += upper[src++];
                            sum += upper[src++];
                            src -= upperwidth;
                            // The average is truncated: samples 10, 20, 30 and 41 sum to 101 and
                            // give 25.
                            mipmap[level][ind++] = (byte)(sum >> 2);
                        }
                    }
                    level++;
                }
                // The count includes level 0, so the filled levels are 0 to level-1.
                return level;
            }
        }

        /// <summary>
        /// Run-wide data shared by the CPUc and all workers of a level. Main advances mi and dotter
        /// and replaces translation_temp between levels, and Calculate only reads these fields.
        /// </summary>
        class State
        {
            /// <summary>
            /// Translation grid size for each mip level, used to index the coarser level's errors.
            /// </summary>
            public Size[] tsizes;

            public int mipcount;
            /// <summary>
            /// Starting offsets for the current level, three ints per cell; Calculate ignores the
            /// third int.
            /// </summary>
            public int[] translation_temp;

            /// <summary>
            /// Bit mask for the progress dots: a dot follows each row whose low bits all match the
            /// mask.
            /// </summary>
            public int dotter;
            /// <summary>
            /// The level being searched; level mi+1 is finished before this one starts.
            /// </summary>
            public int mi;
            public Options options = new Options();
        }

        // the "main" function basically, this makes stuff differ and return the best one
        class CPUc
        {
            /// <summary>
            /// Translation grid size at this level, which can be smaller than the byte map width
            /// mxsize.
            /// </summary>
            public int txsize, tysize;
            /// <summary>
            /// Row stride of this level's byte maps.
            /// </summary>
            public int mxsize;

            // sources
            public int[] tmia, tmib;
            /// <summary>
            /// mm1* belong to the source and mm2* to the target; the *dmi pair is read only when
            /// mode is 6 or higher.
            /// </summary>
            public byte[] mm1gmi, mm2gmi, mm1dmi, mm2dmi;

            /// <summary>
            /// One event per worker index, set when that worker's band ends; index 0 stays unset
            /// because the calling thread takes the first band.
            /// </summary>
            public AutoResetEvent[] doneEventA;

            public State state;

            /// <summary>
            /// Searches rows ystart up to yend-1 and every column except the first and last.
            /// Callers keep the rows inside 1 to tysize-2, so the neighbour writes stay on the
            /// grid. A write only replaces a larger stored error, so every cell must start at
            /// int.MaxValue, as Main sets it.
            /// </summary>
            public void Calculate(int ystart, int yend)
            {
                int xyspan = state.tsizes[state.mi + 1].Width;

                int dx, dy; // pixels sample positions
                int ddx, ddy; // suboffset
                int xyindex;
                long rel; // reliability (memcmp)
                int mindex;

                int x, y;
                int range;

                int prange, nrange;
                int xprange, xnrange;
                int lowrx, highrx;
                int ry, rx;

                int cr, addrel;
                int m1gmi, m2gmi, m1dmi, m2dmi;
                int inda, indb;

                // Cursor into translation_temp, three ints per cell, starting at column 0 of row
                // ystart.
                xyindex = ystart * txsize * tdim;

                for (int yx = ystart; yx < yend; ++yx)
                {
                    // Skips column 0, which is not searched.
                    xyindex += 3;

                    for (int xy = 1; xy < txsize - 1; ++xy)
                    {
                        // Predicted source position: this cell plus its inherited offset.
                        dx = xy + state.translation_temp[xyindex++];
                        dy = yx + state.translation_temp[xyindex++];
                        // Skips the third int, which this search does not use.
                        xyindex++;

                        // default
                        range = 2;
                        // Below the coarsest level, the search radius grows with the error of the
                        // coarser cell. Above 500 the radius becomes 3, above 750 it becomes 4,
                        // and above 1000 it becomes 5; the int.MaxValue of cells never improved
                        // counts as above 1000.
                        if (state.mi < state.mipcount - 1)
                        {
                            // go lower mip at next frame
                            x = xy >> 1;
                            y = yx >> 1;

                            // Error slot of the coarser cell at (xy/2, yx/2), in a grid xyspan
                            // cells wide.
                            mindex = (x + y * xyspan) * tdim + 2;
                            cr = tmib[mindex];
                            if (cr > 500)
                            {
                                ++range;
                                if (cr > 750)
                                {
                                    ++range;
                                    if (cr > 1000)
                                    {
                                        ++range;
                                    }
                                }
                            }
                        }
                        // Clamps the lower bound so the window row ry-1 stays at 0 or above: with
                        // dy 1 and range 3, prange becomes 0 and ry-1 is row 0.
                        prange = -range;
                        if (dy + prange - 1 < 0)
                        {
                            prange = 1 - dy;
                        }

                        nrange = range;
                        // Keeps ry+1 at tysize-1 or less. If the clamped bounds cross, the loop
                        // below tries no rows.
                        if (dy + nrange + 1 >= tysize)
                        {
                            nrange = tysize - 1 - dy - 1;
                        }
                        // Left and right columns of the 3x3 window around dx, used to clamp the x
                        // range in the same way.
                        lowrx = dx - 1;
                        highrx = dx + 1;

                        // 2D diameter search
                        for (ddy = prange; ddy <= nrange; ++ddy)
                        {
                            // The x range is clamped again on every row, so rx-1 stays at 0 or
                            // above and rx+1 at txsize-1 or less.
                            xprange = -range;
                            if (lowrx + xprange < 0)
                            {
                                xprange = -lowrx;
                            }

                            xnrange = range;
                            if (highrx + xnrange >= txsize)
                            {
                                xnrange = txsize - highrx - 1;
                            }

                            ry = dy + ddy;
                            for (ddx = xprange; ddx <= xnrange; ++ddx)
                            {
                                rx = dx + ddx;

                                // 3x3 memory error
                                rel = 0;
                                for (int ddyy = -1; ddyy <= 1; ++ddyy)
                                {
                                    indb = ry + ddyy;
                                    // inda walks the window around the candidate (rx, ry) in the
                                    // source map, and indb walks the window around the cell (xy,
                                    // yx) in the target map; both use stride mxsize.
                                    inda = rx - 1 + indb * mxsize;
                                    indb = xy - 1 + (yx + ddyy) * mxsize;

                                    for (int ddxx = -1; ddxx <= 1; ++ddxx)
                                    {
                                        m1gmi = mm1gmi[inda];
                                        m2gmi = mm2gmi[indb];
                                        int trel = m1gmi - m2gmi;

                                        // In modes below 6 the cost is the absolute difference
                                        // times 7/4, truncated, so a difference of 10 adds 17.
                                        if (state.options.mode < 6)
                                        {
                                            trel = Math.Abs(trel);
                                            trel = (trel * 7) >> 2;
                                            rel += trel;
                                        }
                                        else
                                        {
                                            // deepbuffer based upng
                                            m1dmi = mm1dmi[inda];
                                            m2dmi = mm2dmi[indb];
                                            int trel2 = m1dmi - m2dmi;
                                            // Otherwise the colour and depth differences form a 2D
                                            // distance, truncated: differences of 3 and 4 add 5.
                                            rel += (long)Math.Sqrt(trel * trel + trel2 * trel2);
                                        }
                                        ++inda;
                                        ++indb;
                                    }
                                }
                                // + distance
                                for (int c = -1; c <= 1; c++)
                                {
                                    int wy = yx + c;
                                    for (int w = -1; w <= 1; w++)
                                    {
                                        // Penalty for offering this candidate to a neighbour: 0
                                        // for the cell itself, 2 for the four edge neighbours and
                                        // 4 for the diagonals.
                                        addrel = (w * w + c * c) * 2;
                                        mindex = ((xy + w + wy * txsize) * tdim);

                                        // The candidate offset is measured from the centre cell,
                                        // and a neighbour takes it only if the new total is
                                        // strictly cheaper, so ties keep the earlier candidate and
                                        // stored errors only ever fall.
                                        if (tmia[mindex + 2] > rel + addrel)
                                        {
                                            tmia[mindex++] = rx - xy;
                                            tmia[mindex++] = ry - yx;
                                            tmia[mindex] = (int)(rel + addrel);
                                        }
                                    }
                                }
                            } // rx
                        } // ry
                    } // x
                    // Skips the last column to reach the start of the next row.
                    xyindex += 3;

                    // give a feedback when fewer dots than 64 are to be displayed
                    if (((yx) & state.dotter) == state.dotter)
                    {
                        // With mask 1 a dot follows every odd row, and each extra bit that Main
                        // adds to the mask halves how often dots appear.
                        Console.Write(".");
                    }
                } // y
            } // Calculate()
        }

        // Worker thread
        class Worker
        {
            /// <summary>
            /// Row band [y1, y2) passed to Calculate.
            /// </summary>
            public int y1;
            public int y2;
            public CPUc p;

            /// <summary>
            /// DoWork handler; the argument is this worker's index into doneEventA.
            /// </summary>
            public void Process(object sender, DoWorkEventArgs bwargs)
            {
                int num = (int)bwargs.Argument;

                try
                {
                    Thread.CurrentThread.IsBackground = true;
                    p.Calculate(y1, y2);
                }
                finally
                {
                    // Set in finally, so the waiting thread is released even if Calculate throws.
                    p.doneEventA[num].Set();
                }
            }
        }

        #endregion
    }
}
