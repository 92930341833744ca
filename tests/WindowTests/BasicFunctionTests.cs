using System.Windows.Forms;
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
                using (var form = new Form1())
                {
                    form.Show();
                    Ui.Get<TextBox>(form, "IP_txt").Text = "127.0.0.1";
                    Ui.Click(form, "Connect_btn");
                    Assert.Equal("ET-7H16", Ui.Get<TextBox>(form, "Module_Name_txt").Text);
                    Assert.Equal("1.3.2", Ui.Get<TextBox>(form, "Firmware_Ver_txt").Text.TrimEnd('\0'));
                    Assert.Equal("1.1", Ui.Get<TextBox>(form, "Hardware_Ver_txt").Text.TrimEnd('\0'));
                    Assert.Equal("1.5.0", Ui.Get<TextBox>(form, "HSDAQ_Ver_txt").Text.TrimEnd('\0'));
                    Assert.Equal("1.0.0.0", Ui.Get<TextBox>(form, "HSDAQNet_Ver_txt").Text);
                    Ui.Click(form, "EXIT_btn");
                }
            });
        }
    }
}
