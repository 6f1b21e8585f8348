/*
 * Brings the per-frame interpolation data up to date by running an external helper program and
 * loading what it produces; it also handles frame-type changes, the forward render loop, key
 * release and colour controls. Translation files are made between pairs of grayscale frames,
 * merged through an intermediate frame, and combined with master images into per-slot mask images.
 * Each step compares file write times and calls the helper only when an output is older than its
 * inputs. GenerateAllTo fills the shared keyframe_ids and secondary_ids tables and starts one
 * background worker per stale slot. Each worker marks its slot in b_morph_readies, and the masks
 * are loaded once every active slot is marked, which clears frame_in_progress for the render loop.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Security.Principal;
using System.Management;
using System.ComponentModel;

namespace Tinterr {
    public partial class Form_app : Form {
        /// <summary>
        /// Makes the translation file from frame name1 to frame name2 with the helper, and only
        /// when that file is missing or older than either grayscale source. It returns true only
        /// when the helper was started and waited for, whatever its exit code. It returns false
        /// when the helper is unavailable, the output is current, or starting the process throws.
        /// GenerateTPNGsFrom treats false as "already existed".
        /// </summary>
        bool GenerateTPNG(string name1, string name2, bool highpriority = false) {
            if (!b_frank_exe_ready)
                return false;

            bool toreturn = false;
            
            // Output name puts the destination first: for name1 = A and name2 = B it is path_trans
            // + "/B-A-" + tpngarg + strans. MergeTPNG and GenerateAllTo build the same name, so
            // the order must match theirs.
            string nt = path_trans + "/" + name2 + "-" + name1 + "-" + tpngarg + strans;
            string str_depthmap_args = "";
            DateTime x1, x2, x3;

            // A missing file reports a very early time, so a missing output is always older than
            // its sources and gets generated.
            x1 = File.GetLastWriteTime(path_gray + "/" + name1 + spng);
            x2 = File.GetLastWriteTime(path_gray + "/" + name2 + spng);
            x3 = File.GetLastWriteTime(nt);

            if (x1 > x3 || x2 > x3) {
                int i_usedepth = -1;

                #region safely access comboBox_usedepth.SelectedIndex from other thread
                string tpngarg = this.tpngarg; //The reason we store args value here is because thread access here seems to be safe access

                // The method runs on worker threads, so the combo box is read through a
                // synchronous Invoke on the UI thread. This blocks until the UI thread answers.
                if (comboBox_usedepth.InvokeRequired) {
                    Action action = () => i_usedepth = comboBox_usedepth.SelectedIndex;
                    comboBox_usedepth.Invoke(action);
                }
                else i_usedepth = comboBox_usedepth.SelectedIndex;
                #endregion

                
                if (i_usedepth > 0) { // >0 means 'depth in t'
                    bool b1 = File.Exists(path_depth + "/" + name1 + spng);
                    bool b2 = File.Exists(path_depth + "/" + name2 + spng);

                    // Depth maps are passed only when both exist. If either is missing, the helper
                    // runs without depth arguments, and b_depthmap_failed leaves the depth letters
                    // out of the next refresh of the interpolation settings on this frame.
                    if (b1 && b2)
                        str_depthmap_args = "\"" + path_depth + "/" + name1 + ".png\" \"" + path_depth + "/" + name2 + ".png\" ";
                    else {
                        AddInfoTranslations("Depth map files not found!", false);
                        b_depthmap_failed = true;
                    }
                }

                // The helper runs hidden and without the shell, so FileName must point straight at
                // the executable.
                ProcessStartInfo processInfo = new ProcessStartInfo();
                processInfo.CreateNoWindow = true;
                processInfo.UseShellExecute = false;
                processInfo.FileName = path_frank + frankname;
                processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                processInfo.RedirectStandardOutput = false;
                // Argument order is first gray image, second gray image, the optional pair of
                // depth maps, the quoted output path and then the unquoted tpngarg value copied
                // above.
                processInfo.Arguments = "\"" + path_gray + "/" + name1 + ".png\" \"" + path_gray + "/" + name2 + ".png\" " + str_depthmap_args + "\"" + nt + "\" " + tpngarg;

                try {
                    // WaitForExit blocks this worker thread for the helper's whole run.
                    // b_regenerated is set as soon as the process has started, before its result
                    // is known.
                    using (Process exeProcess = Process.Start(processInfo)) {
                        b_regenerated = true;
                        exeProcess.WaitForExit();
                        if (!b_exiting)
                            AddInfoTranslations("Frank result: " + exeProcess.ExitCode.ToString(), false);
                    }
                    toreturn = true;
                }
                catch {
                }
            }

            return toreturn;
        }
        /// <summary>
        /// Combines two chained translations, name1 to name2 and name2 to name3, into one
        /// translation from name1 to name3 through name2. It runs the helper only when the merged
        /// file is missing or older than either part, and returns true only when the helper ran.
        /// The helper tells this mode apart by getting three paths and no extra argument.
        /// </summary>
        bool MergeTPNG(string name1, string name2, string name3) {
            if (!b_frank_exe_ready)
                return false;

            bool b_proper = false;
            string nt1 = path_trans + "/" + name2 + "-" + name1 + "-" + tpngarg + strans;
            string nt2 = path_trans + "/" + name3 + "-" + name2 + "-" + tpngarg + strans;			
            // Merged name lists the frames from destination back to source: for name1 = K, name2 =
            // S, name3 = T it is T-S-K-tpngarg+strans. GenerateMorph and GenerateAllTo expect this
            // same name.
            string nt3 = path_trans + "/" + name3 + "-" + name2 + "-" + name1 + "-" + tpngarg + strans;
            DateTime x1, x2, x3;
			
            x1 = File.GetLastWriteTime(nt1);
            x2 = File.GetLastWriteTime(nt2);
            x3 = File.GetLastWriteTime(nt3);

            // A missing part also reports the early default time, so when both parts are missing
            // the merge is skipped while the merged file exists. When the merged file is missing
            // as well, all three times are equal, so the merge is skipped too.
            if (x1 > x3 || x2 > x3) {
                ProcessStartInfo processInfo = new ProcessStartInfo();
                processInfo.CreateNoWindow = true;
                processInfo.UseShellExecute = false;
                processInfo.FileName = path_frank + "/" + frankname;
                processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                processInfo.Arguments = "\"" + nt1 + "\" \"" + nt2 + "\" \"" + nt3 + "\"";

                try {
                    using (Process exeProcess = Process.Start(processInfo)) {
                        b_regenerated = true;
                        exeProcess.WaitForExit();
                        if (!b_exiting)
                            AddInfoTranslations("Frank result: " + exeProcess.ExitCode.ToString(), false);
                    }
                    b_proper = true;
                }
                catch {
                }
            }
            return b_proper;
        }
        /// <summary>
        /// Applies a translation to the master image of frame name1 to produce the mask for frame
        /// name2, optionally routed through intermediate frame namei. suffix selects a variant
        /// master image, and GenerateAllTo passes "p" for partial keyframes. It returns true only
        /// when the helper ran.
        /// </summary>
        bool GenerateMorph(string name1, string namei, string name2, string suffix = "") {
            if (!b_frank_exe_ready)
                return false;

            string str_slow = "";
            if (namei != "")
                str_slow = namei + "-";

            bool toreturn = false;
            // With name1 = K, namei = S and name2 = T, the inputs are translation T-S-K-… and
            // master K+suffix+sratio, and the output is mask T-S-K-…; with an empty namei the
            // middle part is dropped. These names match what MergeTPNG and GenerateTPNG write and
            // what LoadMorphs reads.
            string na = path_trans + "/" + name2 + "-" + str_slow + name1 + "-" + tpngarg + strans;
            string nm = path_master + "/" + name1 + suffix + sratio + spng;
            string nf = path_mask + "/" + name2 + "-" + str_slow + name1 + "-" + tpngarg + spng;
            DateTime x1, x2, x3;
			
			x1 = File.GetLastWriteTime(nm);
            x2 = File.GetLastWriteTime(nf);
            x3 = File.GetLastWriteTime(na);

            // The mask is rebuilt when the master image or the translation is newer than it. A
            // missing mask counts as oldest, so it is always rebuilt.
            if (x1 > x2 || x3 > x2) {
                // A missing translation file reports a very early default time, so its existence
                // is checked: the helper is skipped when there is no translation to apply.
                if (File.Exists(na)) {
                    ProcessStartInfo processInfo = new ProcessStartInfo();
                    processInfo.CreateNoWindow = true;
                    processInfo.UseShellExecute = false;
                    processInfo.FileName = path_frank + frankname;
                    processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    // The trailing "a" argument makes the helper apply a translation to the master
                    // instead of computing one.
                    processInfo.Arguments = "\"" + na + "\" \"" + nm + "\" \"" + nf + "\" " + "a";

                    try {
                        using (Process exeProcess = Process.Start(processInfo)) {
                            b_regenerated = true;
                            exeProcess.WaitForExit();
                        }
                        toreturn = true;
                    }
                    catch {
                    }
                }
            }
            return toreturn;
        }

        /// <summary>
        /// Starts two background threads that make translations from frame startpos to the frames
        /// after it and to the frames before it. The walk in each direction stops at a frame whose
        /// type is not above breakvalue, at the end of the list, or past maxdist. Keyframes along
        /// the way are skipped. The method returns at once, and progress is reported through
        /// SetTranslationMessage.
        /// </summary>
        private void GenerateTPNGsFrom(int startpos, int breakvalue) {
            if (!b_frank_exe_ready) {
                AddInfoTranslations("Frank2 not found - can't generate!", false);
                return;
            }
            // Each direction handles at most 51 frames: with startpos = 100 the forward walk still
            // handles frame 151, since |100-151| = 51 > 50 only ends the walk after that frame is
            // processed.
            const int maxdist = 50;
            new Thread(() => {
                Thread.CurrentThread.IsBackground = true;
                int count = 0;
                int pos = startpos + 1, dir = 1;
                // Going forward, dir > 0 makes the frame type irrelevant here, so only pos >= 0
                // (pos = -1 is the break signal) keeps the loop going.
                while (pos >= 0 && (dir > 0 || file_frametype_array[pos] >= breakvalue)) { //This forthought_loop moves pos untill (exit conditions)
                    // The bound check guards the array access when startpos is the last frame, and
                    // the walk only ever targets non-keyframes.
                    if (pos < file_gray_array.Length)
                        if (file_frametype_array[pos] != Const.FRAME_KEY)
                            if (GenerateTPNG(file_gray_array[startpos], file_gray_array[pos])) {
                                SetTranslationMessage("TPNG " + file_gray_array[startpos] + " to " + file_gray_array[pos] + " generated.");
                                count++;
                            }
                            else
                                SetTranslationMessage("TPNG " + file_gray_array[startpos] + " to " + file_gray_array[pos] + " already existed.");
                    // Array length is tested first so the type array is never indexed past its
                    // end. A frame typed at or below breakvalue is processed and then ends the
                    // walk.
                    if (pos >= file_gray_array.Length || file_frametype_array[pos] <= breakvalue || Math.Abs(startpos - pos) > maxdist)
                        pos = -1; //breaks
                    else
                        pos += dir;
                }
                if (count > 0)
                    SetTranslationMessage(count.ToString() + " translations from " + file_gray_array[startpos] + " have been generated.");
                else
                    SetTranslationMessage("No translation from " + file_gray_array[startpos] + " has been generated.");
            }).Start();

            // Same walk toward the start of the list. With startpos = 0 it starts at -1 and does
            // nothing.
            new Thread(() => {
                Thread.CurrentThread.IsBackground = true;
                int count = 0;
                int pos = startpos - 1, dir = -1;
                // Going backward, a frame typed below breakvalue ends the walk before it is
                // processed. A frame equal to breakvalue is processed (unless a keyframe) and then
                // ends it through the check below.
                while (pos >= 0 && (dir > 0 || file_frametype_array[pos] >= breakvalue)) {
                    if (pos < file_gray_array.Length)
                        if (file_frametype_array[pos] != Const.FRAME_KEY)
                            if (GenerateTPNG(file_gray_array[startpos], file_gray_array[pos])) {
                                SetTranslationMessage("TPNG " + file_gray_array[startpos] + " to " + file_gray_array[pos] + " generated.");
                                count++;
                            }
                            else
                                SetTranslationMessage("TPNG " + file_gray_array[startpos] + " to " + file_gray_array[pos] + " already existed.");
                    if (pos >= file_gray_array.Length || file_frametype_array[pos] <= breakvalue || Math.Abs(startpos - pos) > maxdist)
                        pos = -1;
                    else
                        pos += dir;
                }
                if (count > 0)
                    SetTranslationMessage(count.ToString() + " translations from " + file_gray_array[startpos] + " have been generated.");
                else
                    SetTranslationMessage("No translation from " + file_gray_array[startpos] + " has been generated.");
            }).Start();
        }

        /// <summary>
        /// Posts a status line from a worker thread to the UI. Nothing is shown once the form is
        /// exiting or disposed.
        /// </summary>
        void SetTranslationMessage(string s) {
            if (b_exiting)
                return;
            // Invoke is synchronous, so the calling thread waits until the UI thread has added the
            // message. A busy UI thread slows the generating threads.
            MethodInvoker message = new MethodInvoker(() => AddInfoTranslations(s, false));
            if (this != null && !IsDisposed)
                this.Invoke(message);
        }
        // FORCEFRAME is an override of: keyframe_id[0], the closest previous global keyframe
        // Generates all necessary global and local TPNGs and GMs.
        void GenerateAllTo(int targetpos, int forceframe = -1) {
            // frame_in_progress keeps RenderForward from moving on until the masks for the current
            // frame have been loaded.
            if (targetpos == this.position)
                frame_in_progress = true;

            // Identify source frame indices.
            if (forceframe >= 0)
                keyframe_ids[0] = forceframe;
            else
                keyframe_ids[0] = FindFrameOfType(Const.FRAME_KEY, targetpos, -1, true);
            // Slots 0 to 3 are the nearest keyframes and partial keyframes before and after the
            // target, searched from targetpos outward in the given direction.
            keyframe_ids[1] = FindFrameOfType(Const.FRAME_KEY, targetpos, 1, true);
            keyframe_ids[2] = FindFrameOfType(Const.FRAME_PART, targetpos, -1, true);
            keyframe_ids[3] = FindFrameOfType(Const.FRAME_PART, targetpos, 1, true);

            // Mode 0 chains further keyframes outward. Even slots 4, 6 and 8 step back from the
            // previous slot's keyframe, odd slots 5, 7 and 9 step forward, and each step happens
            // only when the slot it starts from was found.
            if (comboBox_keyframesources.SelectedIndex == 0) {
                if (keyframe_ids[0] >= 0)
                    keyframe_ids[4] = FindFrameOfType(Const.FRAME_KEY, keyframe_ids[0], -1, true);
                if (keyframe_ids[1] >= 0)
                    keyframe_ids[5] = FindFrameOfType(Const.FRAME_KEY, keyframe_ids[1], 1, true);
                if (keyframe_ids[4] >= 0)
                    keyframe_ids[6] = FindFrameOfType(Const.FRAME_KEY, keyframe_ids[4], -1, true);
                if (keyframe_ids[5] >= 0)
                    keyframe_ids[7] = FindFrameOfType(Const.FRAME_KEY, keyframe_ids[5], 1, true);
                if (keyframe_ids[6] >= 0)
                    keyframe_ids[8] = FindFrameOfType(Const.FRAME_KEY, keyframe_ids[6], -1, true);
                if (keyframe_ids[7] >= 0)
                    keyframe_ids[9] = FindFrameOfType(Const.FRAME_KEY, keyframe_ids[7], 1, true);
            }
            else { // Use "strict" mode:
				// Strict mode reuses the nearest keyframes and routes them through midpoints. With
				// targetpos = 20 and keyframe_ids[0] = 10: slot 4 gets keyframe 10 through 15,
				// slot 6 keyframe 10 through (20+15)/2 = 17, slot 8 keyframe 10 through (10+15)/2
				// = 12. Gaps under 2 frames leave no room for a midpoint.
				if (keyframe_ids[0] >= 0 && Math.Abs(targetpos - keyframe_ids[0]) >= 2) 
				{
                    keyframe_ids[4] = keyframe_ids[0];
                    secondary_ids[4] = (targetpos + keyframe_ids[4]) / 2;
                }
                if (keyframe_ids[1] >= 0 && Math.Abs(targetpos - keyframe_ids[1]) >= 2) 
				{
                    keyframe_ids[5] = keyframe_ids[1];
                    secondary_ids[5] = (targetpos + keyframe_ids[5]) / 2;
                }
                // Slots 6 and 8 depend on slot 4's midpoint, and slots 7 and 9 on slot 5's. When
                // the gap is too small the slot is set to -1, so the loop below marks it ready
                // without work.
                if (secondary_ids[4] >= 0 && Math.Abs(targetpos - secondary_ids[4]) >= 2) {
                    keyframe_ids[6] = keyframe_ids[0];
                    secondary_ids[6] = (targetpos + secondary_ids[4]) / 2;
                }
                else
                    keyframe_ids[6] = -1;
                if (secondary_ids[5] >= 0 && Math.Abs(targetpos - secondary_ids[5]) >= 2) {
                    keyframe_ids[7] = keyframe_ids[1];
                    secondary_ids[7] = (targetpos + secondary_ids[5]) / 2;
                }
                else
                    keyframe_ids[7] = -1;
                if (secondary_ids[4] >= 0 && Math.Abs(keyframe_ids[0] - secondary_ids[4]) >= 2) 
				{
                    keyframe_ids[8] = keyframe_ids[0];
                    secondary_ids[8] = (keyframe_ids[0] + secondary_ids[4]) / 2;
                }
                else
                    keyframe_ids[8] = -1;
                if (secondary_ids[5] >= 0 && Math.Abs(keyframe_ids[1] - secondary_ids[5]) >= 2) 
				{
                    keyframe_ids[9] = keyframe_ids[1];
                    secondary_ids[9] = (keyframe_ids[1] + secondary_ids[5]) / 2;
                }
                else
                    keyframe_ids[9] = -1;
            }
			
            // Write time of the target's own grayscale image, used below to decide whether each
            // translation is stale.
            string name0 = file_gray_array[targetpos];

            DateTime datem = File.GetLastWriteTime(path_gray + "/" + name0 + spng); // danger of string overflow
            // Only the first frank_active slots are processed, so higher slots keep whatever ready
            // state they already had.
            BackgroundWorker[] backgroundWorker_array = new BackgroundWorker[frank_active];
            for (int i = 0; i < frank_active; i++) {
                // i=0 => PREVIOUS KEYFRAME + DEPTH
                // i=1 => NEXT KEYFRAME + DEPTH
                // i=2 => PREVKEY PARTIAL
                // i=3 => NEXTKEY PARTIAL
                // i=4 => PREV prev key + dependent
                //        (locally:   i.e. keyframe_ids[0] - keyframe_ids[4] - target)
                // i=5 => NEXT nextkey + dependent
                // i=6 => PREV prev->prev key + dependent
                //        (locally:   i.e. keyframe_ids[0] - keyframe_ids[4] - keyframe_ids[6] - target)
                // i=7 => NEXT next->next key + dependent
                // i=8 => PREV prev prev                  prev key + dependent
                // i=9 => NEXT next next                  next key + dependent

                #region If any FRANK index is beyond index array => show blank bitmap
                if (keyframe_ids[i] >= 0 && keyframe_ids[i] < file_gray_array.Length) {
                    string target_name = file_gray_array[keyframe_ids[i]];

                    // RENAME when targetpos == this.position
                    if (targetpos == this.position) {
                        // Checkbox label prefix: M for slots 0 and 1, P for the partial slots 2
                        // and 3, D for a chained slot without a midpoint, and S for one with a
                        // midpoint. An S slot is labelled with the midpoint frame instead of the
                        // keyframe.
                        string strpref = "M";
                        if (i == 2 || i == 3)
                            strpref = "P"; // PREV and NEXT keys
                        else if (i > 2) {
                            if (secondary_ids[i] < 0)
                                strpref = "D"; // Dependent only
                            else
                                strpref = "S";
                        }
                        // Box name
                        if (strpref == "S")
                            frank_checkboxes[i].Text = strpref + file_gray_array[secondary_ids[i]];
                        else
                            frank_checkboxes[i].Text = strpref + file_gray_array[keyframe_ids[i]];
                    }
                    AddInfoTranslations("Calculating translation " + frank_checkboxes[i].Text, false);

                    // pm is the source frame's gray image, pi its master image (the "p" variant
                    // for partial slots), pt the translation and pf the mask for this slot.
                    string pm = path_gray + "/" + target_name + spng;
                    string suffix = "";
                    if (i == 2 || i == 3) 
                        suffix = "p";
                    string pi = path_master + "/" + target_name + suffix + sratio + spng;
                    string pi2n = "";
                    if (secondary_ids[i] >= 0)
                        pi2n = file_gray_array[secondary_ids[i]] + "-";
                    // With a midpoint, pt and pf use the three-frame name target-midpoint-source
                    // written by MergeTPNG and GenerateMorph; without one, the two-frame name from
                    // GenerateTPNG.
                    string pt = path_trans + "/" + name0 + "-" + pi2n + target_name + "-" + tpngarg + strans;
                    string pf = path_mask + "/" + name0 + "-" + pi2n + target_name + "-" + tpngarg + spng;

                    DateTime datem2 = File.GetLastWriteTime(pm);
                    DateTime datelm = File.GetLastWriteTime(pi);
                    DateTime datelt = File.GetLastWriteTime(pt);
                    DateTime datelf = File.GetLastWriteTime(pf);
                    // The slot is current only when the mask is newer than its translation and
                    // master image, and the translation is newer than both gray images. Otherwise
                    // a worker rebuilds it.
                    if (datelf > datelt && datelf > datelm && datelt > datem2 && datelt > datem) {
                        b_morph_readies[i] = true;
                    }
                    else if (keyframe_ids[i] >= 0) {
                        // Variables declared inside this loop body (suffix and the dates) are
                        // captured per iteration, but the loop counter i is shared. That is why
                        // the slot index travels as the worker argument.
                        backgroundWorker_array[i] = new BackgroundWorker();
                        backgroundWorker_array[i].DoWork += (sender, args) => {
                            // Slot ids are read from the shared tables when the worker starts, not
                            // when it is queued.
                            int safei = (int)args.Argument;
                            int safekeyframeid = keyframe_ids[safei], safesecondaryid = secondary_ids[safei];
                            int safetargetpos = targetpos;
                            Thread.CurrentThread.IsBackground = true;
                            int count = 0;

                            if (!b_exiting) {
                                // A slot without a midpoint needs one translation from the source
                                // to the target. A slot with a midpoint needs source-to-midpoint
                                // and midpoint-to-target translations, merged into one.
                                if (safesecondaryid == -1) {
                                    if (safekeyframeid >= 0)
                                        if (GenerateTPNG(file_gray_array[safekeyframeid], file_gray_array[safetargetpos], true))
                                            count++;
                                }
                                else if (safekeyframeid >= 0) {
                                    // Special local TPNG generation (called twice)
                                    GenerateTPNG(file_gray_array[safekeyframeid], file_gray_array[safesecondaryid], true);
                                    GenerateTPNG(file_gray_array[safesecondaryid], file_gray_array[safetargetpos], true);
                                    // Merge the two previous intermediate TPNGs to get a paned one
                                    if (MergeTPNG(file_gray_array[safekeyframeid], file_gray_array[safesecondaryid], file_gray_array[safetargetpos]))
                                        count++;
                                }

                                // The mask is rebuilt when a translation was just regenerated, or
                                // when the mask was already older than the translation or master
                                // image at the time of the check above.
                                if (count > 0 || datelf <= datelt || datelf <= datelm) {
                                    string str_slow = "";
                                    if (safesecondaryid >= 0)
                                        str_slow = file_gray_array[safesecondaryid];
                                    // GenerateMorph gets the midpoint name without a dash because
                                    // it adds the dash itself.
                                    if (safekeyframeid >= 0)
                                        if (GenerateMorph(file_gray_array[safekeyframeid], str_slow, file_gray_array[safetargetpos], suffix)) { // also generates f, which is the mask
                                            if (safetargetpos == targetpos)
                                                b_morph_readies[safei] = true;
                                        }
                                }
                            }
                        };
                        // When RunWorkerAsync is called from the UI thread, this handler runs back
                        // on the UI thread, so it may touch controls directly.
                        backgroundWorker_array[i].RunWorkerCompleted += (sender, args) => {
                            if (args.Error != null)  // if an exception occurred during DoWork,
                                MessageBox.Show(args.Error.ToString());
                            if (!b_exiting)
                                AddInfoTranslations("Local morph has been generated.", false);
                            // Every finishing worker tries to load, but LoadMorphsAfterThreads
                            // returns early until all slots are marked ready, so in practice the
                            // last one to finish does the load.
                            if (targetpos == this.position && !b_exiting)
                                LoadMorphsAfterThreads();
                        };
                        // Passing i here gives each worker its own slot index.
                        backgroundWorker_array[i].RunWorkerAsync(i);
                    }
                    else
                        b_morph_readies[i] = true; // so that it immideately proceeds to foo.LoadMorphs
                }
                else
                    b_morph_readies[i] = true;
                #endregion
            }
            // Records that generation was started for this frame, whether or not the workers have
            // finished.
            pregenerated_array[targetpos] = 1;
            // When all necessary translation png's exist, load them
            if (AreMorphsReady() && targetpos == this.position) {
                // This branch runs only when no worker was needed; otherwise the load happens in
                // the last worker's completion handler.
                AddInfoTranslations("Local translations are ready.", false);
                LoadMorphs();
                this.frame_in_progress = false;
            }

            return;
        }
        /// <summary>
        /// Loads every active slot's mask for the current frame in parallel, one thread per slot,
        /// through a shared MorphLoader, and blocks the caller until all threads finish. Slots
        /// without a valid source keep an empty name in morphnames. Afterwards a slot's checkbox is
        /// shown when its bitmap_frank entry is set.
        /// </summary>
        void LoadMorphs() 
        {
            DateTime now1 = DateTime.Now;
            MorphLoader once = new MorphLoader { parent = this };
            // One name per possible slot. The loop below fills only the active ones, and each
            // MorphLoaderStart reads its entry by safei.
            once.morphnames = new string[] { "", "", "", "", "", "", "", "", "", "", "" };
            Thread[] thread_array = new Thread[frank_active];

            for (int i = 0; i < frank_active; i++) 
            {
                MorphLoaderStart each = new MorphLoaderStart { loader = once };
                each.safei = i;
                if (keyframe_ids[i] >= 0 && keyframe_ids[i] < file_gray_array.Length) {
                    string str_slow = "";
                    if (secondary_ids[i] >= 0 && secondary_ids[i] < file_gray_array.Length)
                        str_slow = file_gray_array[secondary_ids[i]] + "-";
                    // Uses this.position rather than a target parameter, so it must run only while
                    // the current frame is the one generated, as both callers check.
                    each.loader.morphnames[i] = path_mask + "/" + file_gray_array[this.position] + "-" + str_slow + file_gray_array[keyframe_ids[i]] + "-" + tpngarg + spng;
                }

                thread_array[each.safei] = new Thread(new ThreadStart(each.Start));
                thread_array[each.safei].Start();
            }

            // Each joined thread was started above, so the loop waits for all of them before
            // checkbox visibility is updated.
            foreach (Thread th in thread_array)
                th.Join(); // Don't continue function until threads are done

            for (int i = 0; i < frank_active; i++) {
                if (this.bitmap_frank[i] != null)
                    this.frank_checkboxes[i].Visible = true;
            }

            DateTime now2 = DateTime.Now;
            AddInfoCommon("LoadMorphs time: " + (now2 - now1).TotalMilliseconds.ToString(), false);
        }
        /// <summary>
        /// Completes a frame once every slot is ready: loads the masks, redraws and lets the render
        /// loop continue by clearing frame_in_progress.
        /// </summary>
        void LoadMorphsAfterThreads() { //Actual output of tweening
            if (!AreMorphsReady())
                return;

            LoadMorphs();

            UpdateView(3);
            this.frame_in_progress = false;
        }
        
        /// <summary>
        /// Applies the frame type the user picked to the current frame. SelectionChangeCommitted
        /// fires only for user changes, so setting SelectedIndex in code does not re-enter this
        /// handler.
        /// </summary>
        private void comboBox_frametype_SelectionChangeCommitted(object sender, EventArgs e) {
            if (this.comboBox_frametype.SelectedIndex == Const.FRAME_KEY) // Set to KEYFRAME
            {
                AddInfoCommon("Frame #" + this.position.ToString() + " " + file_gray_array[this.position] + " set to keyframe.", false);
                ConvertFrameToKeyframe();
            }
            else if (this.comboBox_frametype.SelectedIndex == Const.FRAME_PART) // Set to PARTIAL KEYFRAME
            {
                AddInfoCommon("Frame #" + this.position.ToString() + " " + file_gray_array[this.position] + " set to partial keyframe.", false);
                ConvertFrameToPartialKeyframe();
            }
            else if (this.comboBox_frametype.SelectedIndex == Const.FRAME_BLENDED) // Set to GENERATED FRAME
            {
                AddInfoCommon("Frame #" + this.position.ToString() + " " + file_gray_array[this.position] + " set to generated frame.", false);

                // A generated frame keeps no local mask of its own, so the local, mixed and
                // coloured bitmaps are dropped and the blending controls are shown.
                this.bitmap_masklocal = null;
                this.bitmap_maskmix = null;
                this.bitmap_coloured = null;
                checkBox_viewMaskBlended.Visible = true;
                button_addFrank.Visible = true;
                button_dissolve.Visible = true;

                file_frametype_array[this.position] = comboBox_frametype.SelectedIndex;
                RemoveLocalMaskFile(true); // Delete local morph png, since it's no longer used.
                int prevk;
                // Error values are reset to -1 for every frame between the nearest keyframes on
                // either side, not counting the keyframes. With keyframes at 10 and 20 and
                // position 15, frames 11 to 19 except 15 are reset.
                for (prevk = this.position - 1; prevk >= 0 && file_frametype_array[prevk] != Const.FRAME_KEY; prevk--)
                    file_errperpix_array[prevk] = -1;
                for (prevk = this.position + 1; prevk < file_frametype_array.Length && file_frametype_array[prevk] != Const.FRAME_KEY; prevk++)
                    file_errperpix_array[prevk] = -1;
                // Reloading the same position with true rebuilds the frame as a generated one.
                this.SetPos(this.position, true);
            }
            this.UpdateTimeline();
        }

        /// <summary>
        /// Turns the current frame into a keyframe. The local mask takes over the mixed result, the
        /// interpolated slot images are discarded, and new translations from this frame toward its
        /// neighbours are started. The master image is saved before the view is redrawn.
        /// </summary>
        private void ConvertFrameToKeyframe() {
            // Reconstruct the local mask (now mixed with local morph TPNG)
            if (this.bitmap_maskmix != null)
                this.bitmap_masklocal = new Bitmap(this.bitmap_maskmix);

            // Delete all intermediate morphs, since there is no need to keep them now
            this.bitmap_maskblended = null;
            // All frank_max slots are cleared, not just the active ones, so no stale image stays
            // behind a later increase of the active count.
            for (int i = 0; i < frank_max; i++) {
                bitmap_frank[i] = null;
                frank_checkboxes[i].Visible = false;
            }
            checkBox_viewMaskBlended.Visible = false;

            this.label_errperpixval.Text = FRAMETEXT_KEY;

            // Update UI
            button_addFrank.Visible = false;
            button_dissolve.Visible = false;
            this.file_frametype_array[this.position] = this.comboBox_frametype.SelectedIndex;

            // Translation generation is skipped while a dissolve is running.
            if (!this.dissolve_in_progress)
                this.GenerateTPNGsFrom(this.position, Const.FRAME_KEY);

            this.SetChanges(this.changes + 1);
            this.SaveMasterImage();
            this.UpdateView(1);

            // Every slot is re-enabled so the next generated neighbour blends from all sources.
            for (int i = 0; i < frank_max; i++)
                this.frank_checkboxes[i].Checked = true; // Enable Frank checkbox
            SetErrPerPixInfo(0);
        }
        /// <summary>
        /// Turns the current frame into a partial keyframe. A frame that already has a local mask
        /// (coming from a keyframe) keeps it, is saved and reloaded, and no translations are
        /// started. A generated frame gets an empty mask and starts translations with FRAME_PART as
        /// the stop value.
        /// </summary>
        void ConvertFrameToPartialKeyframe() {
            // If from KEYFRAME -> copy the file
            if (this.bitmap_masklocal != null)
            {
                form_logframes.AddEntry("Converting keyframe to partial");
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // frame-type handler is not called again.
                this.comboBox_frametype.SelectedIndex = Const.FRAME_PART;
                this.file_frametype_array[this.position] = Const.FRAME_PART;
                this.SetChanges(this.changes + 1);
                SaveMasterImage();
                this.SetPos(this.position, true);
                return;
            }
            // If from GENERATED FRAME => create new, empty bitmap.
            else {
                form_logframes.AddEntry("Converting generated to partial");
                // The new mask has the master size and the grayscale image's pixel format.
                this.bitmap_masklocal = new Bitmap(xsizem, ysizem, bitmap_gray.PixelFormat);
            }
            this.comboBox_frametype.SelectedIndex = Const.FRAME_PART;
            this.file_frametype_array[this.position] = Const.FRAME_PART;
            this.UpdateTimeline();

            this.GenerateTPNGsFrom(this.position, Const.FRAME_PART); // Generates only from keyframes onward.
        }
        /// <summary>
        /// Moves the current frame's master-folder files that match its name aside as undo copies
        /// instead of deleting them. With deleteallsimilar the pattern also requires sratio right
        /// before spng. A file that cannot be moved is reported and the rest are still processed. A
        /// missing master folder is ignored.
        /// </summary>
        void RemoveLocalMaskFile(bool deleteallsimilar) {
            // Pattern is the frame name, a wildcard, then optionally sratio, then spng.
            string skey_ = file_gray_array[this.position] + "*";
            if (deleteallsimilar)
                skey_ = skey_ + sratio;
            skey_ += spng;
            try {
                foreach (string filepath in Directory.GetFiles(path_master, skey_)) {
                    // The undo suffix is the current time in ticks (100 ns), so two removals of
                    // the same file within one second do not collide.
                    long ticks = DateTime.Now.Ticks;
                    // Every occurrence of spng in the path becomes ".undo", and the tick count is
                    // appended after it.
                    string undofilepath = filepath.Replace(spng, ".undo");
                    undofilepath = undofilepath + ticks;
                    try {
                        File.Move(filepath, undofilepath);
                    }
                    catch (Exception) {
                        MessageBox.Show("Could not remove mask file " + filepath);
                    }
                }
            }
            catch (DirectoryNotFoundException) {
            }
        }

        private void numericUpDown_saturation_ValueChanged(object sender, EventArgs e) {
            UpdateView(1);
        }
        private void numericUpDown_curve_ValueChanged(object sender, EventArgs e) {
            UpdateView(1);
        }

        private void button_render_Click(object sender, EventArgs e) {
            this.RenderForward(false);
        }
        /// <summary>
        /// Walks from the current frame to the last one, loading each in turn, and returns to the
        /// start frame when done. When b_onlyregenerated is false, the change counter is raised
        /// before each load. The loop waits on frame_in_progress, which is cleared when a frame's
        /// masks are loaded. Escape stops it through ProcessKeyPreview clearing render_in_progress.
        /// </summary>
        public void RenderForward(bool b_onlyregenerated) {
            if (this.changes > 0)
                this.SaveMasterImage();
            int oldpos = this.position;
            this.render_in_progress = true;
            if (!b_onlyregenerated)
                SetChanges(this.changes + 1);
            this.SetPos(this.position, true);

            // The loop keeps running past the last frame while that frame's masks are still in
            // progress, so the final frame also completes.
            while ((position < file_gray_array.Length - 1 || this.frame_in_progress) && this.render_in_progress) {
                if (!this.frame_in_progress) {
                    this.SetPos(position + 1, false);
                    this.pictureBox.Refresh();
                    this.label_filename.Refresh();
                    if (!b_onlyregenerated)
                        SetChanges(this.changes + 1);
                }
                // Pumps the message queue so worker completion handlers, redraws and the Escape
                // key are processed while this loop runs on the UI thread.
                Application.DoEvents();
            }
            int j = this.position;
            // j records how far the render got, even when cancelled, for the message below.
            this.SetPos(oldpos, false);

            AddInfoCommon("Render complete (" + oldpos.ToString() + "..." + j.ToString() + ")", false);
            this.render_in_progress = false;
        }
        
        /// <summary>
        /// Tracks release of Alt, Ctrl and Space to restore the cursor and clear the matching
        /// holding flags, and stops a running render on Escape. The message is always passed on to
        /// the base handler.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m) {
            if (m.Msg == WM_ALTUP && holding_alt) {
                SetCursor();
                holding_alt = false;
            }
            // Mono's DoEvents, which keeps the window alive during a render, brings keys here but
            // not to ProcessCmdKey.
            if (m.Msg == WM_KEYDOWN && m.WParam == (IntPtr)Keys.Escape)
                render_in_progress = false;
            // The holding flag is checked first, so a key release without a matching press leaves
            // the cursor alone.
            if (m.Msg == WM_KEYUP) {
                if (m.WParam == (IntPtr)Keys.ControlKey) {
                    if (holding_ctrl) {
                        SetCursor();
                        holding_ctrl = false;
                        form_logmouse.AddEntry("Ctrl up");
                    }
                }
                else if (m.WParam == (IntPtr)Keys.Space && holding_space) {
                    SetCursor();
                    holding_space = false;
                    form_logmouse.AddEntry("Space up");
                }
            }
            return base.ProcessKeyPreview(ref m);
        }
        private void flowLayoutPanel_MainMenu_SizeChanged(object sender, EventArgs e) {
            UpdatePanelPosition();
        }
        #region panel controls 2
        private void trackBar_alpha_Scroll(object sender, EventArgs e) {
            SetActiveOpacity(trackBar_alpha.Value);
        }
        private void trackBar_red_Scroll(object sender, EventArgs e) {
            // Each colour control changes one channel of the colour currently shown in
            // label_colorbox, keeps the other two, and forces full alpha.
            SetActiveColor(Color.FromArgb(255, trackBar_red.Value, label_colorbox.BackColor.G, label_colorbox.BackColor.B));
        }
        private void trackBar_green_Scroll(object sender, EventArgs e) {
            SetActiveColor(Color.FromArgb(255, label_colorbox.BackColor.R, trackBar_green.Value, label_colorbox.BackColor.B));
        }
        private void trackBar_blue_Scroll(object sender, EventArgs e) {
            SetActiveColor(Color.FromArgb(255, label_colorbox.BackColor.R, label_colorbox.BackColor.G, trackBar_blue.Value));
        }
        private void numericUpDown_opacity_ValueChanged(object sender, EventArgs e) {
            SetActiveOpacity((byte)numericUpDown_opacity.Value);
        }
        private void numericUpDown_red_ValueChanged(object sender, EventArgs e) {
            SetActiveColor(Color.FromArgb(255, (byte)numericUpDown_red.Value, label_colorbox.BackColor.G, label_colorbox.BackColor.B));
        }
        private void numericUpDown_green_ValueChanged(object sender, EventArgs e) {
            SetActiveColor(Color.FromArgb(255, label_colorbox.BackColor.R, (byte)numericUpDown_green.Value, label_colorbox.BackColor.B));
        }
        private void numericUpDown_blue_ValueChanged(object sender, EventArgs e) {
            SetActiveColor(Color.FromArgb(255, label_colorbox.BackColor.R, label_colorbox.BackColor.G, (byte)numericUpDown_blue.Value));
        }
        private void trackBar_sat_Scroll(object sender, EventArgs e) {
            SetActiveSaturation(trackBar_sat.Value);
        }
        private void numericUpDown_sat_ValueChanged(object sender, EventArgs e) {
            if (this.ActiveControl == this.numericUpDown_sat || this.ActiveControl == trackBar_sat) // So that UpdateSettings() doesn't call it back
                SetActiveSaturation((int)numericUpDown_sat.Value);
        }
        private void label_filename_Click(object sender, EventArgs e) {
            ShowFileList();
        }
        private void label_colorpicked_Click(object sender, EventArgs e) {
            // Copies the picked colour's channels and forces full alpha, ignoring the label's own
            // alpha.
            SetActiveColor(Color.FromArgb(255, label_colorpicked.BackColor.R, label_colorpicked.BackColor.G, label_colorpicked.BackColor.B));
        }
        private void label_colorsaturated_Click(object sender, EventArgs e) {
            SetActiveOpacity(255);
        }
        #endregion panel controls 2

        /// <summary>
        /// Changes how many interpolation slots are in use, capped at frank_max, and regenerates
        /// the current frame when the count changes. The default of 100 is reduced to frank_max.
        /// With frank_active = 4 and frank_max = 10, a call with 10 enables and checks slots 4 to 9
        /// and sets the button to "Back to normal".
        /// </summary>
        void SetActiveFrankCount(int newcount = 100) {
            if (newcount > frank_max)
                newcount = frank_max;
            label_info.Text = "";
            if (frank_active != newcount) {
                bool b_adding = newcount > frank_active;
                // Added slots are enabled and checked, and frank_active is raised one at a time so
                // it always indexes the next slot.
                while (newcount > frank_active) {
                    frank_checkboxes[frank_active].Enabled = true;
                    frank_checkboxes[frank_active].Checked = true;
                    frank_active++;
                }
                // Removed slots are disabled, unchecked and hidden, so they neither blend nor
                // show.
                while (newcount < frank_active) {
                    frank_active--;
                    frank_checkboxes[frank_active].Enabled = false;
                    frank_checkboxes[frank_active].Checked = false;
                    frank_checkboxes[frank_active].Visible = false;
                }

                // The button text changes only when the count reaches frank_max by adding, or
                // drops below it by removing.
                if (b_adding && this.frank_active == frank_max)
                    this.button_addFrank.Text = "Back to normal";
                else if (!b_adding && newcount < frank_max)
                    this.button_addFrank.Text = "Add temporarily";
                // The new slot count changes which slots GenerateAllTo fills, so the current frame
                // is regenerated before redrawing.
                GenerateAllTo(this.position);
                this.checkBox_viewMaskBlended.Visible = true;
                this.UpdateView(3);
            }
        }
        private void button_addFrank_Click(object sender, EventArgs e) {
            this.ToggleTempModeChange();
        }
        /// <summary>
        /// Switches between the configured slot count and the maximum. At or below the configured
        /// count it goes to frank_max, otherwise back to conf.frankactive.
        /// </summary>
        void ToggleTempModeChange() {
            if (frank_active <= conf.frankactive) {
                InterpolationSettingsWasUpdated(false);
                this.SetActiveFrankCount(frank_max);
            }
            else {
                InterpolationSettingsWasUpdated(false);
                this.SetActiveFrankCount(conf.frankactive);
            }
        }
        /// <summary>
        /// Switches tcount between 0 and the configured value, using 2 when the configured value is
        /// also 0, then signals that the interpolation settings changed.
        /// </summary>
        void ToggleTpngArgT() {
            if (tcount != 0)
                SetTcount(0);
            else {
                if (conf.tcount != 0)
                    SetTcount(conf.tcount);
                else
                    SetTcount(2);
            }
            this.checkBox_viewMaskBlended.Visible = true;
            InterpolationSettingsWasUpdated(true);
        }
        /// <summary>
        /// Selects the next tool source, wrapping around. With three items, index 2 goes to 0, and
        /// no selection (-1) goes to 0.
        /// </summary>
        void ChangeToolSource() {
            int srci = this.comboBox_toolsource.SelectedIndex;
            srci++;
            if (srci >= this.comboBox_toolsource.Items.Count)
                srci = 0;
            this.comboBox_toolsource.SelectedIndex = srci;
        }
        //CheckBoxes (Local)
        private void checkBox_frank_MouseClick(object sender, MouseEventArgs e) {
            // Alt with a left click solos a slot: the clicked slot is checked and all other active
            // slots are unchecked. Alt-clicking the soloed slot again checks them all. A right
            // click jumps to the source keyframe of the clicked slot.
            if (e.Button == MouseButtons.Left) {
                if (holding_alt) {
                    // b_flip is false only when the same slot is clicked twice in a row, which
                    // turns the solo back into all slots checked.
                    bool b_flip = true;
                    if ((CheckBox)sender == this.last_soloed_frank) {
                        b_flip = false;
                    }
                    this.last_soloed_frank = (CheckBox)sender;
                    for (int i = 0; i < frank_active; i++) {
                        if (this.frank_checkboxes[i] == this.last_soloed_frank)
                            this.frank_checkboxes[i].Checked = true;
                        else
                            this.frank_checkboxes[i].Checked = !b_flip;
                    }
                    if (!b_flip) {
                        last_soloed_frank = null;
                    }
                    UpdateView(3);
                }
            }
            else if (e.Button == MouseButtons.Right) {
                // The slot index is found by comparing the sender with each active checkbox. A
                // checkbox outside the active range leaves i at -1 and nothing happens.
                int i = -1;
                for (int j = 0; j < frank_active; j++) {
                    if (this.frank_checkboxes[j] == (CheckBox)sender)
                        i = j;
                }
                // For midpoint slots this jumps to the source keyframe, not to the midpoint shown
                // in the label.
                if (i >= 0)
                    SetPos(this.keyframe_ids[i], false);
            }
        }
        /// <summary>
        /// Plain click toggles the slot's checked state here in code. With Alt held the MouseClick
        /// handler does the work instead. The solo state is cleared.
        /// </summary>
        private void checkBox_frank1_Click(object sender, EventArgs e) {
            if (holding_alt)
                return;
            ((CheckBox)sender).Checked = !((CheckBox)sender).Checked;
            last_soloed_frank = null;

            try {
                // The slot number follows the 14-character prefix and counts from 1: a checkbox
                // named checkBox_frank3 gives index 2. The view is redrawn only when that slot has
                // an image. A name that does not parse is ignored.
                int index = int.Parse(((CheckBox)sender).Name.Substring(14)) - 1;//"checkBox_frank".Length == 14
                if (this.bitmap_frank[index] != null)
                    UpdateView(3);
            }
            catch (Exception) {
            }
        }
    }
}
