/*
 * Manages the main form's colour palette, three modal dialogs (mask adjustment, settings and
 * keyframe dissolve) and an internal bitmap clipboard for moving masks between frames. Palette
 * labels keep a colour in BackColor, a gray level in ForeColor and a name in their tooltip, which
 * the name box rewrites. OpenDissolve loads both keyframe masks through InitDissolve, draws
 * previews with UpdateDissolvePreview and releases everything with CloseDissolve. Copying records
 * the source frame in clipboard_id, which the plain, moved and morph pastes use; the moved paste
 * aligns the source frame's gray image to the current one and remembers per pixel the best match
 * in mipmap_diff. Status messages go through AddInfoCommon into the info label and the frame log,
 * and per-frame values are kept in a tab-separated file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Tinterr
{
    public partial class Form_app : Form
    {
        /// <summary>
        /// Restores the palette labels to their defaults. The first twenty labels get a named
        /// colour in BackColor, a tooltip name and, for most, a ForeColor gray whose R channel a
        /// repeated left click later loads as gradient point 1. Every remaining label up to
        /// palette_count becomes an empty light slot with a usage hint. The index advances with a++
        /// on each item's BackColor line, so that line must stay last for its item, and the palette
        /// must hold at least twenty labels.
        /// </summary>
        private void ResetPalette()
        {
            int a = 0;
            toolTip_quick.SetToolTip(palette[a], "Gray");
            palette[a].ForeColor = Color.FromArgb(192, 192, 192);
            palette[a++].BackColor = Color.FromArgb(128, 128, 128);
            toolTip_quick.SetToolTip(palette[a], "Red");
            palette[a].ForeColor = Color.FromArgb(192, 192, 192);
            palette[a++].BackColor = Color.FromArgb(128, 64, 64);
            toolTip_quick.SetToolTip(palette[a], "Blue");
            palette[a].ForeColor = Color.FromArgb(192, 192, 192);
            palette[a++].BackColor = Color.FromArgb(80, 100, 150);
            toolTip_quick.SetToolTip(palette[a], "Green");
            palette[a].ForeColor = Color.FromArgb(64, 64, 64);
            palette[a++].BackColor = Color.FromArgb(80, 128, 64);
            toolTip_quick.SetToolTip(palette[a], "Yellow sand");
            // Yellow sand, the hair shades and Wood set no ForeColor, so they keep whatever gray
            // the label already had.
            palette[a++].BackColor = Color.FromArgb(168, 128, 80);
            toolTip_quick.SetToolTip(palette[a], "Eyes");
            palette[a].ForeColor = Color.FromArgb(168, 168, 168);
            palette[a++].BackColor = Color.FromArgb(186, 168, 162);
            toolTip_quick.SetToolTip(palette[a], "Skin - unshaved");
            palette[a].ForeColor = Color.FromArgb(160, 160, 160);
            palette[a++].BackColor = Color.FromArgb(192, 168, 156);
            toolTip_quick.SetToolTip(palette[a], "Skin - pink");
            palette[a].ForeColor = Color.FromArgb(160, 160, 160);
            palette[a++].BackColor = Color.FromArgb(192, 156, 138);
            toolTip_quick.SetToolTip(palette[a], "Skin - reddish");
            palette[a].ForeColor = Color.FromArgb(160, 160, 160);
            palette[a++].BackColor = Color.FromArgb(192, 144, 128);
            toolTip_quick.SetToolTip(palette[a], "Skin - red");
            palette[a].ForeColor = Color.FromArgb(144, 144, 144);
            palette[a++].BackColor = Color.FromArgb(192, 132, 120);
            toolTip_quick.SetToolTip(palette[a], "Creamy cotton");
            palette[a].ForeColor = Color.FromArgb(192, 192, 192);
            palette[a++].BackColor = Color.FromArgb(126, 120, 112);
            toolTip_quick.SetToolTip(palette[a], "Hair - dark brown");
            palette[a++].BackColor = Color.FromArgb(152, 136, 124);
            toolTip_quick.SetToolTip(palette[a], "Hair - brown");
            palette[a++].BackColor = Color.FromArgb(158, 134, 116);
            toolTip_quick.SetToolTip(palette[a], "Hair - blonde");
            palette[a++].BackColor = Color.FromArgb(168, 142, 102);
            toolTip_quick.SetToolTip(palette[a], "Wood");
            palette[a++].BackColor = Color.FromArgb(160, 128, 92);
            toolTip_quick.SetToolTip(palette[a], "Window");
            palette[a].ForeColor = Color.FromArgb(192, 192, 192);
            palette[a++].BackColor = Color.FromArgb(170, 182, 186);
            toolTip_quick.SetToolTip(palette[a], "Blue sky");
            palette[a].ForeColor = Color.FromArgb(160, 160, 160);
            palette[a++].BackColor = Color.FromArgb(147, 188, 224);
            toolTip_quick.SetToolTip(palette[a], "Grass");
            palette[a].ForeColor = Color.FromArgb(192, 192, 192);
            palette[a++].BackColor = Color.FromArgb(157, 176, 126);
            toolTip_quick.SetToolTip(palette[a], "Leaves");
            palette[a].ForeColor = Color.FromArgb(128, 128, 128);
            palette[a++].BackColor = Color.FromArgb(88, 120, 72);
            toolTip_quick.SetToolTip(palette[a], "Hay");
            palette[a].ForeColor = Color.FromArgb(160, 160, 160);
            palette[a++].BackColor = Color.FromArgb(182, 167, 141);
            // Labels from index 20 up to palette_count are user slots; if palette_count is 20 or
            // less the loop does nothing.
            while (a < palette_count)
            {
                toolTip_quick.SetToolTip(palette[a], "Left click \tLoad colour\nRight click\tSave colour\nAlt + left click\tRename colour");
                palette[a].ForeColor = Color.FromArgb(128, 128, 128);
                palette[a++].BackColor = Color.FromArgb(227, 227, 227);
            }
        }

        private void textBox_palette_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Leaving the name box commits the typed text as the name of the label chosen in
        /// label_paletteitem_MouseDown.
        /// </summary>
        private void textBox_palette_Leave(object sender, EventArgs e)
        {
            SetPaletteItemName(sender);
        }
        private void textBox_palette_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Convert.ToChar(Keys.Enter) is the carriage-return character 13, so pressing Enter
            // commits the name the same way leaving the box does.
            if (e.KeyChar == Convert.ToChar(Keys.Enter))
                SetPaletteItemName(sender);
        }
        /// <summary>
        /// Writes the box text as the tooltip of edited_palette_item, the label last clicked, then
        /// disables the box so it takes no more typing until an Alt + left click enables it again.
        /// </summary>
        private void SetPaletteItemName(object sender)
        {
            toolTip_quick.SetToolTip(edited_palette_item, ((TextBox)sender).Text);
            ((TextBox)sender).Enabled = false;
        }

        /// <summary>
        /// Kluk do módu úprav
        /// </summary>
        private bool OpenAdjustment()
        {
            // The adjustment dialog is offered only while button_adjust is enabled; otherwise
            // nothing opens and false is returned.
            if (!button_adjust.Enabled)
                return false;
            Form_adjust form_adjust = new Form_adjust();
            form_adjust.Owner = this;
            // A copy of the local mask is taken before the dialog runs; it is the pre-adjustment
            // state, used as undo on OK and restored on Cancel.
            bitmap_temp = new Bitmap(bitmap_masklocal);
            DialogResult result = form_adjust.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // On OK the copy becomes the undo bitmap and bitmap_temp is cleared so the field
                // no longer refers to it; the change counter goes up by one.
                bitmap_undo = bitmap_temp;
                bitmap_temp = null;
                SetChanges(changes + 1);
                return true;
            }
            else if (result == DialogResult.Cancel)
            {
                // On Cancel the mask as the dialog left it is disposed, the saved copy takes its
                // place and the view is redrawn from it.
                bitmap_masklocal.Dispose();
                bitmap_masklocal = bitmap_temp;
                UpdateView(2);
                return false;
            }
            // Any other dialog result leaves the copy in bitmap_temp and the mask as the dialog
            // left it.
            return false;
        }


        /// <summary>
        /// Fills the settings dialog from the form's counts, folder paths and option flags, shows
        /// it modally, and on OK applies only the values that differ. The paths are only displayed
        /// here; none are read back afterwards. Returns false only when the dialog ends with
        /// Cancel.
        /// </summary>
        private bool OpenSettings(bool openpath = false)
        {
            bool retval = true;
            Form_settings form_settings = new Form_settings();
            form_settings.Owner = this;
            form_settings.numericUpDown_tcount.Value = tcount;
            form_settings.numericUpDown_fcount.Value = fcount;
            form_settings.textBox_projectpath.Text = path_project;
            form_settings.textBox_grayscalepath.Text = path_gray;
            form_settings.textBox_depthmappath.Text = path_depth;
            form_settings.textBox_tpngpath.Text = path_trans;
            form_settings.textBox_masterpath.Text = path_master;
            form_settings.textBox_snapspath.Text = path_snapshots;
            form_settings.textBox_maskpath.Text = path_mask;
            form_settings.textBox_blendedpath.Text = path_blended;
            form_settings.textBox_colouredpath.Text = path_coloured;
            form_settings.checkBox_savesnapshots.Checked = save_snapshots;
            form_settings.checkBox_renderblended.Checked = render_blended;
            form_settings.checkBox_rendercoloured.Checked = render_coloured;
            form_settings.checkBox_savelog.Checked = save_eventlog;
            form_settings.checkBox_saveworklog.Checked = save_worklog;



            // When b_path_set is true the browse button is disabled before the dialog is shown.
            if (b_path_set)
                form_settings.button_browse.Enabled = false;

            // With openpath, ChangePath runs on the dialog before it is shown and before
            // RescanFolders below.
            if (openpath)
            {
                form_settings.ChangePath();
                form_settings.Activate();
            }
            form_settings.RescanFolders(true);




            DialogResult result = form_settings.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Each setting is compared with its current value and applied only when changed,
                // so unchanged settings trigger no recalculation and create no folders.
                if (tcount != (int)form_settings.numericUpDown_tcount.Value)
                {
                    // The count is set through SetTcount rather than by assignment, and the new
                    // value is copied into conf.tcount as well.
                    SetTcount((int)form_settings.numericUpDown_tcount.Value);
                    conf.tcount = tcount;
                }
                if (fcount != (int)form_settings.numericUpDown_fcount.Value)
                {
                    // A new fcount updates the mipmap level, reruns the interpolation update and
                    // resets the cursor, in that order.
                    fcount = (int)form_settings.numericUpDown_fcount.Value;
                    SetMipMapLevelByFCount(fcount);
                    InterpolationSettingsWasUpdated(false);
                    SetCursor();
                }
                if (save_snapshots != form_settings.checkBox_savesnapshots.Checked)
                {
                    save_snapshots = form_settings.checkBox_savesnapshots.Checked;
                    // Switching snapshots, blended or coloured output on creates its folder if
                    // needed; switching it off leaves the folder alone.
                    if (save_snapshots)
                        CreateFolderIfNeeded(path_snapshots);
                }
                if (render_blended != form_settings.checkBox_renderblended.Checked)
                {
                    render_blended = form_settings.checkBox_renderblended.Checked;
                    if (render_blended)
                        CreateFolderIfNeeded(path_blended);
                }
                if (render_coloured != form_settings.checkBox_rendercoloured.Checked)
                {
                    render_coloured = form_settings.checkBox_rendercoloured.Checked;
                    if (render_coloured)
                        CreateFolderIfNeeded(path_coloured);
                }
                if (save_eventlog != form_settings.checkBox_savelog.Checked)
                {
                    save_eventlog = form_settings.checkBox_savelog.Checked;
                }
                if (save_worklog != form_settings.checkBox_saveworklog.Checked)
                {
                    save_worklog = form_settings.checkBox_saveworklog.Checked;
                }
                // With frames loaded, the current position is set again with its second argument
                // true so the shown frame picks up the new settings.
                if (file_gray_array != null)
                    SetPos(position, true);
            }
            if (result == DialogResult.Cancel) //cancel
                retval = false;
            return retval;
        }
        private void button_settings_Click(object sender, EventArgs e)
        {
            OpenSettings();
        }

        /// <summary>
        /// Opens the dissolve dialog between the nearest keyframes before and after position. On OK
        /// it writes blended masks either into the current frame only or into every frame between
        /// the two keyframes. Returns false when no keyframe exists on one side, when InitDissolve
        /// fails, or when the dialog does not end with OK.
        /// </summary>
        private bool OpenDissolve()
        {
            bool retval = false;
            // A negative result from either search is treated as no keyframe on that side, and
            // nothing is blended.
            int prev_key_id = FindFrameOfType(Const.FRAME_KEY, position, -1, true);
            int next_key_id = FindFrameOfType(Const.FRAME_KEY, position, 1, true);
            if (prev_key_id < 0 || next_key_id < 0)
                return retval; //nemůžeme blendnout

            // The dialog is kept in the form_dissolve field because UpdateDissolvePreview reads
            // its controls.
            form_dissolve = new Form_dissolve();
            form_dissolve.Owner = this;
            form_dissolve.label_keyframe1.Text = "# " + prev_key_id;
            form_dissolve.label_keyframe2.Text = "# " + next_key_id;
            form_dissolve.label_kayframeid1.Text = file_gray_array[prev_key_id];
            form_dissolve.label_kayframeid2.Text = file_gray_array[next_key_id];
            // The previous keyframe's starting weight falls linearly with distance, in integer
            // arithmetic: prev 10, next 20, position 13 gives 100 - 300 / 10 = 70, and the next
            // keyframe gets 30.
            int perc = 100 - (100 * (position - prev_key_id) / (next_key_id - prev_key_id));
            form_dissolve.numericUpDown_percentage1.Value = perc;
            form_dissolve.numericUpDown_percentage2.Value = 100 - perc;

            // Offsets can move each keyframe mask by up to one less than the mask width or height,
            // in either direction.
            form_dissolve.numericUpDown_offsetx1.Minimum = -xsizem + 1;
            form_dissolve.numericUpDown_offsetx1.Maximum = xsizem - 1;
            form_dissolve.numericUpDown_offsety1.Minimum = -ysizem + 1;
            form_dissolve.numericUpDown_offsety1.Maximum = ysizem - 1;
            form_dissolve.numericUpDown_offsetx2.Minimum = -xsizem + 1;
            form_dissolve.numericUpDown_offsetx2.Maximum = xsizem - 1;
            form_dissolve.numericUpDown_offsety2.Minimum = -ysizem + 1;
            form_dissolve.numericUpDown_offsety2.Maximum = ysizem - 1;
            // The dialog is shown only if both keyframe masks load, because the preview needs
            // them; a failed load returns false without showing anything.
            if (InitDissolve(prev_key_id, next_key_id))
            {
                UpdateDissolvePreview();

                DialogResult result = form_dissolve.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    retval = true;
                    // Without the whole-range option only the current frame is converted to a
                    // keyframe and the timeline refreshed.
                    if (!form_dissolve.checkBox_wholerange.Checked)
                    {
                        comboBox_frametype.SelectedIndex = Const.FRAME_KEY;
                        ConvertFrameToKeyframe();
                        UpdateTimeline();
                    }
                    else
                    {
                        // In whole-range mode every frame strictly between the two keyframes
                        // receives its own blend; the offsets are read once here and the
                        // percentage on each pass.
                        int offsetx1 = (int)form_dissolve.numericUpDown_offsetx1.Value;
                        int offsety1 = (int)form_dissolve.numericUpDown_offsety1.Value;
                        int offsetx2 = (int)form_dissolve.numericUpDown_offsetx2.Value;
                        int offsety2 = (int)form_dissolve.numericUpDown_offsety2.Value;

                        // The user's frame is remembered because SetPos below steps through each
                        // in-between frame; it is set back with true once the loop ends.
                        int old_position = position;
                        dissolve_in_progress = true; //flag to prevent redrawing
                        for (int dissolveid = prev_key_id + 1; dissolveid < next_key_id; dissolveid++)
                        {
                            SetPos(dissolveid, false);
                            if (bitmap_maskmix == null)
                                bitmap_maskmix = new Bitmap(xsizem, ysizem, bitmap_gray.PixelFormat);

                            // percent is the frame's distance from the previous keyframe relative
                            // to the user's frame, so it is 1 at old_position and above 1 after
                            // it, and the offsets scale with it: with prev 10 and old 13, frame 11
                            // gets a third of each offset and frame 16 twice each offset.
                            double percent = (double)(dissolveid - prev_key_id) / (double)(old_position - prev_key_id);
                            int offsetx1_d = (int)(percent * offsetx1);
                            int offsety1_d = (int)(percent * offsety1);
                            int offsetx2_d = (int)(percent * offsetx2);
                            int offsety2_d = (int)(percent * offsety2);

                            perc = (int)form_dissolve.numericUpDown_percentage1.Value;
                            double percentdouble = (double)perc / 100;

                            // The previous keyframe's weight is split at the user's frame so that
                            // frame gets exactly the chosen value p. Before it the weight runs
                            // from 1 down to p; after it, from p toward 0 at the next keyframe.
                            // With p = 0.7, prev 10, old 13, next 20: frame 11 gets 1 - (1/3)(0.3)
                            // = 0.9, frame 13 gets 0.7 through neither branch, frame 16 gets 0.7 ·
                            // 4/7 = 0.4.
                            if (dissolveid < old_position)
                                percentdouble = 1 - percent * (1 - percentdouble);
                            else
                            if (dissolveid > old_position)
                                percentdouble *= ((double)(dissolveid - next_key_id) / (double)(old_position - next_key_id));

                            // The y offsets are passed negated, exactly as UpdateDissolvePreview
                            // passes them, so the written frames match what the preview showed.
                            GenerateBlendedBitmapWithOffsets(bitmap_maskkeyprev, bitmap_maskkeynext, bitmap_maskmix, percentdouble, offsetx1_d, -offsety1_d, offsetx2_d, -offsety2_d);

                            // Each in-between frame is marked and converted as a keyframe and its
                            // master image saved before the loop moves to the next frame.
                            comboBox_frametype.SelectedIndex = Const.FRAME_KEY;
                            ConvertFrameToKeyframe();
                            SaveMasterImage();
                        }
                        dissolve_in_progress = false;
                        SetPos(old_position, true);
                    }
                }
                if (result == DialogResult.Cancel)
                {
                    retval = false;
                }
                // The dissolve bitmaps are released whatever the result, and the view is redrawn.
                CloseDissolve();
                UpdateView(2);
                return retval;
            }
            return false;
        }
        /// <summary>
        /// Loads the master masks of both keyframes. Each file is opened, copied into a new Bitmap
        /// and disposed at once, so the kept bitmaps do not hold the image files open. Any failure,
        /// such as a missing file, releases whatever was loaded through CloseDissolve and returns
        /// false.
        /// </summary>
        public bool InitDissolve(int posprev, int posnext)
        {
            bool retval = true;
            try
            {
                string s = path_master + "/" + file_gray_array[posprev] + sratio + spng;
                bitmap_temp = new Bitmap(s);
                bitmap_maskkeyprev = new Bitmap(bitmap_temp);
                bitmap_temp.Dispose();

                s = path_master + "/" + file_gray_array[posnext] + sratio + spng;
                bitmap_temp = new Bitmap(s);
                bitmap_maskkeynext = new Bitmap(bitmap_temp);
                bitmap_temp.Dispose();
            }
            catch (Exception)
            {
                CloseDissolve();
                return false;
            }

            return retval;
        }
        public void CloseDissolve()
        {
            // Disposes and clears the two keyframe masks, the mix and the coloured preview; the
            // null checks let it run after a partial load or more than once.
            if (bitmap_maskkeyprev != null)
            {
                bitmap_maskkeyprev.Dispose();
                bitmap_maskkeyprev = null;
            }
            if (bitmap_maskkeynext != null)
            {
                bitmap_maskkeynext.Dispose();
                bitmap_maskkeynext = null;
            }
            if (bitmap_maskmix != null)
            {
                bitmap_maskmix.Dispose();
                bitmap_maskmix = null;
            }
            if (bitmap_coloured != null)
            {
                bitmap_coloured.Dispose();
                bitmap_coloured = null;
            }
        }
        public void UpdateDissolvePreview()
        {
            // The mix bitmap is created on demand with the mask size and the gray image's pixel
            // format; it is also recreated here after the neither-visible case below has cleared
            // it.
            if (bitmap_maskmix == null)
                bitmap_maskmix = new Bitmap(xsizem, ysizem, bitmap_gray.PixelFormat);

            double percent = (double)form_dissolve.numericUpDown_percentage1.Value / 100;
            int offsetx1 = (int)form_dissolve.numericUpDown_offsetx1.Value;
            int offsety1 = (int)form_dissolve.numericUpDown_offsety1.Value;
            int offsetx2 = (int)form_dissolve.numericUpDown_offsetx2.Value;
            int offsety2 = (int)form_dissolve.numericUpDown_offsety2.Value;

            // The visibility boxes choose the blend weight: both checked uses percentage1 / 100,
            // only the first uses 1, only the second uses 0, and neither leaves no mix, so the
            // plain gray image is shown.
            if (form_dissolve.checkBox_visible1.Checked)
            {
                if (form_dissolve.checkBox_visible2.Checked)
                    GenerateBlendedBitmapWithOffsets(bitmap_maskkeyprev, bitmap_maskkeynext, bitmap_maskmix, percent, offsetx1, -offsety1, offsetx2, -offsety2);
                else
                    GenerateBlendedBitmapWithOffsets(bitmap_maskkeyprev, bitmap_maskkeynext, bitmap_maskmix, 1, offsetx1, -offsety1, offsetx2, -offsety2);
            }
            else
            {
                if (form_dissolve.checkBox_visible2.Checked)
                    GenerateBlendedBitmapWithOffsets(bitmap_maskkeyprev, bitmap_maskkeynext, bitmap_maskmix, 0, offsetx1, -offsety1, offsetx2, -offsety2);
                else
                    bitmap_maskmix = null;
                
            }

            if (bitmap_maskmix != null)
            {
                // With mix-with-gray the blended mask colours the gray image at gray size;
                // otherwise the preview is a copy of the mask itself.
                if (form_dissolve.checkBox_mixwithgray.Checked)
                {
                    bitmap_coloured = new Bitmap(xsizeg, ysizeg, bitmap_gray.PixelFormat);
                    GenerateColorizedBitmap(bitmap_gray, bitmap_maskmix, bitmap_coloured, 1);
                }
                else
                    bitmap_coloured = new Bitmap(bitmap_maskmix);
            }
            else
            {
                bitmap_coloured = new Bitmap(bitmap_gray);
            }

            // The picture box shows bitmap_coloured, which CloseDissolve disposes when the dialog
            // ends.
            pictureBox.Image = bitmap_coloured;
        }

        private void label_paletteitem_MouseDown(object sender, MouseEventArgs e)
        {
            // The clicked label becomes edited_palette_item. Alt + left click opens its name for
            // editing, a first left click loads its colour and name, a second left click on the
            // same label loads its ForeColor red value as gradient point 1, and any other button
            // stores the current colour into it.
            edited_palette_item = (Label)sender;
            if (e.Button == MouseButtons.Left)                   //left click uses the selected item as the new color
            {
                form_logmouse.AddEntry("Palette left click");
                // The Alt branch returns before last_palette_item is updated, so renaming a label
                // does not count as the first click on it.
                if (holding_alt == true)
                {
                    textBox_palette.Text = toolTip_quick.GetToolTip(edited_palette_item);
                    textBox_palette.Enabled = true;
                    textBox_palette.Focus();
                    textBox_palette.SelectAll();
                    return;
                }
                else
                {
                    // Comparing with last_palette_item gives a repeated click on the same label a
                    // different meaning: it loads the gray level kept in ForeColor (its R channel,
                    // 0 to 255) instead of the colour.
                    if (last_palette_item != edited_palette_item)
                    {
                        SetActiveColor(edited_palette_item.BackColor);
                        textBox_palette.Text = toolTip_quick.GetToolTip(edited_palette_item);
                        textBox_palette.Enabled = false;
                    }
                    else
                        (numericUpDown_gradientpoint1).Value = edited_palette_item.ForeColor.R;
                }
                last_palette_item = edited_palette_item;
                panel_picture.Focus();
            }
            else                   //right click changes the selected item to the color
            {
                form_logmouse.AddEntry("Palette right click");
                // Any button other than left overwrites the label's colour with the current colour
                // from label_colorfull.
                edited_palette_item.BackColor = label_colorfull.BackColor;
                // The tooltip becomes the colour's text form only for a label other than the last
                // one picked, so a named label saved again right after selecting it keeps its
                // name.
                if (edited_palette_item != last_palette_item)
                    toolTip_quick.SetToolTip(edited_palette_item, (edited_palette_item.BackColor).ToString());
                if (checkBox_gradientmode.Checked)
                {
                    // In gradient mode the current gradient point 1 is kept as a gray ForeColor,
                    // which a later repeated left click reads back from its R channel.
                    int i = (int)numericUpDown_gradientpoint1.Value;
                    edited_palette_item.ForeColor = Color.FromArgb(i, i, i);
                }
                textBox_palette.Text = toolTip_quick.GetToolTip(edited_palette_item);
                textBox_palette.Enabled = false;
                panel_picture.Focus();
            }
        }

        // change the blur method
        private void comboBox_method_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView(3);
        }
        private void comboBox_blur_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView(3);
        }

        //delegates
        public void SetCurrentTpngArg(string arg)
        {
            // The value is stored first, then shown; from another thread the label is set through
            // Invoke, which waits until the UI thread has applied it.
            tpngarg = arg;
            if (label_tpngargsval.InvokeRequired)
            {
                Action action = delegate { label_tpngargsval.Text = tpngarg; };
                label_tpngargsval.Invoke(action);
            }
            else
                label_tpngargsval.Text = tpngarg;
        }


        /// <summary>
        /// Ukládá do file_errperpix_array[position] i zobrazí info.
        /// </summary>
        public void SetErrPerPixInfo(int value)
        {
            // The label is set directly, with no Invoke, and the value is recorded for the current
            // frame in the array SaveErrPerPixFile writes out.
            label_errperpixval.Text = value.ToString();
            file_errperpix_array[position] = value;
        }
        public void LoadErrPerPixFile()
        {
            // Reads per-frame values from errname in the initial folder, in the layout
            // SaveErrPerPixFile writes: number, frame name and value separated by tabs. Any
            // exception that is not a number format error, for example a missing file, ends
            // reading silently and keeps the values read so far.
            try
            {
                using (StreamReader stream = new StreamReader(path_initial + "/" + errname))
                {
                    string line = "";
                    int i = 0;
                    while ((line = stream.ReadLine()) != null)
                    {
                        // Reading stops after as many lines as there are frames, so extra lines
                        // are ignored.
                        if (i >= file_gray_array.Length) //ochrana proti neplatným souborům
                            break;
                        string[] arr = line.Split('\t');
                        // The index i advances on every line, matched or not, so line n is always
                        // compared with frame n; a name mismatch or a line with fewer than three
                        // fields leaves that frame's value unchanged.
                        if (arr.Length >= 3 && arr[1] == file_gray_array[i])
                            try
                            {
                                file_errperpix_array[i] = int.Parse(arr[2]);
                            }
                            catch (FormatException)
                            {
                                // An unparsable value is stored as -1 rather than skipped.
                                file_errperpix_array[i] = -1; //error -> snadno checkovatelné
                            }

                        i++;
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies a mask into the form's own bitmap_clipboard, not the system clipboard: with shift
        /// the mixed mask, otherwise the local mask. clipboard_id records the current frame in
        /// either case, even when the chosen mask is null and nothing was copied.
        /// </summary>
        public void CopyToClipboard(bool shift = false)
        {
            if (shift)
            {
                if (bitmap_maskmix != null)
                {
                    bitmap_clipboard = new Bitmap(bitmap_maskmix);
                    AddInfoCommon("Mixed mask copied to clipboard.");
                }
            }
            else
            {
                if (bitmap_masklocal != null)
                {
                    bitmap_clipboard = new Bitmap(bitmap_masklocal);
                    AddInfoCommon("Local mask copied to clipboard.");
                }
            }
            clipboard_id = position;
        }
        public void PasteClipboard()
        {
            if (bitmap_clipboard != null)
            {
                // A paste is accepted when no local mask exists yet or the sizes match; any other
                // size is refused with a warning.
                if (bitmap_masklocal == null || bitmap_clipboard.Size == bitmap_masklocal.Size)
                {
                    if (bitmap_masklocal != null) { bitmap_masklocal.Dispose(); }
                    bitmap_masklocal = new Bitmap(bitmap_clipboard);
                    AddInfoCommon("Clipboard pasted.");
                    // The pasted mask counts as one more change, and a frame set to blended is
                    // switched to the part type so the pasted mask is kept as its own.
                    changes++;
                    if (comboBox_frametype.SelectedIndex == Const.FRAME_BLENDED) // pokud vkládáme do masky jakou máme dopředu nastavenou že chceme malovat mix..
                    {
                        comboBox_frametype.SelectedIndex = Const.FRAME_PART; //...nastavíme typ framu na masterframe.
                        file_frametype_array[position] = Const.FRAME_PART;
                        UpdateTimeline();
                    }
                    UpdateView(2); // hack protože UpdateView(1) se vynuluje changes...
                }
                else
                {  // odlišné bitmapy tak nic nepastneme
                    string s = "The size of the clipboard does not match the current image!";
                    AddInfoCommon(s);
                    MessageBox.Show(s, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                string s = "Can't paste clipboard because it's empty!";
                AddInfoCommon(s);
                MessageBox.Show(s, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
        /// <summary>
        /// PasteClipboardMoved provede porovnání obrázků, kopírování bude omezeno na pixely s minimem rozdílem.
        /// Celá operace je osvázena na o něco větší mipmap.
        /// </summary>
        public void PasteClipboardMoved()
        {
            // Pastes the clipboard mask shifted to fit the current frame. The gray image of the
            // frame it was copied from is aligned with the current gray image by a step search,
            // and only pixels whose gray levels agree closely are copied. Repeated moved pastes
            // into the same frame fill only pixels not yet matched better.
            if (bitmap_clipboard != null)
            {
                if (bitmap_masklocal == null || bitmap_clipboard.Size == bitmap_masklocal.Size)
                {
                    // With no local mask yet, an empty one of mask size is created so pixels can
                    // be pasted into it.
                    if (bitmap_masklocal == null)
                        bitmap_masklocal = new Bitmap(xsizem, ysizem, bitmap_gray.PixelFormat); ;

                    AddInfoCommon("Pasting image " + clipboard_id + " (" + file_gray_array[clipboard_id] + ")");
                    //finding best position
                    bitmap_temp = new Bitmap(path_gray + "/" + file_gray_array[clipboard_id] + spng);
                    Bitmap bitmap_clip = new Bitmap(bitmap_temp);
                    bitmap_temp.Dispose();


                    //vypočítat chybu obrázku
                    byte[] mipmap_clip;
                    {



                        // count error
                        float CountError(Point movement)
                        {
                            // Returns the average absolute gray difference between the current
                            // image and the source shifted by movement, over the overlapping area
                            // and only over pixels still at 255 in mipmap_diff, that is, pixels
                            // not yet filled by an earlier moved paste. Since orderClip = order -
                            // offsetcenter, pixel (x, y) is compared with source pixel (x -
                            // movement.X, y - movement.Y).
                            int offsetcenter = movement.Y * xsizem + movement.X;
                            int x1, x2;

                            // The ranges keep both images in bounds: for movement.X = 5, x runs
                            // from 5 to xsizem - 1 and the source x from 0 to xsizem - 6; for -5,
                            // x runs from 0 to xsizem - 6 and the source x from 5 to xsizem - 1. Y
                            // works the same way.
                            if (movement.X >= 0)
                            {//smer doprava (xstart roste)
                                x1 = movement.X;
                                x2 = xsizem; //limit cyklu for
                            }
                            else
                            {//smer doleva (velikost xskoku roste, xstart v cyklu for je nula)
                                x1 = 0;
                                x2 = xsizem + movement.X; //limit cyklu for
                            }

                            int y1, y2;
                            if (movement.Y >= 0)
                            {//smer dolu (ystart roste)
                                y1 = movement.Y;
                                y2 = ysizem; //limit cyklu for
                            }
                            else
                            {//smer nahoru (velikost yskoku roste, ystart v cyklu for je nula)
                                y1 = 0;
                                y2 = ysizem + movement.Y; //limit cyklu for
                            }

                            long sum = 0;
                            int activepixels = 0;
                            for (int y = y1; y < y2; y++)
                            {
                                int order = (y * xsizem + x1);
                                int orderClip = order - offsetcenter;
                                for (int x = x1; x < x2; x++)
                                {
                                    if (mipmap_diff[order] == 255)
                                    {
                                        int diff = Math.Abs(mipmap_gray[order] - mipmap_clip[orderClip]);
                                        sum += diff;
                                        activepixels++;
                                    }
                                    order++;
                                    orderClip++;
                                }
                            }
                            // With no counted pixel the result is 0f / 0f, which is NaN, and every
                            // comparison with NaN in the search below is false.
                            return (float)sum / (float)activepixels;
                        }

                        // Both gray mipmaps are read with index y * xsizem + x, the same layout as
                        // mipmap_diff; the current frame's one is built only when not yet present.
                        GenerateGrayMipmap(bitmap_clip, out mipmap_clip);
                        bitmap_clip.Dispose();

                        if (mipmap_gray == null)
                            GenerateGrayMipmap(bitmap_gray, out mipmap_gray);

                        //init diff map
                        if (mipmap_diff == null || pasted_at_id != position)
                        {
                            // The diff map is reset to 255 only when pasting into a different
                            // frame. It keeps, per pixel, the smallest gray difference pasted so
                            // far, so several moved pastes into one frame add up instead of
                            // starting over.
                            mipmap_diff = new byte[xsizem * ysizem];

                            for (int i = 0; i < mipmap_diff.Length; i++)
                                mipmap_diff[i] = 255;
                            pasted_at_id = position;
                        }


                        // A step search finds the best shift. From (0,0) it tries the four points
                        // one step away, moves to the one with the lowest error, and halves the
                        // step when none is lower. The step goes 64, 32, 16, 8, 4, 2, 1 and ends
                        // at 0 because 1 / 2 is 0 in integer division. last holds the point just
                        // left so it is not evaluated again; (99, 99) is not among the first
                        // candidates.
                        Point now = new Point(0, 0);
                        Point last = new Point(99, 99);

                        float error = CountError(now);
                        int xabs = 64;
                        while (xabs > 0) //dokud není krok jedna pixel
                        {
                            // mm holds the best point of this round and stays at now if no
                            // neighbour beats the current error; xy reaches the four neighbours by
                            // relative offsets, so their order matters.
                            Point mm = now;
                            Point xy = now;

                            xy.Offset(xabs, 0); //[now.x+xabs;now.y].....zleva doprava když je x pozitivní
                            if (xy != last) //aby se nepočítal předchozí bod, hned se posuneme o kus dál
                            {
                                float nowerr = CountError(xy);
                                if (nowerr < error)
                                {
                                    error = nowerr;
                                    mm = xy;
                                }
                            }
                            xy.Offset(-2 * xabs, 0);//[now.x-xabs;now.y].....zleva doprava když je x negativní
                            if (xy != last)//aby se nepočítal předchozí bod, hned se posuneme o kus dál
                            {
                                float nowerr = CountError(xy);
                                if (nowerr < error)
                                {
                                    error = nowerr;
                                    mm = xy;
                                }
                            }
                            xy.Offset(xabs, -xabs);//[now.x;now.y-xabs]
                            if (xy != last)//aby se nepočítal předchozí bod, hned se posuneme o kus dál
                            {
                                float nowerr = CountError(xy);
                                if (nowerr < error)
                                {
                                    error = nowerr;
                                    mm = xy;
                                }
                            }
                            xy.Offset(0, 2 * xabs);//[now.x;now.y+xabs]
                            if (xy != last)//aby se nepočítal předchozí bod, hned se posuneme o kus dál
                            {
                                float nowerr = CountError(xy);
                                if (nowerr < error)
                                {
                                    error = nowerr;
                                    mm = xy;
                                }
                            }
                            // A move keeps the step size, and only a round without improvement
                            // halves it.
                            if (now != mm)
                            {
                                last = now;
                                now = mm;
                            }
                            else
                                xabs /= 2;

                        }
                        // The copy ranges repeat CountError's bounds for the chosen shift now;
                        // limit counts the copied pixels.
                        int limit = 0;
                        int xstart, xlimit, ystart, ylimit;
                        if (now.X >= 0)
                        {//smer doprava (xstart roste)
                            xstart = now.X;
                            xlimit = xsizem; //limit cyklu for
                        }
                        else
                        {//smer doleva (velikost xskoku roste, xstart v cyklu for je nula)
                            xstart = 0;
                            xlimit = xsizem + now.X; //limit cyklu for
                        }

                        if (now.Y >= 0)
                        {//smer dolu (ystart roste)
                            ystart = now.Y;
                            ylimit = ysizem; //limit cyklu for
                        }
                        else
                        {//smer nahoru (velikost yskoku roste, ystart v cyklu for je nula)
                            ystart = 0;
                            ylimit = ysizem + now.Y; //limit cyklu for
                        }



                        unsafe
                        {
                            byte* itr, bitmapdata_ptr;

                            BitmapData bitmapdata = null;
                            // Both bitmaps are locked over rect_mask as 32-bit ARGB, four bytes
                            // per pixel. The source pixel is found by subtracting the same byte
                            // offset from both, which relies on the two bitmaps having the equal
                            // size checked above.
                            bitmapdata = bitmap_masklocal.LockBits(rect_mask, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                            bitmapdata_ptr = (byte*)bitmapdata.Scan0;

                            byte* itr_clip;

                            BitmapData bitmapdata_clip = null;
                            bitmapdata_clip = bitmap_clipboard.LockBits(rect_mask, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                            byte* bitmapdata_clip_ptr = (byte*)bitmapdata_clip.Scan0;

                            // offsetcenter is the shift in bytes and orderCenter in mipmap
                            // entries; for shift (2, 1) both map target pixel (x, y) to source
                            // pixel (x - 2, y - 1).
                            int offsetcenter = now.Y * bitmapdata.Stride + now.X * 4;
                            int orderCenter = now.Y * xsizem + now.X;
                            for (int y = ystart; y < ylimit; y++)
                            {
                                for (int x = xstart; x < xlimit; x++)
                                {
                                    int order = y * xsizem + x;
                                    int diff = Math.Abs(mipmap_gray[order] - mipmap_clip[order - orderCenter]);
                                    // A pixel is copied only when its gray difference is within
                                    // 10 and smaller than any earlier paste here, so the
                                    // best match wins per pixel.
                                    if (diff <= 10 && diff < mipmap_diff[order])
                                    {
                                        mipmap_diff[order] = (byte)diff;

                                        // All four bytes of the source pixel, alpha included,
                                        // replace the mask pixel, and the kept difference for that
                                        // pixel is lowered so a later paste must match better to
                                        // overwrite it.
                                        int currentpixel = y * bitmapdata.Stride + x * 4;
                                        itr = bitmapdata_ptr + (y * bitmapdata.Stride) + (x * 4);
                                        itr_clip = bitmapdata_clip_ptr + currentpixel - offsetcenter;

                                        *itr++ = *itr_clip++;
                                        *itr++ = *itr_clip++;
                                        *itr++ = *itr_clip++;
                                        *itr = *itr_clip;
                                        limit++;
                                    }
                                }
                            }
                            bitmap_clipboard.UnlockBits(bitmapdata_clip);
                            bitmap_masklocal.UnlockBits(bitmapdata);
                        }
                        // The info line gives copied pixels as a share of all mask pixels, for
                        // example 5000 of 20000 gives 25.00 %, followed by the chosen shift.
                        float errb0 = limit * 100f / mipmap_gray.Length;
                        AddInfoCommon("Clipboard partialy pasted: " + limit + " of " + mipmap_gray.Length + " pixels (" + errb0.ToString("0.00") + " %) (T " + now.X + "x" + now.Y + ")");
                        changes++;
                        if (comboBox_frametype.SelectedIndex == Const.FRAME_BLENDED) // pokud vkládáme do masky jakou máme dopředu nastavenou že chceme malovat mix..
                        {
                            comboBox_frametype.SelectedIndex = Const.FRAME_PART; //...nastavíme typ framu na masterframe.
                            file_frametype_array[position] = Const.FRAME_PART;
                            UpdateTimeline();
                        }
                        UpdateView(2); // hack protože UpdateView(1) se vynuluje changes...
                    }
                }
                else
                {  // odlišné bitmapy tak nic nepastneme
                    string s = "The size of the clipboard does not match the current image!";
                    AddInfoCommon(s);
                    MessageBox.Show(s, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                string s = "Can't paste clipboard because it's empty!";
                AddInfoCommon(s);
                MessageBox.Show(s, "Problem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        public void PasteMorph()
        {
            // Builds the current frame from the clipboard's source frame through GenerateAllTo,
            // only when the current frame is not a keyframe and the source is one. clipboard_id is
            // checked to be non-negative before it indexes the frame-type array. Afterwards the
            // blended-mask view box is made visible and the view redrawn.
            if (file_frametype_array[position] != Const.FRAME_KEY && clipboard_id >= 0 && file_frametype_array[clipboard_id] == Const.FRAME_KEY)
            {
                AddInfoCommon("Pasting morph from #" + clipboard_id + " " + file_gray_array[clipboard_id]);
                GenerateAllTo(position, clipboard_id);
                checkBox_viewMaskBlended.Visible = true;
                UpdateView(3);
            }
            else
            {
                AddInfoCommon("Can't paste morph from #" + clipboard_id);
            }
        }

        public void SaveErrPerPixFile()
        {
            // Writes one line per frame: its 1-based number, name and value, then a text bar whose
            // length is the value divided by 4. For example, 37 gives 9 characters and -1 gives
            // none, since integer division truncates toward zero. LoadErrPerPixFile reads the name
            // and value columns back.
            if (file_gray_array != null)
            {
                using (StreamWriter stream = new StreamWriter(path_initial + "/" + errname))
                {
                    for (int i = 0; i < file_gray_array.Length; i++)
                    {
                        string barchart = "····••••ooooOOOO0000OOOO0000OOOO0000OOOO0000OOOO0000OOOO0000OOOO0000".Substring(0, file_errperpix_array[i] / 4);
                        stream.WriteLine((i + 1) + "\t" + file_gray_array[i] + "\t" + file_errperpix_array[i] + "\t" + barchart);
                    }
                }
            }
        }
        /// <summary>
        /// Nastaví pozici na pozici na kterou uživatel na timeline najedl a bitmapu nastaví na aktuální mód.
        /// </summary>
        private void label_timelineitem_Click(object sender, EventArgs e)
        {
            int a = 0;
            // The timeline label's number is read from its name starting at character 19;
            // subtracting timeline_half turns it into an offset from the current frame, so with
            // timeline_half 5 a label numbered 7 moves two frames forward. A name with no number
            // there is ignored.
            if (int.TryParse(((Label)sender).Name.Substring(19), out a))
            {
                a -= timeline_half;
                SetPos(position + a, false);
            }
        }
        private void numericUpDown_frankactive_ValueChanged(object sender, EventArgs e)
        {
            // The change is ignored while position is -1.
            if (position > -1)
                SetActiveFrankCount((int)numericUpDown_frankactive.Value);
        }

        //delegates
        private void AddInfoCommon(string newinfo, bool adding = false)
        {
            // Sets the info label text or, with adding, appends to it. From another thread the
            // change is queued with BeginInvoke and applied later without waiting. The message is
            // written to form_logframes directly on the calling thread in every case.
            if (adding)
            {
                if (label_info.InvokeRequired)
                {
                    Action action = delegate { label_info.Text += newinfo; };
                    label_info.BeginInvoke(action);
                }
                else
                    label_info.Text += newinfo;
            }
            else
            {
                if (label_info.InvokeRequired)
                {
                    Action action = delegate { label_info.Text = newinfo; };
                    label_info.BeginInvoke(action);
                }
                else
                    label_info.Text = newinfo;
            }
            form_logframes.AddEntry(newinfo);
        }
        private void AddInfoTranslations(string newinfo, bool adding = false)
        {
            // Follows the same pattern as AddInfoCommon for the translations label, and its
            // messages also go into the frame log.
            if (adding)
            {
                if (label_translations.InvokeRequired)
                {
                    Action action = delegate { label_translations.Text += newinfo; };
                    label_translations.BeginInvoke(action);
                }
                else
                    label_translations.Text += newinfo;
            }
            else
            {
                if (label_translations.InvokeRequired)
                {
                    Action action = delegate { label_translations.Text = newinfo; };
                    label_translations.BeginInvoke(action);
                }
                else
                    label_translations.Text = newinfo;
            }
            form_logframes.AddEntry(newinfo);
        }
        private void DisplayLogFrames()
        {
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so the same
            // log form can be shown again with its entries kept.
            form_logframes.ShowDialog(this);
        }
    }
}
