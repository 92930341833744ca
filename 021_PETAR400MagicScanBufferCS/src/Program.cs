using System;
using System.Windows.Forms;

namespace PET_AR400_MagicScan_Buffer_CS
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
