/*
 * Runs each window scenario as a separate child process of the test build and passes it only if
 * the child exits with code 0; one more test runs the main program from the command line and
 * checks the files it writes. Scenario names the job through the TINTERR_SCENARIO environment
 * variable, which the child started by Start inherits. It then gathers the child's standard output
 * and error into one buffer that becomes the failure message. Start serves both paths and, off
 * Windows, runs the executable through mono.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Tinterr.Tests
{
    /// <summary>
    /// Each window job runs in a process of its own (Driver), under the display the tests are
    /// run with.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// The build output folder: both executables are looked up here, and scenarios also run in
        /// it as their working directory.
        /// </summary>
        static string Folder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>Starts a program of the build as its users start it (with Mono where it is not Windows).</summary>
        internal static Process Start(string exe, string args, string workdir)
        {
            var info = new ProcessStartInfo();
            // Off Win32NT the executable becomes mono's first argument, quoted so a path with
            // spaces stays one argument: exe "/a b/T.exe" with args "x" gives mono "\"/a b/T.exe\"
            // x".
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            info.FileName = windows ? exe : "mono";
            info.Arguments = (windows ? "" : "\"" + exe + "\" ") + args;
            info.WorkingDirectory = workdir;
            // Redirecting the streams below requires UseShellExecute to be false; the child also
            // inherits this process's environment variables.
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            return Process.Start(info);
        }

        static void Scenario(string name)
        {
            // Set before Start so the child inherits it; it stays set in this process until the
            // next scenario overwrites it.
            Environment.SetEnvironmentVariable("TINTERR_SCENARIO", name);
            var output = new StringBuilder();
            // One signal per stream: a handler receives null Data when its stream closes, so
            // reaching zero means both streams have been read to the end.
            var closed = new CountdownEvent(2);
            using (Process process = Start(Path.Combine(Folder, "Tinterr.Tests.exe"), "", Folder))
            {
                // One handler serves both streams, which can fire on different threads, hence the
                // lock around the shared builder.
                DataReceivedEventHandler read = (sender, e) =>
                {
                    if (e.Data == null)
                        closed.Signal();
                    else
                        lock (output)
                            output.AppendLine(e.Data);
                };
                process.OutputDataReceived += read;
                process.ErrorDataReceived += read;
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // A scenario that hangs (a dialog left open) is ended after five minutes.
                bool ended = process.WaitForExit(300000);
                if (!ended)
                    process.Kill();
                // Helpers that outlive a killed scenario keep its output open: ten seconds more.
                closed.Wait(10000);
                // The lock keeps late output from changing the buffer while the message is built;
                // && reads ExitCode only when the process ended within the wait.
                lock (output)
                    Assert.True(ended && process.ExitCode == 0, (ended ? "" : name + " did not end; it printed:\n") + output);
            }
        }

        /// <summary>
        /// Each fact passes its own method name, which is the text the child receives as its
        /// scenario.
        /// </summary>
        [Fact] public void T1_Start() { Scenario("T1_Start"); }
        [Fact] public void T2_Navigate() { Scenario("T2_Navigate"); }
        [Fact] public void T3_Brush() { Scenario("T3_Brush"); }
        [Fact] public void T4_FillAndSeparate() { Scenario("T4_FillAndSeparate"); }
        [Fact] public void T5_Palette() { Scenario("T5_Palette"); }
        [Fact] public void T6_SaveAndUndo() { Scenario("T6_SaveAndUndo"); }
        [Fact] public void T7_View() { Scenario("T7_View"); }
        [Fact] public void T8_FrameType() { Scenario("T8_FrameType"); }
        [Fact] public void T9_Morph() { Scenario("T9_Morph"); }
        [Fact] public void T10_RenderStopsOnEscape() { Scenario("T10_RenderStopsOnEscape"); }
        [Fact] public void T11_Dissolve() { Scenario("T11_Dissolve"); }
        [Fact] public void T12_Adjust() { Scenario("T12_Adjust"); }
        [Fact] public void T13_Clipboard() { Scenario("T13_Clipboard"); }
        [Fact] public void T14_Move() { Scenario("T14_Move"); }
        [Fact] public void T15_Settings() { Scenario("T15_Settings"); }
        [Fact] public void T16_Logs() { Scenario("T16_Logs"); }
        [Fact] public void T17_FindByError() { Scenario("T17_FindByError"); }
        [Fact] public void T18_Diagnostics() { Scenario("T18_Diagnostics"); }
        [Fact] public void T19_Exit() { Scenario("T19_Exit"); }

        [Fact]
        public void T10_RenderForwardFromTheCommandLine()
        {
            string dir = App.MakeProject();
            // The default configuration, which asks for the depth maps this project lacks.
            File.Delete(Path.Combine(dir, "tinterr-cfg.xml"));
            using (Process process = Start(Path.Combine(Folder, "Tinterr.exe"), "fi", dir))
            {
                // Both streams are drained without being awaited, so the child cannot block on a
                // full pipe while WaitForExit waits.
                process.StandardOutput.ReadToEndAsync();
                process.StandardError.ReadToEndAsync();
                Assert.True(process.WaitForExit(300000), "the render did not end");
            }
            // Every frame is coloured on its disc, with the argument given.
            for (int i = 1; i <= 6; i++)
                using (var frame = new System.Drawing.Bitmap(Path.Combine(dir, "8-colored", App.Name(i) + ".png")))
                {
                    // One pixel per frame, 3 pixels further right each time: frame 1 at (43, 48),
                    // frame 6 at (58, 48). Red must exceed green by more than 40.
                    var disc = frame.GetPixel(40 + 3 * i, 48);
                    Assert.True(disc.R > disc.G + 40, App.Name(i) + " " + disc);
                }
            Assert.True(File.Exists(Path.Combine(dir, "4-translations", "000004-000001-fi.upng")));
        }
    }
}
