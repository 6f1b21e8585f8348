/*
 * Runs the PNG-frank3.exe helper as a separate process on frames built in a fresh temporary
 * folder, then reads back the bitmaps it writes. xUnit makes a new instance for each test, so the
 * constructor writes the frames and masks once per test and Dispose deletes the folder afterwards.
 * Run starts the helper and collects its output. Frank wraps Run and fails the test on any error.
 * The tests decode the x offsets packed into map pixels, or measure how far a warped mask edge
 * moved, and compare the result with the known 3 px step of the disc per frame.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;

namespace Tinterr.Tests
{
    /// <summary>
    /// PNG-frank3.exe run as its users run it, on frames 0, 1 and 2 of the moving disc. The disc
    /// is centred at x = 40 + 3 * frame, y = 48.
    /// </summary>
    public class FrankTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance. Every relative file name passed to the helper is resolved
        /// against it, because Run uses it as the working directory.
        /// </summary>
        readonly string dir = Frames.TempDir();

        public FrankTests()
        {
            for (int i = 0; i < 3; i++)
            {
                // f0..f2 are the gray frames the motion is computed from. half0..half2 are
                // Frames.Mask outputs in red, which no test here reads back.
                Frames.Save(Frames.Gray(i), Path.Combine(dir, "f" + i + ".png"));
                Frames.Save(Frames.Mask(i, Color.Red), Path.Combine(dir, "half" + i + ".png"));
            }
            // A full-size mask of the disc in frame 0.
            Bitmap mask = new Bitmap(Frames.Width, Frames.Height);
            // The 40 x 40 ellipse at (20, 28) is centred on (40, 48), which is where the frame-0
            // disc is. Its right edge on row 48 is the baseline for the warp tests.
            using (var g = Graphics.FromImage(mask))
                g.FillEllipse(Brushes.Red, 20, 28, 40, 40);
            Frames.Save(mask, Path.Combine(dir, "mask0.png"));
        }

        public void Dispose()
        {
            // The recursive delete also removes every output the helper wrote.
            Directory.Delete(dir, true);
        }

        internal static int Run(string workdir, out string output, params string[] args)
        {
            // Arguments are joined with single spaces and not quoted, so every file name used with
            // Run must be free of spaces.
            using (Process process = WindowTests.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PNG-frank3.exe"), string.Join(" ", args), workdir))
            {
                // Stderr is drained asynchronously and thrown away. Reading the two redirected
                // streams one after the other could deadlock if the helper filled the stderr pipe
                // while this side waited on stdout.
                process.StandardError.ReadToEndAsync();
                // Stdout is read to the end before WaitForExit, so a helper that writes a lot
                // cannot block on a full pipe.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        int Frank(params string[] args)
        {
            string output;
            int code = Run(dir, out output, args);
            // The helper's output becomes the failure message, so a failing test shows what the
            // helper printed.
            Assert.True(code == 0, output);
            // F8 shows that a missing input prints this text, and no test relies on its exit code.
            // Checking the text catches that failure even if the exit code is 0.
            Assert.DoesNotContain("Error opening", output);
            return code;
        }

        Bitmap Load(string name)
        {
            // The file is copied into a new Bitmap and the file-backed one is disposed. GDI+ keeps
            // a file locked while a Bitmap made from it is alive, and that lock would block
            // overwriting the file or deleting the folder.
            using (var b = new Bitmap(Path.Combine(dir, name)))
                return new Bitmap(b);
        }

        /// <summary>The x offset of a map pixel: bits 12..23, a signed 12-bit number.</summary>
        static int OffsetX(Bitmap map, int x, int y)
        {
            // Shifting by 12 and masking with 4095 keeps bits 12..23 and drops the alpha. A pixel
            // of 255 << 24 | 8 << 12 gives 8. A field of 4095 is read as 4095 - 4096 = -1.
            int v = (map.GetPixel(x, y).ToArgb() >> 12) & 4095;
            return v >= 2048 ? v - 4096 : v;
        }

        static int RightEdge(Bitmap b)
        {
            // Row 48 passes through every disc centre. Element 1 of the span of opaque, mostly red
            // pixels is the right edge that the warp tests compare.
            return Frames.Span(b, 48, c => c.A > 128 && c.R > 128)[1];
        }

        [Fact]
        public void F1_MapPointsBackAlongTheMovement()
        {
            Frank("f0.png", "f1.png", "map.upng");
            Bitmap map = Load("map.upng");
            // Without flags the map has the full 128 x 96 frame size.
            Assert.Equal(new Size(128, 96), map.Size);
            // Inside the disc of frame 1 the pixels come from the left, where the disc was.
            Assert.True(OffsetX(map, 43, 48) < 0);
            // The map's alpha is its reliability, so it must be above 0 at the disc.
            Assert.True(map.GetPixel(43, 48).A > 0);

            // F with I halves the map; M and T run on the same frames.
            Frank("f0.png", "f1.png", "small.upng", "FIMT");
            // 128 x 96 halves to 64 x 48.
            Assert.Equal(new Size(64, 48), Load("small.upng").Size);

            // F alone leaves the finest level unsearched: the reliability is that of the levels
            // searched, as in the halved map.
            Frank("f0.png", "f1.png", "fast.upng", "F");
            Frank("f0.png", "f1.png", "fasthalf.upng", "FI");
            Bitmap fast = Load("fast.upng"), half = Load("fasthalf.upng");
            // Each half-map pixel (x, y) is compared with the full-size pixel (2x, 2y). The
            // reliabilities must agree at every sampled point of the finest searched level.
            for (int y = 0; y < half.Height; y++)
                for (int x = 0; x < half.Width; x++)
                    Assert.Equal(half.GetPixel(x, y).A, fast.GetPixel(2 * x, 2 * y).A);
        }

        [Fact]
        public void F2_DepthMapsGiveTheSameMap()
        {
            // Four inputs are the two frames followed by two depth maps; here the frames
            // themselves serve as the depth maps.
            Frank("f0.png", "f1.png", "f0.png", "f1.png", "map.upng");
            Assert.True(OffsetX(Load("map.upng"), 43, 48) < 0);
        }

        [Fact]
        public void F3_MaskWarpedByMapAndAlphaByReliability()
        {
            Frank("f0.png", "f1.png", "map.upng");
            // A map followed by an image applies the map to the image. The frame-0 mask should
            // move to where the disc is in frame 1, which is 3 px to the right.
            Frank("map.upng", "mask0.png", "out.png");
            Assert.Equal(RightEdge(Load("mask0.png")) + 3, RightEdge(Load("out.png")));

            // With A the alpha of each pixel is the warped alpha times the reliability / 255.
            Frank("map.upng", "mask0.png", "outa.png", "A");
            Bitmap map = Load("map.upng"), warped = Load("out.png"), outa = Load("outa.png");
            int scaled = 0;
            for (int x = 0; x < Frames.Width; x++)
            {
                // Integer division truncates: a warped alpha of 255 with a reliability of 128
                // gives 255 * 128 / 255 = 128.
                int expected = warped.GetPixel(x, 48).A * map.GetPixel(x, 48).A / 255;
                Assert.Equal(expected, outa.GetPixel(x, 48).A);
                // Only alphas strictly between 0 and 255 prove that scaling happened. A result
                // made only of 0 and 255 would match the formula trivially.
                if (expected > 0 && expected < 255) scaled++;
            }
            // At least one pixel must have been scaled, so the loop above checked more than
            // trivial values.
            Assert.True(scaled > 0);
        }

        [Fact]
        public void F4_ChainedMapsAddTheMovements()
        {
            Frank("f0.png", "f1.png", "m01.upng");
            Frank("f1.png", "f2.png", "m12.upng");
            // Two maps as inputs give their composition. The moves from frame 0 to 1 and from
            // frame 1 to 2 add up to 3 + 3 = 6 px.
            Frank("m01.upng", "m12.upng", "m02.upng");
            Frank("m02.upng", "mask0.png", "out.png");
            Assert.Equal(RightEdge(Load("mask0.png")) + 6, RightEdge(Load("out.png")));

            // A pan: every pixel comes from 8 px to the right. Chained, the right edge reads the
            // offset of the last column.
            Bitmap pan = new Bitmap(Frames.Width, Frames.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            for (int y = 0; y < Frames.Height; y++)
                for (int x = 0; x < Frames.Width; x++)
                    pan.SetPixel(x, y, Color.FromArgb(255 << 24 | 8 << 12));
            Frames.Save(pan, Path.Combine(dir, "pan.upng"));
            Frank("pan.upng", "pan.upng", "pan2.upng");
            Bitmap chained = Load("pan2.upng");
            // The pan chained with itself gives 8 + 8 = 16 at the top-left corner as well as at
            // the bottom-right one.
            Assert.Equal(16, OffsetX(chained, 0, 0));
            Assert.Equal(16, OffsetX(chained, Frames.Width - 1, Frames.Height - 1));
        }

        [Fact]
        public void F5_MorphWarpedByComputedMap()
        {
            // Frames plus a mask in one run compute the map and warp the mask by it, with the same
            // +3 px result as F3.
            Frank("f0.png", "f1.png", "mask0.png", "out.png");
            Assert.Equal(RightEdge(Load("mask0.png")) + 3, RightEdge(Load("out.png")));
        }

        [Fact]
        public void F6_MorphWarpedWithDepthMaps()
        {
            // Six arguments are two frames, two depth maps, the mask and the output.
            Frank("f0.png", "f1.png", "f0.png", "f1.png", "mask0.png", "out.png");
            Assert.Equal(RightEdge(Load("mask0.png")) + 3, RightEdge(Load("out.png")));
        }

        [Fact]
        public void F7_TwoFramesToPngWritesTheMap()
        {
            Frank("f0.png", "f1.png", "out.png");
            // With two frames and a .png output the helper writes the map itself, which still
            // carries the negative offset at the frame-1 disc.
            Assert.True(OffsetX(Load("out.png"), 43, 48) < 0);
        }

        [Fact]
        public void F8_ErrorsPrintTheirMessage()
        {
            string output;
            // Only the low byte of the exit code is compared, so -1 and 255 both count as 255. A
            // single argument is rejected with the usage text.
            Assert.Equal(255, Run(dir, out output, "f0.png") & 255);
            Assert.Contains("Usage:", output);
            Assert.Equal(255, Run(dir, out output, "f0.png", "out.png") & 255);
            Assert.Contains("This mode is not supported.", output);
            // Here the exit code is not checked; only the message and the absence of an output
            // file are.
            Run(dir, out output, "missing.png", "f1.png", "out.png");
            Assert.Contains("Error opening input file.", output);
            // A failed open must not leave a partial output file behind.
            Assert.False(File.Exists(Path.Combine(dir, "out.png")));
        }
    }
}
