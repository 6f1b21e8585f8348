/*
 * Runs a settings dialog whose path boxes are filled by picking a grayscale PNG, whose labels show
 * how many PNG files and megabytes each working folder holds, and whose clean-up buttons delete
 * translation or mask files that the owner's frames no longer need. ChangePath splits the picked
 * file's folder into a project path and a grayscale folder name, and OK copies both to the owning
 * Form_app. Cleanup reads the owner's frame list, frame types, gray names and tpngarg filter,
 * deletes files, shows the count on the button that ran it, then calls RescanFolders to refresh
 * the translation and mask labels. OK and the clean-up buttons both need the owner to be a
 * Form_app.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Tinterr
{
    public partial class Form_settings : Form
    {
        public Form_settings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the dialog closes with OK; only the project path and the grayscale folder
        /// name go back to the owner, which must be a Form_app or the cast throws.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            ((Form_app)Owner).path_project = textBox_projectpath.Text;
            ((Form_app)Owner).path_gray = textBox_grayscalepath.Text;
        }

        /// <summary>
        /// Cancel copies nothing back, so the owner keeps its earlier paths.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The picked file's folder is split at its last separator into parent and last segment, so
        /// C:\proj\gray\a.png gives project C:\proj and grayscale folder gray; a cancelled dialog
        /// changes nothing.
        /// </summary>
        public void ChangePath()
        {
            openFileDialog.InitialDirectory = textBox_projectpath.Text;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string fullpath;
                int j;

                // Drops the file name and keeps its folder, C:\proj\gray in the example.
                fullpath = openFileDialog.FileName.Substring(0, openFileDialog.FileName.LastIndexOf(Path.DirectorySeparatorChar));
                j = fullpath.LastIndexOf(Path.DirectorySeparatorChar);
                // With no separator left, the whole folder becomes the project path and the
                // grayscale name is cleared.
                if (j < 0)
                    j = fullpath.Length;
                textBox_projectpath.Text = fullpath.Substring(0, j);
                // Any other case, including a separator as the last character, clears the
                // grayscale name.
                if (j < fullpath.Length - 1)
                    textBox_grayscalepath.Text = fullpath.Substring(j + 1);
                else
                    textBox_grayscalepath.Text = "";
            }
        }

        private void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {

        }

        private void buttonbrowse_Click(object sender, EventArgs e)
        {
            ChangePath();
        }

        private void button_cleanup4_Click(object sender, EventArgs e)
        {
            Cleanup(4);
        }

        private void button_cleanup6_Click(object sender, EventArgs e)
        {
            Cleanup(6);
        }

        /// <summary>
        /// Counts the *.png entries under path and sums their sizes into whole megabytes, truncated
        /// by integer division, so 3,500,000 bytes shows as 3 MB. Any exception, such as a missing
        /// or empty path, leaves both labels as they were.
        /// </summary>
        private void ScanOneFolder(string path, System.Windows.Forms.Label lcount,  System.Windows.Forms.Label lsize)
        {
            DirectoryInfo di;
            IEnumerable<FileSystemInfo> fi;
            long total;

            total = 0;
            di = new DirectoryInfo(path);
            try
            {
                fi = di.EnumerateFileSystemInfos("*.png");
                total = 0;
                foreach (FileInfo one in fi)
                {
                    total += one.Length;
                }
                total /= 1048576;
                // Count() enumerates the folder again, separately from the size loop above.
                lcount.Text = fi.Count().ToString() + " file(s)";
                lsize.Text = total.ToString() + " MB";
            }
            catch (Exception)
            {

            }
        }

        /* Scan the translations folder for the number of files */
        public void RescanFolders(bool all = false)
        {
            DirectoryInfo di;
            IEnumerable<FileSystemInfo> fi;
            long total, totalsize;

            total = 0;
            totalsize = 0;
            // The translation row merges two patterns into one count and size; if this block
            // throws, its labels stay unchanged and the mask folder below is still scanned.
            try
            {
                di = new DirectoryInfo(textBox_tpngpath.Text);
                // The translation count adds the .upng and -e8.png files together.
                fi = di.EnumerateFileSystemInfos("*.upng");
                if (fi.Count() > 0)
                {
                    total += fi.Count();
                    foreach (FileInfo one in fi)
                    {
                        totalsize += one.Length;
                    }
                }
                di = new DirectoryInfo(textBox_tpngpath.Text);
                fi = di.EnumerateFileSystemInfos("*-e8.png");
                if (fi.Count() > 0)
                {
                    total += fi.Count();
                    foreach (FileInfo one in fi)
                    {
                        totalsize += one.Length;
                    }
                }
                // Sizes of both patterns are summed in bytes before the single truncation to MB.
                totalsize /= 1048576;
                label_filecount_translation.Text = total.ToString() + " file(s)";
                label_filesize_translation.Text = totalsize.ToString() + " MB";

            }
            catch (Exception)
            {

            }
            
            // The mask folder is rescanned on every call, including the one at the end of Cleanup;
            // the other six folders only when all is true.
            ScanOneFolder(textBox_maskpath.Text, label_filecount_mask, label_filesize_mask);

            if (all)
            {
                ScanOneFolder(textBox_grayscalepath.Text, label_filecount_gray, label_filesize_gray);
                ScanOneFolder(textBox_depthmappath.Text, label_filecount_depth, label_filesize_depth);
                ScanOneFolder(textBox_masterpath.Text, label_filecount_master, label_filesize_master);
                ScanOneFolder(textBox_blendedpath.Text, label_filecount_blend, label_filesize_blend);
                ScanOneFolder(textBox_colouredpath.Text, label_filecount_coloured, label_filesize_coloured);
                ScanOneFolder(textBox_snapspath.Text, label_filecount_snapshots, label_filesize_snapshots);
            }

        }

        /* Clean up unused translation files */
        private void Cleanup(int folderid = 4)
        {
            // Id 6 works on .png masks in the mask folder; any other id works on .upng
            // translations, each deleted together with its -e8.png companion.
            string extension = ".upng";
            string folder = textBox_tpngpath.Text;
            if (folderid == 6)
            {
                extension = ".png";
                folder = textBox_maskpath.Text;
            }

            string[] files;
            int i, j;
            int deleted4, deleted6;
            bool ismatch, mustdelete;
            int a;
            Form_app app;
            String filter;

            app = (Form_app)Owner;
            // A name's third dash-separated part must equal this filter, ignoring case, for the
            // file to survive the first pass.
            filter = ((Form_app)Owner).tpngarg;
            deleted4 = 0;
            deleted6 = 0;

            // A folder that is not there has nothing to clean up.
            if (!Directory.Exists(folder)) { return; }
            files = Directory.GetFiles(folder, "*" + extension);
            if (files.Length > 0)
            {
                for (i=0; i < files.Length; i++)
                {
                    // Extensions are removed so each name splits on '-' into frame name, mask name
                    // and filter parts.
                    files[i] = Path.GetFileNameWithoutExtension(files[i]);
                }
                for (i = 0; i < files.Length; i++)
                {
                    string[] bits;

                    bits = files[i].Split('-');

                    mustdelete = false;
                    // First pass deletes a file with fewer than three parts, a different filter, a
                    // frame name the owner cannot find, or a frame marked as a key frame.
                    if (bits.Length < 3
                        || (bits.Length >= 3 && String.Compare(bits[2], filter, true) != 0))
                    {
                        mustdelete = true;
                    }
                    else
                    {
                        a = app.FindFrameByName(bits[0]);
                        if (a >= 0)
                        {
                            if (app.file_frametype_array[a] == Const.FRAME_KEY)
                            {
                                mustdelete = true;
                            }
                        }
                        else
                        {
                            mustdelete = true;
                        }
                    }
                    if (mustdelete)
                    {
                        string filetodelete;

                        filetodelete = folder + "/" + files[i];
                        File.Delete(filetodelete + extension);
                        if (folderid != 6)
                        {
                            File.Delete(filetodelete + "-e8.png");
                        }
                        // Deleted entries become a single space so the sort below places them
                        // first, and deleted4 counts them so the second pass can start just past
                        // them.
                        files[i] = " ";
                        deleted4++;
                    }
                }
                // Sorting also puts all files of one frame next to each other, which the grouping
                // below relies on.
                Array.Sort(files);

                for (i = deleted4; i < files.Length; i++)
                {
                    string[] bits;
                    int k;
                    List<String> delmasks;

                    bits = files[i].Split('-');
                    // Collects the mask part of this file and of every following file with the
                    // same frame name, compared without case; when the loop ends, j equals the
                    // group's size.
                    if (bits.Length > 1)
                    {
                        delmasks = new List<string>();
                        delmasks.Add(bits[1]);
                        j = 0;
                        do
                        {
                            j++;
                            if (i+j < files.Length)
                            {
                                string[] thisparts;

                                thisparts = files[i + j].Split('-');
                                if (thisparts.Length > 1)
                                {
                                    ismatch = String.Compare(bits[0], thisparts[0], true) == 0;
                                    if (ismatch)
                                    {
                                        delmasks.Add(thisparts[1]);
                                    }
                                }
                                else
                                {
                                    ismatch = false;
                                }
                            }
                            else
                            {
                                ismatch = false;
                            }
                        } while (ismatch);

                        // A frame with a single file keeps it. For larger groups every mask not
                        // kept below is deleted, all of them when the frame name is no longer
                        // found.
                        if (delmasks.Count > 1)
                        {
                            k = app.FindFrameByName(bits[0]);
                            if (k >= 0)
                            {
                                /* Possible neighbour condition */
                                int w, x;
                                // Ten slots: the nearest key and part frames on each side, then up
                                // to three more key frames outward on each side as
                                // numericUpDown_frankactive exceeds 4, 6 and 8; -1 marks a slot
                                // with no frame.
                                int[] neighbours = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };

                                /* First step neighbourhood */
                                neighbours[0] = app.FindFrameOfType(Const.FRAME_KEY, k, -1, true);
                                neighbours[1] = app.FindFrameOfType(Const.FRAME_KEY, k, +1, true);
                                neighbours[2] = app.FindFrameOfType(Const.FRAME_PART, k, -1, true);
                                neighbours[3] = app.FindFrameOfType(Const.FRAME_PART, k, +1, true);
                                /* Second step neighbourhood */
                                if (app.numericUpDown_frankactive.Value > 4)
                                {
                                    if (neighbours[0] >= 0)
                                        neighbours[4] = app.FindFrameOfType(Const.FRAME_KEY, neighbours[0], -1, true);
                                    if (neighbours[1] >= 0)
                                        neighbours[5] = app.FindFrameOfType(Const.FRAME_KEY, neighbours[1], +1, true);
                                    /* Third step neighbourhood */
                                    if (app.numericUpDown_frankactive.Value > 6)
                                    {
                                        if (neighbours[4] >= 0)
                                            neighbours[6] = app.FindFrameOfType(Const.FRAME_KEY, neighbours[4], -1, true);
                                        if (neighbours[5] >= 0)
                                            neighbours[7] = app.FindFrameOfType(Const.FRAME_KEY, neighbours[5], +1, true);
                                        /* Fourth step neighbourhood */
                                        if (app.numericUpDown_frankactive.Value > 8)
                                        {
                                            if (neighbours[6] >= 0)
                                                neighbours[8] = app.FindFrameOfType(Const.FRAME_KEY, neighbours[6], -1, true);
                                            if (neighbours[7] >= 0)
                                                neighbours[9] = app.FindFrameOfType(Const.FRAME_KEY, neighbours[7], +1, true);
                                        }
                                    }
                                }

                                // Slots left at -1 stay null in nmasks and so match no mask name.
                                string[] nmasks = new string[10];
                                for (w = 0; w < 10; w++)
                                    if (neighbours[w] >= 0)
                                        nmasks[w] = app.file_gray_array[neighbours[w]];

                                for (w = 0; w < delmasks.Count; w++)
                                {
                                    // A mask named after the gray file of any neighbour is kept by
                                    // blanking its entry in delmasks.
                                    x = Array.IndexOf(nmasks, delmasks[w]);
                                    if (x >= 0)
                                    {
                                        delmasks[w] = " ";
                                    }
                                }
                            }

                            foreach (String one in delmasks)
                            {
                                if (one != " ")
                                {
                                    string filetodelete;

                                    // The path is rebuilt from the frame name, the mask and the
                                    // filter text; deleted6 counts these second-pass deletions.
                                    filetodelete = folder + "/" + bits[0] + "-" + one + "-" + filter;
                                    File.Delete(filetodelete + extension);
                                    if (folderid != 6)
                                    {
                                        File.Delete(filetodelete + "-e8.png");
                                    }
                                    deleted6++;
                                }
                            }
                        }
                        // Skips the rest of the group: with a-g1, a-g2, b-g3 at i = 0, j is 2, so
                        // i becomes 1 and the loop's increment lands on b-g3.
                        i += j - 1;
   
                    }
                }
            }

            if (folderid != 6)
            {
                // Each translation deletion covers two files, so this button shows twice the
                // count, while the mask button shows the plain count; either button stays disabled
                // after its run.
                button_cleanup4.Text = (2 * (deleted4 + deleted6)).ToString();
                button_cleanup4.Enabled = false;
            }
            else
            {
                button_cleanup6.Text = (deleted4 + deleted6).ToString();
                button_cleanup6.Enabled = false;
            }
            // Refreshes only the translation and mask labels, the two folders Cleanup can change.
            RescanFolders();
        }
    }
}
