/*
 * Drives one networked analog-input unit through the HSDAQNet calls: connect, set a scan with an
 * analog trigger, then sample while logging to disk. The grid of per-channel controls is reached
 * through three parallel arrays, and which cells are enabled decides what SET reads and what the
 * "All" fields copy into. The intended order is Connect, pick a channel count, SET, then START.
 * START polls the device status on the UI thread, pumping messages between polls so that STOP,
 * Disconnect or EXIT can clear the shared flag that ends the loop.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HSDAQNet;

namespace AI_Scan_N_Sample_AnalogTrigger
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Device handle from HS_Device_Create. It starts as zero and is set back to zero on
        /// disconnect, and EXIT tests it against zero to decide whether to disconnect first.
        /// </summary>
        IntPtr hHS = new IntPtr();

        /// <summary>
        /// Passed as the trigger mode in SET step 1. In SET's triggermode label table, index 6 is
        /// "AI Trigger".
        /// </summary>
        private short TriggerMode = 6;
        private string[] AIModeStr = new string[4];
        /// <summary>
        /// Listed in Range_cmb in this order, so the combo's SelectedIndex is passed straight to
        /// the device as the range code.
        /// </summary>
        private string[] RangeStr = new string[2];                                                   // Range String
        /// <summary>
        /// Entry k is shown for k + 1 channels, and SET sends SelectedIndex + 1 as the channel
        /// count.
        /// </summary>
        private string[] ChCntStr = new string[8];
        /// <summary>
        /// Indices 0 to 7 hold the per-channel controls and index 8 holds the "All" control; HL_arr
        /// and LL_arr use the same layout.
        /// </summary>
        private CheckBox[] En_arr = new CheckBox[9];
        private TextBox[] HL_arr = new TextBox[9];
        private TextBox[] LL_arr = new TextBox[9];
        private UInt16[] HEX = new UInt16[30000000];
        /// <summary>
        /// True while RecvData polls. START sets it; STOP, Disconnect, an error or a terminal
        /// status clears it.
        /// </summary>
        private Boolean RECV_flag;
        /// <summary>
        /// Filled by reference on each status poll, then shown as the sample count.
        /// </summary>
        private uint datacnt = 0;   
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            int i = 0;

            //AI Mode
            Mode_cmb.Items.Add("Analog Trigger");
            // Only one trigger mode is listed, so index 0 is the only choice.
            Mode_cmb.SelectedIndex = 0;
            

            //Input Range
            RangeStr[0] = "+/- 5V";
            RangeStr[1] = "+/- 10V";
            for (i = 0; i < 2; i++)
            {
                Range_cmb.Items.Add(RangeStr[i]);   
            }

            //Channel
            ChCntStr[0] = "1 Channel";
            ChCntStr[1] = "2 Channels";
            ChCntStr[2] = "3 Channels";
            ChCntStr[3] = "4 Channels";
            ChCntStr[4] = "5 Channels";
            ChCntStr[5] = "6 Channels";
            ChCntStr[6] = "7 Channels";
            ChCntStr[7] = "8 Channels";
            for (i = 0; i < 8; i++)
            {
                ChCnt_cmb.Items.Add(ChCntStr[i]);   
            }

            // Analog Mode
            AIModeStr[0] = "Above";
            AIModeStr[1] = "Below";
            AIModeStr[2] = "Out-Range";
            AIModeStr[3] = "In-Range";
            for (i = 0; i < 4; i++)
            {
                 AIMode_cmb.Items.Add(AIModeStr[i]);  
            }

            En_arr[0] = En0_ckb;
            En_arr[1] = En1_ckb;
            En_arr[2] = En2_ckb;
            En_arr[3] = En3_ckb;
            En_arr[4] = En4_ckb;
            En_arr[5] = En5_ckb;
            En_arr[6] = En6_ckb;
            En_arr[7] = En7_ckb;
            En_arr[8] = EnAll_ckb;
            HL_arr[0] = HL0_txt;
            HL_arr[1] = HL1_txt;
            HL_arr[2] = HL2_txt;
            HL_arr[3] = HL3_txt;
            HL_arr[4] = HL4_txt;
            HL_arr[5] = HL5_txt;
            HL_arr[6] = HL6_txt;
            HL_arr[7] = HL7_txt;
            HL_arr[8] = HLAll_txt;
            LL_arr[0] = LL0_txt;
            LL_arr[1] = LL1_txt;
            LL_arr[2] = LL2_txt;
            LL_arr[3] = LL3_txt;
            LL_arr[4] = LL4_txt;
            LL_arr[5] = LL5_txt;
            LL_arr[6] = LL6_txt;
            LL_arr[7] = LL7_txt;
            LL_arr[8] = LLAll_txt;

            // Nothing but Connect is usable until a device handle exists.
            Disconnect_btn.Enabled = false;
            ChCnt_cmb.Enabled = false;       
            Range_cmb.Enabled = false;
            Rate_txt.Enabled = false;
            Target_txt.Enabled = false;

            AIMode_cmb.Enabled = false;
            
            for (i = 0; i < 9; i++)
            {
                En_arr[i].Enabled = false;
                HL_arr[i].Enabled = false;
                LL_arr[i].Enabled = false; 
            }

            LeftCnt_txt.Enabled = false;
            RightCnt_txt.Enabled = false;

            msg_list.Items.Add("Please input IP address of PET-7H16M and click 'Connect' button.");
                           
        }

       

        private void connect_btn_Click(object sender, EventArgs e)
        {
            // The text box content is passed as the device address as typed.
            hHS = Sys.HS_Device_Create(IP_txt.Text);   
            // A zero handle means no unit answered, so the controls stay closed.
            if (hHS == IntPtr.Zero)
            {
                MessageBox.Show("Connect Fail, Error code 0x" + ErrHandling.GetLastError().ToString("x8"));
                return;
            }
            connect_btn.Enabled = false;
            Disconnect_btn.Enabled = true;
            ChCnt_cmb.Enabled = true;       
            Range_cmb.Enabled = true;
            Rate_txt.Enabled = true;
            Target_txt.Enabled = true;

            // Only the "All" column is enabled here; the per-channel cells wait until a channel
            // count is chosen.
            En_arr[8].Enabled = true;
            HL_arr[8].Enabled = true;
            LL_arr[8].Enabled = true;

            LeftCnt_txt.Enabled = true;
            RightCnt_txt.Enabled = true;

            msg_list.Items.Clear();
            msg_list.Items.Add("The trigger mode is set as analog trigger in this demo.");
            msg_list.Items.Add("Please complete the following parameters then click the 'Set' button");
            msg_list.Items.Add("Channel Count : 1 ~ 8");
            msg_list.Items.Add("Range         : +/- 5V , +/-10 V");
            msg_list.Items.Add("Sample Rate   : 1 Hz ~ 200K Hz");
            msg_list.Items.Add("Target Count  : 1 ~ 30M");
            msg_list.Items.Add("AI Mode       : Above, Below, Out-Range, In-Range");
            msg_list.Items.Add("Enable        : Enable or disable the specific channel for trigger");
            msg_list.Items.Add("High Level    : Set the high limit of the specific channel");
            msg_list.Items.Add("Low Level     : Set the low limit of the specific channel");
            msg_list.Items.Add("Left Count    : Set the data counts befoer triggered");
            msg_list.Items.Add("Right Count   : Set the data counts after triggered");
            msg_list.Items.Add("P.S. 'Left Count' and 'Right Count' must add up to be equal to 'Target Count'");
        }

        private void Disconnect_btn_Click(object sender, EventArgs e)
        {
            int i = 0;

            // The scan is stopped before the handle is released. Clearing the flag ends a sampling
            // loop that is still running, and the zeroed handle keeps its last calls off the
            // released one.
            RECV_flag = false;
            HSIO.HS_StopAIScan(hHS);
            Sys.HS_Device_Release(hHS);       
            hHS = IntPtr.Zero;
            connect_btn.Enabled = true;
            Disconnect_btn.Enabled = false;
            ChCnt_cmb.Enabled = false;      
            Range_cmb.Enabled = false;
            Rate_txt.Enabled = false;
            Target_txt.Enabled = false;

            AIMode_cmb.Enabled = false;

            for (i = 0; i < 9; i++)
            {
                En_arr[i].Enabled = false;
                HL_arr[i].Enabled = false;
                LL_arr[i].Enabled = false;   
            }

            LeftCnt_txt.Enabled = false;
            RightCnt_txt.Enabled = false;
        }

        private void EXIT_btn_Click(object sender, EventArgs e)
        {
            // A connected unit is let go the way Disconnect does it.
            if (hHS != IntPtr.Zero)
            {
                Disconnect_btn_Click(sender, e);
            }
            Close();
        }

        private void ChCnt_cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = 0;
            // Choosing a channel count is what makes the trigger mode choice available.
            AIMode_cmb.Enabled = true;

            // SelectedIndex k enables channels 0 to k. For example, index 2 ("3 Channels") enables
            // channels 0, 1 and 2 and the next loop disables 3 to 7. Index 8, the "All" column, is
            // left as Connect set it.
            for (i = 0; i < ChCnt_cmb.SelectedIndex + 1; i++ )
            {
                En_arr[i].Enabled = true;
                HL_arr[i].Enabled = true;
                LL_arr[i].Enabled = true;   
            }

            for (i = ChCnt_cmb.SelectedIndex + 1; i < 8; i++)
            {
                En_arr[i].Enabled = false;
                HL_arr[i].Enabled = false;
                LL_arr[i].Enabled = false;   
            }
        }

        private void EnAll_ckb_CheckedChanged(object sender, EventArgs e)
        {
            int i = 0;

            // Only indices 0 to 7 are copied, so the "All" box does not feed back into itself, and
            // disabled channels keep their old state.
            for (i = 0; i < 8; i++)
            {
                if (En_arr[i].Enabled == true)
                {
                    // Setting Checked on each box raises its own change event, which has no
                    // handler wired for these boxes.
                    En_arr[i].Checked = ((CheckBox)sender).Checked;
                    Application.DoEvents();
                }
            }
        }

        private void HLAll_txt_TextChanged(object sender, EventArgs e)
        {
            int i = 0;

            // Runs on every keystroke in the "All" field, so enabled channel fields follow it as
            // it is typed.
            for (i = 0; i < 8; i++)
            {
                if (HL_arr[i].Enabled == true)
                {
                    HL_arr[i].Text = ((TextBox)sender).Text;
                    Application.DoEvents();
                }
            }
        }

        private void LLAll_txt_TextChanged(object sender, EventArgs e)
        {
            int i = 0;
            
            for (i = 0; i < 8; i++)
            {
                if (LL_arr[i].Enabled == true)
                {
                    LL_arr[i].Text = ((TextBox)sender).Text;
                    Application.DoEvents();
                }
            }
        }

        private void SET_btn_Click(object sender, EventArgs e)
        {
            int i = 0; 

            short ch_cnt = new short();                        // The enable Analog Input channels
            short range = new short();
            short trigmode = new short();
            int samplerate = new int();
            short extref = new short();
            short overwr = new short();

            // Read-back codes index these label tables directly: range 0 or 1, trigger mode 0 to
            // 6.
            string[] range_str = new string[2] { "+/- 5v", "+/- 10V" };
            string[] triggermode = new string[7] { "Software Triggrt", "External Trigger", "Post Trigger", "Pre Trigger", "Reserved", "Delay Trigger", "AI Trigger" };
            string[] enable = new string[2] { "Disable", "Enable" };
            uint target_cnt = new uint();
            int aimode = new int();                                            //  Analog Input mode(0: Above, 1: Below, 2: Out-Range, 3: In-Range)
            uint Left_cnt = new uint();                                        //  Counts-before-trig (MAX: 131070)
            uint Right_cnt = new uint();                                       //  Counts-after-trig  (MAX: 131070)
            uint delaytime = new uint();                                       //  Delay time(0 ~ 4.294967295e+9us);

            float[] Hch = new float[8];                                           //  Input high lavel
            float[] Lch = new float[8];                                           //  Input low lavel
            byte[] ch_enable = new byte[8];                                    //  Analog Input trigger channel enable (1/0 : Enable/Disable)
            byte[] trigch_enable = new byte[8];                                //  DI channel for trigger enable (1/0 : Enable/Disable) 
            float[] high_lav = new float[8];                                   //  Input high lavel
            float[] low_lav = new float[8];                                    //  Input low lavel

            // The three fields are parsed with UInt32.Parse, which throws on empty or non-numeric
            // text. For example, Target 1000 with Left 200 and Right 800 passes, but Right 700
            // shows the message and sends nothing.
            if (UInt32.Parse(Target_txt.Text) != (UInt32.Parse(LeftCnt_txt.Text) + UInt32.Parse(RightCnt_txt.Text)))
            {
                MessageBox.Show("'Left Count' and 'Right Count' must add up to be equal to 'Target Count'");
                return;
            }

            // Get the paramter setting
            for (i = 0; i < 8; i++)
            {
                // A channel counts as a trigger source only when its row is enabled by the channel
                // count and its box is checked; a checked but disabled box still sends 0.
                if (En_arr[i].Enabled == true)
                {
                    if (En_arr[i].Checked == true)
                    {
                        ch_enable[i] = 1;
                    }
                    else
                    {
                        ch_enable[i] = 0;
                    }
                }
                else
                {
                    ch_enable[i] = 0;
                }

                // Disabled rows are not parsed, so their limits stay at the array default of 0.
                if (HL_arr[i].Enabled == true)
                {
                        high_lav[i] = float.Parse(HL_arr[i].Text);
                        
                }

                if (LL_arr[i].Enabled == true)
                {
                        low_lav[i] = float.Parse(LL_arr[i].Text);
                        
                }
            }

            // step1 : Set AI sampling parameters
            if (!HSIO.HS_SetAIScanParam(hHS, (short)(ChCnt_cmb.SelectedIndex + 1), (short)(Range_cmb.SelectedIndex), TriggerMode, int.Parse(Rate_txt.Text), UInt32.Parse(Target_txt.Text), extref, overwr))
            {
                // A failed step only shows the error code; the method goes on to the next steps.
                MessageBox.Show("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
            }

            // step2 : Set the analog input parameters for the analog trigger operations
            if (!HSIO.HS_SetAIAnalogTriggerParam(hHS, AIMode_cmb.SelectedIndex, ch_enable, high_lav, low_lav, 8, UInt32.Parse(LeftCnt_txt.Text), UInt32.Parse(RightCnt_txt.Text), 0))
            {
                MessageBox.Show("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
            }

            // step3 : Check the setting of the analog sampling and trigger parameters 
            if (!HSIO.HS_GetAIScanParam(hHS, ref ch_cnt, ref range, ref trigmode, ref samplerate, ref target_cnt, ref extref, ref overwr))
            {
                MessageBox.Show("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
            }
            else
            {
                msg_list.Items.Clear();
                msg_list.Items.Add("Set Analog Trigger success!");
                msg_list.Items.Add("Trig Mode : " + triggermode[trigmode]);
                msg_list.Items.Add("Channels : " + ch_cnt);
                msg_list.Items.Add("Range : " + range_str[range]);
                msg_list.Items.Add("Sample Rate : " + samplerate);
                msg_list.Items.Add("Target Counts : " + target_cnt);
            }

            // Fills trigch_enable, Hch and Lch for all 8 channels, plus the mode and counts by
            // reference.
            if (!HSIO.HS_GetAIAnalogTriggerParam(hHS, ref aimode, trigch_enable, Hch, Lch, 8, ref Left_cnt, ref Right_cnt, ref delaytime))
            {
                MessageBox.Show("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
            }
            else
            {
                msg_list.Items.Add("Analog Input Mode : " + aimode);                          
                msg_list.Items.Add("Total Channels : " + 8);                           
                msg_list.Items.Add("Counts-befoer-tirg: " + Left_cnt);                         
                msg_list.Items.Add("Counts-after-trig: " + Right_cnt);           

                for (i = 0; i < 8; i++)
                {
                    // Only a value of exactly 1 is shown as enabled; any other value is shown as
                    // disabled.
                    if (trigch_enable[i] == 1)
                    {
                        msg_list.Items.Add("Channel : " + i + " " + enable[1] + 
                            " High Level : " + Hch[i] + " Low level : " + Lch[i]);
                    }
                    else
                    {
                        msg_list.Items.Add("Channel : " + i + " " + enable[0] + 
                            " High Level : " + Hch[i] + " Low level : " + Lch[i]);
                    }              
                }             
            }

            // Show message
            msg_list.Items.Add("Please press 'Start' button.");
        }


        private void START_btn_Click(object sender, EventArgs e)
        {
            // Start logger
            DATALOG.HS_StartLogger(hHS, Directory.GetCurrentDirectory(), 2, 0);
            
            // Star to sample
            datacnt = 0;
            // The flag must be set before RecvData, whose loop runs only while it is true.
            RECV_flag = true;
            msg_list.Items.Clear();
            msg_list.Items.Add("Sampling.....");
            // This call blocks inside the click handler until sampling ends; the UI stays
            // responsive only through the DoEvents call in its loop.
            RecvData();
        }


        private void RecvData()
        {
            Boolean bol = false;                                               // get funcal return status
            uint sampingStatus = 0;                                            // The sampling status

            while (RECV_flag)
            {
                // A false return ends the loop at once with an error box; otherwise status and
                // count are read fresh on each pass.
                bol = HSIO.HS_GetTotalSamplingStatus(hHS, ref datacnt, ref sampingStatus);
                if (bol == false)
                {
                    MessageBox.Show("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
                    RECV_flag = false;
                    break;
                }
                else if (sampingStatus >> 7 == 1)
                {
                    RECV_flag = false;
                    // Show the total received data count
                    Test_Status_lab.Text = "Sampling Data Finished !! Total Counts : " + datacnt;
                    break;
                }
                // Check the sampling status => Unexpectly finished
                else if ((sampingStatus >> 4) == 1)
                {
                    MessageBox.Show("Unnormal stopped");
                    RECV_flag = false;
                    break;
                }
                // Check the sampling status => sampling timeout
                else if ((sampingStatus >> 5) == 1)
                {
                    MessageBox.Show("Data-Sampling timeout");
                    RECV_flag = false;
                    break;
                }
                // Check the sampling status => Analog Trigger Operated
                else if ((sampingStatus >> 6) == 1)
                {
                    // Show the total received data count
                    Test_Status_lab.Text = "Received Count : " + datacnt +
                    " Sampling Status : " + sampingStatus.ToString("X");
                }
                else
                {
                    // Show the total received data count
                    Test_Status_lab.Text = "Sampling Count : " + datacnt +
                    " Sampling Status : " + sampingStatus.ToString("X");
                }                  

                // Lets clicks run during the loop. STOP, Disconnect or EXIT can clear RECV_flag
                // here, and the next loop test sees it.
                Application.DoEvents();
            }

            // stop sampling and logging, and release memory
            HSIO.HS_StopAIScan(hHS);
            DATALOG.HS_StopLogger(hHS);


            msg_list.Items.Clear();
            // The address text has its dots replaced by underscores, so a.b.c.d is shown as
            // a_b_c_d.
            msg_list.Items.Add("Data safed in the ../Log/" + IP_txt.Text.Replace('.', '_'));
        }

        private void STOP_btn_Click(object sender, EventArgs e)
        {
            DATALOG.HS_StopLogger(hHS);     // Stop to write data
            // Only the flag is cleared here; the running RecvData loop sees it after DoEvents
            // returns, then stops the scan and the logger itself.
            RECV_flag = false;              //  Stop to receive data   
        }

    }
}
