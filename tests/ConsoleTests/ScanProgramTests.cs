/*
 * Runs the sample console programs under a pseudo-terminal, answers their prompts, and parses what
 * they print. Each test waits for a marker text, checks sample counts and values pulled out of the
 * output with regular expressions, then sends the program's quit key and waits for it to exit. The
 * simulated inputs are passed to each program as name/value pairs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ConsoleTests
{
    public class ScanProgramTests
    {
        [Fact]
        public void DelayTriggerTableHasTheTargetSamples()
        {
            // The trigger delay is set to 300 ms and three channels are wired to 1, 2 and 3.
            using var pty = new Pty("002_AIScanNSampleDelayTrigger", null, "HSDAQ_TRIG_MS", "300", "HSDAQ_AI", "1,2,3");
            pty.WaitFor("(xxx.xxx.xxx.xxx) !!");
            pty.Send("127.0.0.1\n");
            pty.WaitFor("number of channels");
            // The first answer is the channel count, 3. The program then reports reading 7
            // samples, as checked below.
            pty.Send("3\n0\n1000\n7\n5000\n");
            string text = pty.WaitFor("Press any key to quit program");
            // Carriage returns become newlines so that the multiline ^ and $ anchors see each
            // printed row. A row is a leading index followed by one or more |-separated values.
            var rows = Regex.Matches(text.Replace("\r", "\n"), @"^ *(\d+)((\|[^|\n]+)+)$", RegexOptions.Multiline).Cast<Match>().ToArray();
            // With 3 channels, the row indices step by 3. The 7 samples give rows 0 and 3 with
            // three values each, and row 6 with one value.
            Assert.Equal(new[] { "0", "3", "6" }, rows.Select(r => r.Groups[1].Value));
            var values = rows.SelectMany(r => r.Groups[2].Value.Split('|', StringSplitOptions.RemoveEmptyEntries))
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(new[] { 1.0, 2, 3, 1, 2, 3, 1 }, values.Select(v => Math.Round(v, 3)));
            Assert.Contains("AP total read = 7", text);
            pty.Send("\n");
            pty.WaitExit();
        }

        [Fact]
        public void AIBufferReadsRawUntil8000()
        {
            using var pty = Pty.Connect("003_ET2217HAIBuffer");
            string text = pty.WaitFor("Press 'Q' to quit program");
            // Eight lines reporting Enable = 1 and Type = 4 must be printed.
            Assert.Equal(8, Regex.Matches(text, @"Enable = 1 , Type = 4").Count);
            var total = int.Parse(Regex.Match(text, @"AP total read = (\d+)").Groups[1].Value);
            // The total must be at least 8000 and may overshoot by up to one more 8000.
            Assert.InRange(total, 8000, 8000 + 8000);
            pty.Send("q");
            pty.WaitExit();
        }

        [Theory]
        [InlineData("007_ET7H24AITrigger", "1.75+1@5,1.75+1@5,1.75+1@5,1.75+1@5")]
        [InlineData("017_PETAR400AnalogThresholdTrigger", null)]
        public void AnalogTriggerPrintsRowsFromTheTrigger(string program, string signals)
        {
            // A null signals argument leaves the simulated inputs at their defaults.
            using var pty = signals == null ? Pty.Connect(program) : Pty.Connect(program, "HSDAQ_AI", signals);
            string text = pty.WaitFor("Press any key to close...");
            // Parses the printed rows of 4 values each. 100 rows of 4 agree with the 4000 total
            // reads checked below.
            double[][] rows = Pty.Rows(text, 4);
            Assert.Equal(100, rows.Length);
            Assert.Contains(rows[0], v => v > 2 || v < 1.5);       // mode 2: outside 1.5 .. 2
            Assert.Contains("Total reads : 4000", text);
            pty.Send("x");
            pty.WaitExit();
        }

        [Theory]
        [InlineData("008_AnalogInputScanNSample")]
        [InlineData("026_AnalogInputfloatScanNSample")]
        public void NSampleScanReadsTheTarget(string program)
        {
            using var pty = Pty.Connect(program);
            string text = pty.WaitFor("Press 'Q' to quit program");
            Assert.Contains("Ch=8,Gain=0,TrigMode=0", text);
            Assert.Contains("AP total read = 10000", text);
            pty.Send("q");
            pty.WaitExit();
        }

        [Fact]
        public void ExternalClockFillsFromThePulseModule()
        {
            using var pty = Pty.Connect("009_AnalogInputfloatExtCLK");
            string text = pty.WaitFor("Press any key to trigger");
            // The pause gives a scan without a clock time to print something, so the checks that
            // follow are meaningful.
            Thread.Sleep(500);
            Assert.Contains("Ch=8,Gain=0,TrigMode=1", pty.Output);
            Assert.DoesNotContain("AP total read", pty.Output);        // no clock, no samples
            pty.Send("k");
            text = pty.WaitFor("Press 'Q' to quit program");
            // Exactly one trigger message must appear for the single key sent.
            Assert.Single(Regex.Matches(text, "The external CLK signal is triggered"));   // one key, one burst
            Assert.Contains("AP total read = 20000", text);
            pty.Send("q");
            pty.WaitExit();
        }

        [Fact]
        public void PostTriggerStartsOnThePulseModule()
        {
            using var pty = Pty.Connect("027_AIScanNSamplePostTrigger");
            pty.WaitFor("Press any key to trigger");
            pty.Send("k");
            string text = pty.WaitFor("Press 'Q' to quit program");
            Assert.Contains("The signal is triggered", text);
            int total = int.Parse(Regex.Match(text, @"AP total read = (\d+)").Groups[1].Value);
            // At least 30000 samples are read after the key triggers the scan.
            Assert.True(total >= 30000, text);
            pty.Send("q");
            pty.WaitExit();
        }

        [Theory]
        [InlineData("011_AnalogInputfloatScan", "Press 'Q' to stop capturing data", "AP total read = ", 8 * 1000)]
        [InlineData("013_AnalogInputScan", "Press 'Q' to stop capturing data", "AP total read = ", 8 * 30000)]
        [InlineData("014_PETAR400AIContinueMode", "Start AI scan!", "Total reads : ", 4 * 32000)]
        public void ContinuousScanRunsUntilQ(string program, string started, string total, int perSecond)
        {
            using var pty = Pty.Connect(program);
            // Keeps the output seen up to the start marker, so the counters and totals are
            // searched only in what follows it.
            string start = pty.WaitFor(started);
            Thread.Sleep(1500);
            // Collects the numbers printed before a carriage return, which the program rewrites in
            // place as it runs.
            var running = Regex.Matches(pty.Output.Substring(start.Length), @"(\d+)\r").Cast<Match>()
                .Select(m => long.Parse(m.Groups[1].Value)).ToArray();
            // Either no counter was printed, or the last one is larger than the first, which shows
            // the scan is still advancing.
            Assert.True(running.Length == 0 || running[^1] > running[0], pty.Output);
            pty.Send("q");
            // First waits for the total text after the start. Then it waits for a "Press" that
            // comes after the last occurrence of the total text in the returned output.
            string text = pty.WaitFor("Press", after: pty.WaitFor(total, after: start.Length).LastIndexOf(total));
            long final = long.Parse(Regex.Match(text.Substring(start.Length), Regex.Escape(total) + @"(\d+)").Groups[1].Value);
            // The scan ran for more than 1.5 seconds, so the final count is expected to be between
            // 1.4 and 10 seconds' worth. For example, 8 × 1000 per second gives a range of 11200
            // to 80000.
            Assert.InRange(final, perSecond * 1.4, perSecond * 10.0);
            pty.Send("q");
            pty.WaitExit();
        }

        [Fact]
        public void NSampleBufferRowsMatchTheWiredSignals()
        {
            using var pty = Pty.Connect("018_ET7H24AIBuffreNSample", "HSDAQ_AI", "0.5,-1,1.5,2");
            string text = pty.WaitFor("Press any key to close...");
            double[][] rows = Pty.Rows(text, 4);
            // Ten rows of four channels agree with the 40 total reads checked below.
            Assert.Equal(10, rows.Length);
            foreach (double[] row in rows)
                Assert.Equal(new[] { 0.5, -1, 1.5, 2 }, row.Select(v => Math.Round(v, 3)));
            Assert.Contains("Total reads : 40", text);
            pty.Send("x");
            pty.WaitExit();
        }
    }
}
