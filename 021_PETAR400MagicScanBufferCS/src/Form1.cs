/*
 * Drives an analog-input scan on a networked unit through HSDAQNet and shows the samples in a
 * grid. Connect opens a device handle kept in hHS and unlocks the tabs. Set sends the form's scan
 * values to the unit, plus per-channel trigger levels in AI-Trig mode. Start begins the scan, and
 * Run_Monitor polls it on the UI thread until it ends, then reads the buffer, stops the scan and
 * fills the grid. Disconnect, EXIT and Dispose each release the handle and set it back to zero,
 * and the other handlers test for that zero.
 */
namespace PET_AR400_MagicScan_Buffer_CS
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using HSDAQNet;

    public class Form1 : Form
    {
        // Handling
        private IntPtr hHS = IntPtr.Zero;

        /// <summary>
        /// Position i in these three arrays is channel i, so Set and the All handlers can loop over
        /// channels 0 to 3 by index.
        /// </summary>
        public CheckBox[] EN_cb_arr;
        public TextBox[] HL_txt_arr;
        public TextBox[] LL_txt_arr;

        // UI 元件宣告
        private Button EXIT_btn;
        private Button Connect_btn;
        private TextBox IP_txt;
        private Label IP_lab;
        private GroupBox Adv_Param_gb;
        private GroupBox AI_Trig_gb;
        public TextBox Right_Count_txt;
        private Label Right_Count_lab;
        public TextBox Left_Count_txt;
        private Label Left_Count_lab;
        private Label All_lab;
        public CheckBox All_cb;
        public CheckBox C3_cb;
        public TextBox AllH_txt;
        public TextBox C3H_txt;
        public TextBox C2H_txt;
        public TextBox C1H_txt;
        public TextBox AllL_txt;
        public TextBox C0L_txt;
        public TextBox C3L_txt;
        public TextBox C2L_txt;
        public TextBox C1L_txt;
        public TextBox C0H_txt;
        private Label LL_lab;
        private Label HL_lab;
        public CheckBox C2_cb;
        public CheckBox C1_cb;
        public CheckBox C0_cb;
        private Label C3_lab;
        private Label C2_lab;
        private Label C1_lab;
        private Label C0_lab;
        private Label Channel_lab;
        private Label Enable_lab;
        private Label AI_Trig_Mode_lab;
        public ComboBox AI_Trig_Mode_comb;
        private GroupBox Basic_Param_gb;
        public ComboBox CHs_comb;
        private Label Trig_Mode_lab;
        public TextBox Target_Count_txt;
        private Label CHs_lab;
        private Label Target_Count_lab;
        private Label Sample_Rate_lab;
        public ComboBox Trig_Mode_comb;
        public TextBox Sample_Rate_txt;
        private Button Set_btn;
        private TabControl MagicScan_tc;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox Read_Data_gb;
        private DataGridView Data_View_dgv;
        private GroupBox Start_Magic_Scan_gb;
        private Button Start_btn;
        private Label Scan_Time_lab;
        private Label Sampling_Status_lab;
        private Label Cost_Time_lab;
        private Label Scan_Status_lab;
        private Label Scan_Count_lab;
        private Label label2;
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            short i = 0; 

            InitializeComponent();

            this.EN_cb_arr = new CheckBox[4] { C0_cb, C1_cb, C2_cb, C3_cb };
            this.HL_txt_arr = new TextBox[4] { C0H_txt, C1H_txt, C2H_txt, C3H_txt };
            this.LL_txt_arr = new TextBox[4] { C0L_txt, C1L_txt, C2L_txt, C3L_txt };

            // In AI-Trig mode Set parses all four high and low boxes whether or not the channel is
            // enabled, so each box needs a number from the start.
            for (i = 0; i < 4; i++)
            {
                this.HL_txt_arr[i].Text = "0";
                this.LL_txt_arr[i].Text = "0";
            }

            // The selected index is sent unchanged as the trigger mode. The "N/A" entries keep
            // "AI-Trig" at index 6, and removing any of them would change the value sent to the
            // unit.
            Trig_Mode_comb.Items.Add("Software Trig");
            Trig_Mode_comb.Items.Add("N/A");
            Trig_Mode_comb.Items.Add("N/A");
            Trig_Mode_comb.Items.Add("N/A");
            Trig_Mode_comb.Items.Add("N/A");
            Trig_Mode_comb.Items.Add("N/A");
            Trig_Mode_comb.Items.Add("AI-Trig");
            Trig_Mode_comb.SelectedIndex = 0;

            // Channel count is SelectedIndex + 1 everywhere, so index 3 means four channels.
            CHs_comb.Items.Add("1 Channel");
            CHs_comb.Items.Add("2 Channels");
            CHs_comb.Items.Add("3 Channels");
            CHs_comb.Items.Add("4 Channels");
            CHs_comb.SelectedIndex = 3;

            // The index of this list is sent as the analog-trigger mode in Set.
            AI_Trig_Mode_comb.Items.Add("Above");
            AI_Trig_Mode_comb.Items.Add("Low");
            AI_Trig_Mode_comb.Items.Add("Out-Range");
            AI_Trig_Mode_comb.Items.Add("In-Range");
            AI_Trig_Mode_comb.SelectedIndex = 0;

            Sample_Rate_txt.Text = "1000";
            Target_Count_txt.Text = "40000";
            // The AI-Trig counts start as the whole target after the trigger, so Set can parse
            // them before they are edited.
            Left_Count_txt.Text = "0";
            Right_Count_txt.Text = "40000";

            // The tabs stay locked until Connect gets a nonzero handle.
            MagicScan_tc.Enabled = false;
        }

        // ---------------- Event handlers ----------------

        private void Connect_btn_Click(object sender, EventArgs e)
        {
            // The button caption serves as the connection state, so the comparison depends on the
            // exact text "Connect".
            if (Connect_btn.Text == "Connect")
            {
                hHS = Sys.HS_Device_Create(IP_txt.Text);
                // A zero handle means no unit answered, so the tabs stay locked.
                if (hHS == IntPtr.Zero)
                {
                    MessageBox.Show("Connect failed!!! Error Code : " + ErrHandling.GetLastError().ToString("X"));
                    return;
                }
                IP_txt.Enabled = false;
                MagicScan_tc.Enabled = true;
                Connect_btn.Text = "Disconnect";
            }
            else
            {
                Sys.HS_Device_Release(hHS);
                hHS = IntPtr.Zero;
                IP_txt.Enabled = true;
                Connect_btn.Text = "Connect";
                MagicScan_tc.Enabled = false;
            }
        }

        private void EXIT_btn_Click(object sender, EventArgs e)
        {
            if (hHS != IntPtr.Zero)
            {
                Sys.HS_Device_Release(hHS);
                hHS = IntPtr.Zero;
            }
            this.Close();
        }

        /// <summary>
        /// Only index 6 enables the AI Trig group, and every other index leaves it disabled.
        /// Setting SelectedIndex to 0 in the constructor runs this handler, so the group starts out
        /// disabled.
        /// </summary>
        private void Trig_Mode_comb_SelectedIndexChanged(object sender, EventArgs e)
        {
            AI_Trig_gb.Enabled = false;
            switch (Trig_Mode_comb.SelectedIndex)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    break;
                case 6:
                    AI_Trig_gb.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Copies the All state to each channel box. Disabled boxes are skipped, and DoEvents
        /// repaints each box as it changes.
        /// </summary>
        private void All_cb_CheckedChanged(object sender, EventArgs e)
        {
            int i = 0;

            for (i = 0; i < 4; i++)
            {
                if (this.EN_cb_arr[i].Enabled == true)
                {
                    this.EN_cb_arr[i].Checked = ((CheckBox)sender).Checked;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Runs on every keystroke, copying the whole text of the All box into each enabled
        /// high-level box. AllL_txt_TextChanged does the same for the low-level boxes.
        /// </summary>
        private void AllH_txt_TextChanged(object sender, EventArgs e)
        {
            int i = 0;

            for (i = 0; i < 4; i++)
            {
                if (this.HL_txt_arr[i].Enabled == true)
                {
                    this.HL_txt_arr[i].Text = ((TextBox)sender).Text;
                    Application.DoEvents();
                }
            }
        }

        private void AllL_txt_TextChanged(object sender, EventArgs e)
        {
            int i = 0;

            for (i = 0; i < 4; i++)
            {
                if (this.LL_txt_arr[i].Enabled == true)
                {
                    this.LL_txt_arr[i].Text = ((TextBox)sender).Text;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// The arrays hold eight slots, but only the first four are filled. The rest stay zero.
        /// Text that is not a number makes Parse throw, and nothing after that call is sent.
        /// </summary>
        private void Set_btn_Click(object sender, EventArgs e)
        {
            int i = 0;
            byte[] AI_ENn = new byte[8];
            float[] AI_AITHn = new float[8];
            float[] AI_AITLn = new float[8];

            // Converts the selected channel index into a count, so "4 Channels" (index 3) is sent
            // as 4. The rate and target count come from the text boxes.
            HSIO.HS_SetAIScanParam(hHS,
                (short)(CHs_comb.SelectedIndex + 1),
                0,
                (short)Trig_Mode_comb.SelectedIndex,
                int.Parse(Sample_Rate_txt.Text),
                uint.Parse(Target_Count_txt.Text),
                0,
                0
            );

            // Only case 6 sends anything beyond the basic scan parameters.
            switch (Trig_Mode_comb.SelectedIndex)
            {
                case 0:
                case 1:
                    break;
                case 2:
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    // Each checked channel is sent as 1 and each unchecked one as 0. Levels are
                    // parsed for all four channels either way.
                    for (i = 0; i < 4; i++)
                    {
                        if (this.EN_cb_arr[i].Checked == true)
                        {
                            AI_ENn[i] = 1;
                        }
                        else
                        {
                            AI_ENn[i] = 0;
                        }
                        AI_AITHn[i] = float.Parse(this.HL_txt_arr[i].Text);
                        AI_AITLn[i] = float.Parse(this.LL_txt_arr[i].Text);
                    }
                    // Sends the analog-trigger mode, the enable flags, the high and low levels,
                    // the channel count and the left and right sample counts.
                    HSIO.HS_SetAIAnalogTriggerParam(hHS,
                        AI_Trig_Mode_comb.SelectedIndex,
                        AI_ENn,
                        AI_AITHn,
                        AI_AITLn,
                        CHs_comb.SelectedIndex + 1,
                        uint.Parse(Left_Count_txt.Text),
                        uint.Parse(Right_Count_txt.Text),
                        0u
                    );
                    break;
            }
        }

        private void Start_btn_Click(object sender, EventArgs e)
        {
            bool okay = false;

            // Run_Monitor polls on the UI thread, so this click does not return until the scan
            // ends, fails or the unit is let go; Start stays disabled meanwhile.
            okay = HSIO.HS_StartAIScan(hHS);
            if (!okay)
            {
                MessageBox.Show("Start failed!!!  " + ErrHandling.GetLastError());
                // A stop request is sent even when the start fails.
                HSIO.HS_StopAIScan(hHS);
            }
            else
            {
                Start_btn.Enabled = false;
                Run_Monitor();
                Start_btn.Enabled = true;
            }
        }

        /// <summary>
        /// Polls the buffer status until the scan finishes, reports the elapsed time, then reads
        /// Target_Count floats, stops the scan and lays them out as one row per sample set.
        /// </summary>
        public void Run_Monitor()
        {
            int start = 0;
            int end = 0;
            bool okay = false;
            uint count = 0;
            ushort status = 0;
            float[] Buffer;
            int i = 0;
            int j = 0;
            string[] Read = new string[10];

            // Masking clears the sign bit, so both tick readings are non-negative milliseconds.
            start = Environment.TickCount & Int32.MaxValue;

            // The loop is left only by break or return. DoEvents keeps the window responsive
            // between polls; a Disconnect or EXIT handled there zeroes the handle and ends it.
            while (true)
            {
                okay = HSIO.HS_GetAIBufferStatus(hHS, ref status, ref count);

                if (!okay)
                {
                    MessageBox.Show("HS_GetTotalSamplingStatus failed!!! Error Code :  " + ErrHandling.GetLastError().ToString("X"));
                    HSIO.HS_StopAIScan(hHS);
                    return;
                }
                // Shows the raw status word in hex on each poll.
                Scan_Status_lab.Text = status.ToString("X");

                // Status bit 0x20 ends the run with a time-out message and a stop request.
                if ((status & 32) == 32)
                {
                    MessageBox.Show("Time Out!!! Error Code : " + ErrHandling.GetLastError().ToString("X"));
                    HSIO.HS_StopAIScan(hHS);
                    return;
                }

                // Bit 0x40 decides only which caption the count is shown under.
                if ((status & 64) == 64)
                {
                    Scan_Count_lab.Text = "Received Count : " + count;
                }
                else
                {
                    Scan_Count_lab.Text = "Sampling Count : " + count;
                }

                // In software-trigger mode the exit test depends on total throughput. Example:
                // 1000 Hz × 4 channels = 4000, which is not over 172000, so both bit 0x80 and
                // count ≥ target are needed. At 50000 × 4 = 200000, either one alone ends the
                // loop.
                if (Trig_Mode_comb.SelectedIndex == 0)
                {
                    if (int.Parse(Sample_Rate_txt.Text) * (CHs_comb.SelectedIndex + 1) > 172000)
                    {
                        if ((status & 128) == 128 || count >= uint.Parse(Target_Count_txt.Text))
                        {
                            break;
                        }
                    }
                    else
                    {
                        if ((status & 128) == 128 && count >= uint.Parse(Target_Count_txt.Text))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // Every other trigger mode waits only for bit 0x80.
                    if ((status & 128) == 128)
                    {
                        break;
                    }
                }
                Application.DoEvents();
                // A zero handle here means a Disconnect or EXIT ran inside DoEvents. The method
                // then returns without reading the buffer.
                if (hHS == IntPtr.Zero)
                {
                    return;
                }
            }

            end = Environment.TickCount & Int32.MaxValue;
            Scan_Time_lab.Text = (end - start).ToString();

            // The buffer holds the total sample count across all channels, so a target of 40000
            // gives 40000 floats.
            Buffer = new float[uint.Parse(Target_Count_txt.Text)];
            // A return value of zero is treated as a failed read.
            if (HSIO.HS_GetAIBuffer(hHS, Buffer, uint.Parse(Target_Count_txt.Text)) == 0)
            {
                MessageBox.Show("HS_GetAIBuffer failed!!! Error Code :  " + ErrHandling.GetLastError().ToString("X"));
                HSIO.HS_StopAIScan(hHS);
                return;
            }

            HSIO.HS_StopAIScan(hHS);

            Data_View_dgv.Rows.Clear();
            // One index column plus one column per channel.
            Data_View_dgv.ColumnCount = CHs_comb.SelectedIndex + 1 + 1;
            Data_View_dgv.Columns[0].Name = "Index";
            Data_View_dgv.Columns[0].Width = 50;
            for (i = 0; i < CHs_comb.SelectedIndex + 1; i++)
            {
                Data_View_dgv.Columns[i + 1].Name = "Ch" + i;
                Data_View_dgv.Columns[i + 1].Width = 75;
                Application.DoEvents();
            }

            // Rows are target / channels, using integer division. Example: 40000 / 4 gives 10000
            // rows, and 40000 / 3 gives 13333 rows, leaving one sample unshown. Samples are
            // interleaved by channel, so row 2, channel 1 with four channels is Buffer[2 * 4 + 1]
            // = Buffer[9].
            for (i = 0; i < int.Parse(Target_Count_txt.Text) / (CHs_comb.SelectedIndex + 1); i++)
            {
                // Read is reused for every row. With fewer than four channels, the slots beyond
                // the channel count keep their earlier contents.
                Read[0] = i.ToString();
                for (j = 0; j < CHs_comb.SelectedIndex + 1; j++)
                {
                    Read[j + 1] = Buffer[i * (CHs_comb.SelectedIndex + 1) + j].ToString();
                }
                Data_View_dgv.Rows.Add(Read);
                Application.DoEvents();
                // An EXIT or window close handled there disposes the grid, so the fill ends.
                if (IsDisposed)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Releases the unit when the window closes without EXIT, after the designer components are
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Closing the window without EXIT lets the unit go here.
            if (disposing && hHS != IntPtr.Zero)
            {
                Sys.HS_Device_Release(hHS);
                hHS = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It also attaches the Click, CheckedChanged, TextChanged and
        /// SelectedIndexChanged handlers, which must be attached before the constructor sets its
        /// initial values for those handlers to run then.
        /// </summary>
        private void InitializeComponent()
        {
            this.EXIT_btn = new System.Windows.Forms.Button();
            this.Connect_btn = new System.Windows.Forms.Button();
            this.IP_txt = new System.Windows.Forms.TextBox();
            this.IP_lab = new System.Windows.Forms.Label();
            this.Adv_Param_gb = new System.Windows.Forms.GroupBox();
            this.AI_Trig_gb = new System.Windows.Forms.GroupBox();
            this.Right_Count_txt = new System.Windows.Forms.TextBox();
            this.Right_Count_lab = new System.Windows.Forms.Label();
            this.Left_Count_txt = new System.Windows.Forms.TextBox();
            this.Left_Count_lab = new System.Windows.Forms.Label();
            this.All_lab = new System.Windows.Forms.Label();
            this.All_cb = new System.Windows.Forms.CheckBox();
            this.C3_cb = new System.Windows.Forms.CheckBox();
            this.AllH_txt = new System.Windows.Forms.TextBox();
            this.C3H_txt = new System.Windows.Forms.TextBox();
            this.C2H_txt = new System.Windows.Forms.TextBox();
            this.C1H_txt = new System.Windows.Forms.TextBox();
            this.AllL_txt = new System.Windows.Forms.TextBox();
            this.C0L_txt = new System.Windows.Forms.TextBox();
            this.C3L_txt = new System.Windows.Forms.TextBox();
            this.C2L_txt = new System.Windows.Forms.TextBox();
            this.C1L_txt = new System.Windows.Forms.TextBox();
            this.C0H_txt = new System.Windows.Forms.TextBox();
            this.LL_lab = new System.Windows.Forms.Label();
            this.HL_lab = new System.Windows.Forms.Label();
            this.C2_cb = new System.Windows.Forms.CheckBox();
            this.C1_cb = new System.Windows.Forms.CheckBox();
            this.C0_cb = new System.Windows.Forms.CheckBox();
            this.C3_lab = new System.Windows.Forms.Label();
            this.C2_lab = new System.Windows.Forms.Label();
            this.C1_lab = new System.Windows.Forms.Label();
            this.C0_lab = new System.Windows.Forms.Label();
            this.Channel_lab = new System.Windows.Forms.Label();
            this.Enable_lab = new System.Windows.Forms.Label();
            this.AI_Trig_Mode_lab = new System.Windows.Forms.Label();
            this.AI_Trig_Mode_comb = new System.Windows.Forms.ComboBox();
            this.Basic_Param_gb = new System.Windows.Forms.GroupBox();
            this.Set_btn = new System.Windows.Forms.Button();
            this.CHs_comb = new System.Windows.Forms.ComboBox();
            this.Trig_Mode_lab = new System.Windows.Forms.Label();
            this.Target_Count_txt = new System.Windows.Forms.TextBox();
            this.CHs_lab = new System.Windows.Forms.Label();
            this.Target_Count_lab = new System.Windows.Forms.Label();
            this.Sample_Rate_lab = new System.Windows.Forms.Label();
            this.Trig_Mode_comb = new System.Windows.Forms.ComboBox();
            this.Sample_Rate_txt = new System.Windows.Forms.TextBox();
            this.MagicScan_tc = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.Read_Data_gb = new System.Windows.Forms.GroupBox();
            this.Data_View_dgv = new System.Windows.Forms.DataGridView();
            this.Start_Magic_Scan_gb = new System.Windows.Forms.GroupBox();
            this.Start_btn = new System.Windows.Forms.Button();
            this.Scan_Time_lab = new System.Windows.Forms.Label();
            this.Sampling_Status_lab = new System.Windows.Forms.Label();
            this.Cost_Time_lab = new System.Windows.Forms.Label();
            this.Scan_Status_lab = new System.Windows.Forms.Label();
            this.Scan_Count_lab = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Adv_Param_gb.SuspendLayout();
            this.AI_Trig_gb.SuspendLayout();
            this.Basic_Param_gb.SuspendLayout();
            this.MagicScan_tc.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.Read_Data_gb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Data_View_dgv)).BeginInit();
            this.Start_Magic_Scan_gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // EXIT_btn
            // 
            this.EXIT_btn.Location = new System.Drawing.Point(225, 10);
            this.EXIT_btn.Name = "EXIT_btn";
            this.EXIT_btn.Size = new System.Drawing.Size(70, 20);
            this.EXIT_btn.TabIndex = 728;
            this.EXIT_btn.Text = "EXIT";
            this.EXIT_btn.UseVisualStyleBackColor = true;
            this.EXIT_btn.Click += new System.EventHandler(this.EXIT_btn_Click);
            // 
            // Connect_btn
            // 
            this.Connect_btn.Location = new System.Drawing.Point(149, 10);
            this.Connect_btn.Name = "Connect_btn";
            this.Connect_btn.Size = new System.Drawing.Size(70, 20);
            this.Connect_btn.TabIndex = 726;
            this.Connect_btn.Text = "Connect";
            this.Connect_btn.UseVisualStyleBackColor = true;
            this.Connect_btn.Click += new System.EventHandler(this.Connect_btn_Click);
            // 
            // IP_txt
            // 
            this.IP_txt.Location = new System.Drawing.Point(63, 10);
            this.IP_txt.Multiline = true;
            this.IP_txt.Name = "IP_txt";
            this.IP_txt.Size = new System.Drawing.Size(80, 20);
            this.IP_txt.TabIndex = 725;
            this.IP_txt.Text = "192.168.255.1";
            // 
            // IP_lab
            // 
            this.IP_lab.Location = new System.Drawing.Point(12, 9);
            this.IP_lab.Name = "IP_lab";
            this.IP_lab.Size = new System.Drawing.Size(45, 20);
            this.IP_lab.TabIndex = 724;
            this.IP_lab.Text = "IP : ";
            this.IP_lab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Adv_Param_gb
            // 
            this.Adv_Param_gb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Adv_Param_gb.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Adv_Param_gb.Controls.Add(this.AI_Trig_gb);
            this.Adv_Param_gb.Location = new System.Drawing.Point(241, 6);
            this.Adv_Param_gb.Name = "Adv_Param_gb";
            this.Adv_Param_gb.Size = new System.Drawing.Size(570, 421);
            this.Adv_Param_gb.TabIndex = 701;
            this.Adv_Param_gb.TabStop = false;
            this.Adv_Param_gb.Text = "Advanced Parameter";
            // 
            // AI_Trig_gb
            // 
            this.AI_Trig_gb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AI_Trig_gb.BackColor = System.Drawing.SystemColors.ControlLight;
            this.AI_Trig_gb.Controls.Add(this.Right_Count_txt);
            this.AI_Trig_gb.Controls.Add(this.Right_Count_lab);
            this.AI_Trig_gb.Controls.Add(this.Left_Count_txt);
            this.AI_Trig_gb.Controls.Add(this.Left_Count_lab);
            this.AI_Trig_gb.Controls.Add(this.All_lab);
            this.AI_Trig_gb.Controls.Add(this.All_cb);
            this.AI_Trig_gb.Controls.Add(this.C3_cb);
            this.AI_Trig_gb.Controls.Add(this.AllH_txt);
            this.AI_Trig_gb.Controls.Add(this.C3H_txt);
            this.AI_Trig_gb.Controls.Add(this.C2H_txt);
            this.AI_Trig_gb.Controls.Add(this.C1H_txt);
            this.AI_Trig_gb.Controls.Add(this.AllL_txt);
            this.AI_Trig_gb.Controls.Add(this.C0L_txt);
            this.AI_Trig_gb.Controls.Add(this.C3L_txt);
            this.AI_Trig_gb.Controls.Add(this.C2L_txt);
            this.AI_Trig_gb.Controls.Add(this.C1L_txt);
            this.AI_Trig_gb.Controls.Add(this.C0H_txt);
            this.AI_Trig_gb.Controls.Add(this.LL_lab);
            this.AI_Trig_gb.Controls.Add(this.HL_lab);
            this.AI_Trig_gb.Controls.Add(this.C2_cb);
            this.AI_Trig_gb.Controls.Add(this.C1_cb);
            this.AI_Trig_gb.Controls.Add(this.C0_cb);
            this.AI_Trig_gb.Controls.Add(this.C3_lab);
            this.AI_Trig_gb.Controls.Add(this.C2_lab);
            this.AI_Trig_gb.Controls.Add(this.C1_lab);
            this.AI_Trig_gb.Controls.Add(this.C0_lab);
            this.AI_Trig_gb.Controls.Add(this.Channel_lab);
            this.AI_Trig_gb.Controls.Add(this.Enable_lab);
            this.AI_Trig_gb.Controls.Add(this.AI_Trig_Mode_lab);
            this.AI_Trig_gb.Controls.Add(this.AI_Trig_Mode_comb);
            this.AI_Trig_gb.Location = new System.Drawing.Point(6, 21);
            this.AI_Trig_gb.Name = "AI_Trig_gb";
            this.AI_Trig_gb.Size = new System.Drawing.Size(558, 394);
            this.AI_Trig_gb.TabIndex = 17;
            this.AI_Trig_gb.TabStop = false;
            this.AI_Trig_gb.Text = "AI Trig";
            // 
            // Right_Count_txt
            // 
            this.Right_Count_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Right_Count_txt.Location = new System.Drawing.Point(99, 171);
            this.Right_Count_txt.Name = "Right_Count_txt";
            this.Right_Count_txt.Size = new System.Drawing.Size(80, 22);
            this.Right_Count_txt.TabIndex = 58;
            // 
            // Right_Count_lab
            // 
            this.Right_Count_lab.AutoSize = true;
            this.Right_Count_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Right_Count_lab.Location = new System.Drawing.Point(6, 174);
            this.Right_Count_lab.Name = "Right_Count_lab";
            this.Right_Count_lab.Size = new System.Drawing.Size(63, 12);
            this.Right_Count_lab.TabIndex = 57;
            this.Right_Count_lab.Text = "Right Count";
            // 
            // Left_Count_txt
            // 
            this.Left_Count_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Left_Count_txt.Location = new System.Drawing.Point(99, 143);
            this.Left_Count_txt.Name = "Left_Count_txt";
            this.Left_Count_txt.Size = new System.Drawing.Size(80, 22);
            this.Left_Count_txt.TabIndex = 56;
            // 
            // Left_Count_lab
            // 
            this.Left_Count_lab.AutoSize = true;
            this.Left_Count_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Left_Count_lab.Location = new System.Drawing.Point(6, 146);
            this.Left_Count_lab.Name = "Left_Count_lab";
            this.Left_Count_lab.Size = new System.Drawing.Size(56, 12);
            this.Left_Count_lab.TabIndex = 55;
            this.Left_Count_lab.Text = "Left Count";
            // 
            // All_lab
            // 
            this.All_lab.AutoSize = true;
            this.All_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.All_lab.Location = new System.Drawing.Point(290, 42);
            this.All_lab.Name = "All_lab";
            this.All_lab.Size = new System.Drawing.Size(19, 12);
            this.All_lab.TabIndex = 54;
            this.All_lab.Text = "All";
            // 
            // All_cb
            // 
            this.All_cb.AutoSize = true;
            this.All_cb.Location = new System.Drawing.Point(294, 67);
            this.All_cb.Name = "All_cb";
            this.All_cb.Size = new System.Drawing.Size(15, 14);
            this.All_cb.TabIndex = 53;
            this.All_cb.UseVisualStyleBackColor = true;
            this.All_cb.CheckedChanged += new System.EventHandler(this.All_cb_CheckedChanged);
            // 
            // C3_cb
            // 
            this.C3_cb.AutoSize = true;
            this.C3_cb.Location = new System.Drawing.Point(250, 67);
            this.C3_cb.Name = "C3_cb";
            this.C3_cb.Size = new System.Drawing.Size(15, 14);
            this.C3_cb.TabIndex = 48;
            this.C3_cb.UseVisualStyleBackColor = true;
            // 
            // AllH_txt
            // 
            this.AllH_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.AllH_txt.Location = new System.Drawing.Point(283, 87);
            this.AllH_txt.Name = "AllH_txt";
            this.AllH_txt.Size = new System.Drawing.Size(40, 22);
            this.AllH_txt.TabIndex = 47;
            this.AllH_txt.TextChanged += new System.EventHandler(this.AllH_txt_TextChanged);
            // 
            // C3H_txt
            // 
            this.C3H_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C3H_txt.Location = new System.Drawing.Point(237, 87);
            this.C3H_txt.Name = "C3H_txt";
            this.C3H_txt.Size = new System.Drawing.Size(40, 22);
            this.C3H_txt.TabIndex = 42;
            // 
            // C2H_txt
            // 
            this.C2H_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C2H_txt.Location = new System.Drawing.Point(191, 87);
            this.C2H_txt.Name = "C2H_txt";
            this.C2H_txt.Size = new System.Drawing.Size(40, 22);
            this.C2H_txt.TabIndex = 41;
            // 
            // C1H_txt
            // 
            this.C1H_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C1H_txt.Location = new System.Drawing.Point(145, 87);
            this.C1H_txt.Name = "C1H_txt";
            this.C1H_txt.Size = new System.Drawing.Size(40, 22);
            this.C1H_txt.TabIndex = 40;
            // 
            // AllL_txt
            // 
            this.AllL_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.AllL_txt.Location = new System.Drawing.Point(283, 115);
            this.AllL_txt.Name = "AllL_txt";
            this.AllL_txt.Size = new System.Drawing.Size(40, 22);
            this.AllL_txt.TabIndex = 39;
            this.AllL_txt.TextChanged += new System.EventHandler(this.AllL_txt_TextChanged);
            // 
            // C0L_txt
            // 
            this.C0L_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C0L_txt.Location = new System.Drawing.Point(99, 115);
            this.C0L_txt.Name = "C0L_txt";
            this.C0L_txt.Size = new System.Drawing.Size(40, 22);
            this.C0L_txt.TabIndex = 35;
            // 
            // C3L_txt
            // 
            this.C3L_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C3L_txt.Location = new System.Drawing.Point(237, 115);
            this.C3L_txt.Name = "C3L_txt";
            this.C3L_txt.Size = new System.Drawing.Size(40, 22);
            this.C3L_txt.TabIndex = 33;
            // 
            // C2L_txt
            // 
            this.C2L_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C2L_txt.Location = new System.Drawing.Point(191, 115);
            this.C2L_txt.Name = "C2L_txt";
            this.C2L_txt.Size = new System.Drawing.Size(40, 22);
            this.C2L_txt.TabIndex = 32;
            // 
            // C1L_txt
            // 
            this.C1L_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C1L_txt.Location = new System.Drawing.Point(145, 115);
            this.C1L_txt.Name = "C1L_txt";
            this.C1L_txt.Size = new System.Drawing.Size(40, 22);
            this.C1L_txt.TabIndex = 31;
            // 
            // C0H_txt
            // 
            this.C0H_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C0H_txt.Location = new System.Drawing.Point(99, 87);
            this.C0H_txt.Name = "C0H_txt";
            this.C0H_txt.Size = new System.Drawing.Size(40, 22);
            this.C0H_txt.TabIndex = 15;
            // 
            // LL_lab
            // 
            this.LL_lab.AutoSize = true;
            this.LL_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.LL_lab.Location = new System.Drawing.Point(6, 118);
            this.LL_lab.Name = "LL_lab";
            this.LL_lab.Size = new System.Drawing.Size(55, 12);
            this.LL_lab.TabIndex = 30;
            this.LL_lab.Text = "Low Level";
            // 
            // HL_lab
            // 
            this.HL_lab.AutoSize = true;
            this.HL_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.HL_lab.Location = new System.Drawing.Point(6, 90);
            this.HL_lab.Name = "HL_lab";
            this.HL_lab.Size = new System.Drawing.Size(57, 12);
            this.HL_lab.TabIndex = 29;
            this.HL_lab.Text = "High Level";
            // 
            // C2_cb
            // 
            this.C2_cb.AutoSize = true;
            this.C2_cb.Location = new System.Drawing.Point(204, 67);
            this.C2_cb.Name = "C2_cb";
            this.C2_cb.Size = new System.Drawing.Size(15, 14);
            this.C2_cb.TabIndex = 23;
            this.C2_cb.UseVisualStyleBackColor = true;
            // 
            // C1_cb
            // 
            this.C1_cb.AutoSize = true;
            this.C1_cb.Location = new System.Drawing.Point(158, 67);
            this.C1_cb.Name = "C1_cb";
            this.C1_cb.Size = new System.Drawing.Size(15, 14);
            this.C1_cb.TabIndex = 22;
            this.C1_cb.UseVisualStyleBackColor = true;
            // 
            // C0_cb
            // 
            this.C0_cb.AutoSize = true;
            this.C0_cb.Location = new System.Drawing.Point(112, 67);
            this.C0_cb.Name = "C0_cb";
            this.C0_cb.Size = new System.Drawing.Size(15, 14);
            this.C0_cb.TabIndex = 21;
            this.C0_cb.UseVisualStyleBackColor = true;
            // 
            // C3_lab
            // 
            this.C3_lab.AutoSize = true;
            this.C3_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C3_lab.Location = new System.Drawing.Point(251, 42);
            this.C3_lab.Name = "C3_lab";
            this.C3_lab.Size = new System.Drawing.Size(11, 12);
            this.C3_lab.TabIndex = 16;
            this.C3_lab.Text = "3";
            // 
            // C2_lab
            // 
            this.C2_lab.AutoSize = true;
            this.C2_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C2_lab.Location = new System.Drawing.Point(205, 42);
            this.C2_lab.Name = "C2_lab";
            this.C2_lab.Size = new System.Drawing.Size(11, 12);
            this.C2_lab.TabIndex = 15;
            this.C2_lab.Text = "2";
            // 
            // C1_lab
            // 
            this.C1_lab.AutoSize = true;
            this.C1_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C1_lab.Location = new System.Drawing.Point(159, 42);
            this.C1_lab.Name = "C1_lab";
            this.C1_lab.Size = new System.Drawing.Size(11, 12);
            this.C1_lab.TabIndex = 14;
            this.C1_lab.Text = "1";
            // 
            // C0_lab
            // 
            this.C0_lab.AutoSize = true;
            this.C0_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.C0_lab.Location = new System.Drawing.Point(113, 42);
            this.C0_lab.Name = "C0_lab";
            this.C0_lab.Size = new System.Drawing.Size(11, 12);
            this.C0_lab.TabIndex = 13;
            this.C0_lab.Text = "0";
            // 
            // Channel_lab
            // 
            this.Channel_lab.AutoSize = true;
            this.Channel_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Channel_lab.Location = new System.Drawing.Point(6, 42);
            this.Channel_lab.Name = "Channel_lab";
            this.Channel_lab.Size = new System.Drawing.Size(44, 12);
            this.Channel_lab.TabIndex = 12;
            this.Channel_lab.Text = "Channel";
            // 
            // Enable_lab
            // 
            this.Enable_lab.AutoSize = true;
            this.Enable_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Enable_lab.Location = new System.Drawing.Point(6, 67);
            this.Enable_lab.Name = "Enable_lab";
            this.Enable_lab.Size = new System.Drawing.Size(37, 12);
            this.Enable_lab.TabIndex = 11;
            this.Enable_lab.Text = "Enable";
            // 
            // AI_Trig_Mode_lab
            // 
            this.AI_Trig_Mode_lab.AutoSize = true;
            this.AI_Trig_Mode_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.AI_Trig_Mode_lab.Location = new System.Drawing.Point(6, 18);
            this.AI_Trig_Mode_lab.Name = "AI_Trig_Mode_lab";
            this.AI_Trig_Mode_lab.Size = new System.Drawing.Size(70, 12);
            this.AI_Trig_Mode_lab.TabIndex = 6;
            this.AI_Trig_Mode_lab.Text = "AI Trig Mode";
            // 
            // AI_Trig_Mode_comb
            // 
            this.AI_Trig_Mode_comb.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.AI_Trig_Mode_comb.FormattingEnabled = true;
            this.AI_Trig_Mode_comb.Location = new System.Drawing.Point(99, 15);
            this.AI_Trig_Mode_comb.Name = "AI_Trig_Mode_comb";
            this.AI_Trig_Mode_comb.Size = new System.Drawing.Size(100, 20);
            this.AI_Trig_Mode_comb.TabIndex = 10;
            // 
            // Basic_Param_gb
            // 
            this.Basic_Param_gb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.Basic_Param_gb.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Basic_Param_gb.Controls.Add(this.Set_btn);
            this.Basic_Param_gb.Controls.Add(this.CHs_comb);
            this.Basic_Param_gb.Controls.Add(this.Trig_Mode_lab);
            this.Basic_Param_gb.Controls.Add(this.Target_Count_txt);
            this.Basic_Param_gb.Controls.Add(this.CHs_lab);
            this.Basic_Param_gb.Controls.Add(this.Target_Count_lab);
            this.Basic_Param_gb.Controls.Add(this.Sample_Rate_lab);
            this.Basic_Param_gb.Controls.Add(this.Trig_Mode_comb);
            this.Basic_Param_gb.Controls.Add(this.Sample_Rate_txt);
            this.Basic_Param_gb.Location = new System.Drawing.Point(6, 6);
            this.Basic_Param_gb.Name = "Basic_Param_gb";
            this.Basic_Param_gb.Size = new System.Drawing.Size(229, 421);
            this.Basic_Param_gb.TabIndex = 700;
            this.Basic_Param_gb.TabStop = false;
            this.Basic_Param_gb.Text = "Basic Parameter";
            // 
            // Set_btn
            // 
            this.Set_btn.Location = new System.Drawing.Point(6, 131);
            this.Set_btn.Name = "Set_btn";
            this.Set_btn.Size = new System.Drawing.Size(70, 20);
            this.Set_btn.TabIndex = 699;
            this.Set_btn.Text = "Set";
            this.Set_btn.UseVisualStyleBackColor = true;
            this.Set_btn.Click += new System.EventHandler(this.Set_btn_Click);
            // 
            // CHs_comb
            // 
            this.CHs_comb.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.CHs_comb.FormattingEnabled = true;
            this.CHs_comb.Location = new System.Drawing.Point(94, 41);
            this.CHs_comb.Name = "CHs_comb";
            this.CHs_comb.Size = new System.Drawing.Size(127, 20);
            this.CHs_comb.TabIndex = 20;
            // 
            // Trig_Mode_lab
            // 
            this.Trig_Mode_lab.AutoSize = true;
            this.Trig_Mode_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Trig_Mode_lab.Location = new System.Drawing.Point(6, 18);
            this.Trig_Mode_lab.Name = "Trig_Mode_lab";
            this.Trig_Mode_lab.Size = new System.Drawing.Size(55, 12);
            this.Trig_Mode_lab.TabIndex = 8;
            this.Trig_Mode_lab.Text = "Trig Mode";
            // 
            // Target_Count_txt
            // 
            this.Target_Count_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Target_Count_txt.Location = new System.Drawing.Point(94, 95);
            this.Target_Count_txt.Name = "Target_Count_txt";
            this.Target_Count_txt.Size = new System.Drawing.Size(127, 22);
            this.Target_Count_txt.TabIndex = 12;
            // 
            // CHs_lab
            // 
            this.CHs_lab.AutoSize = true;
            this.CHs_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.CHs_lab.Location = new System.Drawing.Point(6, 45);
            this.CHs_lab.Name = "CHs_lab";
            this.CHs_lab.Size = new System.Drawing.Size(48, 12);
            this.CHs_lab.TabIndex = 2;
            this.CHs_lab.Text = "Channels";
            // 
            // Target_Count_lab
            // 
            this.Target_Count_lab.AutoSize = true;
            this.Target_Count_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Target_Count_lab.Location = new System.Drawing.Point(6, 98);
            this.Target_Count_lab.Name = "Target_Count_lab";
            this.Target_Count_lab.Size = new System.Drawing.Size(67, 12);
            this.Target_Count_lab.TabIndex = 11;
            this.Target_Count_lab.Text = "Target Count";
            // 
            // Sample_Rate_lab
            // 
            this.Sample_Rate_lab.AutoSize = true;
            this.Sample_Rate_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Sample_Rate_lab.Location = new System.Drawing.Point(6, 70);
            this.Sample_Rate_lab.Name = "Sample_Rate_lab";
            this.Sample_Rate_lab.Size = new System.Drawing.Size(63, 12);
            this.Sample_Rate_lab.TabIndex = 4;
            this.Sample_Rate_lab.Text = "Sample Rate";
            // 
            // Trig_Mode_comb
            // 
            this.Trig_Mode_comb.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Trig_Mode_comb.FormattingEnabled = true;
            this.Trig_Mode_comb.Location = new System.Drawing.Point(94, 15);
            this.Trig_Mode_comb.Name = "Trig_Mode_comb";
            this.Trig_Mode_comb.Size = new System.Drawing.Size(127, 20);
            this.Trig_Mode_comb.TabIndex = 9;
            this.Trig_Mode_comb.SelectedIndexChanged += new System.EventHandler(this.Trig_Mode_comb_SelectedIndexChanged);
            // 
            // Sample_Rate_txt
            // 
            this.Sample_Rate_txt.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Sample_Rate_txt.Location = new System.Drawing.Point(94, 67);
            this.Sample_Rate_txt.Name = "Sample_Rate_txt";
            this.Sample_Rate_txt.Size = new System.Drawing.Size(127, 22);
            this.Sample_Rate_txt.TabIndex = 5;
            // 
            // MagicScan_tc
            // 
            this.MagicScan_tc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MagicScan_tc.Controls.Add(this.tabPage1);
            this.MagicScan_tc.Controls.Add(this.tabPage2);
            this.MagicScan_tc.Location = new System.Drawing.Point(14, 36);
            this.MagicScan_tc.Name = "MagicScan_tc";
            this.MagicScan_tc.SelectedIndex = 0;
            this.MagicScan_tc.Size = new System.Drawing.Size(825, 459);
            this.MagicScan_tc.TabIndex = 730;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.Adv_Param_gb);
            this.tabPage1.Controls.Add(this.Basic_Param_gb);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(817, 433);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Set Magic Scan";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.Read_Data_gb);
            this.tabPage2.Controls.Add(this.Start_Magic_Scan_gb);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(817, 433);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Start Magic Scan";
            // 
            // Read_Data_gb
            // 
            this.Read_Data_gb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Read_Data_gb.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Read_Data_gb.Controls.Add(this.Data_View_dgv);
            this.Read_Data_gb.Location = new System.Drawing.Point(6, 59);
            this.Read_Data_gb.Name = "Read_Data_gb";
            this.Read_Data_gb.Size = new System.Drawing.Size(805, 368);
            this.Read_Data_gb.TabIndex = 711;
            this.Read_Data_gb.TabStop = false;
            this.Read_Data_gb.Text = "Read Data";
            // 
            // Data_View_dgv
            // 
            this.Data_View_dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Data_View_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Data_View_dgv.Location = new System.Drawing.Point(6, 21);
            this.Data_View_dgv.Name = "Data_View_dgv";
            this.Data_View_dgv.RowTemplate.Height = 24;
            this.Data_View_dgv.Size = new System.Drawing.Size(793, 341);
            this.Data_View_dgv.TabIndex = 710;
            // 
            // Start_Magic_Scan_gb
            // 
            this.Start_Magic_Scan_gb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Start_Magic_Scan_gb.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Start_Magic_Scan_gb.Controls.Add(this.Start_btn);
            this.Start_Magic_Scan_gb.Controls.Add(this.Scan_Time_lab);
            this.Start_Magic_Scan_gb.Controls.Add(this.Sampling_Status_lab);
            this.Start_Magic_Scan_gb.Controls.Add(this.Cost_Time_lab);
            this.Start_Magic_Scan_gb.Controls.Add(this.Scan_Status_lab);
            this.Start_Magic_Scan_gb.Controls.Add(this.Scan_Count_lab);
            this.Start_Magic_Scan_gb.Controls.Add(this.label2);
            this.Start_Magic_Scan_gb.Location = new System.Drawing.Point(6, 6);
            this.Start_Magic_Scan_gb.Name = "Start_Magic_Scan_gb";
            this.Start_Magic_Scan_gb.Size = new System.Drawing.Size(805, 47);
            this.Start_Magic_Scan_gb.TabIndex = 710;
            this.Start_Magic_Scan_gb.TabStop = false;
            this.Start_Magic_Scan_gb.Text = "Start Magic Scan";
            // 
            // Start_btn
            // 
            this.Start_btn.Location = new System.Drawing.Point(6, 21);
            this.Start_btn.Name = "Start_btn";
            this.Start_btn.Size = new System.Drawing.Size(70, 20);
            this.Start_btn.TabIndex = 702;
            this.Start_btn.Text = "Start";
            this.Start_btn.UseVisualStyleBackColor = true;
            this.Start_btn.Click += new System.EventHandler(this.Start_btn_Click);
            // 
            // Scan_Time_lab
            // 
            this.Scan_Time_lab.AutoSize = true;
            this.Scan_Time_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Scan_Time_lab.Location = new System.Drawing.Point(544, 25);
            this.Scan_Time_lab.Name = "Scan_Time_lab";
            this.Scan_Time_lab.Size = new System.Drawing.Size(13, 12);
            this.Scan_Time_lab.TabIndex = 708;
            this.Scan_Time_lab.Text = "--";
            // 
            // Sampling_Status_lab
            // 
            this.Sampling_Status_lab.AutoSize = true;
            this.Sampling_Status_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Sampling_Status_lab.Location = new System.Drawing.Point(82, 25);
            this.Sampling_Status_lab.Name = "Sampling_Status_lab";
            this.Sampling_Status_lab.Size = new System.Drawing.Size(88, 12);
            this.Sampling_Status_lab.TabIndex = 703;
            this.Sampling_Status_lab.Text = "Sampling Status : ";
            // 
            // Cost_Time_lab
            // 
            this.Cost_Time_lab.AutoSize = true;
            this.Cost_Time_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Cost_Time_lab.Location = new System.Drawing.Point(476, 25);
            this.Cost_Time_lab.Name = "Cost_Time_lab";
            this.Cost_Time_lab.Size = new System.Drawing.Size(62, 12);
            this.Cost_Time_lab.TabIndex = 707;
            this.Cost_Time_lab.Text = "Cost Time : ";
            // 
            // Scan_Status_lab
            // 
            this.Scan_Status_lab.AutoSize = true;
            this.Scan_Status_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Scan_Status_lab.Location = new System.Drawing.Point(176, 25);
            this.Scan_Status_lab.Name = "Scan_Status_lab";
            this.Scan_Status_lab.Size = new System.Drawing.Size(13, 12);
            this.Scan_Status_lab.TabIndex = 704;
            this.Scan_Status_lab.Text = "--";
            // 
            // Scan_Count_lab
            // 
            this.Scan_Count_lab.AutoSize = true;
            this.Scan_Count_lab.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.Scan_Count_lab.Location = new System.Drawing.Point(326, 25);
            this.Scan_Count_lab.Name = "Scan_Count_lab";
            this.Scan_Count_lab.Size = new System.Drawing.Size(13, 12);
            this.Scan_Count_lab.TabIndex = 706;
            this.Scan_Count_lab.Text = "--";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.label2.Location = new System.Drawing.Point(232, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 12);
            this.label2.TabIndex = 705;
            this.label2.Text = "Sampling count : ";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(851, 507);
            this.Controls.Add(this.MagicScan_tc);
            this.Controls.Add(this.EXIT_btn);
            this.Controls.Add(this.Connect_btn);
            this.Controls.Add(this.IP_txt);
            this.Controls.Add(this.IP_lab);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Adv_Param_gb.ResumeLayout(false);
            this.AI_Trig_gb.ResumeLayout(false);
            this.AI_Trig_gb.PerformLayout();
            this.Basic_Param_gb.ResumeLayout(false);
            this.Basic_Param_gb.PerformLayout();
            this.MagicScan_tc.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.Read_Data_gb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Data_View_dgv)).EndInit();
            this.Start_Magic_Scan_gb.ResumeLayout(false);
            this.Start_Magic_Scan_gb.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
