/*
 * Sets visual styles and text rendering before creating any window, then runs TOVConfig until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace tov_vista
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new TOVConfig());
        }
    }
}
