/*
 * Keyboard shortcuts for the main form are routed through one ProcessCmdKey override, which maps
 * each key combination to frame navigation, brush and zoom changes, tool selection, view toggles,
 * save, undo and clipboard actions. Frame moves all go through SetPos, and most shortcuts return
 * true so WinForms does no further handling. Keys that match no shortcut pass through Alt, Ctrl
 * and Space tracking, which swaps the picture box cursor and records the holding_alt, holding_ctrl
 * and holding_space flags. SetCursor restores the cursor when a modifier is released. The rest of
 * the file holds button, load, resize and textbox handlers that reuse the same SetPos, save and
 * undo paths, plus a luminosity helper.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace Tinterr
{
    public partial class Form_app : Form
    {
        /// <summary>
        /// Combinations such as Ctrl+Left are written as raw Keys flag unions. For example,
        /// LButton|MButton|Space adds up to 37, which equals Keys.Left, and
        /// LButton|RButton|Back|ShiftKey adds up to 27, which equals Keys.Escape. Branches are
        /// tested in order, and the first exact match wins. A key that matches a branch but does
        /// not return there, such as Left while a TextBox has focus, skips the remaining branches
        /// and goes straight to the modifier tracking at the end.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While any of these three text boxes has focus, every key goes to default handling,
            // so typing is never taken as a shortcut. Modifier tracking is also skipped, so the
            // holding flags and cursor stay unchanged until focus leaves.
            if (textBox_palette.Focused == true)
            {

                return base.ProcessCmdKey(ref msg, keyData);
            }

            if (textBox_number.Focused == true)
            {

                return base.ProcessCmdKey(ref msg, keyData);
            }


            if (textBox_hexa.Focused == true)
            {

                return base.ProcessCmdKey(ref msg, keyData);
            }



            // Shift+Escape discards the edits to the current frame, following the same steps as
            // button_discard_Click.
            if (keyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Shift))
            {
                ScrollPosSave();

                // The current mask is copied into bitmap_undo before the image is reloaded, so the
                // discard itself can be undone. undo_changes records the change count at that
                // point.
                if (bitmap_masklocal != null)
                {
                    bitmap_undo = new Bitmap((Image)bitmap_masklocal);
                    undo_changes = changes;

                }

                LoadCurrentImage();

                // Setting the count one above undo_changes makes changes > undo_changes, which
                // lets Ctrl+Z restore the discarded mask. If bitmap_masklocal was null,
                // undo_changes keeps its old value but is still incremented here.
                SetChanges(undo_changes + 1);


                return true;
            }
            else if (keyData == Keys.Escape)
            {
                // Escape only clears render_in_progress and is always consumed, even when no
                // render is running.
                if (render_in_progress == true)
                {
                    render_in_progress = false;

                }


                return true;
            }
            else if (keyData == Keys.Left || keyData == Keys.Prior)
            {
                // Plain Left/Right and PageUp/PageDown step one frame, unless some TextBox
                // anywhere in the form has focus, in which case the arrow keys are left to move
                // the caret.
                if (FindFocusedControl(this) is TextBox == true)
                {

                }
                else
                {

                    SetPos(position - 1);
                    // Moving focus onto a button keeps the next arrow press from landing in a
                    // TextBox, so repeated presses keep stepping through frames.
                    button_prev.Focus();

                    return true;
                }
            }
            else if (keyData == Keys.Right || keyData == Keys.Next)
            {
                if (FindFocusedControl(this) is TextBox == true)
                {

                }
                else
                {

                    SetPos(position + 1);
                    button_next.Focus();

                    return true;
                }
            }
            else if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                SetPos(position - frank_max);
                button_prev.Focus();

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                SetPos(position + frank_max);
                button_next.Focus();

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control | Keys.Alt))
            {
                SetPos(position - 100);
                button_prev.Focus();

                SetCursor();
                holding_alt = false;

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control | Keys.Alt))
            {
                SetPos(position + 100);
                button_next.Focus();

                SetCursor();
                holding_alt = false;

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Control | Keys.Alt))
            {
                SetPos(position - 1000);
                button_prev.Focus();

                SetCursor();
                holding_alt = false;

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Control | Keys.Alt))
            {
                SetPos(position + 1000);
                button_next.Focus();

                SetCursor();
                holding_alt = false;

                return true;
            }
            else if (keyData == Keys.Home)
            {
                SetPos(0);
                button_prev.Focus();

                return true;
            }
            else if (keyData == Keys.End)
            {
                // End goes to the last index of file_gray_array. For 500 frames that is
                // SetPos(499).
                SetPos(file_gray_array.Length - 1);
                button_next.Focus();

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift))
            {
                GoToKeyframe(1);
                button_next.Focus();

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift))
            {
                GoToKeyframe(-1);
                button_prev.Focus();

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Alt))
            {
                GoToNearestHalfkeyframe(-1);

                SetCursor();
                holding_alt = false;

                return true;
            }
            else if (keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Alt))
            {
                GoToNearestHalfkeyframe(1);

                SetCursor();
                holding_alt = false;

                return true;
            }
            else if (keyData == (Keys.F | Keys.Control))
            {
                // Ctrl+F starts the search from 0 with int.MaxValue. F3 passes the values kept in
                // lastfoundid and lastdounderr, so the search continues from the last result.
                FindFrameWithError(0, int.MaxValue);
                return true;
            }
            else if (keyData == (Keys.F3))
            {
                FindFrameWithError(lastfoundid, lastdounderr);
                return true;
            }
            else if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Alt))
            {
                MovePicture(-1, 0);
                return true;
            }
            else if (keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Alt))
            {
                MovePicture(1, 0);
                return true;
            }
            else if (keyData == (Keys.RButton | Keys.MButton | Keys.Space | Keys.Alt))
            {
                MovePicture(0, -1);
                return true;
            }
            else if (keyData == (Keys.Back | Keys.Space | Keys.Alt))
            {
                MovePicture(0, 1);
                return true;
            }
            else if (keyData == Keys.OemOpenBrackets)
            {
                // The bracket keys resize the brush in steps that grow with its size, using
                // integer division. For example, brush 13 goes down to 13-1-2=10 or up to
                // 13+1+2=16, while brush 5 moves only to 4 or 6. With Ctrl held, the step is
                // always exactly one.
                SetBrush(brush - 1 - ((brush - 1) / 6));
                return true;
            }
            else if (keyData == Keys.OemCloseBrackets)
            {
                SetBrush(brush + 1 + (brush / 6));
                return true;
            }
            else if (keyData == (Keys.OemOpenBrackets | Keys.Control))
            {
                SetBrush(brush - 1);
                return true;
            }
            else if (keyData == (Keys.OemCloseBrackets | Keys.Control))
            {
                SetBrush(brush + 1);
                return true;
            }
            else if (keyData == (Keys.Add | Keys.Control) || keyData == (Keys.Add))
            {
                SetZoom(zoom + 1, false);
                return true;
            }
            else if (keyData == (Keys.Subtract | Keys.Control) || keyData == (Keys.Subtract))
            {
                SetZoom(zoom - 1, false);
                return true;
            }
            else if (keyData == (Keys.O | Keys.Control))
            {
                OpenSettings();
                return true;
            }
            else if (keyData == (Keys.P | Keys.Control))
            {
                ImportPalette(false);
                return true;
            }
            else if (keyData == (Keys.U | Keys.Control))
            {
                OpenAdjustment();
                return true;
            }
            else if (keyData == (Keys.S | Keys.Control))
            {
                // Saving writes three images in a fixed order (master, blended, coloured), and
                // only when changes > 0. Otherwise an info message is shown. button_save_Click
                // repeats the same logic.
                if (changes > 0)
                {
                    SaveMasterImage();
                    SaveBlendedImage(true);
                    SaveColouredImage(true);
                }
                else
                {

                    AddInfoCommon("There are no changes to save.");
                }

                return true;
            }
            else if (keyData == (Keys.R | Keys.Control))
            {

                RenderForward(true);

                return true;
            }
            else if (keyData == (Keys.R | Keys.Control | Keys.Alt))
            {

                RenderForward(false);

                return true;
            }
            else if (keyData == (Keys.Z | Keys.Control))
            {
                // Undo is offered only while the change counter is above the count recorded when
                // bitmap_undo was last taken.
                if (changes > undo_changes)
                {

                    Undo();
                }
                else
                {
                    AddInfoCommon("There are no changes to undo.");
                }

                return true;
            }
            else if (keyData == (Keys.C | Keys.Control))
            {

                CopyToClipboard(false);
                return true;
            }
            else if (keyData == (Keys.C | Keys.Control | Keys.Shift))
            {

                CopyToClipboard(true);
                return true;
            }
            else if (keyData == (Keys.V | Keys.Control))
            {

                PasteClipboard();
                return true;
            }
            else if (keyData == (Keys.V | Keys.Shift | Keys.Control))
            {

                PasteMorph();
                return true;
            }
            else if (keyData == (Keys.V | Keys.Shift | Keys.Control | Keys.Alt))
            {

                PasteClipboardMoved();
                return true;
            }
            else if (keyData == (Keys.A))
            {
                // Single-letter keys without modifiers toggle checkboxes. Setting Checked raises
                // each checkbox's own CheckedChanged handler, which does the real work.
                checkBox_gradientmode.Checked = !checkBox_gradientmode.Checked;

                return true;
            }
            else if (keyData == (Keys.E))
            {
                checkBox_selfadjusting.Checked = !checkBox_selfadjusting.Checked;
                return true;
            }
            else if (keyData == (Keys.Q))
            {
                SwapGradient();

                return true;
            }
            else if (keyData == (Keys.W))
            {
                SwapGradientPoints();

                return true;
            }
            else if (keyData == (Keys.C))
            {

                checkBox_viewMask.Checked = !checkBox_viewMask.Checked;
                return true;
            }
            else if (keyData == (Keys.X))
            {

                checkBox_viewGray.Checked = !checkBox_viewGray.Checked;
                return true;
            }
            else if (keyData == (Keys.Z))
            {

                checkBox_viewMaskBlended.Checked = !checkBox_viewMaskBlended.Checked;
                return true;
            }
            else if (keyData == (Keys.N))
            {

                // Flips the keyframe source between index 0 and 1: 0 becomes 1 and 1 becomes 0.
                comboBox_keyframesources.SelectedIndex = 1 - comboBox_keyframesources.SelectedIndex;
                return true;
            }
            else if (keyData == (Keys.M))
            {

                checkBox_matchlevels.Checked = !checkBox_matchlevels.Checked;
                return true;
            }
            else if (keyData == (Keys.M | Keys.Shift))
            {
                // Shift+M and U cycle through their combo boxes and wrap to index 0 after the last
                // item. With three items, index 2 wraps to 0.
                int i = comboBox_method.SelectedIndex;
                i++;
                if (i >= comboBox_method.Items.Count)
                {
                    i = 0;
                }

                comboBox_method.SelectedIndex = i;

                return true;
            }
            else if (keyData == (Keys.U))
            {

                int i = comboBox_blur.SelectedIndex;
                i++;
                if (i >= comboBox_blur.Items.Count)
                {
                    i = 0;
                }

                comboBox_blur.SelectedIndex = i;
                return true;
            }
            else if (keyData == (Keys.F5))
            {

                checkBox_stretch.Checked = !checkBox_stretch.Checked;
                return true;
            }
            else if (keyData == (Keys.F11))
            {
                // F11 hides the menu, bottom panel and side panel, and stretches the picture panel
                // over the whole client area minus 3 pixels of width. Pressing it again places the
                // panel back below the menu, shrinks it by the side panel width, and shows the
                // panels again.
                if (flowLayoutPanel_MainMenu.Visible == true)
                {
                    flowLayoutPanel_MainMenu.Hide();
                    panel_bottom.Hide();
                    flowLayoutPanel_side.Hide();
                    panel_picture.Location = new Point(panel_picture.Location.X, 0);
                    panel_picture.Height = ClientRectangle.Height;
                    panel_picture.Width = ClientRectangle.Width - 3;
                }
                else
                {
                    panel_picture.Location = new Point(3, flowLayoutPanel_MainMenu.Height);
                    panel_picture.Height = ClientRectangle.Height - flowLayoutPanel_MainMenu.Height - panel_bottom.Height - 3;
                    panel_picture.Width -= flowLayoutPanel_side.Width;


                    flowLayoutPanel_MainMenu.Show();
                    panel_bottom.Show();
                    flowLayoutPanel_side.Show();

                }

                return true;
            }

            else if (keyData == (Keys.I | Keys.Control))
            {
                Rectangle r = RectangleToScreen(ClientRectangle);
                int title_height = r.Top - Top;

                string s = "";
                s += "Dialog position:\t" + Left + " x " + Top + "\n";
                s += "Dialog size:\t" + Width + " x " + Height + "\n";
                s += "Header height:\t" + title_height + "\n";

                s += "Menu position:\t" + flowLayoutPanel_MainMenu.Left + " x " + flowLayoutPanel_MainMenu.Top + "\n";
                s += "Menu size:\t" + flowLayoutPanel_MainMenu.Width + " x " + flowLayoutPanel_MainMenu.Height + "\n";
                s += "Panel position:\t" + panel_picture.Left + " x " + panel_picture.Top + "\n";
                s += "Panel size:\t" + panel_picture.Width + " x " + panel_picture.Height + "\n";
                s += "PicBox position:\t" + pictureBox.Left + " x " + pictureBox.Top + "\n";
                s += "PicBox size:\t" + pictureBox.Width + " x " + pictureBox.Height + "\n";

                if (pictureBox.Image != null)
                {
                    s += "Image size:\t" + pictureBox.Image.Width + " x " + pictureBox.Image.Height + "\n";
                }

                s += "Scroll position:\t" + panel_picture.HorizontalScroll.Value + " x " + panel_picture.VerticalScroll.Value + Environment.NewLine;
                s += "Scale factor:\t" + scaleFactor + Environment.NewLine;
                s += "Zoom:\t\t" + zoom + Environment.NewLine;
                s += "Mask ratio:\t" + maskratio + Environment.NewLine;

                s += "Changed rect:\t" + rect_changed + Environment.NewLine;

                s += Environment.NewLine;

                s += "Render in prggrss\t" + render_in_progress + Environment.NewLine;
                s += "Frame in progress\t" + frame_in_progress + Environment.NewLine;
                s += "Frank_active\t" + frank_active + Environment.NewLine;
                s += "Morphs ready\t";
                for (int frank = 0; frank < frank_active; frank++)
                {
                    s += b_morph_readies[frank] + "\t";
                }
                s += Environment.NewLine;

                s += "Pregenerated\t";
                // Lists the pregenerated state for frames within frank_max of the current one. The
                // current frame is padded with spaces, and neighbours outside the file range are
                // skipped. With frank_max 2 at position 0, only the current frame and positions 1
                // and 2 appear.
                for (int frank = -frank_max; frank <= frank_max; frank++)
                {
                    if (frank == 0)
                    {
                        s += " " + pregenerated_array[position] + " ";
                    }
                    else if (position + frank >= 0 && position + frank < file_gray_array.Length)
                    {
                        s += pregenerated_array[position + frank];
                    }
                }
                s += Environment.NewLine;

                s += Environment.NewLine;
                // The subprocess collection is read only for its Count and then disposed.
                ManagementObjectCollection collection = GetSubprocesses();

                s += "Subprocesses:\t" + collection.Count + Environment.NewLine;
                collection.Dispose();


                MessageBox.Show(s);
                return true;
            }
            else if (keyData == (Keys.L | Keys.Control))
            {

                DisplayLogFrames();
                return true;
            }
            else if (keyData == (Keys.M | Keys.Control))
            {

                DisplayLogMouse();
                return true;
            }
            else if (keyData == (Keys.L))
            {
                ShowFileList();
                return true;
            }
            else if (keyData == (Keys.K))
            {
                // A programmatic SelectedIndex change does not raise SelectionChangeCommitted, so
                // the handler is called directly to apply the new frame type. The same pattern is
                // used for Shift+P and for Shift+Delete (RButton|MButton|Back|Space equals
                // Keys.Delete).
                comboBox_frametype.SelectedIndex = Const.FRAME_KEY;
                EventArgs em = new EventArgs();
                comboBox_frametype_SelectionChangeCommitted(comboBox_frametype, em);

                return true;
            }
            else if (keyData == (Keys.P | Keys.Shift))
            {
                comboBox_frametype.SelectedIndex = Const.FRAME_PART;
                EventArgs em = new EventArgs();
                comboBox_frametype_SelectionChangeCommitted(comboBox_frametype, em);
                return true;
            }
            else if (keyData == (Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift))
            {

                comboBox_frametype.SelectedIndex = Const.FRAME_BLENDED;
                EventArgs em = new EventArgs();
                comboBox_frametype_SelectionChangeCommitted(comboBox_frametype, em);
                return true;
            }
            else if (keyData == Keys.H)
            {

                // H toggles the depth weighting between index 0 and INPUT_WEIGHT_BALANCED. Shift+H
                // instead steps through every item and wraps to 0.
                if (comboBox_usedepth.SelectedIndex == 0)
                {
                    comboBox_usedepth.SelectedIndex = INPUT_WEIGHT_BALANCED;
                }
                else
                {
                    comboBox_usedepth.SelectedIndex = 0;
                }
                return true;
            }
            else if (keyData == (Keys.H | Keys.Shift))
            {


                if (comboBox_usedepth.SelectedIndex < comboBox_usedepth.Items.Count - 1)
                {
                    comboBox_usedepth.SelectedIndex++;
                }
                else
                {
                    comboBox_usedepth.SelectedIndex = 0;
                }

                return true;
            }
            else if (keyData == (Keys.H | Keys.Control))
            {

                // Ctrl+H switches between two presets. If depth weighting is on, it sets tcount 2,
                // weighting off and level matching off. Otherwise it sets tcount 0, balanced
                // weighting and level matching on. conf.tcount is updated before SetTcount reads
                // it.
                if (comboBox_usedepth.SelectedIndex > 0)
                {
                    conf.tcount = 2;
                    SetTcount(conf.tcount);
                    comboBox_usedepth.SelectedIndex = 0;
                    checkBox_matchlevels.Checked = false;
                }
                else
                {
                    conf.tcount = 0;
                    SetTcount(conf.tcount);
                    comboBox_usedepth.SelectedIndex = INPUT_WEIGHT_BALANCED;
                    checkBox_matchlevels.Checked = true;
                }

                return true;
            }
            else if (keyData == (Keys.T))
            {
                ToggleTempModeChange();

                return true;
            }
            else if (keyData == (Keys.T | Keys.Shift))
            {
                ToggleTpngArgT();


                return true;
            }
            else if (keyData == (Keys.T | Keys.Control))
            {
                GenerateTPNGsInDaHood();
                return true;
            }
            else if (keyData == Keys.B)
            {
                // Letter keys select the tool: B for brush, R for eraser, F for fill, S for
                // separate. Shift+F and Shift+S both change the tool source.
                comboBox_tool.SelectedIndex = TOOL_BRUSH;

                return true;
            }
            else if (keyData == (Keys.B | Keys.Shift))
            {
                SwitchBrushShape();



                return true;
            }
            else if (keyData == (Keys.R))
            {
                comboBox_tool.SelectedIndex = TOOL_ERASER;

                return true;
            }
            else if (keyData == (Keys.F))
            {

                comboBox_tool.SelectedIndex = TOOL_FILL;

                return true;
            }
            else if (keyData == (Keys.S))
            {
                comboBox_tool.SelectedIndex = TOOL_SEPARATE;

                return true;
            }
            else if (keyData == (Keys.F | Keys.Shift) || keyData == (Keys.S | Keys.Shift))
            {
                ChangeToolSource();
                return true;
            }
            else if (keyData == (Keys.D | Keys.Shift))
            {
                checkBox_keepdifferences.Checked = !checkBox_keepdifferences.Checked;
                return true;
            }
            else if (keyData == (Keys.D | Keys.Control))
            {

                OpenDissolve();

                return true;
            }
            else if (ActiveControl.Name.Substring(0, 3) != "num" && ActiveControl.Name.Substring(0, 4) != "text")
            {
                if (keyData == Keys.NumPad1 || keyData == Keys.D1)
                {
                    // Opacity steps are roughly tenths of 255: 1 gives 26 (about 10%), 5 gives 128
                    // (about half), and 0 gives the full 255.
                    SetActiveOpacity(26); return true;
                }
                else if (keyData == Keys.NumPad2 || keyData == Keys.D2)
                {
                    SetActiveOpacity(51); return true;
                }
                else if (keyData == Keys.NumPad3 || keyData == Keys.D3)
                {
                    SetActiveOpacity(77); return true;
                }
                else if (keyData == Keys.NumPad4 || keyData == Keys.D4)
                {
                    SetActiveOpacity(102); return true;
                }
                else if (keyData == Keys.NumPad5 || keyData == Keys.D5)
                {
                    SetActiveOpacity(128); return true;
                }
                else if (keyData == Keys.NumPad6 || keyData == Keys.D6)
                {
                    SetActiveOpacity(153); return true;
                }
                else if (keyData == Keys.NumPad7 || keyData == Keys.D7)
                {
                    SetActiveOpacity(179); return true;
                }
                else if (keyData == Keys.NumPad8 || keyData == Keys.D8)
                {
                    SetActiveOpacity(204); return true;
                }
                else if (keyData == Keys.NumPad9 || keyData == Keys.D9)
                {
                    SetActiveOpacity(230); return true;
                }
                else if (keyData == Keys.NumPad0 || keyData == Keys.D0)
                {
                    SetActiveOpacity(255); return true;
                }


            }

            // Any key event that carries Alt switches the picture box to the Alt cursor once per
            // hold. Alt pressed alone (RButton|ShiftKey plus Alt, which equals Menu plus Alt) is
            // consumed. The next key event without Alt restores the normal cursor.
            if ((keyData & Keys.Alt) == (Keys.Alt))
            {
                if (!holding_alt)
                {
                    pictureBox.Cursor = cursors[217];
                    holding_alt = true;
                }

                if (keyData == (Keys.RButton | Keys.ShiftKey | Keys.Alt))
                {
                    return true;
                }
            }
            else if (holding_alt)
            {
                SetCursor();
                holding_alt = false;
            }

            // Ctrl works the same way as Alt. Ctrl pressed alone (LButton|ShiftKey, which equals
            // ControlKey) is consumed so it triggers nothing else.
            if ((keyData & Keys.Control) == (Keys.Control))
            {
                if (!holding_ctrl)
                {

                    pictureBox.Cursor = cursors[212];
                    holding_ctrl = true;
                }

                if (keyData == (Keys.LButton | Keys.ShiftKey | Keys.Control))
                {
                    return true;
                }

            }
            else if (holding_ctrl)
            {
                SetCursor();
                holding_ctrl = false;
            }

            // A bare Space press is logged once per hold, shows the Space cursor, and is consumed.
            // Any other key that reaches this point while Space was held restores the cursor.
            if (keyData == Keys.Space)
            {
                if (!holding_space)
                {

                    form_logmouse.AddEntry("Space down");

                    pictureBox.Cursor = cursors[213];
                    holding_space = true;
                }

                if (keyData == Keys.Space)
                {
                    return true;
                }
            }
            else if (holding_space)
            {
                SetCursor();
                holding_space = false;
            }

            // Keys that no branch consumed go to the default WinForms handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Does the same as Shift+Escape: it snapshots the mask for undo, reloads the frame, and
        /// bumps the change count past undo_changes so the discard can be undone.
        /// </summary>
        private void button_discard_Click(object sender, EventArgs e)
        {
            if (bitmap_masklocal != null)
            {
                bitmap_undo = new Bitmap((Image)bitmap_masklocal);
                undo_changes = changes;
            }

            LoadCurrentImage();

            SetChanges(undo_changes + 1);
        }

        private void button_next_Click(object sender, EventArgs e)
        {
            SetPos(position + 1);
        }

        private void button_prev_Click(object sender, EventArgs e)
        {
            SetPos(position - 1);
        }

        private void button_save_Click(object sender, EventArgs e)
        {
            if (changes > 0)
            {

                SaveMasterImage();
                SaveBlendedImage(true);
                SaveColouredImage(true);
            }
            else
            {
                AddInfoCommon("There are no changes to save.");
            }
        }

        /// <summary>
        /// Unlike Ctrl+Z, the button calls Undo without checking changes against undo_changes.
        /// </summary>
        private void button_Undo_Click(object sender, EventArgs e)
        {

            Undo();
        }

        private void Form1_Load(object sender, EventArgs e)
        {

            // If initialisation leaves file_gray_array null, there are no frames to work on, so
            // the form closes.
            InitPartTwo();



            if (file_gray_array == null)
            {
                Close();
            }
        }

        private void textBox_number_TextChanged(object sender, EventArgs e)
        {
            int number;
            // The box shows 1-based frame numbers while SetPos takes 0-based ones, so typing 5
            // goes to index 4. Text that does not parse is ignored.
            if (int.TryParse(textBox_number.Text, out number) == true)
            {
                SetPos(number - 1);
            }
        }

        private void textBox_number_Leave(object sender, EventArgs e)
        {

        }

        private void checkBox_stretch_CheckedChanged(object sender, EventArgs e)
        {
            // Coordinates are recomputed both before and after the Dock change. Fill stretches the
            // picture box over the panel, and None returns it to its own size.
            ResetCoords();

            if (checkBox_stretch.Checked == true)
            {
                pictureBox.Dock = DockStyle.Fill;
            }
            else
            {
                pictureBox.Dock = DockStyle.None;
            }

            ResetCoords();
        }

        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            ResetCoords();
        }

        /// <summary>
        /// Weighted sum of red, green and blue whose weights add up to 1.0, so white (255,255,255)
        /// gives 255 and pure red (255,0,0) gives 76.245. Inputs are used in whatever range the
        /// caller passes.
        /// </summary>
        private double countLuminosity(double ir, double ig, double ib)
        {
            const double R_WEIGHT = 0.299;
            const double G_WEIGHT = 0.587;
            const double B_WEIGHT = 0.114;
            return R_WEIGHT * ir + G_WEIGHT * ig + B_WEIGHT * ib;
        }
    }
}
