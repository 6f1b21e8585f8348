/*
 * Drives the Tinterr main window through the App helper, one public method per scenario. Each
 * scenario presses keys, clicks in mask coordinates, calls private handlers and reads or sets
 * private members by name, then checks mask pixels, frame types and files in the numbered project
 * folders. App.WithDialog runs an action and hands any dialog it opens to a callback, which sets
 * the dialog result or closes it. Every window is opened in a using block, and several scenarios
 * call WaitIdle after moving to another frame.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tinterr.Tests
{
    /// <summary>
    /// The window jobs of JOBS.md, each run by Driver in a process of its own (see WindowTests).
    /// Frame n (1..6) is at position n-1; its disc is centred at x = 40 + 3n, y = 48, in the mask
    /// at (20 + 1.5n, 24). The gray bars are at mask x 45..59, y 5..14 and y 35..42.
    /// </summary>
    static class Scenarios
    {
        /// <summary>
        /// Pure opaque blue, kept apart from Color.Blue so that comparisons go through App.Same
        /// with exact channel values.
        /// </summary>
        static readonly Color Blue = Color.FromArgb(255, 0, 0, 255);

        static bool Painted(Bitmap mask, int x, int y, Color colour)
        {
            // The comparison itself, including any tolerance, is left to App.Same.
            return App.Same(mask.GetPixel(x, y), colour);
        }

        /// <summary>
        /// A message as Mono's DoEvents brings it: straight to the window procedure of the control
        /// that has the focus, not through ProcessCmdKey.
        /// </summary>
        static void Send(Control control, int msg, IntPtr wparam)
        {
            // The message targets the control's own handle, and lParam is zero.
            var message = Message.Create(control.Handle, msg, wparam, IntPtr.Zero);
            // WndProc is protected, so reflection is the only way to call it from outside. The
            // Message argument is boxed, so any change the procedure makes to it is not seen here.
            typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { message });
        }

        public static void T1_Start()
        {
            using (var app = new App())
            {
                // The gray file list is in frame order and named as App.Name gives the names for
                // 1..6.
                Assert.Equal(Enumerable.Range(1, 6).Select(App.Name), app.Get<string[]>("file_gray_array"));
                // keyframe, generated, partial, generated, generated, keyframe
                Assert.Equal(new[] { 0, 2, 1, 2, 2, 0 }, app.Get<int[]>("file_frametype_array"));
                Assert.True(app.Get<bool>("b_frank_exe_ready"));
                // Positions are zero-based, so 0 is frame 000001.
                Assert.Equal(0, app.Position);
                Assert.Equal("000001", app.Control<Label>("label_filename").Text);
                Assert.Same(app.Member("bitmap_coloured"), app.Control<PictureBox>("pictureBox").Image);
                Cursor[] cursors = app.Get<Cursor[]>("cursors");
                // Slots 210 and 211 are between the squares and the tool cursors.
                Assert.All(Enumerable.Range(1, 209).Concat(Enumerable.Range(212, 6)), i => Assert.NotNull(cursors[i]));
                // T2 treats label 16 as the frame after the current one, so labels 15..20 are
                // frames 1..6 at position 0. Their texts are joined and lower-cased, so the case
                // of the letters does not matter.
                Assert.Equal("kopook", string.Concat(app.Get<Label[]>("timelineitems").Skip(15).Take(6).Select(l => l.Text)).ToLower());
            }

            // No frames: the settings dialog opens, and Cancel closes the window.
            string empty = Frames.TempDir();
            // The empty folder has no frames to load, so startup goes straight to the settings
            // dialog.
            var none = new App(empty, false);
            string titles = "";
            // Every dialog opened during Start passes through this callback; its titles are
            // collected to prove that Settings appeared.
            App.WithDialog(none.Start, dialog =>
            {
                titles += dialog.Text + ";";
                // Its folders are not made yet: the clean-up has nothing to do.
                if (dialog.Text == "Settings")
                    App.Find<Button>(dialog, "button_cleanup4").PerformClick();
                // Cancel is set for each dialog, Settings included, after the clean-up button has
                // been tried.
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.Contains("Settings;", titles);
            // A disposed form shows that cancelling ended the window instead of leaving it open
            // with no frames.
            Assert.True(none.Form.IsDisposed);

            // Settings pointed at another project: its frames are loaded.
            string other = App.MakeProject();
            var chosen = new App(Frames.TempDir(), false);
            // OK on Settings leads to a file dialog. Picking the first denoised frame of the other
            // project points Tinterr at that project.
            App.WithDialog(chosen.Start, dialog =>
            {
                if (dialog.Text == "Settings")
                    App.Find<Button>(dialog, "btnOK").PerformClick();
                else
                    ChooseFile(dialog, Path.Combine(other, "3-denoise", "000001.png"));
            });
            // Start already ran inside WithDialog; the using block only makes sure this window is
            // closed after the check.
            using (chosen)
                Assert.Equal(new[] { 0, 2, 1, 2, 2, 0 }, chosen.Get<int[]>("file_frametype_array"));
        }

        public static void T2_Navigate()
        {
            using (var app = new App())
            {
                // Right moves one frame forward, from position 0 to 1.
                app.Key(Keys.Right);
                Assert.Equal(1, app.Position);
                app.WaitIdle();
                app.Key(Keys.Left);
                Assert.Equal(0, app.Position);
                app.Key(Keys.End);
                Assert.Equal(5, app.Position);
                app.Key(Keys.Home);
                Assert.Equal(0, app.Position);
                // From position 0 the next keyframe (type 0) is at position 5, the last frame.
                app.Key(Keys.Right | Keys.Shift);       // next keyframe
                Assert.Equal(5, app.Position);
                // Going back from position 5, the first partial keyframe (type 1) is at position
                // 2.
                app.Key(Keys.Left | Keys.Shift | Keys.Alt);     // previous partial keyframe
                Assert.Equal(2, app.Position);
                app.WaitIdle();
                app.Control<Button>("button_next").PerformClick();
                Assert.Equal(3, app.Position);
                app.WaitIdle();
                // The number box takes 1-based frame numbers: "5" goes to position 4.
                app.Control<TextBox>("textBox_number").Text = "5";
                Assert.Equal(4, app.Position);
                app.WaitIdle();
                // The timeline item right of the middle one is the next frame.
                app.Call("label_timelineitem_Click", app.Get<Label[]>("timelineitems")[16], EventArgs.Empty);
                Assert.Equal(5, app.Position);
                App.WithDialog(() => app.Key(Keys.L), list =>
                {
                    // The list dialog's first control is its list box: one line per frame, with
                    // the current frame selected.
                    var files = (ListBox)list.Controls[0];
                    Assert.Equal(6, files.Items.Count);
                    Assert.Equal(5, files.SelectedIndex);
                    // Frame 000003 is the partial frame, and its line is marked with a p.
                    Assert.Contains("p  000003", (string)files.Items[2]);
                    files.SelectedIndex = 1;
                    list.DialogResult = DialogResult.OK;
                });
                Assert.Equal(1, app.Position);
            }
        }

        public static void T3_Brush()
        {
            using (var app = new App())
            {
                Cursor[] cursors = app.Get<Cursor[]>("cursors");
                PictureBox picture = app.Control<PictureBox>("pictureBox");
                app.Call("SetActiveColor", Blue);
                // SetBrush(4) selects cursor slot 3.
                app.Call("SetBrush", 4);    // a radius of 2 mask pixels, shown 4 px wide on screen
                Assert.Same(cursors[3], picture.Cursor);

                // Click takes mask coordinates. A radius-2 dot at (50, 40) covers (52, 40) and
                // (50, 38) but not (53, 40).
                app.Click(50, 40);
                Bitmap mask = app.MaskLocal;
                Assert.True(Painted(mask, 50, 40, Blue) && Painted(mask, 52, 40, Blue) && Painted(mask, 50, 38, Blue));
                Assert.Equal(0, mask.GetPixel(53, 40).A);
                // (52, 42) is 2 px off on both axes, sqrt(8) ≈ 2.8 from the centre, so it is
                // outside the round brush but would be inside a square one.
                Assert.Equal(0, mask.GetPixel(52, 42).A);   // outside the disc

                app.Key(Keys.B | Keys.Shift);   // square
                // Shift+B switches to a square brush of the same size, whose cursor is in slot 106
                // + 2.
                Assert.Same(cursors[106 + 2], picture.Cursor);
                app.Click(50, 30);
                // (52, 32) is the corner (2, 2) away from the click; the square brush covers it,
                // unlike the round one.
                Assert.True(Painted(app.MaskLocal, 52, 32, Blue));

                // A double click draws a line from the last click.
                app.Click(40, 4);
                app.DoubleClick(60, 4);
                // (50, 4) lies halfway between the two clicks, so only the line can have painted
                // it.
                Assert.True(Painted(app.MaskLocal, 50, 4, Blue));

                app.Drag(36, 45, 60, 45);
                Assert.True(Painted(app.MaskLocal, 48, 45, Blue));
                // Row 42 is 3 rows from the stroke on row 45, which is more than the brush radius.
                Assert.Equal(0, app.MaskLocal.GetPixel(48, 42).A);

                // Nothing else changed: not the corner of the mask, nor the frame.
                Assert.Equal(0, app.MaskLocal.GetPixel(1, 1).A);
                // The gray frame keeps its value of 48 at (1, 1); painting only changes the mask.
                Assert.True(App.Same(Color.FromArgb(48, 48, 48), app.Get<Bitmap>("bitmap_gray").GetPixel(1, 1)));

                // The eraser, on the red disc: its first drag makes the keyframe partial and erases.
                app.Key(Keys.R);
                app.Drag(16, 20, 26, 20);
                // Frame 1 starts as a keyframe (0); the first erasing stroke turns it into a
                // partial keyframe (1).
                Assert.Equal(1, app.Get<int[]>("file_frametype_array")[0]);
                Assert.Equal(0, app.MaskLocal.GetPixel(21, 20).A);
                // Row 24 is 4 rows from the stroke, so the disc centre there is still fully
                // opaque.
                Assert.True(app.MaskLocal.GetPixel(21, 24).A == 255);
                app.Click(21, 24);
                Assert.Equal(0, app.MaskLocal.GetPixel(21, 24).A);
                // (26, 24) is 5 px from the click at (21, 24), so it is outside the eraser radius.
                Assert.Equal(255, app.MaskLocal.GetPixel(26, 24).A);

                // Alt+click picks the colour, on the bottom row too. Mouse down arms the pick when
                // the keyboard holds Alt, so it is armed here as that does.
                app.Key(Keys.B);
                // This paints blue at mask (10, 47), the bottom mask row.
                app.Click(10, 47);
                app.Call("SetActiveColor", Color.Yellow);
                app.Set("b_mousedown", true);
                app.Set("pickacolour", true);
                // Mouse takes picture coordinates. At zoom 1 and a mask ratio of 2, picture (21,
                // 95) maps to mask (10, 47), the blue dot, even though the active colour was set
                // to yellow just before.
                app.Mouse("pictureBox_MouseUp", new Point(21, Frames.Height - 1));
                Assert.True(App.Same(Blue, app.Control<Label>("label_colorfull").BackColor));

                // With the local and morphed layers hidden no mask is shown: no colour to pick.
                app.Control<CheckBox>("checkBox_viewMaskLocal").Checked = false;
                app.Control<CheckBox>("checkBox_viewMaskBlended").Checked = false;
                // With both mask layers hidden, the mixed mask is not built.
                Assert.Null(app.Member("bitmap_maskmix"));
                app.Set("b_mousedown", true);
                app.Set("pickacolour", true);
                // The pick finds no mask, so the colour stays the blue picked before.
                app.Mouse("pictureBox_MouseUp", new Point(21, 21));
                Assert.True(App.Same(Blue, app.Control<Label>("label_colorfull").BackColor));
            }
        }

        public static void T4_FillAndSeparate()
        {
            using (var app = new App())
            {
                app.Call("SetActiveColor", Blue);
                app.Key(Keys.F);
                // Index 0 of the source box makes the fill compare gray values.
                app.Control<ComboBox>("comboBox_toolsource").SelectedIndex = 0;     // gray
                app.Control<NumericUpDown>("numericUpDown_tolerance").Value = 0;
                app.Click(50, 8);
                Bitmap mask = app.MaskLocal;
                // Both corners of the bar, (45, 5) and (59, 14), are filled.
                Assert.True(Painted(mask, 45, 5, Blue) && Painted(mask, 59, 14, Blue));
                Assert.Equal(0, mask.GetPixel(44, 8).A);    // the gray edge stops the fill
                Assert.Equal(0, mask.GetPixel(50, 38).A);   // the other bar is apart

                app.Key(Keys.S);
                // After S the same click also colours the lower bar, which the fill could not
                // reach.
                app.Click(50, 8);
                Assert.True(Painted(app.MaskLocal, 50, 38, Blue));
                // The column left of the bar stays clear here as well.
                Assert.Equal(0, app.MaskLocal.GetPixel(44, 8).A);

                // A wider tolerance takes in the darker ground beside the bar, in part.
                app.Key(Keys.F);
                app.Call("SetActiveColor", Color.Yellow);
                app.Control<NumericUpDown>("numericUpDown_tolerance").Value = 40;
                app.Click(50, 8);
                Color ground = app.MaskLocal.GetPixel(44, 8);
                // At tolerance 40 the ground beside the bar gets yellow at partial alpha: red 255,
                // blue 0 and an alpha strictly between 0 and 255.
                Assert.True(ground.A > 0 && ground.A < 255 && ground.R == 255 && ground.B == 0);
            }
        }

        /// <summary>Types a file name into the file dialog and accepts it.</summary>
        static void ChooseFile(Form dialog, string path)
        {
            // The last drop-down combo box found in the dialog's control tree is taken as the
            // file-name box. Last throws if the dialog has none.
            var boxes = Descendants(dialog).OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown).ToList();
            // The dialog's AcceptButton must be a Button for this cast to work.
            boxes.Last().Text = path;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        /// <summary>
        /// Walks the control tree depth-first, yielding each control before its children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c))
                    yield return d;
            }
        }

        public static void T5_Palette()
        {
            using (var app = new App())
            {
                // The H box keeps the saturation and lightness of the colour: red turns blue.
                app.Call("SetActiveColor", Color.Red);
                NumericUpDown hue = app.Control<NumericUpDown>("numericUpDown_hue");
                // The box gets the focus before its value changes, as it would when a user edits
                // it.
                app.Form.ActiveControl = hue;
                hue.Value = 240;
                Color blue = app.Control<Label>("label_colorfull").BackColor;
                // A hue of 240 keeps full saturation and mid lightness, so the colour becomes (0,
                // 0, 255), which passes these checks.
                Assert.True(blue.R == 0 && blue.G == 0 && blue.B > 100, blue.ToString());

                Label[] palette = app.Get<Label[]>("palette");
                app.Control<TabControl>("tabControl_palette").SelectedIndex = 1;
                // The export button is on tab 1 of the palette tabs, so that tab is selected
                // first.
                app.Control<Button>("button_pal_export").PerformClick();
                string[] lines = File.ReadAllLines(app.PathOf("palette.txt"));
                Assert.StartsWith("Palette ", lines[0]);
                // The file has a "Palette " header line and 32 lines in all.
                Assert.Equal(32, lines.Length);
                // Each line is a colour in RRGGBB hex, a tab and a name. 804040 is (128, 64, 64),
                // the colour the imports below bring back.
                Assert.Equal("804040\tRed", lines[3]);

                // A left click loads a colour, a right click stores the active one.
                app.Call("label_paletteitem_MouseDown", palette[2], new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                // A left click on slot 2 loads the colour that slot already holds.
                Assert.True(App.Same(Color.FromArgb(80, 100, 150), app.Control<Label>("label_colorfull").BackColor));
                app.Call("SetActiveColor", Blue);
                app.Call("label_paletteitem_MouseDown", palette[1], new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                // A right click on slot 1 overwrites it with the active blue.
                Assert.True(App.Same(Blue, palette[1].BackColor));

                // Ctrl+P adds the colours of the exported file to the palette.
                App.WithDialog(() => app.Key(Keys.P | Keys.Control), dialog => ChooseFile(dialog, app.PathOf("palette.txt")));
                // Adding skips colours the palette holds: the red comes into the first free slot.
                Assert.True(App.Same(Color.FromArgb(128, 64, 64), palette[20].BackColor));
                app.Control<TabControl>("tabControl_palette").SelectedIndex = 1;
                // Importing over the palette replaces the slots with the file's entries, so slot 1
                // loses the blue stored above.
                App.WithDialog(() => app.Control<Button>("button_pal_import_over").PerformClick(), dialog => ChooseFile(dialog, app.PathOf("palette.txt")));
                Assert.True(App.Same(Color.FromArgb(128, 64, 64), palette[1].BackColor));
                // The entry name from the file becomes the slot's tooltip.
                Assert.Equal("Red", app.Get<ToolTip>("toolTip_quick").GetToolTip(palette[1]));
            }
        }

        public static void T6_SaveAndUndo()
        {
            using (var app = new App())
            {
                app.Call("SetActiveColor", Blue);
                app.Click(50, 40);
                // Ctrl+S writes the local mask of frame 1 to 5-master/000001-2.png and resets the
                // change counter to 0.
                app.Key(Keys.S | Keys.Control);
                using (var saved = new Bitmap(app.PathOf("5-master", "000001-2.png")))
                    Assert.True(Painted(saved, 50, 40, Blue));
                Assert.Equal(0, app.Get<int>("changes"));

                // A second save within the same second keeps a backup of its own, with no error.
                bool error = false;
                // With no changes left a second save would have nothing to do, so the counter is
                // set by hand to force one.
                app.Set("changes", 1);
                // Any dialog that appears counts as an error and is closed, so the scenario cannot
                // hang on it.
                App.WithDialog(() => app.Key(Keys.S | Keys.Control), box => { error = true; box.Close(); });
                Assert.False(error);
                // Two saves have now each left their own undo backup next to the master file.
                Assert.Equal(2, Directory.GetFiles(app.PathOf("5-master"), "000001-2.undo*").Length);

                app.Click(50, 20);
                Assert.True(Painted(app.MaskLocal, 50, 20, Blue));
                // Ctrl+Z removes only the last dot; the saved dot at (50, 40) stays.
                app.Key(Keys.Z | Keys.Control);
                Assert.Equal(0, app.MaskLocal.GetPixel(50, 20).A);
                Assert.True(Painted(app.MaskLocal, 50, 40, Blue));

                // Discard reloads the saved mask.
                app.Click(50, 20);
                // Shift+Escape throws away the unsaved dot at (50, 20).
                app.Key(Keys.Escape | Keys.Shift);
                Assert.Equal(0, app.MaskLocal.GetPixel(50, 20).A);

                // Moving on saves the change (autosave is on).
                app.Click(10, 10);
                // Leaving the frame triggers the autosave, and WaitIdle lets the frame change
                // finish before the file is read back.
                app.Key(Keys.Right);
                app.WaitIdle();
                using (var saved = new Bitmap(app.PathOf("5-master", "000001-2.png")))
                    Assert.True(Painted(saved, 10, 10, Blue));
            }
        }

        public static void T7_View()
        {
            using (var app = new App())
            {
                PictureBox picture = app.Control<PictureBox>("pictureBox");
                Bitmap coloured = app.Get<Bitmap>("bitmap_coloured");
                Assert.Same(coloured, picture.Image);
                // (43, 48) is the centre of the frame-1 disc; (5, 90) is ground with no mask on
                // it.
                Color disc = coloured.GetPixel(43, 48), ground = coloured.GetPixel(5, 90);
                Assert.True(disc.R > disc.G + 40, disc.ToString());
                Assert.True(ground.R <= ground.G, ground.ToString());     // no mask: no red

                // A black shadow colour has no tint of its own: the disc stays red.
                app.Control<Label>("label_shadowbox").BackColor = Color.Black;
                // The coloured bitmap is fetched again because changing the shadow colour can
                // replace the instance.
                coloured = app.Get<Bitmap>("bitmap_coloured");
                disc = coloured.GetPixel(43, 48);
                Assert.True(disc.R > disc.G + 40, disc.ToString());

                app.Key(Keys.X);    // gray layer off: the mask alone
                // With the gray layer off, the picture shows the mixed mask bitmap.
                Assert.Same(app.Member("bitmap_maskmix"), picture.Image);
                // The second X turns the gray layer back on, so the coloured bitmap returns after
                // the blur.
                app.Key(Keys.X);
                app.Key(Keys.U);    // blur the colour mask
                Assert.Equal(1, app.Control<ComboBox>("comboBox_blur").SelectedIndex);
                Assert.Same(app.Member("bitmap_coloured"), picture.Image);
                app.Key(Keys.Add);
                Assert.Equal("Zoom: 2", app.Control<Label>("label_zoom").Text);
                // Zoom 2 doubles the 128 px width to 256.
                Assert.Equal(256, picture.Width);

                // The wheel turned down over the picture while the picture panel has the focus.
                Cursor.Position = picture.PointToScreen(new Point(20, 20));
                // 0x20A is WM_MOUSEWHEEL. The high word of wParam holds the wheel delta, and -120
                // is one notch down, which raises the zoom from 2 to 3.
                Send(app.Control<Panel>("panel_picture"), 0x20A, (IntPtr)(-120 << 16));
                Assert.Equal("Zoom: 3", app.Control<Label>("label_zoom").Text);
            }
        }

        public static void T8_FrameType()
        {
            using (var app = new App())
            {
                app.Key(Keys.Right);
                app.WaitIdle();
                app.Key(Keys.K);
                // K turns frame 2 (position 1) from generated into a keyframe and writes its
                // master mask.
                Assert.Equal(0, app.Get<int[]>("file_frametype_array")[1]);
                Assert.True(File.Exists(app.PathOf("5-master", "000002-2.png")));

                // Shift+Delete turns the frame back into a generated one: its type returns to 2,
                // the master file is removed and the frame-type box follows.
                app.Key(Keys.Delete | Keys.Shift);
                app.WaitIdle();
                Assert.Equal(2, app.Get<int[]>("file_frametype_array")[1]);
                Assert.False(File.Exists(app.PathOf("5-master", "000002-2.png")));
                Assert.Equal(2, app.Control<ComboBox>("comboBox_frametype").SelectedIndex);
            }
        }

        public static void T9_Morph()
        {
            using (var app = new App())
            {
                // Frame 4 lies between keyframes 1 and 6.
                app.Control<TextBox>("textBox_number").Text = "4";
                app.WaitIdle();
                Assert.Equal("ttfi", app.Get<string>("tpngarg"));
                // Translation files are named frame-keyframe-arguments, one for each keyframe
                // around the frame.
                Assert.True(File.Exists(app.PathOf("4-translations", "000004-000001-ttfi.upng")));
                Assert.True(File.Exists(app.PathOf("4-translations", "000004-000006-ttfi.upng")));
                Assert.True(File.Exists(app.PathOf("6-mask", "000004-000001-ttfi.png")));
                // The disc of frame 4 gets the red of the keyframes around it.
                Color blended = app.Get<Bitmap>("bitmap_maskblended").GetPixel(26, 24);
                Assert.True(blended.R > 200 && blended.G < 60, blended.ToString());
                // Index 3 is frame 4. Its error per pixel is non-negative and is shown in the
                // label.
                Assert.True(app.Get<int[]>("file_errperpix_array")[3] >= 0);
                Assert.Equal(app.Get<int[]>("file_errperpix_array")[3].ToString(), app.Control<Label>("label_errperpixval").Text);

                // A setting that changes the translation arguments makes new ones.
                app.Key(Keys.M);
                app.WaitIdle();
                Assert.Equal("mttfi", app.Get<string>("tpngarg"));
                Assert.True(File.Exists(app.PathOf("6-mask", "000004-000001-mttfi.png")));
            }

            // The default configuration asks for depth maps, which this project lacks: the first
            // frame visited gets the morphs the helpers wrote.
            string dir = App.MakeProject();
            // Without the config file the defaults apply.
            File.Delete(Path.Combine(dir, "tinterr-cfg.xml"));
            using (var app = new App(dir))
            {
                app.Control<TextBox>("textBox_number").Text = "4";
                app.WaitIdle();
                Color blended = app.Get<Bitmap>("bitmap_maskblended").GetPixel(26, 24);
                Assert.True(blended.R > 200 && blended.G < 60, blended.ToString());
            }
        }

        public static void T10_RenderStopsOnEscape()
        {
            using (var app = new App())
            {
                // A WinForms timer ticks on the UI thread, so it can only fire while PerformClick
                // is still running if rendering pumps messages.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // The timer is stopped first so that Escape is sent exactly once.
                    timer.Stop();
                    // 0x100 is WM_KEYDOWN, and wParam carries the Escape key code.
                    Send(app.Control<Panel>("panel_picture"), 0x100, (IntPtr)Keys.Escape);
                };
                timer.Start();
                app.Control<Button>("button_render").PerformClick();
                // Render stopped at once: the position is still 0 and the last frame's coloured
                // output was never written.
                Assert.Equal(0, app.Position);
                Assert.False(File.Exists(app.PathOf("8-colored", "000006.png")));
            }
        }

        public static void T11_Dissolve()
        {
            using (var app = new App())
            {
                app.Control<TextBox>("textBox_number").Text = "3";
                app.WaitIdle();
                App.WithDialog(() => app.Key(Keys.D | Keys.Control), dialog =>
                {
                    // From frame 3 the dialog offers the keyframes on either side of it, 000001
                    // and 000006.
                    Assert.Equal("000001", App.Find<Label>(dialog, "label_kayframeid1").Text);
                    Assert.Equal("000006", App.Find<Label>(dialog, "label_kayframeid2").Text);
                    App.Find<CheckBox>(dialog, "checkBox_wholerange").Checked = true;
                    dialog.DialogResult = DialogResult.OK;
                });
                // Using the whole range gives frames 2 to 5 master masks of their own.
                for (int i = 2; i <= 5; i++)
                    Assert.True(File.Exists(app.PathOf("5-master", App.Name(i) + "-2.png")), App.Name(i));
                // After the dissolve every frame is a keyframe (0).
                Assert.All(app.Get<int[]>("file_frametype_array"), type => Assert.Equal(0, type));
            }
        }

        public static void T12_Adjust()
        {
            using (var app = new App())
            {
                // Ctrl is pressed, then U, and Ctrl is let go in the dialog.
                App.WithDialog(() => { app.Key(Keys.ControlKey | Keys.Control); app.Key(Keys.U | Keys.Control); }, dialog =>
                {
                    App.Find<NumericUpDown>(dialog, "numericUpDown_saturation").Value = -20;
                    dialog.DialogResult = DialogResult.Cancel;
                });
                // Cancel leaves the mask as it was, so the disc is still pure red.
                Assert.True(App.Same(Color.Red, app.MaskLocal.GetPixel(21, 24)));

                // A click after the dialog paints: on the top row and in the last column.
                Color green = Color.FromArgb(100, 200, 100);
                app.Call("SetActiveColor", green);
                // (30, 0) is on the top mask row and (63, 10) is in the last column of the 64 px
                // wide mask.
                app.Click(30, 0);
                app.Click(63, 10);
                Assert.True(Painted(app.MaskLocal, 30, 0, green) && Painted(app.MaskLocal, 63, 10, green));

                // More saturation and green: each channel stops at 0 or 255, over the whole mask.
                int changes = app.Get<int>("changes");
                App.WithDialog(() => app.Control<Button>("button_adjust").PerformClick(), dialog =>
                {
                    App.Find<NumericUpDown>(dialog, "numericUpDown_saturation").Value = 20;
                    App.Find<NumericUpDown>(dialog, "numericUpDown_green").Value = 127;
                    dialog.DialogResult = DialogResult.OK;
                });
                // The disc keeps its pure red after the adjustment.
                Assert.True(App.Same(Color.Red, app.MaskLocal.GetPixel(21, 24)), app.MaskLocal.GetPixel(21, 24).ToString());
                Color adjusted = Color.FromArgb(41, 255, 41);
                // (100, 200, 100) becomes (41, 255, 41), with green clamped at 255.
                Assert.True(Painted(app.MaskLocal, 30, 0, adjusted), app.MaskLocal.GetPixel(30, 0).ToString());
                Assert.True(Painted(app.MaskLocal, 63, 10, adjusted), app.MaskLocal.GetPixel(63, 10).ToString());
                // The whole adjustment counts as a single change.
                Assert.Equal(changes + 1, app.Get<int>("changes"));
            }
        }

        public static void T13_Clipboard()
        {
            using (var app = new App())
            {
                // Ctrl+C copies the frame-1 mask, and Ctrl+V pastes it on frame 2.
                app.Key(Keys.C | Keys.Control);
                app.Key(Keys.Right);
                app.WaitIdle();
                app.Key(Keys.V | Keys.Control);
                Assert.True(App.Same(Color.Red, app.MaskLocal.GetPixel(21, 24)));
                // The paste makes frame 2, which was generated, a partial keyframe (1).
                Assert.Equal(1, app.Get<int[]>("file_frametype_array")[1]);

                // Moved: the copy lands where the gray of this frame matches, 4.5 px to the right.
                app.Control<TextBox>("textBox_number").Text = "4";
                app.WaitIdle();
                // The disc moves 1.5 mask px per frame: from 21.5 in frame 1 to 26 in frame 4, a
                // 4.5 px shift. After rounding, the pasted right edge lands 4 or 5 px further
                // right.
                app.Key(Keys.V | Keys.Control | Keys.Shift | Keys.Alt);
                int right = Frames.Span(app.MaskLocal, 24, c => c.A == 255 && c.R == 255)[1];
                int copied = Frames.Span(app.Get<Bitmap>("bitmap_clipboard"), 24, c => c.A == 255)[1];
                Assert.InRange(right - copied, 4, 5);
            }
        }

        public static void T14_Move()
        {
            using (var app = new App())
            {
                int right = Frames.Span(app.MaskLocal, 24, c => c.A == 255)[1];
                // Alt+Right shifts the whole mask 1 px right; the two Alt+Left presses leave it 1
                // px left of where it started.
                app.Key(Keys.Right | Keys.Alt);
                Assert.Equal(right + 1, Frames.Span(app.MaskLocal, 24, c => c.A == 255)[1]);
                app.Key(Keys.Left | Keys.Alt);
                app.Key(Keys.Left | Keys.Alt);
                Assert.Equal(right - 1, Frames.Span(app.MaskLocal, 24, c => c.A == 255)[1]);
            }
        }

        public static void T15_Settings()
        {
            using (var app = new App())
            {
                app.Key(Keys.Right);
                app.WaitIdle();
                int translations = Directory.GetFiles(app.PathOf("4-translations"), "*.upng").Length;
                Assert.True(translations > 0);
                // One of another argument, which the clean-up removes.
                File.Copy(app.PathOf("4-translations", "000002-000001-ttfi.upng"), app.PathOf("4-translations", "000002-000001-old.upng"));
                App.WithDialog(() => app.Key(Keys.O | Keys.Control), dialog =>
                {
                    Assert.Equal((translations + 1) + " file(s)", App.Find<Label>(dialog, "label_filecount_translation").Text);
                    // The project holds 3 master masks and 6 gray frames.
                    Assert.Equal("3 file(s)", App.Find<Label>(dialog, "label_filecount_master").Text);
                    Assert.Equal("6 file(s)", App.Find<Label>(dialog, "label_filecount_gray").Text);
                    App.Find<Button>(dialog, "button_cleanup4").PerformClick();
                    Assert.Equal(translations + " file(s)", App.Find<Label>(dialog, "label_filecount_translation").Text);
                    App.Find<CheckBox>(dialog, "checkBox_savelog").Checked = true;
                    // Setting the count box to 2 changes the translation arguments to ttffi, as
                    // checked below.
                    App.Find<NumericUpDown>(dialog, "numericUpDown_fcount").Value = 2;
                    dialog.DialogResult = DialogResult.OK;
                });
                Assert.False(File.Exists(app.PathOf("4-translations", "000002-000001-old.upng")));
                Assert.True(File.Exists(app.PathOf("4-translations", "000002-000001-ttfi.upng")));
                Assert.True(app.Get<bool>("save_eventlog"));

                // Mask diminution 2: the arguments say so, and a keyframe mask of the old size is
                // resized when it is loaded and stays a keyframe.
                Assert.Equal("ttffi", app.Get<string>("tpngarg"));
                app.Key(Keys.Home);
                // Frame 1's mask of the old size is resized and the frame stays a keyframe (0).
                Assert.Equal(0, app.Control<ComboBox>("comboBox_frametype").SelectedIndex);

                // Ratio 4: a brush of 1 is under one mask pixel, and its stroke is drawn.
                app.Call("SetActiveColor", Blue);
                app.Call("SetBrush", 1);
                app.Drag(10, 40, 30, 40);
                Assert.True(Painted(app.MaskLocal, 10, 20, Blue));

                // The gray mipmap of a frame 2 px wider than whole blocks: every row of cells
                // samples the same columns.
                Bitmap ramp = new Bitmap(130, 16);
                for (int y = 0; y < ramp.Height; y++)
                    for (int x = 0; x < ramp.Width; x++)
                        ramp.SetPixel(x, y, Color.FromArgb(x, x, x));
                object[] args = { ramp, null };
                // The out parameter comes back in args[1], which reflection writes after the call.
                app.Call("GenerateGrayMipmap", args);
                byte[] mipmap = (byte[])args[1];
                // 32 cells across (130 / 4, rounded down) times 4 rows (16 / 4) gives 128 bytes.
                Assert.Equal(32 * 4, mipmap.Length);
                for (int i = 0; i < mipmap.Length; i++)
                    Assert.Equal(mipmap[i % 32], mipmap[i]);
            }
        }

        public static void T16_Logs()
        {
            using (var app = new App())
            {
                app.Click(50, 40);
                // Ctrl+L opens the frame log and Ctrl+M the mouse log. Both are cancelled after
                // their text is checked.
                App.WithDialog(() => app.Key(Keys.L | Keys.Control), log =>
                {
                    Assert.Contains("Opening file #0 000001", App.Find<TextBox>(log, "textBox_log").Text);
                    log.DialogResult = DialogResult.Cancel;
                });
                App.WithDialog(() => app.Key(Keys.M | Keys.Control), log =>
                {
                    Assert.Contains("Mouse down at", App.Find<TextBox>(log, "textBox_log").Text);
                    log.DialogResult = DialogResult.Cancel;
                });
                // Workers log into the closed windows.
                app.Key(Keys.Right);
                app.WaitIdle();
                // The frame log window is closed, but the worker run by moving to the next frame
                // still writes into its text box.
                Assert.Contains("Frank result", app.Get<Form_logframes>("form_logframes").textBox_log.Text);
                app.Set("save_eventlog", true);
                // With save_eventlog set, closing writes tinterr.log. work.log holds exactly one
                // line.
                app.Close();
                Assert.Contains("Opening file #0 000001", File.ReadAllText(app.PathOf("tinterr.log")));
                Assert.Single(File.ReadAllLines(app.PathOf("work.log")));
            }
        }

        public static void T17_FindByError()
        {
            string dir = App.MakeProject();
            // Each line is index, frame name and error per pixel, separated by tabs; -1 marks
            // frame 3.
            File.WriteAllLines(Path.Combine(dir, "errperpix.csv"), new[]
            {
                "1\t000001\t0", "2\t000002\t20", "3\t000003\t-1", "4\t000004\t50", "5\t000005\t30", "6\t000006\t0",
            });
            using (var app = new App(dir))
            {
                // The largest error is 50, at frame 4, which is position 3.
                app.Key(Keys.F | Keys.Control);     // the largest error
                Assert.Equal(3, app.Position);
                app.WaitIdle();
                // The next error below 50 is 30, at frame 5 (position 4); 20 at frame 2 is
                // smaller.
                app.Key(Keys.F3);                   // the next one below it
                Assert.Equal(4, app.Position);
            }
        }

        public static void T18_Diagnostics()
        {
            using (var app = new App())
            {
                string text = null;
                App.WithDialog(() => app.Key(Keys.I | Keys.Control), box =>
                {
                    // The info box's text is gathered from every private string field of the
                    // dialog.
                    text = string.Join("\n", box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)));
                    box.Close();
                });
                Assert.Contains("Mask ratio:\t2", text);
                // No helper processes are running at this point.
                Assert.Contains("Subprocesses:\t0", text);
            }
        }

        public static void T19_Exit()
        {
            string dir;
            int[] errors;
            using (var app = new App())
            {
                dir = app.Dir;
                app.Control<NumericUpDown>("numericUpDown_blendsaturation").Value = 150;
                app.Key(Keys.Right);
                app.WaitIdle();
                errors = app.Get<int[]>("file_errperpix_array");

                // A helper still at work, started as Tinterr starts them: the close waits for it.
                string big = Path.Combine(dir, "big.png");
                // A 1600 x 1200 frame keeps the helper busy long enough to still be running after
                // the 300 ms pump.
                using (var frame = new Bitmap(Frames.Gray(1), 1600, 1200))
                    frame.Save(big);
                var info = new System.Diagnostics.ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PNG-frank3.exe"),
                    "\"" + big + "\" \"" + big + "\" \"" + Path.Combine(dir, "big.upng") + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
                using (var helper = System.Diagnostics.Process.Start(info))
                {
                    helper.StandardOutput.ReadToEndAsync();
                    App.Pump(300);
                    Assert.False(helper.HasExited);
                    app.Close();
                    // Closing the window returned only after this helper, started outside Tinterr,
                    // had exited.
                    Assert.True(helper.HasExited);
                }
            }
            // Closing saved the setting to the config file and wrote one error line per frame to
            // errperpix.csv.
            Assert.Contains("<saturation>150</saturation>", File.ReadAllText(Path.Combine(dir, "tinterr-cfg.xml")));
            Assert.Equal(6, File.ReadAllLines(Path.Combine(dir, "errperpix.csv")).Length);

            using (var again = new App(dir))
            {
                Assert.Equal(150, again.Control<NumericUpDown>("numericUpDown_blendsaturation").Value);
                // The reopened window reads back the saved saturation and the saved error for
                // frame 2.
                Assert.Equal(errors[1], again.Get<int[]>("file_errperpix_array")[1]);

                // Closed while its helpers make new morphs for this frame: their completion ends
                // quietly.
                again.Key(Keys.Right);
                again.WaitIdle();
                again.Key(Keys.M);
                // WaitFor polls until the subprocess collection is non-empty. Its Count is read
                // through reflection because the collection's type is not known here.
                App.WaitFor(() =>
                {
                    object helpers = again.Call("GetSubprocesses");
                    return (int)helpers.GetType().GetProperty("Count").GetValue(helpers) > 0;
                });
                // Closing the form directly while helpers are still running, then pumping for 2 s,
                // lets their completions arrive after the close without raising errors.
                again.Form.Close();
                App.Pump(2000);
            }
        }
    }
}
