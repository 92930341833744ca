/*
 * Drives the MagicScan buffer window of the sample Windows Forms app. It sets the trigger mode and
 * counts, starts a scan, and checks the data grid, the status labels and the trigger parameters
 * the unit received. The tests also cover what happens when the unit is released or the window
 * closed while Start's loop is still running. Each test connects through the form's Connect button
 * and works through the form's private handle field.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using HSDAQNet;
using PET_AR400_MagicScan_Buffer_CS;
using Xunit;

namespace WindowTests
{
    public class MagicScanTests
    {
        /// <summary>
        /// Mode 0 runs freely, and mode 6 uses the analog trigger. Each mode ends with its own
        /// status text and count label.
        /// </summary>
        [Theory]
        [InlineData(0, "80", "Sampling Count : 400")]
        [InlineData(6, "C0", "Received Count : 400")]
        public void StartFillsTheGridWithTheWiredValues(int trigMode, string status, string count)
        {
            Ui.Run(() =>
            {
                Ui.Wire("HSDAQ_AI", "1,2,3,4");
                using (var form = new Form1())
                {
                    Ui.Connect(form, "Connect_btn");
                    Ui.Get<TextBox>(form, "Target_Count_txt").Text = "400";
                    Ui.Get<ComboBox>(form, "Trig_Mode_comb").SelectedIndex = trigMode;
                    // With left 0 and right 400, all of the 400 samples come after the trigger.
                    if (trigMode == 6)
                    {
                        Ui.Get<CheckBox>(form, "All_cb").Checked = true;      // Above 0.5 V on every channel
                        Ui.Get<TextBox>(form, "AllH_txt").Text = "0.5";
                        Ui.Get<TextBox>(form, "Left_Count_txt").Text = "0";
                        Ui.Get<TextBox>(form, "Right_Count_txt").Text = "400";
                    }
                    Ui.Click(form, "Set_btn");
                    Ui.Get<TabControl>(form, "MagicScan_tc").SelectedIndex = 1;
                    Ui.Click(form, "Start_btn");

                    var rows = Ui.Get<DataGridView>(form, "Data_View_dgv").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToArray();
                    // 400 samples over the 4 wired channels give 100 rows.
                    Assert.Equal(100, rows.Length);
                    foreach (DataGridViewRow row in rows)
                        for (int ch = 0; ch < 4; ch++)
                            Assert.Equal(ch + 1, double.Parse((string)row.Cells[ch + 1].Value, CultureInfo.InvariantCulture), 3);
                    Assert.Equal(status, Ui.Get<Label>(form, "Scan_Status_lab").Text);
                    Assert.Equal(count, Ui.Get<Label>(form, "Scan_Count_lab").Text);
                    Assert.InRange(int.Parse(Ui.Get<Label>(form, "Scan_Time_lab").Text), 50, 5000);
                    Ui.Click(form, "EXIT_btn");
                }
            });
        }

        [Fact]
        public void AITrigSetWithTheStartingCountsSendsThem()
        {
            Ui.Run(() =>
            {
                Ui.Wire();
                using (var form = new Form1())
                {
                    Ui.Connect(form, "Connect_btn");
                    Ui.Get<ComboBox>(form, "Trig_Mode_comb").SelectedIndex = 6;
                    Ui.Click(form, "Set_btn");
                    int mode = 0;
                    // Starting left at 1 lets the check prove that the call wrote 0.
                    uint left = 1, right = 0, reserved = 0;
                    Assert.True(HSIO.HS_GetAIAnalogTriggerParam(Ui.Get<IntPtr>(form, "hHS"), ref mode, new byte[8], new float[8], new float[8], 8, ref left, ref right, ref reserved));
                    // With no fields changed, Set sends the form's starting counts of 0 and 40000.
                    Assert.Equal((0u, 40000u), (left, right));
                    Ui.Click(form, "EXIT_btn");
                }
            });
        }

        [Fact]
        public void DisconnectThenExitReleasesTheUnitOnce()
        {
            Ui.Run(() =>
            {
                Ui.Wire();
                using (var form = new Form1())
                {
                    Ui.Connect(form, "Connect_btn");
                    // The second click on Connect disconnects.
                    Ui.Click(form, "Connect_btn");
                    // Clearing the error first means any error raised while EXIT runs will show in
                    // the check below.
                    ErrHandling.ClearLastError();
                    Ui.Click(form, "EXIT_btn");
                    Assert.Equal(0u, ErrHandling.GetLastError());
                }
            });
        }

        [Theory]
        [InlineData("Connect_btn")]
        [InlineData("EXIT_btn")]
        public void LettingTheUnitGoWhileScanningEndsThePolling(string button)
        {
            Ui.Run(() =>
            {
                Ui.Wire();
                using (var form = new Form1())
                {
                    Ui.Connect(form, "Connect_btn");
                    // A target of 4000000 keeps the scan running long after the button is clicked
                    // 300 ms in.
                    Ui.Get<TextBox>(form, "Target_Count_txt").Text = "4000000";
                    Ui.Click(form, "Set_btn");
                    Ui.Get<TabControl>(form, "MagicScan_tc").SelectedIndex = 1;
                    bool startOpen = true;
                    Ui.Later(300, () =>
                    {
                        // Records whether Start is enabled while the scan runs. The test expects
                        // it to be disabled.
                        startOpen = Ui.Get<Button>(form, "Start_btn").Enabled;
                        Ui.Click(form, button);
                    });
                    string shown = Ui.MessageDuring(form, () => Ui.Click(form, "Start_btn"));
                    Assert.False(startOpen);
                    Assert.Null(shown);
                    // The form's handle field must be cleared, and no rows may have been added.
                    Assert.Equal(IntPtr.Zero, Ui.Get<IntPtr>(form, "hHS"));
                    Assert.Equal(0, Ui.Get<DataGridView>(form, "Data_View_dgv").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                }
            });
        }

        [Fact]
        public void ExitWhileTheGridFillsEndsTheFill()
        {
            Ui.Run(() =>
            {
                Ui.Wire();
                using (var form = new Form1())
                {
                    Ui.Connect(form, "Connect_btn");
                    Ui.Get<TextBox>(form, "Target_Count_txt").Text = "4000";
                    Ui.Click(form, "Set_btn");
                    Ui.Get<TabControl>(form, "MagicScan_tc").SelectedIndex = 1;
                    var grid = Ui.Get<DataGridView>(form, "Data_View_dgv");
                    int rowsAtExit = 0;
                    // This is a Windows Forms timer, so its ticks run on the UI thread while
                    // Start's loop is still filling the grid.
                    var watch = new Timer { Interval = 20 };
                    watch.Tick += (s, e) =>
                    {
                        if (grid.Rows.Count < 10) return;
                        watch.Stop();
                        rowsAtExit = grid.Rows.Count;
                        Ui.Click(form, "EXIT_btn");
                    };
                    watch.Start();
                    Ui.Click(form, "Start_btn");        // EXIT is handled inside the row loop
                    // With four values per row as in the first test, 4000 samples would give 1000
                    // rows. At most 999 rows shows that the fill was cut short.
                    Assert.InRange(rowsAtExit, 10, 999);
                    Assert.True(form.IsDisposed);
                }
            });
        }
    }
}
