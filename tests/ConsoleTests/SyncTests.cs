/*
 * Checks synchronous scans, which interleave frame headers, AI values, digital I/O and a counter.
 * The first test does this through a console program. The unit tests call the HSDAQNet sync-in
 * functions directly against the simulated unit, using both the pointer form and the
 * one-dimensional form. In those tests a scan is configured with HS_SetAIScanParam and then
 * HS_SetSyncInScanParam before HS_StartAIScan, and the frames are awaited with WaitFrames. The
 * test then checks the returned arrays, and that buffers the scan does not use are left untouched.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;
using Xunit;

namespace ConsoleTests
{
    public class SyncProgramTests
    {
        [Fact]
        public void SyncScanPrintsCountersThatFollowThePulseRate()
        {
            // The pulse input runs at 3000 Hz and drives the counter channel that the program
            // prints.
            using var pty = Pty.Connect("020_AnalogSyncInputScan", "HSDAQ_PULSE_HZ", "3000");
            string text = pty.WaitFor("then press 'Q' to stop capturing data");
            Assert.Contains("Synchronous parameters header type:1 AcutalArryAcount:2 options:1", text);
            Assert.Contains("0 Input channel number:8 type:1", text);
            Assert.Contains("1 Input channel number:1 type:5", text);
            Thread.Sleep(2000);
            pty.Send("q");
            text = pty.WaitFor("Press 'Q' to quit program");
            Assert.DoesNotContain("header index error", text);
            long frames = long.Parse(Regex.Match(text, @"AP total read = (\d+)").Groups[1].Value);
            long[] counts = Regex.Matches(text, @"CNT:([0-9a-f]{8})").Cast<Match>().Select(m => Convert.ToInt64(m.Groups[1].Value, 16)).ToArray();
            // About 2 seconds of frames at 1000 per second, with wide margins on either side.
            Assert.InRange(frames, 1500, 8000);
            // 3000 pulses/s over 1000 frames/s: the counter steps by 3 from frame to frame
            Assert.True(counts.Length > 1, text);
            Assert.All(counts.Zip(counts.Skip(1), (a, b) => b - a), step => Assert.True(step > 0 && step % 3 == 0, string.Join(",", counts)));
            // The last counter value must not run ahead of 3 counts per frame read, allowing a
            // margin of 600.
            Assert.True(counts[^1] <= 3 * frames + 600, text);
            pty.Send("q");
            pty.WaitExit();
        }
    }

    [Collection("unit")]
    public class SyncLibraryTests
    {
        /// <summary>
        /// Polls the sync-in total every 20 ms until at least the given number of frames is
        /// counted, or 10 seconds pass. Unlike WaitStatus it asserts nothing, so each caller checks
        /// the totals itself.
        /// </summary>
        static void WaitFrames(IntPtr h, uint frames)
        {
            uint total = 0, status = 0;
            var clock = Stopwatch.StartNew();
            while (total < frames && clock.Elapsed.TotalSeconds < 10)
            {
                Thread.Sleep(20);
                HSIO.HS_GetSyncInTotalSamplingStatus(h, ref total, ref status);
            }
        }

        [Fact]
        public void PointerFormGivesAnArrayPerChannel()
        {
            // The AI channels read 1.5 and -2, and DI reads 0x21. DO is then written to 6, so
            // every frame should echo these values.
            IntPtr h = Unit.Connect("HSDAQ_AI", "1.5,-2", "HSDAQ_DI", "0x21");
            IO.WriteDO(h, 6);
            Assert.True(HSIO.HS_SetAIScanParam(h, 2, 0, 0, 1000, 50, 0, 0));
            // Four entries are configured, using the listed types and channel numbers. The checks
            // below read them back as two AI channels, DI, DO and one counter.
            Assert.True(HSIO.HS_SetSyncInScanParam(h, 2, new ushort[] { 2, 1, 1, 1 }, new ushort[] { 0, 5, 6, 7 }, 4, 0, 0));
            Assert.True(HSIO.HS_StartAIScan(h));
            WaitFrames(h, 50);
            uint total = 0, status = 0;
            Assert.True(HSIO.HS_GetSyncInTotalSamplingStatus(h, ref total, ref status));
            Assert.Equal((50u, 1u), (total, status));

            var header = new uint[40];
            var ai = new[] { new float[20], new float[20] };
            var di = new ushort[20];
            var dout = new ushort[20];
            var cnt = new uint[20];
            // Each array is pinned because the library writes through raw addresses. The handles
            // are freed in the finally block, even if the read fails.
            var pins = new object[] { header, ai[0], ai[1], di, dout, cnt }.Select(a => GCHandle.Alloc(a, GCHandleType.Pinned)).ToArray();
            try
            {
                IntPtr P(int i) => pins[i].AddrOfPinnedObject();
                // Null arguments mark buffer kinds that are not requested. The call returns how
                // many frames it wrote, here 20 of the 50 available.
                uint got = HSIO.HS_GetSyncInBuffer(h, P(0), new[] { P(1), P(2) }, P(3), P(4), null, new[] { P(5) }, null, null, 20);
                Assert.Equal(20u, got);
            }
            finally
            {
                foreach (var pin in pins) pin.Free();
            }
            Assert.Equal(Enumerable.Range(1, 20).SelectMany(i => new[] { (uint)i, 0u }), header);   // 64-bit headers
            Assert.All(ai[0], v => Assert.Equal(1.5, v, 3));
            Assert.All(ai[1], v => Assert.Equal(-2, v, 3));
            Assert.All(di, v => Assert.Equal(0x21, v));
            Assert.All(dout, v => Assert.Equal(6, v));
            // Consecutive counter values may stay the same or rise by at most 2.
            Assert.True(cnt.Zip(cnt.Skip(1), (a, b) => b - a).All(step => step >= 0 && step <= 2), string.Join(",", cnt));

            Assert.True(HSIO.HS_ClearSyncInBuffer(h));
            // Starting at 9 lets the check prove that both values were written.
            ushort bufferStatus = 9;
            uint waiting = 9;
            HSIO.HS_GetSyncInBufferStatus(h, ref bufferStatus, ref waiting);
            Assert.Equal((1, 0u), (bufferStatus, waiting));
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void HeadersRunOnAcrossReadsAndNullEntriesAreNotWritten()
        {
            IntPtr h = Unit.Connect("HSDAQ_AI", "2.5");
            Assert.True(HSIO.HS_SetAIScanParam(h, 1, 0, 0, 1000, 30, 0, 0));
            // Two entries: one AI channel and one more entry. The second set call, with channel 3
            // on a one-channel scan, fails as out of range, and the scan still runs with the first
            // setting.
            Assert.True(HSIO.HS_SetSyncInScanParam(h, 1, new ushort[] { 1, 1 }, new ushort[] { 1, 5 }, 2, 0, 0));
            Assert.False(HSIO.HS_SetSyncInScanParam(h, 1, new ushort[] { 3 }, new ushort[] { 5 }, 1, 0, 0));
            Assert.Equal((uint)ErrCode.HS_ERR_IO_CHANNEL_OUT_OF_RANGE, ErrHandling.GetLastError());
            Assert.True(HSIO.HS_StartAIScan(h));
            WaitFrames(h, 30);

            var header = new uint[30];
            var ai = new uint[30];
            // Every slot is filled with 0xBEEF, so any write into this buffer would show.
            var notAnEntry = Enumerable.Repeat(0xBEEFu, 30).ToArray();
            uint first = HSIO.HS_GetSyncInBuffer1D(h, header, ai, null, null, notAnEntry, null, null, null, 10);
            var rest = new uint[20];
            // Asks for 25 frames when only the remaining 20 are left. The call returns 20, and
            // only the header buffer is given.
            uint second = HSIO.HS_GetSyncInBuffer1D(h, rest, null, null, null, null, null, null, null, 25);
            Assert.Equal((10u, 20u), (first, second));
            // The headers continue from 11 to 30 in the second read, so no frame is lost or
            // repeated between the two reads.
            Assert.Equal(Enumerable.Range(1, 30).Select(i => (uint)i), header.Take(10).Concat(rest));
            // The raw AI codes must lie within 120 of 49152.
            Assert.All(ai.Take(10), code => Assert.InRange(code, 32768u + 16384 - 120, 32768u + 16384 + 120));
            Assert.All(notAnEntry, v => Assert.Equal(0xBEEFu, v));

            ushort status = 0;
            uint waiting = 0;
            HSIO.HS_GetSyncInBufferStatus(h, ref status, ref waiting);
            Assert.Equal((1, 0u), (status, waiting));
            Sys.HS_Device_Release(h);
        }
    }
}
