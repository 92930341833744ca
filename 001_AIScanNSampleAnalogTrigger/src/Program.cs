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
            Form1 form = new Form1();
            // Under Mono, a form closed inside a DoEvents loop does not end Application.Run by itself.
            form.FormClosed += (sender, e) => Application.Exit();
            Application.Run(form);
        }
    }
}
