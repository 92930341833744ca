/*
 * Drives one device through the HSDAQNet library from a single window. Connect opens a handle for
 * the typed IP and fills the model and version boxes, Disconnect and EXIT release it, and Read AI
 * polls four analog channels. The handle field hHS is the shared state, and IntPtr.Zero means no
 * device is open.
 */
using System;
using System.Windows.Forms;

using HSDAQNet;

namespace PET_AR400_Basic_Function_CS
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();

            // Index i in each array is channel i, so the read loop can reach a channel's labels by
            // its channel number.
            data_float_arr = new Label[AI_Num] { AI0F_lab, AI1F_lab, AI2F_lab, AI3F_lab };
            data_HEX_arr = new Label[AI_Num] { AI0H_lab, AI1H_lab, AI2H_lab, AI3H_lab };

            HSDAQ_Ver_txt.Text = HSDAQNet.Sys.GetSDKVersion();
            HSDAQNet_Ver_txt.Text = HSDAQNet.Sys.GetHSDAQNetVersion();
        }


        private IntPtr hHS = IntPtr.Zero;

        private const int AI_Num = 4;
        private Label[] data_float_arr;
        private Label[] data_HEX_arr;
         
      
        #region Connection
        private void Connect_btn_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the connection state, so it is switched only after a
            // handle is obtained or released.
            if (Connect_btn.Text == "Connect")
            {               
                hHS = HSDAQNet.Sys.HS_Device_Create(IP_txt.Text);
                // A zero handle means no unit answered, so the form stays disconnected.
                if (hHS == IntPtr.Zero)
                {
                    MessageBox.Show("Connect Fail, Error Code : " + HSDAQNet.ErrHandling.GetLastError().ToString("X"));
                    return;
                }
                               
                IP_txt.Enabled = false;
                Connect_btn.Text = "Disconnect";

                Module_Name_txt.Text = HSDAQNet.Sys.HS_GetModelName(hHS);

                Firmware_Ver_txt.Text = HSDAQNet.Sys.GetFirmwareVersion(hHS);
                Hardware_Ver_txt.Text = HSDAQNet.Sys.GetHWFirmwareVersion(hHS);
            }
            else
            {
                HSDAQNet.Sys.HS_Device_Release(hHS);
                // Clearing the handle keeps EXIT from releasing it a second time.
                hHS = IntPtr.Zero;

                IP_txt.Enabled = true;
                Connect_btn.Text = "Connect";
            }

        }

        private void EXIT_btn_Click(object sender, EventArgs e)
        {
            if (hHS != IntPtr.Zero)
            {
                HSDAQNet.Sys.HS_Device_Release(hHS);
            }

            Close();
        }
        #endregion

        #region Analog_Input
        private void Read_AI_btn_Click(object sender, EventArgs e)
        {
            Int16 i;
            float dataF = 0f;
            long dataH = 0L;
            for (i = 0; i < AI_Num; i++)
            {
                IO.ReadAI(hHS, i, 0, ref dataF);
                // The "00.000" format pads to two integer digits and three decimals, so 1.5 shows
                // as 01.500.
                data_float_arr[i].Text = dataF.ToString("00.000");

                IO.ReadAIHEX(hHS, i, 0, ref dataH);
                data_HEX_arr[i].Text = dataH.ToString("X");

            }
        }

        #endregion
    }
}
