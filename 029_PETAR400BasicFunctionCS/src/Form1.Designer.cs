namespace PET_AR400_Basic_Function_CS
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.AI_gb = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.Read_AI_btn = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.AI3H_lab = new System.Windows.Forms.Label();
            this.AI2H_lab = new System.Windows.Forms.Label();
            this.AI1H_lab = new System.Windows.Forms.Label();
            this.AI0H_lab = new System.Windows.Forms.Label();
            this.AI3F_lab = new System.Windows.Forms.Label();
            this.AI2F_lab = new System.Windows.Forms.Label();
            this.AI1F_lab = new System.Windows.Forms.Label();
            this.AI0F_lab = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Information_gb = new System.Windows.Forms.GroupBox();
            this.Module_Name_txt = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Hardware_Ver_txt = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.HSDAQ_Ver_txt = new System.Windows.Forms.TextBox();
            this.Firmware_Ver_txt = new System.Windows.Forms.TextBox();
            this.HSDAQNet_Ver_txt = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.EXIT_btn = new System.Windows.Forms.Button();
            this.Connect_btn = new System.Windows.Forms.Button();
            this.IP_txt = new System.Windows.Forms.TextBox();
            this.IP_lab = new System.Windows.Forms.Label();
            this.AI_gb.SuspendLayout();
            this.Information_gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // AI_gb
            // 
            this.AI_gb.BackColor = System.Drawing.SystemColors.ControlLight;
            this.AI_gb.Controls.Add(this.label8);
            this.AI_gb.Controls.Add(this.Read_AI_btn);
            this.AI_gb.Controls.Add(this.label9);
            this.AI_gb.Controls.Add(this.AI3H_lab);
            this.AI_gb.Controls.Add(this.AI2H_lab);
            this.AI_gb.Controls.Add(this.AI1H_lab);
            this.AI_gb.Controls.Add(this.AI0H_lab);
            this.AI_gb.Controls.Add(this.AI3F_lab);
            this.AI_gb.Controls.Add(this.AI2F_lab);
            this.AI_gb.Controls.Add(this.AI1F_lab);
            this.AI_gb.Controls.Add(this.AI0F_lab);
            this.AI_gb.Controls.Add(this.label17);
            this.AI_gb.Controls.Add(this.label16);
            this.AI_gb.Controls.Add(this.label15);
            this.AI_gb.Controls.Add(this.label5);
            this.AI_gb.Controls.Add(this.label6);
            this.AI_gb.Location = new System.Drawing.Point(12, 120);
            this.AI_gb.Name = "AI_gb";
            this.AI_gb.Size = new System.Drawing.Size(614, 116);
            this.AI_gb.TabIndex = 737;
            this.AI_gb.TabStop = false;
            this.AI_gb.Text = "Analong Input";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(75, 20);
            this.label8.TabIndex = 707;
            this.label8.Text = "Data (HEX) : ";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Read_AI_btn
            // 
            this.Read_AI_btn.Location = new System.Drawing.Point(8, 82);
            this.Read_AI_btn.Name = "Read_AI_btn";
            this.Read_AI_btn.Size = new System.Drawing.Size(70, 20);
            this.Read_AI_btn.TabIndex = 698;
            this.Read_AI_btn.Text = "Read AI";
            this.Read_AI_btn.UseVisualStyleBackColor = true;
            this.Read_AI_btn.Click += new System.EventHandler(this.Read_AI_btn_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(6, 38);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 20);
            this.label9.TabIndex = 697;
            this.label9.Text = "Data (float) : ";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AI3H_lab
            // 
            this.AI3H_lab.Location = new System.Drawing.Point(285, 58);
            this.AI3H_lab.Name = "AI3H_lab";
            this.AI3H_lab.Size = new System.Drawing.Size(60, 20);
            this.AI3H_lab.TabIndex = 534;
            this.AI3H_lab.Text = "0";
            this.AI3H_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AI2H_lab
            // 
            this.AI2H_lab.Location = new System.Drawing.Point(219, 58);
            this.AI2H_lab.Name = "AI2H_lab";
            this.AI2H_lab.Size = new System.Drawing.Size(60, 20);
            this.AI2H_lab.TabIndex = 535;
            this.AI2H_lab.Text = "0";
            this.AI2H_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AI1H_lab
            // 
            this.AI1H_lab.Location = new System.Drawing.Point(153, 58);
            this.AI1H_lab.Name = "AI1H_lab";
            this.AI1H_lab.Size = new System.Drawing.Size(60, 20);
            this.AI1H_lab.TabIndex = 536;
            this.AI1H_lab.Text = "0";
            this.AI1H_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AI0H_lab
            // 
            this.AI0H_lab.Location = new System.Drawing.Point(87, 58);
            this.AI0H_lab.Name = "AI0H_lab";
            this.AI0H_lab.Size = new System.Drawing.Size(60, 20);
            this.AI0H_lab.TabIndex = 537;
            this.AI0H_lab.Text = "0";
            this.AI0H_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AI3F_lab
            // 
            this.AI3F_lab.Location = new System.Drawing.Point(285, 38);
            this.AI3F_lab.Name = "AI3F_lab";
            this.AI3F_lab.Size = new System.Drawing.Size(60, 20);
            this.AI3F_lab.TabIndex = 542;
            this.AI3F_lab.Text = "0";
            this.AI3F_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AI2F_lab
            // 
            this.AI2F_lab.Location = new System.Drawing.Point(219, 38);
            this.AI2F_lab.Name = "AI2F_lab";
            this.AI2F_lab.Size = new System.Drawing.Size(60, 20);
            this.AI2F_lab.TabIndex = 543;
            this.AI2F_lab.Text = "0";
            this.AI2F_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AI1F_lab
            // 
            this.AI1F_lab.Location = new System.Drawing.Point(153, 38);
            this.AI1F_lab.Name = "AI1F_lab";
            this.AI1F_lab.Size = new System.Drawing.Size(60, 20);
            this.AI1F_lab.TabIndex = 544;
            this.AI1F_lab.Text = "0";
            this.AI1F_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AI0F_lab
            // 
            this.AI0F_lab.Location = new System.Drawing.Point(87, 38);
            this.AI0F_lab.Name = "AI0F_lab";
            this.AI0F_lab.Size = new System.Drawing.Size(60, 20);
            this.AI0F_lab.TabIndex = 545;
            this.AI0F_lab.Text = "0";
            this.AI0F_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(285, 18);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(60, 20);
            this.label17.TabIndex = 534;
            this.label17.Text = "3";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(219, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 20);
            this.label16.TabIndex = 535;
            this.label16.Text = "2";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(153, 18);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 20);
            this.label15.TabIndex = 536;
            this.label15.Text = "1";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(87, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 20);
            this.label5.TabIndex = 537;
            this.label5.Text = "0";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 20);
            this.label6.TabIndex = 540;
            this.label6.Text = "CH : ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Information_gb
            // 
            this.Information_gb.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Information_gb.Controls.Add(this.Module_Name_txt);
            this.Information_gb.Controls.Add(this.label1);
            this.Information_gb.Controls.Add(this.Hardware_Ver_txt);
            this.Information_gb.Controls.Add(this.label2);
            this.Information_gb.Controls.Add(this.label28);
            this.Information_gb.Controls.Add(this.HSDAQ_Ver_txt);
            this.Information_gb.Controls.Add(this.Firmware_Ver_txt);
            this.Information_gb.Controls.Add(this.HSDAQNet_Ver_txt);
            this.Information_gb.Controls.Add(this.label3);
            this.Information_gb.Controls.Add(this.label4);
            this.Information_gb.Location = new System.Drawing.Point(12, 36);
            this.Information_gb.Name = "Information_gb";
            this.Information_gb.Size = new System.Drawing.Size(614, 78);
            this.Information_gb.TabIndex = 736;
            this.Information_gb.TabStop = false;
            this.Information_gb.Text = "Information";
            // 
            // Module_Name_txt
            // 
            this.Module_Name_txt.Location = new System.Drawing.Point(97, 20);
            this.Module_Name_txt.Multiline = true;
            this.Module_Name_txt.Name = "Module_Name_txt";
            this.Module_Name_txt.Size = new System.Drawing.Size(105, 20);
            this.Module_Name_txt.TabIndex = 689;
            this.Module_Name_txt.Text = "--";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 20);
            this.label1.TabIndex = 680;
            this.label1.Text = "HSDAQ Ver : ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Hardware_Ver_txt
            // 
            this.Hardware_Ver_txt.Location = new System.Drawing.Point(501, 20);
            this.Hardware_Ver_txt.Multiline = true;
            this.Hardware_Ver_txt.Name = "Hardware_Ver_txt";
            this.Hardware_Ver_txt.Size = new System.Drawing.Size(105, 20);
            this.Hardware_Ver_txt.TabIndex = 687;
            this.Hardware_Ver_txt.Text = "--";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(208, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 20);
            this.label2.TabIndex = 681;
            this.label2.Text = "HSDAQNet Ver :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(6, 18);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(85, 20);
            this.label28.TabIndex = 688;
            this.label28.Text = "Module Name : ";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HSDAQ_Ver_txt
            // 
            this.HSDAQ_Ver_txt.Location = new System.Drawing.Point(97, 46);
            this.HSDAQ_Ver_txt.Multiline = true;
            this.HSDAQ_Ver_txt.Name = "HSDAQ_Ver_txt";
            this.HSDAQ_Ver_txt.Size = new System.Drawing.Size(105, 20);
            this.HSDAQ_Ver_txt.TabIndex = 682;
            this.HSDAQ_Ver_txt.Text = "--";
            // 
            // Firmware_Ver_txt
            // 
            this.Firmware_Ver_txt.Location = new System.Drawing.Point(299, 20);
            this.Firmware_Ver_txt.Multiline = true;
            this.Firmware_Ver_txt.Name = "Firmware_Ver_txt";
            this.Firmware_Ver_txt.Size = new System.Drawing.Size(105, 20);
            this.Firmware_Ver_txt.TabIndex = 686;
            this.Firmware_Ver_txt.Text = "--";
            // 
            // HSDAQNet_Ver_txt
            // 
            this.HSDAQNet_Ver_txt.Location = new System.Drawing.Point(299, 46);
            this.HSDAQNet_Ver_txt.Multiline = true;
            this.HSDAQNet_Ver_txt.Name = "HSDAQNet_Ver_txt";
            this.HSDAQNet_Ver_txt.Size = new System.Drawing.Size(105, 20);
            this.HSDAQNet_Ver_txt.TabIndex = 683;
            this.HSDAQNet_Ver_txt.Text = "--";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(410, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 20);
            this.label3.TabIndex = 685;
            this.label3.Text = "Hardware Ver :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(208, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 20);
            this.label4.TabIndex = 684;
            this.label4.Text = "Firmware Ver : ";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EXIT_btn
            // 
            this.EXIT_btn.Location = new System.Drawing.Point(225, 10);
            this.EXIT_btn.Name = "EXIT_btn";
            this.EXIT_btn.Size = new System.Drawing.Size(70, 20);
            this.EXIT_btn.TabIndex = 735;
            this.EXIT_btn.Text = "EXIT";
            this.EXIT_btn.UseVisualStyleBackColor = true;
            this.EXIT_btn.Click += new System.EventHandler(this.EXIT_btn_Click);
            // 
            // Connect_btn
            // 
            this.Connect_btn.Location = new System.Drawing.Point(149, 10);
            this.Connect_btn.Name = "Connect_btn";
            this.Connect_btn.Size = new System.Drawing.Size(70, 20);
            this.Connect_btn.TabIndex = 734;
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
            this.IP_txt.TabIndex = 733;
            this.IP_txt.Text = "192.168.255.1";
            // 
            // IP_lab
            // 
            this.IP_lab.Location = new System.Drawing.Point(12, 9);
            this.IP_lab.Name = "IP_lab";
            this.IP_lab.Size = new System.Drawing.Size(45, 20);
            this.IP_lab.TabIndex = 732;
            this.IP_lab.Text = "IP : ";
            this.IP_lab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 248);
            this.Controls.Add(this.AI_gb);
            this.Controls.Add(this.Information_gb);
            this.Controls.Add(this.EXIT_btn);
            this.Controls.Add(this.Connect_btn);
            this.Controls.Add(this.IP_txt);
            this.Controls.Add(this.IP_lab);
            this.Name = "Form1";
            this.Text = "Form1";
            this.AI_gb.ResumeLayout(false);
            this.Information_gb.ResumeLayout(false);
            this.Information_gb.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox AI_gb;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button Read_AI_btn;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label AI3H_lab;
        private System.Windows.Forms.Label AI2H_lab;
        private System.Windows.Forms.Label AI1H_lab;
        private System.Windows.Forms.Label AI0H_lab;
        private System.Windows.Forms.Label AI3F_lab;
        private System.Windows.Forms.Label AI2F_lab;
        private System.Windows.Forms.Label AI1F_lab;
        private System.Windows.Forms.Label AI0F_lab;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox Information_gb;
        private System.Windows.Forms.TextBox Module_Name_txt;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Hardware_Ver_txt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox HSDAQ_Ver_txt;
        private System.Windows.Forms.TextBox Firmware_Ver_txt;
        private System.Windows.Forms.TextBox HSDAQNet_Ver_txt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button EXIT_btn;
        private System.Windows.Forms.Button Connect_btn;
        private System.Windows.Forms.TextBox IP_txt;
        private System.Windows.Forms.Label IP_lab;
    }
}
