/*
 * Enables visual styles, selects GDI text rendering, then runs Form1's message loop until that
 * form closes.
 */
using System;
using System.Windows.Forms;

namespace PET_AR400_Basic_Function_CS
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
