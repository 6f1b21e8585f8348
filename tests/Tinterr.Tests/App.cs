using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tinterr.Tests
{
    /// <summary>
    /// The real Form_app on a project folder of six frames (000001 to 000006): keyframe masks on
    /// frames 1 and 6 (a red disc), a partial mask (a green square) on frame 3. It is driven as
    /// the user drives it, through its own key, mouse and control handlers, which are private, so
    /// they are reached by name.
    /// </summary>
    class App : IDisposable
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public readonly string Dir;
        public Form_app Form;
        Work work;

        public App(string dir = null, bool start = true)
        {
            Dir = dir ?? MakeProject();
            if (start)
                Start();
        }

        public static string MakeProject()
        {
            string dir = Frames.TempDir();
            for (int i = 1; i <= 6; i++)
                Frames.Save(Frames.Gray(i), Path.Combine(dir, "3-denoise", Name(i) + ".png"));
            Frames.Save(Frames.Mask(1, Color.Red), Path.Combine(dir, "5-master", "000001-2.png"));
            Frames.Save(Frames.Mask(6, Color.Red), Path.Combine(dir, "5-master", "000006-2.png"));
            Bitmap partial = new Bitmap(64, 48);
            using (Graphics g = Graphics.FromImage(partial))
                g.FillRectangle(Brushes.Lime, 4, 4, 8, 8);
            Frames.Save(partial, Path.Combine(dir, "5-master", "000003p-2.png"));
            // No depth maps here, so the project says so.
            File.WriteAllText(Path.Combine(dir, "tinterr-cfg.xml"),
                "<?xml version=\"1.0\"?><Configuration><usedepth>0</usedepth></Configuration>");
            return dir;
        }

        public static string Name(int frame)
        {
            return frame.ToString("000000");
        }

        public string PathOf(params string[] parts)
        {
            return Path.Combine(Dir, Path.Combine(parts));
        }

        public void Start()
        {
            Directory.SetCurrentDirectory(Dir);
            Form = new Form_app();
            work = new Work(SynchronizationContext.Current);
            SynchronizationContext.SetSynchronizationContext(work);
            Form.Show();
            Pump(300);
            WaitIdle();
        }

        /// <summary>Closes the window as the user does, which runs the exit (Dispose).</summary>
        public void Close()
        {
            WaitIdle();
            Form.Close();
            Pump(100);
        }

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
                Close();
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Waits until the frame's morphs are loaded and no helper is at work: every worker the
        /// window started has ended and its completion has run. A change on the frame in view
        /// starts the helpers again while the slots still count as ready from before, so the
        /// first completion already clears frame_in_progress.
        /// </summary>
        public void WaitIdle()
        {
            WaitFor(() => work.Idle && !Get<bool>("frame_in_progress"));
            Pump(200);
        }

        /// <summary>
        /// The window thread's synchronization context, which counts the operations begun on it
        /// (the window's BackgroundWorkers) and the completions they post, until each has run.
        /// </summary>
        class Work : SynchronizationContext
        {
            readonly SynchronizationContext window;
            int open;

            public Work(SynchronizationContext window)
            {
                this.window = window;
            }

            public bool Idle
            {
                get { return Volatile.Read(ref open) == 0; }
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref open);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref open);
            }

            public override void Post(SendOrPostCallback callback, object state)
            {
                Interlocked.Increment(ref open);
                window.Post(s =>
                {
                    try
                    {
                        callback(s);
                    }
                    finally
                    {
                        Interlocked.Decrement(ref open);
                    }
                }, state);
            }

            public override void Send(SendOrPostCallback callback, object state)
            {
                window.Send(callback, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        public T Get<T>(string name)
        {
            return (T)Member(name);
        }

        public object Member(string name)
        {
            FieldInfo field = typeof(Form_app).GetField(name, All);
            return field.GetValue(Form);
        }

        public void Set(string name, object value)
        {
            typeof(Form_app).GetField(name, All).SetValue(Form, value);
        }

        public object Call(string name, params object[] args)
        {
            foreach (MethodInfo m in typeof(Form_app).GetMethods(All))
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    try
                    {
                        return m.Invoke(Form, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            throw new MissingMethodException(name);
        }

        public T Control<T>(string name) where T : Control
        {
            return Get<T>(name);
        }

        public int Position
        {
            get { return Get<int>("position"); }
        }

        public Bitmap MaskLocal
        {
            get { return Get<Bitmap>("bitmap_masklocal"); }
        }

        /// <summary>A key as the window gets it: through ProcessCmdKey.</summary>
        public void Key(Keys keys)
        {
            var method = typeof(Form_app).GetMethod("ProcessCmdKey", All);
            object[] args = { new Message(), keys };
            try
            {
                method.Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            Pump(50);
        }

        /// <summary>
        /// Display point of a mask pixel: the picture is shown at zoom 1 and mask ratio 2.
        /// </summary>
        static Point Display(int mx, int my)
        {
            return new Point(mx * 2 + 1, my * 2);
        }

        public void Mouse(string handler, Point p, MouseButtons buttons = MouseButtons.Left)
        {
            Call(handler, Control<PictureBox>("pictureBox"), new MouseEventArgs(buttons, 1, p.X, p.Y, 0));
        }

        /// <summary>A click on a mask pixel with the current tool.</summary>
        public void Click(int mx, int my)
        {
            Mouse("pictureBox_MouseDown", Display(mx, my));
            Mouse("pictureBox_MouseUp", Display(mx, my));
            // Two clicks within half a second count as a double click.
            Pump(600);
        }

        /// <summary>
        /// A double click on a mask pixel, in the order the window gets it: down, up, down, the
        /// double click, up.
        /// </summary>
        public void DoubleClick(int mx, int my)
        {
            Point p = Display(mx, my);
            Mouse("pictureBox_MouseDown", p);
            Mouse("pictureBox_MouseUp", p);
            Mouse("pictureBox_MouseDown", p);
            Call("pictureBox_DoubleClick", Control<PictureBox>("pictureBox"), new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
            Mouse("pictureBox_MouseUp", p);
            Pump(600);
        }

        /// <summary>A drag with the left button from one mask pixel to another.</summary>
        public void Drag(int mx1, int my1, int mx2, int my2)
        {
            Mouse("pictureBox_MouseDown", Display(mx1, my1));
            for (int i = 1; i <= 4; i++)
                Mouse("pictureBox_MouseMove", Display(mx1 + (mx2 - mx1) * i / 4, my1 + (my2 - my1) * i / 4));
            Mouse("pictureBox_MouseUp", Display(mx2, my2));
            Pump(600);
        }

        /// <summary>
        /// Runs an action that opens modal dialogs, and acts on each dialog once it is shown.
        /// </summary>
        public static void WithDialog(Action open, Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            var seen = new System.Collections.Generic.List<Form>();
            Exception failure = null;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal && form.Visible && !seen.Contains(form))
                    {
                        seen.Add(form);
                        try
                        {
                            act(form);
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                            form.DialogResult = DialogResult.Cancel;
                        }
                        return;
                    }
                }
            };
            timer.Start();
            open();
            timer.Stop();
            timer.Dispose();
            if (failure != null)
                throw failure;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static bool Same(Color a, Color b)
        {
            return a.ToArgb() == b.ToArgb();
        }
    }
}
