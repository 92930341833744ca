/*
 * Runs the logging console programs through Pty, then checks what they print and the files they
 * leave. The second class drives the library's logger directly: the Log helper opens the unit,
 * sets an N-sample scan, logs into a folder until the scan ends, and stops. It reads the files
 * back through DATALOG, whose by-index calls use the list built by the most recent
 * HS_GetAllLogFiles. With HSDAQ_SD it points the unit's SD card at a folder of earlier logs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;
using Xunit;

namespace ConsoleTests
{
    public class LogProgramTests
    {
        [Fact]
        public void LogUntil8000ThenListTheTextFile()
        {
            using var pty = Pty.Connect("004_ET2217HAILog");
            string text = pty.WaitFor("Press 'Q' to quit program");
            Assert.Contains("fileNum : 1", text);
            // The file name is 0001_ followed by a four-digit year and five two-digit fields.
            Assert.Matches(@"Open file : .*/0001_\d{4}(_\d\d){5}\.log", text);
            // The printed path may be padded with NULs; the sample count follows on the next line
            // and must lie between 8000 and 16000.
            long count = long.Parse(Regex.Match(text, @"\.log\0*\r\n(\d+)").Groups[1].Value);
            Assert.InRange(count, 8000, 16000);
            Assert.Equal(5, Pty.Rows(text, 8).Length);
            pty.Send("q");
            pty.WaitExit();
        }

        [Fact]
        public void RmsModeLogsTheRmsOfTheWiredSines()
        {
            using var pty = Pty.Connect("005_AIScanNSampleRMS");
            string text = pty.WaitFor("Press 'Q' to quit program", 40);
            Assert.Contains("Ch= 8 ,Gain= 1 ,TrigMode= 8 ,sampleRate= 3000 ,targetCnt= 100", text);
            Assert.Contains("AP total read = 100", text);
            pty.Send("q");
            pty.WaitExit();
            // Type 1 lists the text .log files, and the program must have left exactly one in its
            // folder.
            Assert.Equal(1, DATALOG.HS_GetAllLogFiles(pty.Folder, 1));
            string path = "";
            IntPtr file = DATALOG.HS_LogFile_Open_byIndex(0, ref path);
            Assert.True(File.Exists(path), path);
            var volts = new float[100];
            Assert.Equal(100u, DATALOG.HS_GetLogFile_AIData(file, 0, 100, volts));
            // The values interleave the 8 channels, so i % 8 picks the channel; a sine of
            // amplitude A has RMS A/√2, so channel 3 gives 2.0 / 1.414 ≈ 1.414 V.
            for (int i = 0; i < 100; i++)
                Assert.Equal((i % 8 + 1) * 0.5 / Math.Sqrt(2), volts[i], 0.002);   // default inputs: (k+1)*0.5 V sines
            DATALOG.HS_LogFile_Close(file);
        }

        [Fact]
        public void SoftwareTriggerLogListsSettingsCalibrationAndRows()
        {
            using var pty = Pty.Connect("012_AISoftwareTriggerLog", "HSDAQ_AI", "0.5,1,1.5,2,-0.5,-1,-1.5,-2");
            string text = pty.WaitFor("Press 'Q' to quit program", 40);
            Assert.Contains("AP total read = 800", text);
            Assert.Contains("Ch= 8,Gain= 0,TriggMode= 0,SampleRate= 1000,DataTransMethod= 0", text);
            // There is one calibration line per channel, with a five-digit gain starting with 3
            // and a signed offset.
            Assert.Equal(8, Regex.Matches(text, @"^\d,Gain= 3\d{4},Offset= -?\d+\r$", RegexOptions.Multiline).Count);
            Assert.Contains("FileName = ET-7H16", text);
            Assert.Contains("Samplecount= 800", text);
            double[][] rows = Pty.Rows(text, 8);
            // 800 samples over 8 channels give 100 rows, and each row must equal the wired inputs
            // to three decimals.
            Assert.Equal(100, rows.Length);
            foreach (double[] row in rows)
                Assert.Equal(new[] { 0.5, 1, 1.5, 2, -0.5, -1, -1.5, -2 }, row.Select(v => Math.Round(v, 3)));
            pty.Send("q");
            pty.WaitExit();
        }

        [Fact]
        public void NSampleLogIsReadBack()
        {
            using var pty = Pty.Connect("024_ET7H24AILogNSample");
            string text = pty.WaitFor("Press any key to close...");
            // The log holds 4000 samples, and ten rows of four values are printed from it.
            Assert.Matches(@"\.log\0*\r\n4000\r\n", text);
            Assert.Equal(10, Pty.Rows(text, 4).Length);
            pty.Send("x");
            pty.WaitExit();
        }

        [Fact]
        public void ContinuousLogRunsUntilQAndIsReadBack()
        {
            using var pty = Pty.Connect("028_PETAR400AILogContinue");
            pty.WaitFor("Press 'Q' to stop!");
            // Letting the scan run 1.5 s before pressing Q gives at least one second of data,
            // hence the lower bound of 4 × 32000 = 128000.
            Thread.Sleep(1500);
            pty.Send("q");
            string text = pty.WaitFor("Press any key to close...");
            Assert.Contains("fileNum : 1", text);
            long count = long.Parse(Regex.Match(text, @"\.log\0*\r\n(\d+)").Groups[1].Value);
            Assert.InRange(count, 128000, 128000 * 5);                     // 4 channels at 32000 scans/s
            Assert.Equal(10, Pty.Rows(text, 4).Length);
            pty.Send("x");
            pty.WaitExit();
        }
    }

    [Collection("unit")]
    public class LogFileTests
    {
        /// <summary>Logs an N-sample scan into a folder with the unit's logger.</summary>
        static void Log(string folder, short channels, uint target, int type, params string[] env)
        {
            IntPtr h = Unit.Connect(env);
            Assert.True(HSIO.HS_SetAIScanParam(h, channels, 0, 0, 1000, target, 0, 0));
            // The last argument picks the file kind: 0 writes a .bin and 1 a text .log, as the
            // listing tests below rely on.
            Assert.True(DATALOG.HS_StartLogger(h, folder, 2, type));
            // Waiting for 0x80, the ScanEnd bit of the scan status, before stopping lets the file
            // hold the whole target count.
            ScanLibraryTests.WaitStatus(h, 0x80);
            Assert.True(DATALOG.HS_StopLogger(h));
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void ReadsTextLogsFromTheCurrentFolderOrNone()
        {
            string folder = Repo.TempFolder();
            // Run once in the empty folder, the program finds no log and opens nothing.
            using (var pty = new Pty("015_PETAR400AILogNSample", folder))
            {
                pty.WaitFor("Press any key to close...");
                pty.Send("x");
                Assert.DoesNotContain("Open file", pty.WaitExit());
            }
            Log(folder, 4, 40, 1, "HSDAQ_AI", "1,2,3,4");
            Log(folder, 4, 40, 0);                                         // a .bin is not listed
            using (var pty = new Pty("015_PETAR400AILogNSample", folder))
            {
                string text = pty.WaitFor("Press any key to close...");
                // Only the text log is opened: 40 samples, read back as ten 4-channel rows of the
                // wired 1, 2, 3, 4.
                Assert.Single(Regex.Matches(text, "Open file : "));
                Assert.Matches(@"\.log\0*\r\n40\r\n", text);
                double[][] rows = Pty.Rows(text, 4);
                Assert.Equal(10, rows.Length);
                Assert.All(rows, row => Assert.Equal(new[] { 1.0, 2, 3, 4 }, row.Select(v => Math.Round(v, 3))));
                pty.Send("x");
                pty.WaitExit();
            }
        }

        [Fact]
        public void FilesAreCountedByTypeAndTheirVoltsAreTheCalibratedCodes()
        {
            string folder = Repo.TempFolder();
            Log(folder, 3, 30, 0, "HSDAQ_AI", "0.25,-4,2");
            Log(folder, 2, 10, 1);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a log");
            Assert.Equal(1, DATALOG.HS_GetAllLogFiles(folder, 0));
            Assert.Equal(1, DATALOG.HS_GetAllLogFiles(folder, 1));
            // Neither the folder itself nor a plain text file may be taken for a log.
            Assert.Equal(IntPtr.Zero, DATALOG.HS_LogFile_Open(folder));
            Assert.Equal(IntPtr.Zero, DATALOG.HS_LogFile_Open(Path.Combine(folder, "notes.txt")));

            // Listing type 0 again makes index 0 refer to the .bin, which the type check of 0
            // below confirms.
            DATALOG.HS_GetAllLogFiles(folder, 0);
            string path = "";
            IntPtr file = DATALOG.HS_LogFile_Open_byIndex(0, ref path);
            Assert.NotEqual(IntPtr.Zero, file);
            string name = "";
            uint size = 0;
            int type = -1, version = 0;
            Assert.True(DATALOG.HS_GetLogFileInfo(file, ref name, ref size, ref type, ref version));
            // The returned path is padded with NULs, so they are trimmed before the file length is
            // taken.
            Assert.Equal(("ET-7H16", (uint)new FileInfo(path.TrimEnd('\0')).Length, 0), (name, size, type));
            var raw = new int[30];
            var volts = new float[30];
            Assert.Equal(30u, DATALOG.HS_GetLogFile_AIDataHex(file, 0, 30, raw));
            Assert.Equal(30u, DATALOG.HS_GetLogFile_AIData(file, 0, 30, volts));
            for (int i = 0; i < 30; i++)
            {
                float calibrated = 0;
                // The log handle is accepted for calibration, and converting each raw code on
                // channel i % 3 must give exactly the volts the log returns.
                Assert.True(IO.HS_Calibrate_Data_Float(file, i % 3, 0, raw[i], ref calibrated));
                Assert.Equal(calibrated, volts[i]);
                Assert.Equal(new[] { 0.25, -4, 2 }[i % 3], volts[i], 3);
            }
            Assert.True(DATALOG.HS_LogFile_Close(file));
        }

        [Fact]
        public void StopLoggerCompletesAFileWithItsFullCount()
        {
            string folder = Repo.TempFolder();
            IntPtr h = Unit.Connect();
            // Target 0 keeps the scan running; 300 ms of 4 channels at 20000 scans/s is about
            // 24000 samples, well above the 16000 floor.
            Assert.True(HSIO.HS_SetAIScanParam(h, 4, 0, 0, 20000, 0, 0, 0));
            Assert.True(DATALOG.HS_StartLogger(h, folder, 2, 0));
            Thread.Sleep(300);
            Assert.True(DATALOG.HS_StopLogger(h));
            uint total = 0, status = 0;
            HSIO.HS_GetTotalSamplingStatus(h, ref total, ref status);
            Sys.HS_Device_Release(h);

            IntPtr file = DATALOG.HS_LogFile_Open(Directory.GetFiles(folder).Single());
            uint count = 0;
            string date = "", time = "";
            DATALOG.HS_GetLogFile_AIScanSampleInfo(file, ref count, ref date, ref time);
            Assert.True(total > 16000, total.ToString());
            // Stopping the logger must leave a file whose count equals the unit's total at the
            // stop.
            Assert.Equal(total, count);
            Assert.Matches(@"^\d{4}/\d\d/\d\d$", date);
            Assert.Matches(@"^\d\d:\d\d:\d\d$", time);
            DATALOG.HS_LogFile_Close(file);
        }

        [Fact]
        public void SDCardFilesAreListedAndDownloadedInTheAskedType()
        {
            string card = Repo.TempFolder(), target = Repo.TempFolder();
            Log(card, 2, 20, 0, "HSDAQ_AI", "1.5,-2.5");
            Thread.Sleep(1100);                                            // the next file gets the next second's name
            Log(card, 1, 5, 1);
            // HSDAQ_SD makes the card folder the unit's SD card, holding the .bin written first
            // and the .log written one second later.
            IntPtr h = Unit.Connect("HSDAQ_SD", card);
            uint files = 0, size = 0, samples = 0;
            Assert.True(DATALOG.HS_GetSDAllLogFiles(h, ref files));
            Assert.Equal(2u, files);
            string when = "";
            Assert.True(DATALOG.HS_GetSDLogFile_Info(h, 0, ref size, ref samples, ref when));
            // Index 0 is the first file, the 2-channel .bin of 20 samples, whose reported size is
            // its length on disk.
            Assert.Equal((20u, (uint)new FileInfo(Directory.GetFiles(card, "*.bin").Single()).Length), (samples, size));
            Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d$", when);

            Assert.True(DATALOG.HS_DownloadSDFileW(h, 0, 0, target, 1));      // the .bin, as text, kept on the card
            Assert.True(DATALOG.HS_DownloadSDFileW(h, 1, 1, target, 0));      // the .log, as binary, deleted
            DATALOG.HS_GetSDAllLogFiles(h, ref files);
            // Downloading index 1 deleted it, so one file remains and index 1 no longer exists.
            Assert.Equal(1u, files);
            Assert.False(DATALOG.HS_GetSDLogFile_Info(h, 1, ref size, ref samples, ref when));
            Sys.HS_Device_Release(h);

            // The .bin came down as text and the .log as binary, so the target holds one of each;
            // the text one holds 1.5 and -2.5 repeated ten times.
            Assert.Equal(1, DATALOG.HS_GetAllLogFiles(target, 1));
            string path = "";
            IntPtr file = DATALOG.HS_LogFile_Open_byIndex(0, ref path);
            var volts = new float[20];
            Assert.Equal(20u, DATALOG.HS_GetLogFile_AIData(file, 0, 20, volts));
            Assert.Equal(Enumerable.Repeat(new[] { 1.5, -2.5 }, 10).SelectMany(v => v), volts.Select(v => Math.Round(v, 3)));
            DATALOG.HS_LogFile_Close(file);
            Assert.Equal(1, DATALOG.HS_GetAllLogFiles(target, 0));
        }
    }
}
