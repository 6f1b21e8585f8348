using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Tinterr.Tests
{
    /// <summary>
    /// Small test frames: a bright disc on a dark ground that moves 3 px to the right from one
    /// frame to the next, two gray bars that stay, and masks drawn at half size (mask ratio 2).
    /// </summary>
    static class Frames
    {
        public const int Width = 128, Height = 96;

        public static Bitmap Gray(int frame)
        {
            var bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.FromArgb(48, 48, 48));
                // Two bars of one gray, apart from each other.
                g.FillRectangle(new SolidBrush(Color.FromArgb(112, 112, 112)), 90, 10, 30, 20);
                g.FillRectangle(new SolidBrush(Color.FromArgb(112, 112, 112)), 90, 70, 30, 16);
                g.FillEllipse(new SolidBrush(Color.FromArgb(208, 208, 208)), 20 + 3 * frame, 28, 40, 40);
            }
            return bitmap;
        }

        /// <summary>A mask (half size) covering the disc of the given frame with one colour.</summary>
        public static Bitmap Mask(int frame, Color colour)
        {
            var bitmap = new Bitmap(Width / 2, Height / 2, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(bitmap))
                g.FillEllipse(new SolidBrush(colour), (20 + 3 * frame) / 2, 14, 20, 20);
            return bitmap;
        }

        public static void Save(Bitmap bitmap, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            bitmap.Save(path, ImageFormat.Png);
            bitmap.Dispose();
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tinterr-test-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The leftmost and rightmost column on row y whose pixel passes the test.</summary>
        public static int[] Span(Bitmap bitmap, int y, System.Func<Color, bool> test)
        {
            int left = -1, right = -1;
            for (int x = 0; x < bitmap.Width; x++)
                if (test(bitmap.GetPixel(x, y)))
                {
                    if (left < 0) left = x;
                    right = x;
                }
            return new[] { left, right };
        }
    }
}
