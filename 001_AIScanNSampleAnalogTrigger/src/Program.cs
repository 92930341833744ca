using System;
using System.Windows.Forms;

namespace AI_Scan_N_Sample_AnalogTrigger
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
