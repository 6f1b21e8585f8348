using System;
using System.Windows.Forms;


namespace Tinterr
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any control is created for visual styles to apply.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until Form_app closes.
            Application.Run(new Form_app());
        }
    }
}
