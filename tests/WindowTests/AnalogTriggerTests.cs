/*
 * Drives the analog-trigger scan window of the sample Windows Forms app on the UI thread through
 * the Ui helpers. Connected fills every field of the form. The tests then check the messages the
 * form shows, the scan parameters the unit received, the status labels, and the binary log file
 * that Start writes in a new current folder. Tests that log first switch to a fresh folder, so the
 * logger's output can be counted and read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AI_Scan_N_Sample_AnalogTrigger;
using HSDAQNet;
using Xunit;

namespace WindowTests
{
    public class AnalogTriggerTests
    {
        /// <summary>
        /// Connects, then fills the scan and trigger fields. The target is 200, and the caller
        /// chooses the left and right counts.
        /// </summary>
        static Form1 Connected(string left, string right)
        {
            var form = new Form1();
            Ui.Connect(form, "connect_btn");
            Ui.Get<ComboBox>(form, "ChCnt_cmb").SelectedIndex = 1;       // 2 channels
            Ui.Get<ComboBox>(form, "Range_cmb").SelectedIndex = 0;
            Ui.Get<TextBox>(form, "Rate_txt").Text = "1000";
            Ui.Get<TextBox>(form, "Target_txt").Text = "200";
            Ui.Get<ComboBox>(form, "AIMode_cmb").SelectedIndex = 0;      // Above
            Ui.Get<CheckBox>(form, "EnAll_ckb").Checked = true;
            Ui.Get<TextBox>(form, "HLAll_txt").Text = "0.5";
            Ui.Get<TextBox>(form, "LLAll_txt").Text = "0";
            Ui.Get<TextBox>(form, "LeftCnt_txt").Text = left;
            Ui.Get<TextBox>(form, "RightCnt_txt").Text = right;
            return form;
        }

        /// <summary>Makes a new temporary folder the current one, where Start's logger writes.</summary>
        static string InTempFolder()
        {
            // A GUID in the name gives every call its own empty folder, so the log count below
            // sees only this test's file.
            string folder = Path.Combine(Path.GetTempPath(), "hsdaq-001-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            return folder;
        }

        [Fact]
        public void SetThenStartLogsTheTargetToABinFile()
        {
            string folder = InTempFolder();
            Ui.Run(() =>
            {
                // Both channels are wired to 1 V, so every logged value should read 1.0.
                Ui.Wire("HSDAQ_AI", "1,1");
                using (Form1 form = Connected("50", "150"))
                {
                    Ui.Click(form, "SET_btn");
                    var list = Ui.Get<ListBox>(form, "msg_list").Items.Cast<string>().ToArray();
                    Assert.Contains("Set Analog Trigger success!", list);
                    Assert.Contains("Trig Mode : AI Trigger", list);
                    Assert.Contains("Channels : 2", list);
                    Assert.Contains("Target Counts : 200", list);
                    // The expected strings match the form's message text exactly, including its
                    // spelling.
                    Assert.Contains("Counts-befoer-tirg: 50", list);
                    Assert.Contains("Counts-after-trig: 150", list);
                    Assert.Contains("Channel : 1 Enable High Level : 0.5 Low level : 0", list);

                    Ui.Click(form, "START_btn");
                    // Clicking Start returns only after sampling is finished, so the label already
                    // holds the final count.
                    Assert.Equal("Sampling Data Finished !! Total Counts : 200", Ui.Get<Label>(form, "Test_Status_lab").Text);
                    Ui.Click(form, "STOP_btn");
                    Ui.Click(form, "Disconnect_btn");
                    Ui.Click(form, "EXIT_btn");
                }
            });
            // The log is read back after the form is closed. The folder must hold exactly one
            // file, with 200 samples.
            Assert.Equal(1, DATALOG.HS_GetAllLogFiles(folder, 0));
            string path = "";
            IntPtr file = DATALOG.HS_LogFile_Open_byIndex(0, ref path);
            uint count = 0;
            string date = "", time = "";
            Assert.True(DATALOG.HS_GetLogFile_AIScanSampleInfo(file, ref count, ref date, ref time));
            Assert.Equal(200u, count);
            var volts = new float[200];
            Assert.Equal(200u, DATALOG.HS_GetLogFile_AIData(file, 0, 200, volts));
            Assert.All(volts, v => Assert.Equal(1.0, v, 3));
            DATALOG.HS_LogFile_Close(file);
        }

        [Fact]
        public void LeftPlusRightMissingTheTargetShowsTheMessageAndSendsNothing()
        {
            Ui.Run(() =>
            {
                Ui.Wire();
                using (Form1 form = Connected("50", "100"))
                {
                    // 50 + 100 = 150 does not equal the target of 200, so Set shows a message box
                    // instead of calling the library.
                    string shown = Ui.MessageDuring(form, () => Ui.Click(form, "SET_btn"));
                    Assert.Contains("'Left Count' and 'Right Count' must add up to be equal to 'Target Count'", shown);
                    short ch = 0, gain = 0, mode = 0, a = 0, b = 0;
                    int rate = 0;
                    uint target = 0;
                    // Reads the parameters through the form's own handle field.
                    HSIO.HS_GetAIScanParam(Ui.Get<IntPtr>(form, "hHS"), ref ch, ref gain, ref mode, ref rate, ref target, ref a, ref b);
                    Assert.Equal((8, 0, 0u), (ch, mode, target));                // the unit's defaults: nothing sent
                    Ui.Click(form, "EXIT_btn");
                }
            });
        }

        [Fact]
        public void DisconnectWhileSamplingEndsTheLoopWithoutErrors()
        {
            InTempFolder();
            Ui.Run(() =>
            {
                Ui.Wire("HSDAQ_AI", "1,1");
                // Left 0 and right 1000000 add up to the target set on the next line.
                using (Form1 form = Connected("0", "1000000"))
                {
                    Ui.Get<TextBox>(form, "Target_txt").Text = "1000000";       // 500 s of sampling
                    Ui.Click(form, "SET_btn");
                    // Disconnect is clicked 300 ms into the Start click, while Start's loop is
                    // still receiving data.
                    Ui.Later(300, () => Ui.Click(form, "Disconnect_btn"));
                    string shown = Ui.MessageDuring(form, () => Ui.Click(form, "START_btn"));
                    // No message box may appear while the loop ends.
                    Assert.Null(shown);
                    Assert.StartsWith("Received Count : ", Ui.Get<Label>(form, "Test_Status_lab").Text);
                    Assert.True(Ui.Get<Button>(form, "connect_btn").Enabled);
                    Ui.Click(form, "EXIT_btn");
                }
            });
        }
    }
}
