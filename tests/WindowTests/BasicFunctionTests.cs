/*
 * Drives the basic-function window of the sample Windows Forms app. It checks what Connect shows,
 * how a failed connection leaves the form, and that the float and hex AI labels agree with the
 * wired inputs. The Ui helpers run each test on a UI thread, wire the simulated inputs, and reach
 * the form's private controls by name.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using HSDAQNet;
using PET_AR400_Basic_Function_CS;
using Xunit;

namespace WindowTests
{
    public class BasicFunctionTests
    {
        [Fact]
        public void ConnectShowsModelAndVersions()
        {
            Ui.Run(() =>
            {
                Ui.Wire();
                using (var form = new Form1())
                {
                    Ui.Connect(form, "Connect_btn");
                    Assert.Equal("ET-7H16", Ui.Get<TextBox>(form, "Module_Name_txt").Text);
                    // Trailing NUL characters in the version text are trimmed before comparing.
                    Assert.Equal("1.3.2", Ui.Get<TextBox>(form, "Firmware_Ver_txt").Text.TrimEnd('\0'));
                    Assert.Equal("1.1", Ui.Get<TextBox>(form, "Hardware_Ver_txt").Text.TrimEnd('\0'));
                    Assert.Equal("1.5.0", Ui.Get<TextBox>(form, "HSDAQ_Ver_txt").Text.TrimEnd('\0'));
                    Assert.Equal("1.0.0.0", Ui.Get<TextBox>(form, "HSDAQNet_Ver_txt").Text);
                    Ui.Click(form, "EXIT_btn");
                }
            });
        }

        [Fact]
        public void ConnectWithNoUnitAnsweringStaysDisconnected()
        {
            Ui.Run(() =>
            {
                Ui.Wire();
                using (var form = new Form1())
                {
                    form.Show();
                    // Nothing answers at this address, so Connect must fail.
                    Ui.Get<TextBox>(form, "IP_txt").Text = "192.0.2.1";
                    string shown = Ui.MessageDuring(form, () => Ui.Click(form, "Connect_btn"));
                    Assert.Contains("Connect Fail", shown);
                    // The button keeps its Connect caption and the address box stays editable, so
                    // the form is still in its disconnected state.
                    Assert.Equal("Connect", Ui.Get<Button>(form, "Connect_btn").Text);
                    Assert.True(Ui.Get<TextBox>(form, "IP_txt").Enabled);
                    Ui.Click(form, "EXIT_btn");
                }
            });
        }
    
        [Fact]
        public void ReadAIFillsFloatAndHexLabels()
        {
            Ui.Run(() =>
            {
                Ui.Wire("HSDAQ_AI", "1.25,-2.5,0.5,3");
                using (var form = new Form1())
                {
                    Ui.Connect(form, "Connect_btn");
                    Ui.Click(form, "Read_AI_btn");
                    string[] wired = { "01.250", "-02.500", "00.500", "03.000" };
                    for (int ch = 0; ch < 4; ch++)
                    {
                        Assert.Equal(wired[ch], Ui.Get<Label>(form, "AI" + ch + "F_lab").Text);
                        // Parses the hex label as a raw code and converts it through the same
                        // handle at gain 0. The result must print the same text as the float
                        // label, which ties the two labels to each other.
                        int raw = int.Parse(Ui.Get<Label>(form, "AI" + ch + "H_lab").Text, NumberStyles.HexNumber);
                        float volts = 0;
                        IO.HS_Calibrate_Data_Float(Ui.Get<IntPtr>(form, "hHS"), ch, 0, raw, ref volts);
                        Assert.Equal(wired[ch], volts.ToString("00.000"));
                    }
                    Ui.Click(form, "EXIT_btn");
                }
            });
        }
    }
}
