/*
 * Checks the single-point and digital I/O sample console programs through a pseudo-terminal. Each
 * test wires inputs, drives the menus or prompts with keys, and matches the printed DI, DO, AI,
 * encoder or reply lines against the wired values or the written sequence. It then quits and waits
 * for the program to exit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ConsoleTests
{
    public class SinglePointProgramTests
    {
        [Fact]
        public void ReadAIDIOShowsWiredInputs()
        {
            // DI is wired to 5, and the first two AI channels to 1.25 and -3.5.
            using var pty = Pty.Connect("016_ReadAIDIO", "HSDAQ_DI", "5", "HSDAQ_AI", "1.25,-3.5");
            string text = pty.WaitFor("Press 'Q' to quit program");
            Assert.Equal(100, Regex.Matches(text, @"Read DI=5 , DO=0").Count);
            // Takes the last 8 printed channel values, meaning the most recent reading of all 8
            // channels.
            var last = Regex.Matches(text, @"\[CH(\d)\](\S+)").Cast<Match>().TakeLast(8)
                .Select(m => double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(1.25, last[0], 0.0005);
            Assert.Equal(-3.5, last[1], 0.0005);
            // The channels that were not wired must read 0 within 0.0005.
            Assert.All(last.Skip(2), v => Assert.Equal(0.0, v, 0.0005));
            pty.Send("q");
            pty.WaitExit();
        }

        [Fact]
        public void EncoderCountsAtThePulseRate()
        {
            using var pty = Pty.Connect("019_ET7H24Encoder", "HSDAQ_PULSE_HZ", "2000");
            pty.WaitFor("Q) Quit");
            // Answers the menu keys one after another. The 300 ms pauses let each key be handled
            // before the next one is sent.
            foreach (string keys in new[] { "1", "2\n", "2", "3\n", "3", "1\n" })
            {
                pty.Send(keys);
                System.Threading.Thread.Sleep(300);
            }
            pty.Send("9");
            pty.WaitFor("Press 'Q' to stop...");
            // The wait leaves time for at least three readings to be printed before the output is
            // captured.
            System.Threading.Thread.Sleep(1800);
            string text = pty.Output;
            pty.Send("q");
            pty.WaitFor("Press any key to close...");
            var values = Regex.Matches(text, @"ENC value : (\d+)").Cast<Match>().Select(m => long.Parse(m.Groups[1].Value)).ToArray();
            Assert.True(values.Length >= 3, text);
            // Uses the last two readings. At 2000 pulses per second, 500 ms gives 1000 counts,
            // inside the accepted 900 to 1700.
            long step = values[^1] - values[^2];
            Assert.InRange(step, 900, 1700);              // a reading every 500 ms at 2000 pulses/s
            pty.Send("x");
            pty.WaitExit();
        }

        [Fact]
        public void DigitalIOWritesThreeOnAKey()
        {
            using var pty = Pty.Connect("022_DigitalIO");
            string text = pty.WaitFor("press any key to continue...");
            Assert.Contains("Read DI=0 , DO=0", text);
            pty.Send("x");
            // Searching after text.Length makes sure only a line printed after the key can match.
            pty.WaitFor("Read DI=0 , DO=3", after: text.Length);
            pty.Send("q");
            pty.WaitExit();
        }

        [Fact]
        public void WriteDOBitSetsThenClearsBitsInOrder()
        {
            using var pty = Pty.Connect("023_DigitalIOWriteDOBit");
            pty.WaitFor("press any key to continue...");
            pty.Send("q");
            string text = pty.WaitExit();
            var read = Regex.Matches(text, @"Read DO=0x(\w+)").Cast<Match>().Select(m => m.Groups[1].Value);
            // Bits 0 to 3 are set one at a time (1, 3, 7, F), then cleared from bit 0 upward (E,
            // C, 8, 0).
            Assert.Equal(new[] { "1", "3", "7", "F", "E", "C", "8", "0" }, read);
        }

        [Theory]
        [InlineData("1", "DI value : 0\r\nDO value : 0")]
        [InlineData("2", "Write DO value : 7\r\nWrite DO bit value : 2")]
        [InlineData("3", "3\r\nPress any key to close...")]
        [InlineData("4", "AO1 = 2.300 V")]
        [InlineData("q", null)]
        public void BasicIOMenuKeyDoesWhatItPrints(string key, string expected)
        {
            using var pty = Pty.Connect("025_ET7H24BasicIO");
            pty.WaitFor("Q) Quit");
            pty.Send(key);
            // Every menu key except q prints its result and then waits for a key. Only q exits
            // without that close prompt, which the last assertion checks.
            if (expected != null)
            {
                pty.WaitFor(expected);
                pty.Send("x");
            }
            string text = pty.WaitExit();
            Assert.Equal(expected != null, text.Contains("Press any key to close..."));
        }

        [Fact]
        public void DevlExampleGetsTheCommandBytesBack()
        {
            using var pty = Pty.Connect("006_HSDAQNetDEVL/Example");
            pty.WaitFor("Please Enter Command!!");
            pty.Send("AB1\n");
            string text = pty.WaitExit();
            // 41, 42 and 31 are the hex codes of the command characters A, B and 1, followed by a
            // 0.
            Assert.Contains(".NET Dll 41\r\n.NET Dll 42\r\n.NET Dll 31\r\n.NET Dll 0\r\n", text);
            Assert.Contains("HS_SendRecv = True\r\nReply = AB1\r\n", text);
        }
    }
}
