using System;
using System.Windows.Forms;


namespace Tinterr
{
    public partial class Form_logframes : Form
    {
        /// <summary>
        /// Captured when the form is constructed; SaveWorkLogFile measures the session length from
        /// this moment.
        /// </summary>
        private DateTime appstarttime = DateTime.Now;

        public Form_logframes(Form oowner)
        {
            InitializeComponent();
            Owner = oowner;
            // The log box gets its window now, on the thread that made it, so that AddEntry can
            // tell calls from worker threads and hand them over with BeginInvoke.
            IntPtr handle = textBox_log.Handle;
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        public void AddEntry(string newlog)
        {
            if (textBox_log == null || textBox_log.IsDisposed)
                return;
            // The timestamp is taken before marshalling, so it records when AddEntry was called,
            // not when the UI thread gets to it.
            string timestamp = DateTime.Now.ToString("u");

            if (textBox_log.InvokeRequired)
            {
                // BeginInvoke posts without waiting, so a worker thread calling AddEntry is never
                // blocked by the UI thread. It goes through the owner, since Mono destroys this
                // window's handles when ShowDialog returns.
                Owner.BeginInvoke((Action)(() =>
                   {
                       textBox_log.AppendText(timestamp + "\t" + newlog + Environment.NewLine);
                   }));
            }
            else
            {
                textBox_log.AppendText(timestamp + "\t" + newlog + Environment.NewLine);
            }
        }

        public void SaveLogFile()
        {
            try
            {
                // A relative path resolves against the current working directory, and each save
                // overwrites the file. Write failures are silently ignored.
                System.IO.File.WriteAllText("tinterr.log", textBox_log.Text);
            }
            catch (Exception)
            {
            }
        }

        public void SaveWorkLogFile()
        {
            try
            {
                string compname=Environment.GetEnvironmentVariable("COMPUTERNAME");
                DateTime stoptime = DateTime.Now;
                TimeSpan diff = stoptime - appstarttime;
                // Appends one tab-separated line and creates the file if needed. The "hh" format
                // drops whole days, so a 25-hour session shows 01:00:00.
                System.IO.File.AppendAllText("work.log", compname+"\t"+appstarttime.ToString("s") + "\t" + stoptime.ToString("s") + "\t" + diff.ToString(@"hh\:mm\:ss") + "\r\n");
            }
            catch (Exception)
            {
            }
        }

        private void Form_log_Activated(object sender, EventArgs e)
        {
            // Moves the caret to the end so the newest entry is visible when the window is
            // activated.
            textBox_log.SelectionStart = textBox_log.TextLength;
            textBox_log.ScrollToCaret();
            button_close.Focus();
        }

        private void button_close_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape.
            if (e.KeyChar == (char)27)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

    }
}
