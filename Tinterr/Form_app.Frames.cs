/*
 * Moves the editor between frames of an image sequence and handles each frame's files. SetPos
 * saves the frame being left, disposes its per-frame bitmaps and calls LoadCurrentImage.
 * LoadCurrentImage reads the gray image and looks for a keyframe mask or a partial ("p") mask in
 * the master folder, which sets the frame type; non-key frames then have their blend generated.
 * ResetCoords computes the scale and filler fields that PictureCoords and DisplayCoords share, and
 * SetZoom resizes the picture box before calling it again. The timeline, the neighbour
 * pre-generation and the frame searches all read the per-frame type and error arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace Tinterr
{
    public partial class Form_app : Form
    {
        void GenerateTPNGsInDaHoodInAdvance()
        {
            // The position is captured so the worker can tell whether the user has moved on; each
            // queued generation runs only while position still equals it.
            int thispos = position;
            // Offsets are tried in this order, so the nearest neighbours are generated first.
            // Keyframes (type 0) and frames already marked in pregenerated_array are skipped.
            int[] ngb = new int[] { 1, -1, 10, -10, 2, -2, 100, -100, 3, -3 };
            // Sized for every offset, but only the first count slots are filled and used by the
            // worker.
            int[] positions = new int[ngb.Length];
            int count = 0;
            for (int i = 0; i < ngb.Length; i++)
            {
                int next = thispos + ngb[i];
                // The bounds test comes first so the two array lookups never go out of range; near
                // the first or last frame some offsets drop out.
                if (next >= 0 && next < file_gray_array.Length && file_frametype_array[next] != Const.FRAME_KEY && pregenerated_array[next] == 0)
                {
                    positions[count++] = thispos + ngb[i];
                }
            }
            if (count > 0)
            {
                AddInfoTranslations("Checking translations at positions " + string.Join(" ", positions), false);
                BackgroundWorker bgWork = new BackgroundWorker();
                bgWork.DoWork += delegate (object sender, DoWorkEventArgs args)
                {
                    // Marks the worker thread as a background thread, so it does not keep the
                    // process alive at exit.
                    Thread.CurrentThread.IsBackground = true;
                    for (int i = 0; i < count; i++)
                    {
                        // Checked before each item, so moving to another frame abandons the rest
                        // of the list; frames already started still finish.
                        if (thispos == position) { GenerateAllTo(positions[i]); }
                    }
                };
                bgWork.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs args)
                {
                    if (args.Error != null)
                    {
                        // Exceptions thrown inside the worker arrive here through args.Error
                        // rather than propagating.
                        MessageBox.Show(args.Error.ToString());
                    }
                    // Skipped while the form is shutting down. The count reported is the number
                    // queued, even if some were abandoned after a position change.
                    if (!b_exiting)
                    {
                        AddInfoTranslations(count + " neighbouring translations have been checked or generated.", false);
                    }
                };
                bgWork.RunWorkerAsync();
            }
        }

        void UpdatePanelPosition()
        {
            // With the menu hidden the picture panel starts at the top; otherwise it sits under
            // the menu. In both cases the bottom panel keeps its space.
            if (panel_picture.Visible && !flowLayoutPanel_MainMenu.Visible)
            {
                panel_picture.Top = 0;
                panel_picture.Height = ClientRectangle.Height - panel_bottom.Height;
            }
            else
            {
                panel_picture.Top = flowLayoutPanel_MainMenu.Height;
                panel_picture.Height = ClientRectangle.Height - panel_picture.Top - panel_bottom.Height;
            }
            // The 3-pixel margin and the side panel's width are taken off the client width.
            panel_picture.Width = ClientRectangle.Width - 3 - flowLayoutPanel_side.Width;
        }

        public void ResetCoords()
        {
            // Nothing can be fitted before a gray frame is loaded; the coordinate fields keep
            // their old values.
            if (bitmap_gray == null) { return; }
            int imageWidth = bitmap_gray.Width;
            int imageHeight = bitmap_gray.Height;
            int containerWidth = pictureBox.ClientSize.Width;
            int containerHeight = pictureBox.ClientSize.Height;

            // The fit is letterboxed. Example: a 1000x500 image in an 800x800 box has imageRatio 2
            // and containerRatio 1, so it is width-limited with scaleFactor 0.8, scaledHeight 400
            // and filler_y = 400/2 = 200.
            imageRatio = (float)imageWidth / imageHeight;
            // Whichever ratio is larger picks the limiting side. Only one of scaledWidth and
            // scaledHeight is updated per call; the other keeps its previous value.
            containerRatio = (float)containerWidth / containerHeight;

            // Both fillers are reset so the letterbox offset from an earlier fit does not remain
            // on the axis that now has none.
            filler_x = 0;
            filler_y = 0;

            if (imageRatio >= containerRatio)
            {
                scaleFactor = (float)containerWidth / imageWidth;
                scaledHeight = imageHeight * scaleFactor;
                filler_y = Math.Abs(containerHeight - scaledHeight) / 2;
            }
            else
            {
                scaleFactor = (float)containerHeight / imageHeight;
                scaledWidth = imageWidth * scaleFactor;
                filler_x = Math.Abs(containerWidth - scaledWidth) / 2;
            }
        }

        public Point PictureCoords(Point p)
        {
            // Undoes the letterbox offset, then the display scale, then maskratio, giving mask
            // pixels. With the fit above and a maskratio of 2, the display point (400, 400)
            // becomes X = 400/0.8/2 = 250 and Y = (400-200)/0.8/2 = 125. The int cast truncates
            // toward zero, so points less than one mask pixel inside the filler map to 0 rather
            // than to a negative value.
            return new Point { X = (int)((p.X - filler_x) / scaleFactor / maskratio), Y = (int)((p.Y - filler_y) / scaleFactor / maskratio) };
        }

        public Point DisplayCoords(Point p)
        {
            // The two mappings only round-trip up to rounding.
            return new Point { X = (int)(p.X * maskratio * scaleFactor + filler_x), Y = (int)(p.Y * maskratio * scaleFactor + filler_y) };
        }

        private void CreateFolderIfNeeded(string folderpath)
        {
            // A path that already exists is left untouched.
            if (!Directory.Exists(folderpath))
            {
                try
                {
                    // Any failure is ignored; a folder that could not be created shows up later as
                    // a failed save of a file into it.
                    Directory.CreateDirectory(folderpath);
                }
                catch (Exception) { }
            }
        }
        void CreateDataFolders()
        {
            // The translation, master and mask folders are always needed; the snapshot, blended
            // and coloured folders only when those outputs are switched on.
            CreateFolderIfNeeded(path_trans);
            CreateFolderIfNeeded(path_master);
            if (save_snapshots) { CreateFolderIfNeeded(path_snapshots); } // Could also delete at exit if empty but leaving this empty folder is probably okay.
            CreateFolderIfNeeded(path_mask);
            if (render_blended) { CreateFolderIfNeeded(path_blended); } // Could also delete at exit if empty but leaving this empty folder is probably okay.
            if (render_coloured) { CreateFolderIfNeeded(path_coloured); } // Could also delete at exit if empty but leaving this empty folder is probably okay.

        }

        public void LoadCurrentImage()
        {
            // With no frames there is nothing to load, and position would not index anything.
            if (file_gray_array.Length == 0) { return; }
            long measureloadtime = DateTime.Now.Ticks;

            // The file bitmap is copied and then disposed, so the working bitmap does not keep the
            // image file locked by GDI+.
            bitmap_temp = new Bitmap(path_gray + "/" + file_gray_array[position] + Form_app.spng);
            bitmap_gray = new Bitmap(bitmap_temp);
            bitmap_temp.Dispose();

            xsizeg = bitmap_gray.Width;
            ysizeg = bitmap_gray.Height;

            // Integer division: an odd size loses a pixel here, which the check below detects.
            xsizem = xsizeg / Form_app.maskratio;
            ysizem = ysizeg / Form_app.maskratio;

            rect_mask = new Rectangle(0, 0, xsizem, ysizem);

            // This is only a warning; loading goes on with the truncated mask size.
            if (xsizeg != xsizem * maskratio || ysizeg != ysizem * maskratio)
            {
                MessageBox.Show("Problem - both dimensions of the image must be even!" + Environment.NewLine + "The current dimensions are " + xsizeg + " x " + ysizeg + ".");
            }

            // This is the default type. It stays in place when neither a keyframe mask nor a local
            // mask loads.
            comboBox_frametype.SelectedIndex = Const.FRAME_BLENDED;

            string currentfile = file_gray_array[position];
            label_info.Text = "";

            form_logframes.AddEntry("Opening file #" + position + " " + file_gray_array[position]);

            #region LoadMaskImage

            bool b_critical = false;
            // The canonical keyframe mask name. If it is missing, any master file whose name
            // starts with the frame name is used as a fallback.
            string path = path_master + "/" + currentfile + Form_app.sratio + Form_app.spng;
            if (!File.Exists(path))
            {
                // The wildcard can also match longer names of other frames that share this prefix;
                // the first name after sorting is the one used.
                string[] files = Directory.GetFiles(path_master, currentfile + "*" + Form_app.spng);
                if (files.Length != 0)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        string f = Path.GetFileNameWithoutExtension(files[i]);
                        // Names are cut to the frame name plus one character, so that local masks
                        // ("name" followed by 'p') can be recognised whatever comes after them.
                        if (f.Length > currentfile.Length)
                        {
                            f = f.Substring(0, currentfile.Length + 1);
                        }
                        if (f == currentfile + 'p')
                        {
                            // Local masks are left to the second lookup below. The placeholder is
                            // not a file path, so picking it makes the Bitmap constructor fail
                            // into the catch.
                            files[i] = "■"; // Skip to the alternative.
                        }
                    }
                    Array.Sort(files);

                    path = files[0];
                    // A fallback file was used, so the frame is marked as changed. A save then
                    // writes it under the canonical name.
                    b_critical = true;
                }
            }
            // Taken from the path actually used, so messages name the file that was read.
            string masklocalname = Path.GetFileNameWithoutExtension(path);

            try
            {
                bitmap_temp = new Bitmap(path);
                bitmap_masklocal = new Bitmap(bitmap_temp);
                bitmap_temp.Dispose();
                if (xsizem != bitmap_masklocal.Width || ysizem != bitmap_masklocal.Height)
                {
                    AddInfoCommon(masklocalname + " Incorrect mask size! Adjusting. ", false);
                    // The mask is rescaled to the mask size. Because the mismatch is flagged as a
                    // change, the next save stores the rescaled version.
                    Bitmap bitmap_temp2 = new Bitmap(bitmap_masklocal, xsizem, ysizem);
                    bitmap_masklocal.Dispose();
                    bitmap_masklocal = bitmap_temp2;
                    b_critical = true;
                    comboBox_frametype.SelectedIndex = Const.FRAME_KEY;
                }
                else
                {
                    comboBox_frametype.SelectedIndex = Const.FRAME_KEY;
                    AddInfoCommon(masklocalname + " Keyframe mask loaded. ", false);
                }
            }
            catch (ArgumentException)
            {
                bitmap_masklocal = null;
                b_critical = false;
            }
            if (bitmap_masklocal == null)                           // If keyframe mask wasn't found, try to load local mask instead.
            {
                // Same lookup as above for the partial mask, which has 'p' after the frame name.
                // No filtering is needed here because the wildcard already includes the 'p'.
                path = path_master + "/" + currentfile + "p" + Form_app.sratio + Form_app.spng;
                if (!File.Exists(path))
                {
                    string[] files = Directory.GetFiles(path_master, currentfile + "p*" + Form_app.spng);
                    if (files.Length != 0)
                    {
                        Array.Sort(files);

                        path = files[0];
                        b_critical = true;
                    }
                }
                masklocalname = Path.GetFileNameWithoutExtension(path);
                try
                {
                    bitmap_temp = new Bitmap(path);
                    bitmap_masklocal = new Bitmap(bitmap_temp);
                    bitmap_temp.Dispose();
                    if (xsizem != bitmap_masklocal.Width || ysizem != bitmap_masklocal.Height)
                    {
                        AddInfoCommon(masklocalname + " Incorrect mask size! Adjusting. ", false);
                        // The mask is rescaled to mask size, and the mismatched original disposed.
                        Bitmap bitmap_temp2 = new Bitmap(bitmap_masklocal, xsizem, ysizem);
                        bitmap_masklocal.Dispose();
                        bitmap_masklocal = bitmap_temp2;
                        b_critical = true;
                        comboBox_frametype.SelectedIndex = Const.FRAME_PART;
                    }
                    else
                    {
                        comboBox_frametype.SelectedIndex = Const.FRAME_PART;
                        AddInfoCommon(masklocalname + " Local mask loaded. ", false);
                    }
                }
                catch (ArgumentException)
                {
                    bitmap_masklocal = null;
                    b_critical = false;
                }
            }

            // While a dissolve runs, the blend is neither regenerated nor are the controls
            // toggled.
            if (!dissolve_in_progress)
            {
                if (comboBox_frametype.SelectedIndex != Const.FRAME_KEY)
                {
                    // Non-key frames get their blended mask generated from the keyframes before
                    // the view is drawn.
                    GenerateAllTo(position);

                    checkBox_viewMaskBlended.Enabled = true;
                    comboBox_method.Enabled = true;
                    button_addFrank.Visible = true;
                    button_addFrank.Enabled = true;
                    button_dissolve.Visible = true;
                    button_dissolve.Enabled = true;
                }
                else
                {
                    checkBox_viewMaskBlended.Enabled = false;
                    comboBox_method.Enabled = false;
                    label_errperpixval.Text = FRAMETEXT_KEY;
                    button_addFrank.Visible = false;
                    button_dissolve.Visible = false;
                    // A keyframe is its own reference, so its error is shown as 0.
                    SetErrPerPixInfo(0);
                }
            }

            UpdateView(3); // Picturebox.Image must contain something prior to calling this to avoid NullReference exception

            textBox_number.Text = (position + 1).ToString();
            label_filename.Text = currentfile;
            // The label grows to fit long file names but never shrinks back.
            using (Graphics g = CreateGraphics())
            {
                SizeF size = g.MeasureString(label_filename.Text, label_filename.Font);
                if (size.Width > label_filename.Width) { label_filename.Width = (int)size.Width + 1; }
            }


            #endregion LoadMaskImage

            // Any fallback name or resize counts as one change, so the corrected mask is saved on
            // leaving the frame when autosave is on. SetChanges(1) also triggers a snapshot if
            // snapshots are enabled.
            if (b_critical)
            {
                SetChanges(1);
            }
            else
            {
                SetChanges(0);
            }

            // Ticks are 100 ns units; dividing by TicksPerMillisecond gives whole milliseconds.
            long measureframe = DateTime.Now.Ticks - measureloadtime;
            measureframe /= TimeSpan.TicksPerMillisecond;
            form_logframes.AddEntry("Image loaded in " + measureframe + " ms");

        }

        public void UpdateTimeline()
        {
            string str = "";
            // Fills 2*timeline_half+1 cells centred on the current frame; cell timeline_half is
            // the current one.
            for (int i = -1 * timeline_half; i <= timeline_half; i++)
            {
                int j = position + i;
                char c = ' ';
                if (j >= 0 && j < file_gray_array.Length)
                {
                    if (file_frametype_array[j] == Const.FRAME_KEY)
                    {
                        c = 'k';
                        timelineitems[timeline_half + i].BackColor = Color.FromArgb(0, 255, 0);
                        toolTip_quick.SetToolTip(timelineitems[timeline_half + i], FRAMETEXT_KEY);
                    }
                    else if (file_frametype_array[j] == Const.FRAME_PART)
                    {
                        c = 'p';
                        int r = 192;
                        int g = 192;
                        int b = 255;
                        int errv = file_errperpix_array[j];
                        if (errv >= 0)
                        {
                            // The error makes green fall and red rise. errv 10 gives g = 215, r =
                            // 40; at errv 64 or above green is clamped to 0 and r = 255. Blue
                            // stays 255.
                            g = 255 - 4 * errv;
                            if (g < 0) { g = 0; }
                            r = 255 - g;
                        }
                        timelineitems[timeline_half + i].BackColor = Color.FromArgb(r, g, b);
                        toolTip_quick.SetToolTip(timelineitems[timeline_half + i], "Partial keyframe\nLast known err per pix: " + errv);
                    }
                    else
                    {
                        c = 'o';
                        int r = 255;
                        int g = 192;
                        int b = 0;
                        int errv = file_errperpix_array[j];
                        // A negative error, meaning none known, turns the generated-frame cell
                        // into grey (192, 192, 192).
                        if (errv < 0)
                        {
                            r = g;
                            b = g;
                        }
                        else
                        {
                            // Otherwise orange fades toward red: errv 20 gives (255, 175, 0), and
                            // errv 64 or above gives (255, 0, 0).
                            g = 255 - 4 * errv;
                            if (g < 0) { g = 0; }
                        }
                        timelineitems[timeline_half + i].BackColor = Color.FromArgb(r, g, b);
                        toolTip_quick.SetToolTip(timelineitems[timeline_half + i], "Generated\nLast known err per pix: " + errv);
                    }
                    // The current frame's letter is upper-case, so it stands out in the timeline
                    // text.
                    if (i == 0) { c = char.ToUpper(c); }
                }
                else
                {
                    // Cells beyond either end of the sequence are blanked and lose their tooltip.
                    timelineitems[timeline_half + i].BackColor = SystemColors.Control;
                    toolTip_quick.SetToolTip(timelineitems[timeline_half + i], null);
                }
                str = str + c;
                timelineitems[timeline_half + i].Text = c.ToString();
            }

            flowLayoutPanel_timeline.Refresh();
        }



        public void SaveMasterImage()
        {
            // Called before the null check, so it runs even when there is no mask to save.
            RemoveLocalMaskFile(false);
            if (bitmap_masklocal == null) { return; }
            string suff = "";
            // The type shown for the frame picks the suffix. Partial frames get 'p', which matches
            // the name LoadCurrentImage tries first for local masks.
            if (safecopy_frametype == Const.FRAME_PART) { suff = "p"; }
            try
            {
                string path = path_master + "/" + file_gray_array[position] + suff + Form_app.sratio + Form_app.spng;
                bitmap_masklocal.Save(path, ImageFormat.Png);
                // The change count is reset only after the write succeeds; on failure it stays as
                // it was.
                SetChanges(0);
                AddInfoCommon("Saved", false);
            }
            catch (Exception)
            {
                MessageBox.Show("There was a problem saving the file.");
            }
        }

        public void SaveSnapshot()
        {
            if (bitmap_masklocal == null) { return; }
            // Used when the folder cannot be enumerated, in which case snapshot 000000 may be
            // overwritten.
            string num = "-000000";
            DirectoryInfo dirinfo = new DirectoryInfo(path_snapshots);
            try
            {
                IEnumerable<FileSystemInfo> ts = dirinfo.EnumerateFileSystemInfos(file_gray_array[position] + Form_app.sratio + "*" + Form_app.spng);
                // The next number is the count of existing snapshots for this frame: with three on
                // disk the new file gets "-000003".
                num = "-" + ts.Count().ToString("000000");
            }
            catch (Exception) { }
            try
            {
                string path = path_snapshots + "/" + file_gray_array[position] + Form_app.sratio + num + Form_app.spng;
                bitmap_masklocal.Save(path, ImageFormat.Png);
            }
            catch (Exception)
            {
                MessageBox.Show("There was a problem saving the snapshot file.");
            }
        }

        void SafeSave(string filepath, ref Bitmap bmp)
        {
            // Meant for helper threads: a failed write is reported in the translation info instead
            // of being thrown.
            try { bmp.Save(filepath, System.Drawing.Imaging.ImageFormat.Png); } catch { AddInfoTranslations("Problem while saving " + filepath, false); }
        }

        public void SaveColouredImage(bool reason)
        {
            if (!render_coloured) { return; }
            if (bitmap_coloured == null) { return; }

            string filepath_coloured = path_coloured + "/" + file_gray_array[position] + Form_app.spng;

            // With reason false, a save happens only if File.Exists is false for the coloured
            // folder path.
            if (reason || !File.Exists(path_coloured))
            {
                // The thread gets its own copy, so SetPos can dispose the shared bitmap once this
                // method returns. A Join on the thread that called this method waits only for the
                // copy, not for the write.
                Bitmap bitmap_localcopy = new Bitmap(bitmap_coloured);
                Thread t = new Thread(() => { SafeSave(filepath_coloured, ref bitmap_localcopy); });
                t.Start();
            }
        }

        public void SaveBlendedImage(bool reason)
        {
            if (!render_blended) { return; }
            if (bitmap_masklocal == null && bitmap_maskmix == null) { return; }


            string filepath_blended = path_blended + "/" + file_gray_array[position] + Form_app.sratio + Form_app.spng;

            if (reason || !File.Exists(path_blended))
            {
                // Keyframes save their own mask. Other frames save the blended result.
                if (safecopy_frametype == Const.FRAME_KEY)
                {
                    if (bitmap_masklocal == null) { return; }
                    Bitmap bitmap_localcopy = new Bitmap(bitmap_masklocal);
                    Thread t = new Thread(() => { SafeSave(filepath_blended, ref bitmap_localcopy); });
                    t.Start();
                }
                else
                {
                    if (bitmap_maskmix == null) { return; }
                    // The copy is taken on the calling thread for the same reason as in
                    // SaveColouredImage.
                    Bitmap bitmap_localcopy = new Bitmap(bitmap_maskmix);
                    Thread t = new Thread(() => { SafeSave(filepath_blended, ref bitmap_localcopy); });
                    t.Start();
                }
            }
        }

        public void SetTcount(int newtcount)
        {
            // Clamped to 0..4, matching the indexes the combo box is expected to have.
            if (newtcount < 0) { newtcount = 0; }
            if (newtcount > 4) { newtcount = 4; }
            if (comboBox_tcount.SelectedIndex != newtcount)
            {
                comboBox_tcount.SelectedIndex = newtcount;
            }
            // Set directly as well, so tcount is right even when the index did not change and no
            // event fires.
            tcount = newtcount; // would happen in combobox event anyway if the new index is different from the old
        }

        public void InterpolationSettingsWasUpdated(bool b_updateview)
        {
            string args = "";
            if (checkBox_matchlevels.Checked) { args = "m" + args; }
            // Each flag is added at the front of the string. With levels matching on and a depth
            // index of 2 below INPUT_WEIGHT_BALANCED, args goes "m", then "pm", then "hpm". Index
            // 1 gives "pp", index 4 gives "q", other indexes above it give "qq", and the balanced
            // index adds "h" only. A failed depth map drops all depth flags.
            if (comboBox_usedepth.SelectedIndex > 0 && !b_depthmap_failed) { if (comboBox_usedepth.SelectedIndex != INPUT_WEIGHT_BALANCED) { if (comboBox_usedepth.SelectedIndex < INPUT_WEIGHT_BALANCED) { if (comboBox_usedepth.SelectedIndex == 2) { args = "p" + args; } else { args = "pp" + args; } } else if (comboBox_usedepth.SelectedIndex == 4) { args = "q" + args; } else { args = "qq" + args; } } args = "h" + args; }
            // The counts are written as repeated letters: tcount 2 and fcount 1 turn "hpm" into
            // "hpmttf", and the "i" is then always appended.
            for (int i = 0; i < tcount; i++) { args += "t"; }
            for (int i = 0; i < fcount; i++) { args += "f"; }
            args += "i";
            SetCurrentTpngArg(args);
            // Regeneration is skipped for keyframes, which have nothing to blend, and before the
            // frame type array exists.
            if (b_updateview && file_frametype_array != null && file_frametype_array[position] != Const.FRAME_KEY)
            {
                GenerateAllTo(position);
                UpdateView(3);
            }
        }

        public void SetBrush(int newbrush)
        {
            brush = newbrush;
            // Clamped to 1..Maximum before the numeric control is set, so its value stays within
            // range.
            if (brush < 1) { brush = 1; }
            if ((decimal)brush >= numericUpDown_brush.Maximum) { brush = (int)numericUpDown_brush.Maximum; }
            numericUpDown_brush.Value = brush;
            SetCursor();
        }

        public void SetChanges(int newchanges)
        {
            changes = newchanges;
            // PadLeft(2) right-aligns counts up to two digits.
            label_changes.Text = "Changes: " + changes.ToString().PadLeft(2);

            // Every call with a positive count writes a further snapshot, so repeated calls each
            // add a numbered file.
            if (newchanges > 0 && save_snapshots) { SaveSnapshot(); }
        }

        public bool SetPos(int newpos, bool forcechange = false)
        {
            // Returns false only when there are no frames; otherwise true, even if nothing
            // changed.
            if (file_gray_array.Length == 0) { return false; }
            long debugtime = DateTime.Now.Ticks;

            if (newpos < 0) { newpos = 0; }
            if (newpos >= file_gray_array.Length) { newpos = file_gray_array.Length - 1; }
            // forcechange reloads the current frame, going through the same save and cleanup path.
            if (newpos != position || forcechange)
            {
                // Blended and coloured saves run in parallel with the master save. Both are joined
                // before the bitmaps are disposed below, which they copy from; the blended one
                // before the master save, since both read the local mask.
                if (checkBox_autosavecur.Checked && changes > 0 && !render_in_progress)
                {
                    Thread bth = new Thread(() => { SaveBlendedImage(false); });
                    bth.Start();
                    Thread tth = new Thread(() => { SaveColouredImage(false); });
                    tth.Start();
                    bth.Join();
                    SaveMasterImage();
                    tth.Join();
                }
                else if (changes > 0 || b_regenerated) // I want to save the blended image anyway, if it has been regenerated and the master is already saved - and there may be changes accidentally.
                {
                    DateTime sttime = DateTime.Now;
                    Thread bth = new Thread(() => { SaveBlendedImage(false); });
                    bth.Start();
                    SaveColouredImage(false);
                    bth.Join();
                    DateTime edtime = DateTime.Now;
                    AddInfoCommon("Saving time: " + (edtime - sttime).TotalMilliseconds.ToString(), false);
                }
                else
                {
                    AddInfoCommon("There is no reason to render this frame.", false);
                }
                ScrollPosSave();
                position = newpos;
                for (int i = 0; i < Form_app.frank_max; i++)
                {
                    keyframe_ids[i] = -1;
                    secondary_ids[i] = -1;
                    b_morph_readies[i] = false;
                    frank_checkboxes[i].Visible = false;
                }
                // Translation messages that start with 'P' are kept across frames; all others are
                // cleared.
                if (label_translations.Text.Length > 0 && label_translations.Text[0] != 'P')
                {
                    label_translations.Text = "";
                }
                form_logmouse.textBox_log.Text = "Cleared log after SetPos " + position + Environment.NewLine;

                // The number of frank slots in use is taken from the control for the new frame.
                frank_active = (int)numericUpDown_frankactive.Value;


                UpdateTimeline();
                // The previous frame's bitmaps are disposed only after the saves above have
                // joined, because those saves copy from them.
                if (bitmap_maskmix != null)
                {
                    bitmap_maskmix.Dispose();
                    bitmap_maskmix = null;
                }
                if (bitmap_masklocal != null)
                {
                    bitmap_masklocal.Dispose();
                    bitmap_masklocal = null;
                }
                if (bitmap_maskblended != null)
                {
                    bitmap_maskblended.Dispose();
                    bitmap_maskblended = null;
                }
                for (int i = 0; i < Form_app.frank_max; i++)
                {
                    if (bitmap_frank[i] != null)
                    {
                        bitmap_frank[i].Dispose();
                        bitmap_frank[i] = null;
                    }
                }
                // The cached data belongs to the frame being left and must be rebuilt for the new
                // one.
                mipmap_gray = null;
                b_depthmap_failed = false;
                // Morphs still coming for the frame left are not awaited any more.
                frame_in_progress = false;
                rect_changed = Rectangle.Empty;
                b_regenerated = false;
                // Loaded before the undo bitmap is dropped. The undo copy belongs to the old frame
                // and must not be applied to the new one.
                LoadCurrentImage();

                if (bitmap_undo != null)
                {
                    bitmap_undo.Dispose();
                    bitmap_undo = null;
                }
            }
            long timeframe = DateTime.Now.Ticks - debugtime;
            timeframe /= TimeSpan.TicksPerMillisecond;
            form_logframes.AddEntry("SetPos took  " + timeframe + " ms");
            return true;
        }

        public int FindFrameByName(string name)
        {
            // Exact, case-sensitive name match; returns -1 when the name is not found.
            return Array.IndexOf(file_gray_array, name);
        }

        /// <summary>
        /// Walks from the frame after from, in steps of step, and returns the first frame of the
        /// given type, or -1. step must be nonzero. With stopatkeyframes, the walk also ends at the
        /// first frame whose type value is lower than type.
        /// </summary>
        public int FindFrameOfType(int type, int from, int step = 1, bool stopatkeyframes = true)
        {
            int newpos = -1; int curpos = from + step;
            while (curpos < file_gray_array.Length && curpos >= 0 && (file_frametype_array[curpos] == type || !stopatkeyframes || file_frametype_array[curpos] > type))
            {
                // Setting curpos to int.MaxValue ends the loop in either direction, because it
                // fails the upper bound check.
                if (file_frametype_array[curpos] == type) { newpos = curpos; curpos = int.MaxValue; }
                else { curpos += step; }
            }
            return newpos;
        }

        public void GoToKeyframe(int step = 1)
        {
            int newpos = FindFrameOfType(Const.FRAME_KEY, position, step, true);
            if (newpos >= 0)
            {
                SetPos(newpos);
            }
        }

        public void GoToNearestHalfkeyframe(int step = 1)
        {
            // Searches without stopping, so a partial keyframe beyond intervening frames of any
            // type can be reached.
            int newpos = FindFrameOfType(Const.FRAME_PART, position, step, false);
            if (newpos >= 0)
            {
                SetPos(newpos);
            }
        }

        public void SetTotal()
        {
            if (file_gray_array.Length != 0)
            {
                label_total.Text = "/ " + file_gray_array.Length;
            }
            else
            {
                label_total.Text = "/ 0";
            }
        }

        public void SetZoom(int newzoom, bool force = false, int mcx = -1, int mcy = -1)
        {
            int oldzoom = zoom;
            zoom = newzoom;
            // Zoom is clamped to 0..8, where 0 means half size.
            if (zoom > 8) { zoom = 8; }
            if (zoom < 0) { zoom = 0; }
            if (oldzoom == zoom && !force) { return; }
            checkBox_stretch.Checked = false;
            int cf = 1;
            // When the gray view is off the shown image is drawn at twice its size, so the picture
            // box doubles too.
            if (!checkBox_viewGray.Checked) { cf = 2; }
            if (zoom == 0)
            {
                label_zoom.Text = "Zoom: 1/2";
                // pictureBox.Image must already be set, since its size is read here.
                pictureBox.Width = pictureBox.Image.Width * cf / 2;
                pictureBox.Height = pictureBox.Image.Height * cf / 2;
            }
            else
            {
                label_zoom.Text = "Zoom: " + zoom;
                pictureBox.Width = pictureBox.Image.Width * zoom * cf;
                pictureBox.Height = pictureBox.Image.Height * zoom * cf;
                // Scroll correction is only done between whole-number zooms; from or to half size
                // the scroll position is left alone.
                if (oldzoom > 0)
                {
                    long mcx2 = panel_picture.ClientSize.Width / 2;
                    long mcy2 = panel_picture.ClientSize.Height / 2;
                    if (mcx >= 0 && mcy >= 0) { mcx2 = mcx * 2; mcy2 = mcy * 2; }
                    long scrollposx = panel_picture.HorizontalScroll.Value;
                    long scrollposy = panel_picture.VerticalScroll.Value;
                    // Keeps the anchor point fixed on screen. With scroll 100, anchor 200 and zoom
                    // going from 2 to 4: (100 + 200) * 4 / 2 - 200 = 400. The anchor is the panel
                    // centre unless cursor coordinates were passed; those are used doubled.
                    scrollposx = (scrollposx + mcx2) * zoom / oldzoom - mcx2;
                    scrollposy = (scrollposy + mcy2) * zoom / oldzoom - mcy2;
                    panel_picture.AutoScrollPosition = new Point((int)scrollposx, (int)scrollposy);
                }
            }
            // The coordinate mapping depends on the picture box size, so it is recomputed after
            // every resize.
            ResetCoords();
            SetCursor();
        }

        public void ScrollPosSave()
        {
        }

        public void ScrollPosLoad()
        {
        }

        public void Undo()
        {
            if (bitmap_undo != null)
            {
                // The undo bitmap is copied, not moved, and is kept. The button is disabled, so
                // undo is available once per stored state.
                bitmap_masklocal.Dispose();
                bitmap_masklocal = new Bitmap(bitmap_undo);
                SetChanges(undo_changes);
                UpdateView(2);
                button_undo.Enabled = false;
            }
        }

        public ManagementObjectCollection GetSubprocesses()
        {
            Process proc = Process.GetCurrentProcess();
            // A WMI query over Win32_Process for children of this process whose name equals
            // frankname.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Process WHERE ParentProcessId=" + proc.Id + "AND Name=\"" + frankname + "\"");
            return searcher.Get();
        }

        /// <summary>
        /// Follows ActiveControl through nested containers down to the innermost focused control.
        /// It returns null if a container has no active control.
        /// </summary>
        public static Control FindFocusedControl(Control control)
        {
            var container = control as ContainerControl;
            return container != null
                ? FindFocusedControl(container.ActiveControl)
                : control;
        }

    }
}
