/*
 * Parses the command line into a mode, loads images or packed translation maps, and produces
 * either a translation map or an image warped by one. In the search modes, the green bytes of the
 * source and target images become mip pyramids, optionally with the target's brightness
 * distribution matched to the source. The search then runs from the coarsest level down, each
 * level inheriting doubled offsets from the coarser one and splitting its rows among threads. The
 * per-level errors are merged into a 0-255 reliability per cell, which is saved in the alpha byte
 * of the map or used to scale the alpha of a warped image. SaveUPNG packs maps into 32-bit pixels
 * and TPNG_Decompress unpacks them, and mode 5 composes two stored maps into one.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace PNG_frank3
{
    partial class Program
    {
        // consts
        const int histogram_max = 256;
        /// <summary>
        /// Control points per histogram, which split the 0-255 range into 7 sections.
        /// </summary>
        const int levelpointcount = 8;
        const int border = 1;
        const int shufflelimit = 2;
        /// <summary>
        /// Multiplied by the level count to scale the summed errors in
        /// MergeAndConvertErrorsToReliability.
        /// </summary>
        const int pixelchunk = 9;
        /// <summary>
        /// Ints per translation cell: x offset, y offset, then error or reliability.
        /// </summary>
        const int tdim = 3;


        /// <summary>
        /// Remaps map2 in place so its brightness distribution follows map1's. Both histograms are
        /// cut into 7 sections holding equal pixel counts, and each map2 value is moved linearly
        /// from its map2 section onto the matching map1 section. map1 is only read, and msize must
        /// cover the whole of map2.
        /// </summary>
        public static void MatchLevels(ref byte[] map1, ref byte[] map2, Size msize)
        {
            // The extra slot at index 256 carries the pixel count from FillHistogram to
            // CountControlPointsFromHistogram.
            int[] histogram1 = new int[histogram_max + 1];
            int[] histogram2 = new int[histogram_max + 1];
            float[] points1 = new float[levelpointcount];
            float[] points2 = new float[levelpointcount];

            // Lambdas cannot capture ref parameters, so the arrays are copied into locals first.
            byte[] lmap1 = map1;
            byte[] lmap2 = map2;

            // The two histograms are independent, so they are built side by side, each lambda
            // using only its own arrays.
            Parallel.Invoke(() =>
            {
                FillHistogram(ref lmap1, ref histogram1);
                CountControlPointsFromHistogram(ref histogram1, ref points1);
            },
            () =>
            {
                FillHistogram(ref lmap2, ref histogram2);
                CountControlPointsFromHistogram(ref histogram2, ref points2);
            });

            float[] ratios = new float[levelpointcount - 1];
            int transform;
            float val, sum;
            int section;
            int maxpix = msize.Height * msize.Width;

            // Slope of each section is the map1 width over the map2 width, so a map2 section 10
            // wide mapped onto one 20 wide gives 2.
            for (int i = 0; i < levelpointcount - 1; i++)
            {
                float divider = points2[i + 1] - points2[i];
                if (divider > 0)
                {
                    ratios[i] = (points1[i + 1] - points1[i]) / divider;
                }
                else
                {
                    // A map2 section of zero width has no slope, so values in it are shifted
                    // without scaling.
                    ratios[i] = 1f;
                }
            }

            sum = 0f;
            for (int i = 0; i < maxpix; i++)
            {
                byte pix = map2[i];
                val = pix;
                section = FindSection(pix, ref points2);
                // sum carries the rounding remainder of the previous pixel into this one,
                // spreading rounding error along the array: 100.4 writes 100 and passes 0.4 on.
                float newval = points1[section] + ratios[section] * (val - points2[section]) + sum;
                // Math.Round rounds halves to the even neighbour.
                transform = (int)Math.Round(newval);
                // Only the upper end is clamped here.
                if (transform > 255)
                {
                    transform = 255;
                }
                map2[i] = (byte)transform;
                sum = newval - transform;
            }
        }

        /// <summary>
        /// Adds one count per pixel, so histogram must start at zero, and records the pixel count
        /// in the extra slot.
        /// </summary>
        public static void FillHistogram(ref byte[] map, ref int[] histogram)
        {
            int mapsize = map.Length;
            for (int i = 0; i < mapsize; ++i)
            {
                int pix = map[i];
                histogram[pix]++;
            }
            histogram[histogram_max] = mapsize;
        }

        /// <summary>
        /// Two-step search that starts at section 3 and moves by 2 and then by 1, so results run
        /// from 0 to 6. With points 0,30,60,90,120,150,180,255, the value 100 stays at 3, 200 goes
        /// to 5 and then 6, and 10 goes to 1 and then 0.
        /// </summary>
        private static int FindSection(int val, ref float[] points)
        {
            int i = 3;
            for (int slide = 2; slide > 0; slide /= 2)
            {
                if (val > points[i + 1])
                {
                    i += slide;
                }
                else if (val < points[i])
                {
                    i -= slide;
                }
            }
            return i;
        }

        /// <summary>
        /// Fills points with the positions where the cumulative count crosses each multiple of the
        /// threshold, interpolated inside the crossing bin; points[0] is fixed at 0 and points[7]
        /// at 255.
        /// </summary>
        public static void CountControlPointsFromHistogram(ref int[] histogram, ref float[] points)
        {
            long sum;
            long treshold;


            sum = 0;
            // Pixel count stored by FillHistogram.
            int mapsize = histogram[histogram_max];
            // Uses integer division. For example, 1000 pixels gives a threshold of 142, so the
            // points fall near cumulative counts 142, 284 and so on, the first interior point at
            // 1/7.
            treshold = mapsize / 7;

            points[0] = 0;
            points[levelpointcount - 1] = histogram_max - 1;
            int dot = 1;
            for (int i = 0; i < histogram_max; ++i)
            {
                sum += histogram[i];
                // One bin can cross several thresholds, so this loops; dot stops at 6, which
                // leaves points[7] at 255.
                while (sum >= dot * treshold && dot < levelpointcount - 1)
                {
                    // Interpolates inside bin i. With threshold 142, a cumulative count of 100
                    // before bin 10 and 84 pixels in it, over is 42, last is 0.5 and the point is
                    // 9.5.
                    float over = (sum - (dot * treshold));
                    float last = over / histogram[i];
                    float pos = i - last;
                    // Keeps the point at 0 or above.
                    if (pos < 0)
                    {
                        pos = 0;
                    }
                    points[dot] = pos;
                    dot++;
                }
            }
        }

        // Merge & Convert
        // Max rel is 255. tm[2] is reliability, sizes[0] is the biggest level size
        private static void MergeAndConvertErrorsToReliability(ref int[][] tm, ref Size[] sizes, int mipcount, int biggestlevel)
        {
            // For each cell of the biggest searched level, sums the stored errors of the covering
            // cells on that level and on every coarser one. The sum maps to 255 - min(255, sum*10
            // / (9*mipcount)), which is written into the cell's third slot. With 8 levels, a sum
            // of 720 gives 100 and a reliability of 155, and sums of 1836 or more give 0.
            long t1 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            int rd = pixelchunk * mipcount;
            int xsize, ysize;
            xsize = sizes[biggestlevel].Width;
            ysize = sizes[biggestlevel].Height;
            int tml = tm.Length;
            // Level sizes cached by index; levels below biggestlevel are null and stay at 0.
            int[] xsa = new int[tml];
            int[] ysa = new int[tml];

            for (int i = 0; i < tml; i++)
            {
                if (tm[i] != null)
                {
                    xsa[i] = sizes[i].Width;
                    ysa[i] = sizes[i].Height;
                }
            }
            int[] tmg = tm[biggestlevel];

            // loop trough pixels of bigger level
            int pix = 2;
            for (int y = 0; y < ysize; ++y)
            {
                for (int x = 0; x < xsize; ++x)
                {
                    int rel = 0;
                    int cx = x;
                    int cy = y;

                    // add all levels errors
                    for (int i = biggestlevel; i < mipcount; i++)
                    {
                        // Keeps the halved coordinate inside this level's grid.
                        int xs = xsa[i];
                        if (cx >= xs)
                        {
                            cx = xs - 1;
                        }
                        int ys = ysa[i];
                        if (cy >= ys)
                        {
                            cy = ys - 1;
                        }
                        // Error slot of (cx, cy) on level i.
                        int ind = (cx + cy * xsa[i]) * tdim;
                        // A level below the F deviation is not searched and keeps int.MaxValue,
                        // which adds no error.
                        if (tm[i][ind + 2] != int.MaxValue)
                        {
                            rel += tm[i][ind + 2];
                        }
                        // Moves to the covering cell one level coarser.
                        cx >>= 1;
                        cy >>= 1;
                    }

                    int trs = rel * 10 / rd;
                    if (trs > 255)
                    {
                        trs = 255;
                    }

                    // inverse max rel
                    trs = 255 - trs;
                    // Overwrites the cell's own error, which the first pass of the level loop has
                    // already read; later cells read only their own slot on this level.
                    tmg[pix] = trs;

                    pix += tdim;

                } // x
            } // y


            long t2 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            Console.WriteLine("MergeAndConvertErrors:\t\t{0,5:#} ms", t2 - t1);
        }

        /// <summary>
        /// Packs each cell into one 32-bit ARGB pixel: the low byte of the third slot in bits 24-31
        /// (alpha), the x offset's low 12 bits in bits 12-23 and the y offset's in bits 0-11, so
        /// offsets from -2048 to 2047 survive. When both force sizes are positive they replace
        /// xsize and ysize, and tm must hold that many cells.
        /// </summary>
        private static void SaveUPNG(ref int[] tm, int xsize, int ysize, string filename, int forcexsize = 0, int forceysize = 0)
        {
            if (forcexsize > 0 && forceysize > 0)
            {
                xsize = forcexsize;
                ysize = forceysize;
            }
            Bitmap b = new Bitmap(xsize, ysize, PixelFormat.Format32bppArgb);
            Rectangle rect = new Rectangle(0, 0, xsize, ysize);
            BitmapData data = b.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            unsafe
            {
                // A 32bpp row is width*4 bytes with no padding, so the pixels are written as one
                // run of ints.
                int* map = (int*)data.Scan0;
                for (int y = 0; y < ysize; ++y)
                {
                    for (int x = 0; x < xsize; ++x)
                    {
                        int ind = (x + y * xsize) * tdim;
                        // pixels of result
                        int xt = tm[ind++];
                        int yt = tm[ind++];
                        int rel = (byte)tm[ind++];
                        rel <<= 12;
                        // Example: an x offset of -3 is stored as 4093 (0xFFD), and
                        // TPNG_Decompress sign-extends it back to -3.
                        rel |= xt & 4095;
                        rel <<= 12;
                        rel |= yt & 4095;
                        *map++ = rel;
                    }
                }
            }
            b.UnlockBits(data);
            b.Save(filename, ImageFormat.Png);
        }

        // parsing arguments
        static int Main(string[] args)
        {
            // Returns the smallest power of two not below a positive value: 125 becomes 128, and
            // 128 stays 128.
            int powerof2(int fa)
            {
                fa -= 1;
                fa |= (fa >> 1);
                fa |= (fa >> 2);
                fa |= (fa >> 4);
                fa |= (fa >> 8);
                fa |= (fa >> 16);
                fa += 1;
                return fa;
            }

            // Stays 0 on every path that reaches the end; validation failures return -1 earlier.
            int returnvalue = 0;
            long t0, t1, t2, t3, t4, t5;

            DateTime sTime = DateTime.Now;
            t0 = sTime.Ticks / TimeSpan.TicksPerMillisecond;
            // A timing mark that a mode's path never sets keeps t0.
            t5 = t0; t2 = t0; t3 = t0; t4 = t0;

            int mode = 0;

            Version version;
            int pixelbytes = 4;
            string fname1 = "", fname2 = "", fname3 = "", fname4 = "", fname5 = "", fname6 = "";
            bool embedde = false, fMatchLevels = false, fWaitForKeyPress = false;
            int wx = 0, hx = 0, wy = 0, hy = 0, miplimit;
            int deviation = 0;
            bool output_smaller_image = false;

            int levels = 4;
            // Default stop size for the mipmaps: 4 * 3 = 12.
            miplimit = levels * tdim;
            int topmiplevel = 0;

            version = Assembly.GetEntryAssembly().GetName().Version;
            Console.WriteLine("\nPNG Frankensteiner v" + version.Major + "." + version.Minor + "\n");

            // switch parameters
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: png1/upng png2 [png3] [png4] [png5] outputpng/tpng [AFIMT]\n");
                Console.WriteLine("A - embedd cummulative errors to alpha channel");
                Console.WriteLine("F - faster (less iterations)");
                Console.WriteLine("I - output resolution is based on F arguments");
                Console.WriteLine("T - shorter translations (less mipmaps)");
                Console.WriteLine("M - match levels of input images before calculating translations (only with G)");
                Console.WriteLine();
                return -1;
            }

            // # of arguments could be SOURCE maxdetailpng T[S] TARGET detailedpng option
            int switch_count = args.Length;
            // Only the first seven arguments are considered.
            if (switch_count > 7)
            {
                switch_count = 7;
            }

            // The last considered argument is the output name if it contains a dot. Otherwise it
            // holds option letters and the output name comes before it. Either way switch_index
            // ends as the output's index, which equals the number of input files.
            int switch_index = switch_count - 1;

            // only option?
            string options_switches = "";
            if (args[switch_index].Contains("."))
            {
                // ..looks like filename
                fname6 = args[switch_index];
            }
            else
            {
                // probably OPTION switches
                options_switches = args[switch_index];
                --switch_index;
                // With only one argument before the options there is no output name.
                if (switch_index > 0)
                {
                    fname6 = args[switch_count - 2];
                }
            }

            fname1 = args[0];

            // G mode - no longer supported
            if (switch_index == 1)
            {
                mode = 4;
                Console.WriteLine("This mode is not supported.");
                return -1;
            }
            else
            {
                // 2 files? UPNG or PNG
                if (switch_index == 2)
                {
                    fname2 = args[1];
                    // With two inputs, a first name containing .UPNG in any case is a stored map.
                    // A second map then gives mode 5; otherwise the second file is the image to
                    // warp and the mode is 3. A source image gives mode 2 or 0, chosen by the
                    // output name.
                    if (fname1.ToUpper().Contains(".UPNG"))
                    {
                        // UPNG mode & output
                        if (fname2.ToUpper().Contains(".UPNG"))
                        {
                            mode = 5;
                        }
                        else
                        { // PNG mode & output 
                            // The image to warp moves to fname5, and no target is loaded.
                            fname5 = fname2;
                            fname2 = "";
                            mode = 3;
                        }
                    }
                    else // source is a PNG
                    {
                        if (fname6.ToUpper().Contains(".UPNG"))
                        {
                            // output UPNG, source PNG
                            mode = 2;
                        }
                        else // PNG output
                        {
                            mode = 0;
                        }
                    }
                }
                // 4
                else if (switch_index == 3)
                {
                    // Three inputs: source, target, and the image to warp with the result.
                    fname2 = args[1];
                    fname5 = args[2];
                    mode = 1;
                }
                // 5
                else if (switch_index == 4)
                {
                    // Four inputs: source, target, and the two depth maps.
                    fname2 = args[1];
                    fname3 = args[2];
                    fname4 = args[3];
                    mode = 7;
                }
                // 6
                else if (switch_index == 5)
                {
                    // Five inputs: as mode 7, plus the image to warp.
                    fname2 = args[1];
                    fname3 = args[2];
                    fname4 = args[3];
                    fname5 = args[4];
                    mode = 6;
                }
            }

            #region options
            if (options_switches.Length > 0)
            {
                options_switches = options_switches.ToUpper();
                // Each T doubles the coefficient, so TT gives 16 and a miplimit of 48; the
                // coefficient is capped at 64.
                if (options_switches.Contains("T")) // shorter translations
                {
                    // items => maxitem * 2
                    for (int i = 0; i < options_switches.Length; ++i)
                    {
                        if (options_switches[i] == 'T')
                        {
                            levels *= 2;
                        }
                    }

                    // clamp
                    if (levels > 64)
                    {
                        levels = 64;
                    }

                    miplimit = levels * tdim;
                }
                // Each F raises deviation, capped at 5; levels whose index is below it are not
                // searched.
                if (options_switches.Contains("F")) // Speed
                {
                    for (int i = 0; i < options_switches.Length; ++i)
                    {
                        if (options_switches[i] == 'F')
                        {
                            deviation++;
                        }
                    }

                    // clamp
                    if (deviation > 5)
                    {
                        deviation = 5;
                    }
                }
                if (options_switches.Contains("I")) // Smaller output resolution
                {
                    output_smaller_image = true;
                }
                if (options_switches.Contains("A")) // Alpha
                {
                    embedde = true;
                }
                if (options_switches.Contains("W")) // Wait for keypress
                {
                    fWaitForKeyPress = true;
                }
                if (options_switches.Contains("M"))
                {
                    fMatchLevels = true;
                }
            }

            #endregion

            // This is for output_smaller_image only
            topmiplevel = 0;
            // With I, the top level rises to deviation and the output shrinks; warp modes 1, 3 and
            // 6 keep level 0, whose map the warp reads.
            if (output_smaller_image && mode != 1 && mode != 3 && mode != 6)
            {
                topmiplevel = deviation;
            }

            Console.WriteLine("Mode:\t\t" + mode);
            // Modes 3 to 5 take a stored map as the first input.
            if (mode < 3 || mode > 5)
            {
                Console.WriteLine("Source:\t\t" + fname1);
            }
            else
            {
                // Output binary image
                Console.WriteLine("Translation:\t" + fname1);
            }
            if (mode < 3 || mode > 5)
            {
                Console.WriteLine("Target:\t\t" + fname2);
            }
            else if (mode == 5)
            {
                // Input binary image in UPNG mode as pix offsets
                Console.WriteLine("Translation:\t" + fname2);
            }
            if (fname3 != "")
            {
                Console.WriteLine("Source map:\t" + fname3);
            }
            if (fname4 != "")
            {
                Console.WriteLine("Target map:\t" + fname4);
            }
            if (fname5 != "")
            {
                Console.WriteLine("Morphed:\t" + fname5);
            }
            Console.WriteLine("Output:\t\t" + fname6);
            Console.WriteLine();

            {
                // load files
                try
                {
                    State p = new State();
                    p.options.mode = mode;
                    p.options.miplimit = miplimit;
                    // 1x1 placeholders stand in until the mode needs real images.
                    Bitmap input = new Bitmap(1, 1);
                    Bitmap target = new Bitmap(1, 1);

                    // Source and target images are loaded in modes 0, 1, 2, 6 and 7.
                    if (p.options.mode < 3 || p.options.mode >= 6)
                    {
                        input = new Bitmap(fname1);
                        target = new Bitmap(fname2);
                    }
                    wx = input.Width;
                    wy = input.Height;

                    // TPNG irrelevant file
                    Bitmap tpngi = new Bitmap(1, 1, input.PixelFormat);

                    if (p.options.mode == 1 || p.options.mode == 3 || p.options.mode == 6)
                    {
                        tpngi = new Bitmap(fname5);
                        // In mode 3 the placeholder width of 1 means the size is taken from the
                        // image to warp.
                        if (wx == 1)
                        {
                            wx = tpngi.Width;
                            wy = tpngi.Height;
                        }
                        else if (wx != tpngi.Width || wy != tpngi.Height)
                        {
                            // It is warped pixel by pixel with a map of the source's size.
                            Console.WriteLine("\nError: different size: " + wx + " x " + wy + " and " + tpngi.Width + " x " + tpngi.Height);
                            return -1;
                        }
                    }

                    hx = wx;
                    hy = wy;
                    Bitmap returni;
                    Rectangle rect;

                    // Output size is the input halved topmiplevel times, rounding up: 1000x800 at
                    // level 2 gives 250x200.
                    if (topmiplevel > 0)
                    {
                        for (int i = topmiplevel; i > 0; --i)
                        {
                            hx = (hx + 1) / 2;
                            hy = (hy + 1) / 2;
                        }
                    }
                    rect = new Rectangle(0, 0, wx, wy);

                    Console.WriteLine("Input res:\t" + wx + " x " + wy);
                    Console.WriteLine("Output res:\t" + hx + " x " + hy);
                    if (p.options.mode == 2)
                    {
                        Console.WriteLine("Mipmap coef:\t" + levels);
                    }
                    else
                    {
                        Console.WriteLine("Embedd errors:\t" + embedde);
                    }
                    Console.WriteLine("Match levels:\t" + fMatchLevels);
                    Console.WriteLine("Fast:    \t" + deviation);
                    Console.WriteLine("Top level:\t" + topmiplevel);
                    Console.WriteLine("CPU cores:\t" + (Environment.ProcessorCount));
                    Console.WriteLine();

                    // prepare mipmaps

                    int maxmips = 10;
                    // Stays 1 in modes 3 to 5, which build no pyramids.
                    p.mipcount = 1;
                    Size[] mipsizes = new Size[maxmips];
                    byte[][] mmg = new byte[0][];
                    byte[][] mmb = new byte[0][];
                    byte[][] mmd = new byte[0][];
                    byte[][] mmdb = new byte[0][];

                    int xsize = wx;
                    int ysize = wy;
                    // Repeats the halving of BuildMipmaps to find the coarsest size. Scaling that
                    // size back up by a power of two makes every level halve exactly: 1000x800
                    // with limit 12 ends at 8x7 with scale 128, so level 0 is 1024x896.
                    while (xsize > p.options.miplimit && ysize > p.options.miplimit)
                    {
                        xsize = (xsize + 1) / 2;
                        ysize = (ysize + 1) / 2;
                    }
                    // The scale comes from the width alone and is applied to both sides.
                    int scale = powerof2(wx / xsize);
                    int xsize2 = xsize * scale;
                    int ysize2 = ysize * scale;
                    mipsizes[0] = new Size(xsize2, ysize2);

                    // One byte per pixel per level for the source and target pyramids.
                    mmg = new byte[maxmips][];
                    mmb = new byte[maxmips][];
                    mmg[0] = new byte[xsize2 * ysize2];
                    mmb[0] = new byte[xsize2 * ysize2];

                    // depth buffers
                    mmd = new byte[maxmips][];
                    mmdb = new byte[maxmips][];
                    mmd[0] = new byte[xsize2 * ysize2];
                    mmdb[0] = new byte[xsize2 * ysize2];

                    // convert all to int at once (for color comparation)
                    int[][] tmi = new int[maxmips][];
                    // Translation grid size of each level, filled as the levels are searched.
                    p.tsizes = new Size[maxmips];

                    int dx = 0;
                    int dy = 0;
                    // Second stored map, used only in mode 5.
                    int[] tint = new int[1];

                    // for all modes, load the first image (detail)
                    // for UPNG modes, take the translation source png file
                    if (p.options.mode >= 3 && p.options.mode <= 5)
                    {
                        // Here the first input is a stored map; in mode 3 its size must match the
                        // image to warp.
                        Bitmap detail = new Bitmap(fname1);
                        int tw, th;
                        tw = detail.Width;
                        th = detail.Height;
                        if (p.options.mode < 4)
                        {
                            // check if the detail matches
                            if (wx != tw)
                            {
                                Console.WriteLine("\nError: different width: " + wx + " and " + tw);
                                return -1;
                            }
                            else if (wy != th)
                            {
                                Console.WriteLine("\nError: different height: " + wy + " and " + th);
                                return -1;
                            }
                        }

                        // detail translation is taken from the upng file
                        if (p.options.mode == 3 || p.options.mode == 4 || p.options.mode == 5)
                        {
                            wx = tw;
                            wy = th;
                            tmi[0] = new int[wx * wy * tdim];
                            p.tsizes[0] = new Size(wx, wy);
                        }

                        t3 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

                        // Unpacks into tmi[0], three ints per pixel.
                        TPNG_Decompress(ref detail, ref tmi[0]);

                        if (p.options.mode == 5)
                        {
                            try
                            {
                                Bitmap tpngdi = new Bitmap(fname2);
                                int tw2 = tpngdi.Width;
                                int th2 = tpngdi.Height;
                                if (wx != tw2)
                                {
                                    Console.WriteLine("\nError: different width: " + wx + " and " + tw2);
                                    return -1;
                                }
                                else if (wy != th2)
                                {
                                    Console.WriteLine("\nError: different height: " + wy + " and " + th2);
                                    return -1;
                                }

                                // Mode 5 unpacks the second map into tint, which must have the
                                // same size as the first.
                                tint = new int[wx * wy * tdim];
                                TPNG_Decompress(ref tpngdi, ref tint);
                            }
                            catch (System.Exception err)
                            {
                                Console.WriteLine("Error opening TPNG file.\n\n" + err);
                                Console.WriteLine(err.GetType().Name);
                                return -1;
                            }
                        }

                        t4 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

                    }
                    else // read images to memory
                    {
                        Bitmap inputdepth = new Bitmap(1, 1);
                        Bitmap targetdepth = new Bitmap(1, 1);

                        // if UPNG
                        if (p.options.mode == 6 || p.options.mode == 7)
                        {
                            // A failed depth load is reported, but the run continues with the 1x1
                            // placeholders.
                            try
                            {
                                inputdepth = new Bitmap(fname3);
                                targetdepth = new Bitmap(fname4);
                            }
                            catch (System.Exception err)
                            {
                                Console.WriteLine("Error opening depth map file.\n\n" + err);
                                Console.WriteLine(err.GetType().Name);
                            }
                        }

                        byte[] arrg, arrb, arrd, arrdb;

                        arrg = null;
                        if (mmg.Length > 0)
                        {
                            arrg = mmg[0];
                        }

                        arrb = null;
                        if (mmb.Length > 0)
                        {
                            arrb = mmb[0];
                        }

                        arrd = null;
                        if (mmd.Length > 0)
                        {
                            arrd = mmd[0];
                        }

                        arrdb = null;
                        if (mmdb.Length > 0)
                        {
                            arrdb = mmdb[0];
                        }

                        // source texture
                        BitmapData inputData = input.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                        BitmapData targetData = target.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                        unsafe
                        {
                            // 32bpp ARGB pixels are stored as B, G, R, A bytes, so one byte in is
                            // green; only this channel is compared.
                            byte* inmap = (byte*)inputData.Scan0;
                            byte* tarmap = (byte*)targetData.Scan0;
                            inmap++;
                            tarmap++;

                            int diffstride = wx * pixelbytes;

                            if (p.options.mode < 6)
                            {
                                for (int y = 0; y < ysize2; ++y)
                                {
                                    for (int x = 0; x < xsize2; ++x)
                                    {
                                        int ind = x + y * xsize2;
                                        byte val = *inmap;
                                        arrg[ind] = val;
                                        val = *tarmap;
                                        arrb[ind] = val;

                                        // Padding past the image's right edge repeats the last
                                        // column. The pointer stops at column wx-1 and makes its
                                        // final step at the last padded column, which reaches the
                                        // next row. With wx 1000 and a level width of 1024,
                                        // columns 999 to 1023 all read source column 999.
                                        if (x < wx - 1 || x == xsize2 - 1)
                                        {
                                            inmap += pixelbytes;
                                            tarmap += pixelbytes;
                                        }
                                    }
                                    // From the image's last row on, the pointer goes back one row,
                                    // so the padded rows repeat that row.
                                    if (y >= wy - 1)
                                    {
                                        inmap -= diffstride;
                                        tarmap -= diffstride;
                                    }
                                }
                            }
                            else // UPNG loading mode
                            {
                                BitmapData inputDataD = inputdepth.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                                BitmapData targetDataD = targetdepth.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                                // The depth pointers are not moved past the first byte, so depth
                                // maps give their blue byte.
                                byte* inmapd = (byte*)inputDataD.Scan0;
                                byte* tarmapd = (byte*)targetDataD.Scan0;
                                for (int y = 0; y < ysize2; ++y)
                                {
                                    for (int x = 0; x < xsize2; ++x)
                                    {
                                        int ind = x + y * xsize2;
                                        byte val = *inmap;
                                        byte vald = *inmapd;
                                        arrg[ind] = val;
                                        arrd[ind] = vald;
                                        val = *tarmap;
                                        vald = *tarmapd;
                                        arrb[ind] = val;
                                        arrdb[ind] = vald;
                                        if (x < wx - 1 || x == xsize2 - 1)
                                        {
                                            inmap += pixelbytes;
                                            tarmap += pixelbytes;
                                            inmapd += pixelbytes;
                                            tarmapd += pixelbytes;
                                        }
                                    }
                                    if (y >= wy - 1)
                                    {
                                        inmap -= diffstride;
                                        tarmap -= diffstride;
                                        inmapd -= diffstride;
                                        tarmapd -= diffstride;
                                    }
                                }
                                targetdepth.UnlockBits(targetDataD);
                                inputdepth.UnlockBits(inputDataD);
                            }
                        }

                        target.UnlockBits(targetData);
                        input.UnlockBits(inputData);

                        t3 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                        if (fMatchLevels)
                        {
                            // Level 0 of the target is remapped before the smaller levels are
                            // built from it, so every level uses the matched values.
                            MatchLevels(ref arrg, ref arrb, mipsizes[0]);
                        }

                        // Both pyramids have the same sizes, so both calls write the same values
                        // into mipsizes.
                        p.mipcount = p.options.BuildMipmaps(ref mmg, ref mipsizes);
                        p.mipcount = p.options.BuildMipmaps(ref mmb, ref mipsizes);
                        if (p.options.mode >= 6)
                        {
                            if (fMatchLevels)
                            {
                                MatchLevels(ref arrd, ref arrdb, mipsizes[0]);
                            }
                            p.options.BuildMipmaps(ref mmd, ref mipsizes);
                            p.options.BuildMipmaps(ref mmdb, ref mipsizes);
                        }

                        // mniam, mipmaps
                        t4 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                        t5 = t4;
                        p.dotter = 1;

                        // Coarsest level first, so each level can start from the offsets found on
                        // the next coarser one.
                        for (p.mi = p.mipcount - 1; p.mi >= topmiplevel; --p.mi)
                        {
                            CPUc cpu = new CPUc();
                            cpu.state = p;
                            Console.Write("Mipmap " + p.mi + " ");

                            cpu.mxsize = mipsizes[p.mi].Width;
                            int mysize = mipsizes[p.mi].Height;
                            cpu.mm1gmi = mmg[p.mi];
                            cpu.mm2gmi = mmb[p.mi];
                            cpu.mm1dmi = mmd[p.mi];
                            cpu.mm2dmi = mmdb[p.mi];

                            // goin 0
                            cpu.txsize = hx;
                            cpu.tysize = hy;

                            // The grid starts at output size and is halved, rounding up, until it
                            // fits this level: 1000x800 fits an 8x7 level after seven halvings.
                            while (cpu.txsize > cpu.mxsize || cpu.tysize > mysize)
                            {
                                cpu.txsize = (cpu.txsize + 1) / 2;
                                cpu.tysize = (cpu.tysize + 1) / 2;
                            }

                            int size = cpu.txsize * cpu.tysize;
                            tmi[p.mi] = new int[size * tdim];
                            p.tsizes[p.mi] = new Size(cpu.txsize, cpu.tysize);
                            // A fresh zeroed buffer for each level.
                            p.translation_temp = new int[size * tdim];

                            cpu.tmia = tmi[p.mi];
                            // Null at the coarsest level; Calculate reads it only below that
                            // level.
                            cpu.tmib = tmi[p.mi + 1];

                            // last level is null
                            if (p.mi == p.mipcount - 1)
                            {
                                // At the coarsest level the offsets stay zero and every error
                                // starts at int.MaxValue, so any candidate replaces it.
                                dx = 2;

                                for (int i = 0; i < size; i++)
                                {
                                    cpu.tmia[dx] = int.MaxValue;
                                    dx += tdim;
                                }
                            }
                            else
                            {
                                // last level is inherited
                                int txs = p.tsizes[p.mi + 1].Width;

                                dx = 0;
                                int yx;

                                for (yx = 0; yx < cpu.tysize; ++yx)
                                {
                                    // Each cell inherits the coarser cell (x/2, y/2) with its
                                    // offset doubled to this scale, so (3, -2) becomes (6, -4);
                                    // ind advances after each odd x.
                                    int ind = ((yx >> 1) * txs) * tdim;

                                    for (int x = 0; x < cpu.txsize; ++x)
                                    {
                                        cpu.tmia[dx++] = cpu.tmib[ind] << 1;
                                        cpu.tmia[dx++] = cpu.tmib[ind + 1] << 1;
                                        // The error is reset so this level's search can fill it;
                                        // unsearched levels keep int.MaxValue.
                                        cpu.tmia[dx++] = int.MaxValue;
                                        ind += (x & 1) * tdim;
                                    }
                                }

                                // first iteration level
                                if (p.mi >= deviation)
                                {
                                    dx = 0;
                                    for (int j = 0; j < size; ++j)
                                    {
                                        // Snapshot of the inherited offsets. Calculate reads its
                                        // start positions here while it rewrites tmia, so offsets
                                        // that neighbours write do not move later searches.
                                        p.translation_temp[dx] = cpu.tmia[dx];
                                        dx++;
                                        p.translation_temp[dx] = cpu.tmia[dx];
                                        dx++;
                                        p.translation_temp[dx] = int.MaxValue;
                                        dx++;
                                    }
                                }
                            }
                            int max_threads = Environment.ProcessorCount;
                            if (max_threads > 128)
                            {
                                // dunno why, but i dont use more :)
                                max_threads = 128;
                            }
                            // Index 0 is never created; the calling thread does the first band.
                            BackgroundWorker[] bwA = new BackgroundWorker[max_threads];

                            cpu.doneEventA = new AutoResetEvent[max_threads];
                            for (int i = 1; i < max_threads; ++i)
                            {
                                bwA[i] = new BackgroundWorker();
                            }

                            // Levels below deviation are skipped and keep their inherited offsets.
                            if (p.mi >= deviation && p.mi <= p.mipcount - 1)
                            {
                                // 1 core per 8192 pixels avg

                                int threads = (cpu.txsize * cpu.tysize / 8192) + 1;
                                // One thread per 8192 cells, plus one: a 1024x896 grid asks for
                                // 113, which is then capped at the core count.
                                if (threads <= 1)
                                {
                                    Console.Write("(01)\t");
                                    cpu.Calculate(1, cpu.tysize - 1);
                                }
                                else
                                {
                                    int mthreads = threads;

                                    if (mthreads > max_threads)
                                    {
                                        mthreads = max_threads;
                                    }
                                    Console.Write("(" + mthreads.ToString("d2") + ")\t");

                                    // splitting work to worker threads
                                    int height = cpu.tysize - 1;

                                    // spawn several worker threads
                                    for (int i = 1; i < mthreads; ++i)
                                    {
                                        Worker w = new Worker();
                                        w.p = cpu;
                                        w.p.doneEventA[i] = new AutoResetEvent(false);
                                        // Worker i takes rows from height*i/m up to
                                        // height*(i+1)/m, exclusive, and the last band ends at
                                        // tysize-1. With height 100 and 4 threads the workers take
                                        // 25-49, 50-74 and 75-99, and this thread takes 1-24.
                                        w.y1 = height * i / mthreads;
                                        w.y2 = height * (i + 1) / mthreads;

                                        // All workers share cpu, and with it tmia and State.
                                        bwA[i].DoWork += new DoWorkEventHandler(w.Process);
                                        bwA[i].RunWorkerAsync(i);
                                    }

                                    // main thread have something to do as well
                                    cpu.Calculate(1, height / mthreads);

                                    // wait for all worker cores
                                    for (int i = 1; i < mthreads; ++i)
                                    {
                                        // Blocks until every worker has set its event, before the
                                        // next level reads this one.
                                        cpu.doneEventA[i].WaitOne();
                                    }
                                }
                                // Pads with tabs to line up the timing column.
                                if (Console.CursorLeft < 24)
                                {
                                    Console.Write("\t");
                                }
                                if (Console.CursorLeft < 32)
                                {
                                    Console.Write("\t");
                                }
                            }
                            else
                            {
                                Console.Write("\t\t");
                            }

                            t1 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

                            Console.WriteLine("{0,5:#} ms", t1 - t5);
                            t5 = t1;
                            if (p.mi < 6)
                            {
                                // Adds a bit to the dot mask for levels below 6, halving how often
                                // dots appear.
                                p.dotter = (p.dotter << 1) | 1;
                            }
                        }

                        // Turns the summed errors into reliabilities in the top level's third
                        // slots.
                        MergeAndConvertErrorsToReliability(ref tmi, ref p.tsizes, p.mipcount, topmiplevel);

                        t2 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                    }


                    // GENERATING UPNG

                    // modes 1, 3 and 6
                    if (p.options.mode == 1 || p.options.mode == 3 || p.options.mode == 6)
                    {
                        // Warp: each output pixel copies the pixel at its own position plus the
                        // level-0 offset, clamped to the image edges.
                        int lx, ly;
                        lx = tpngi.Width;
                        ly = tpngi.Height;

                        Rectangle r = new Rectangle(0, 0, lx, ly);
                        returni = new Bitmap(lx, ly, input.PixelFormat);
                        BitmapData outputt = tpngi.LockBits(r, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                        BitmapData outputr = returni.LockBits(r, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        unsafe
                        {
                            int* pt = null, outputtmap = (int*)outputt.Scan0, outputrmap = (int*)outputr.Scan0;
                            int[] arr = tmi[0];
                            dx = 0;
                            for (int y = 0; y < ly; ++y)
                            {
                                for (int x = 0; x < lx; ++x)
                                {
                                    // outputs: translated from UPNG to PNG
                                    int xc = x + arr[dx++];
                                    dy = y + arr[dx++];
                                    if (xc < 0)
                                    {
                                        xc = 0;
                                    }
                                    else if (xc >= lx)
                                    {
                                        xc = lx - 1;
                                    }
                                    if (dy < 0)
                                    {
                                        dy = 0;
                                    }
                                    else if (dy >= ly)
                                    {
                                        dy = ly - 1;
                                    }
                                    int mindex = xc + dy * lx;
                                    pt = outputtmap + mindex;
                                    *outputrmap++ = *pt;

                                    if (embedde)
                                    {
                                        // After the increment, outputrmap points past the pixel
                                        // just written, so one byte back is its alpha. The source
                                        // alpha is scaled by reliability: alpha 255 with
                                        // reliability 128 gives 128.
                                        byte* rmap = (byte*)pt + 3;
                                        byte* smap = (byte*)outputrmap - 1;
                                        int alphaval = *rmap;
                                        // Third slot of the cell: the merged reliability, or in
                                        // mode 3 the alpha stored in the map.
                                        int reliability = arr[dx];

                                        alphaval = alphaval * reliability / 255;
                                        *smap = (byte)alphaval;
                                    }
                                    dx++;
                                }
                            }
                        }

                        returni.UnlockBits(outputr);
                        tpngi.UnlockBits(outputt);
                        t2 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                        returni.Save(fname6, ImageFormat.Png);
                    }
                    else if (p.options.mode == 0 || p.options.mode == 2 || p.options.mode == 7)
                    {
                        // Modes 0, 2 and 7 save the top searched level as a packed map at output
                        // size.
                        if (tmi[topmiplevel] != null)
                        {
                            SaveUPNG(ref tmi[topmiplevel], p.tsizes[topmiplevel].Width, p.tsizes[topmiplevel].Height, fname6, hx, hy);
                        }
                    }
                    else
                    {
                        // convert
                        int[] o = new int[wx * wy * tdim];
                        // Mode 5 composes the two maps. The offset at p is tint at p plus the
                        // first map's offset at p + tint(p), clamped to the image. Reliabilities
                        // combine as (a + b + a*b/127) >> 2, so 255 and 255 give 255, and 100 and
                        // 100 give 69.
                        int[] trns;
                        trns = tmi[0];
                        dx = 0;
                        for (int y = 0; y < wy; ++y)
                        {
                            for (int x = 0; x < wx; ++x)
                            {
                                int mova = tint[dx];
                                int movb = tint[dx + 1];
                                int xc = x + mova;
                                dy = y + movb;
                                // An offset that points outside the image reads its edge pixel.
                                if (xc < 0)
                                {
                                    xc = 0;
                                }
                                else if (xc >= wx)
                                {
                                    xc = wx - 1;
                                }
                                if (dy < 0)
                                {
                                    dy = 0;
                                }
                                else if (dy >= wy)
                                {
                                    dy = wy - 1;
                                }
                                int ind = (xc + dy * wx) * tdim;
                                // The left element access, including its dx++, is evaluated before
                                // the right side, so dx - 1 names the slot being written.
                                o[dx++] = tint[dx - 1] + trns[ind];
                                ind++;
                                o[dx++] = tint[dx - 1] + trns[ind];
                                ind++;
                                o[dx++] = (tint[dx - 1] + trns[ind] + tint[dx - 1] * trns[ind] / 127) >> 2;
                            }
                        }

                        t2 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                        SaveUPNG(ref o, wx, wy, fname6, wx, wy);
                    }
                }
                catch (System.ArgumentException err)
                {
                    // Only ArgumentException is handled here; the run then still prints its
                    // timings and returns 0.
                    Console.WriteLine("Error opening input file.\n\n" + err);
                    Console.WriteLine(err.GetType().Name);
                }
            }
            DateTime eTime = DateTime.Now;
            t1 = eTime.Ticks / TimeSpan.TicksPerMillisecond;
            // The phase times come from marks set along the way.
            Console.WriteLine("\nLoading:\t{0,5:#} ms", t3 - t0);
            Console.WriteLine("Preparation:\t{0,5:#} ms", t4 - t3);
            Console.WriteLine("Calculation:\t{0,5:#} ms", t2 - t4);
            Console.WriteLine("Saving:\t\t{0,5:#} ms", t1 - t2);
            Console.WriteLine("Duration:\t{0,5:#} ms", t1 - t0);
            Console.WriteLine("\nDone.");

            if (fWaitForKeyPress == true)
            {
                Console.ReadKey();
            }
            return returnvalue;
        }


        // helper ..: doesnt need access to class internals
        internal static unsafe void TPNG_Decompress(ref Bitmap tpngi, ref int[] trans)
        {
            // Unpacks each 32-bit pixel written by SaveUPNG into three ints: bits 12-23 and 0-11
            // as signed 12-bit x and y offsets, and the top byte as the third value. trans must
            // hold width*height*3 ints.
            int lx = tpngi.Width;
            int ly = tpngi.Height;
            Rectangle r = new Rectangle(0, 0, lx, ly);

            BitmapData outputt = tpngi.LockBits(r, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int* tpixels = (int*)outputt.Scan0;
            int dx = 0;
            for (int y = 0; y < ly; y++)
            {
                for (int x = 0; x < lx; x++)
                {
                    int ch = *tpixels++;
                    byte a = (byte)((ch >> 24) & 0xff);
                    // A left shift by 8 followed by an arithmetic right shift by 20 keeps bits
                    // 12-23 along with their sign.
                    int g1 = ch << 8;
                    g1 >>= 8 + 12; // sign extend 12 bits
                    int b1 = ch << 20;
                    b1 >>= 20;

                    trans[dx++] = g1;
                    trans[dx++] = b1;
                    trans[dx++] = a;
                }
            }
            tpngi.UnlockBits(outputt);
        }

    } // class Program

} // pngfrank
