/*
 * Drives the scan functions of the HSDAQNet library directly against a simulated unit, whose
 * inputs Unit.Connect wires through environment variables before it creates the device handle.
 * Each test sets scan parameters, starts a scan, polls the status with WaitStatus until the
 * expected bits appear, and then checks the buffers, counts and error codes. Every test releases
 * its handle at the end. The class is in the "unit" collection, so these tests do not run in
 * parallel with the other tests that share the driver in this process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using HSDAQNet;
using Xunit;

namespace ConsoleTests
{
    [Collection("unit")]
    public class ScanLibraryTests
    {
        /// <summary>
        /// Polls the total-sampling status every 20 ms until every bit in the mask is set, giving
        /// up after 10 seconds. It then asserts on the last status read, so a timeout fails with
        /// the status printed in hex. For example, a mask of 0xC0 needs both 0x80 and 0x40 to be
        /// set, and 0x80 alone keeps it waiting.
        /// </summary>
        internal static void WaitStatus(IntPtr h, uint bits)
        {
            uint total = 0, status = 0;
            var clock = Stopwatch.StartNew();
            while ((status & bits) != bits && clock.Elapsed.TotalSeconds < 10)
            {
                Thread.Sleep(20);
                // The status is read only after the first sleep, so the loop always waits at least
                // 20 ms, even if the bits are already set.
                HSIO.HS_GetTotalSamplingStatus(h, ref total, ref status);
            }
            Assert.True((status & bits) == bits, $"status {status:X}");
        }

        /// <summary>
        /// Reads exactly n floats from the AI buffer and fails the test if the library returns
        /// fewer.
        /// </summary>
        static float[] Read(IntPtr h, uint n)
        {
            var data = new float[n];
            Assert.Equal(n, HSIO.HS_GetAIBuffer(h, data, n));
            return data;
        }

        [Fact]
        public void NSampleScanIsInterleavedByChannelAndStopsExactlyAtTheTarget()
        {
            IntPtr h = Unit.Connect("HSDAQ_AI", "0.5,-1,2");
            // Sets 3 channels, gain 0, trigger mode 0, 1000 Hz and a target of 10. The argument
            // order matches HS_GetAIScanParam below.
            Assert.True(HSIO.HS_SetAIScanParam(h, 3, 0, 0, 1000, 10, 0, 0));
            Assert.True(HSIO.HS_StartAIScan(h));
            WaitStatus(h, 0x80);
            // The extra 50 ms gives the unit time to overshoot, so the equal counts below show
            // that it stopped at exactly 10.
            Thread.Sleep(50);
            ushort status = 0;
            uint count = 0, total = 0, totalStatus = 0;
            HSIO.HS_GetAIBufferStatus(h, ref status, ref count);
            HSIO.HS_GetTotalSamplingStatus(h, ref total, ref totalStatus);
            Assert.Equal((0x80, 10u, 10u), (status, count, total));
            float[] data = Read(h, 10);
            // Ten samples over 3 channels fill three full rounds plus one sample, so the last
            // value belongs to channel 0 again.
            Assert.Equal(new[] { 0.5, -1, 2, 0.5, -1, 2, 0.5, -1, 2, 0.5 }, data.Select(v => Math.Round(v, 3)));
            var raw = new uint[4];
            Assert.Equal(0u, HSIO.HS_GetAIBufferHex(h, raw, 4));           // all were taken
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void UnsupportedTriggerModeAndBadChannelCountFail()
        {
            IntPtr h = Unit.Connect();
            // Trigger mode 3 is rejected as an invalid parameter, while channel count 9 and gain 2
            // each raise their own error code.
            Assert.False(HSIO.HS_SetAIScanParam(h, 8, 0, 3, 1000, 0, 0, 0));
            Assert.Equal((uint)ErrCode.HS_ERR_INVALID_PARAMETER, ErrHandling.GetLastError());
            Assert.False(HSIO.HS_SetAIScanParam(h, 9, 0, 0, 1000, 0, 0, 0));
            Assert.Equal((uint)ErrCode.HS_ERR_IO_CHANNEL_OUT_OF_RANGE, ErrHandling.GetLastError());
            Assert.False(HSIO.HS_SetAIScanParam(h, 0, 0, 0, 1000, 0, 0, 0));
            Assert.False(HSIO.HS_SetAIScanParam(h, 4, 2, 0, 1000, 0, 0, 0));
            Assert.Equal((uint)ErrCode.HS_ERR_IO_GAIN, ErrHandling.GetLastError());
            short ch = 0, gain = 0, mode = 0, method = 0, autorun = 0;
            int rate = 0;
            // Starting at 1 lets the check below prove that the call wrote the target of 0.
            uint target = 1;
            HSIO.HS_GetAIScanParam(h, ref ch, ref gain, ref mode, ref rate, ref target, ref method, ref autorun);
            Assert.Equal((8, 0, 0, 1000, 0u), (ch, gain, mode, rate, target));   // defaults kept
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void ContinuousScanNobodyReadsOverflowsAndStops()
        {
            IntPtr h = Unit.Connect();
            // A target of 0 with 8 channels at 200000 Hz fills the buffer, because nothing reads
            // it.
            Assert.True(HSIO.HS_SetAIScanParam(h, 8, 0, 0, 200000, 0, 0, 0));
            Assert.True(HSIO.HS_StartAIScan(h));
            WaitStatus(h, 0x12);
            ushort status = 0;
            uint count = 0;
            HSIO.HS_GetAIBufferStatus(h, ref status, ref count);
            // The buffer holds 1048576 samples (2^20) when the scan stops.
            Assert.Equal((0x12, 1048576u), (status, count));
            Assert.True(HSIO.HS_ClearAIBuff(h));
            HSIO.HS_GetAIBufferStatus(h, ref status, ref count);
            Assert.Equal(0u, count);
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void AnalogTriggerKeepsLeftSamplesBeforeIt()
        {
            IntPtr h = Unit.Connect("HSDAQ_AI", "0+1@0.25");    // rises through 0.5 V 333 ms after connecting
            // One channel, trigger mode 6 and a target of 50. The trigger below splits these into
            // 20 samples before the trigger and 30 after (20 + 30 = 50).
            Assert.True(HSIO.HS_SetAIScanParam(h, 1, 0, 6, 1000, 50, 0, 0));
            // The first argument is the trigger mode. Then come one entry each for enable, high
            // level 0.5 and low level 0 on channel 0, the count 1, and the left and right counts.
            Assert.True(HSIO.HS_SetAIAnalogTriggerParam(h, 0, new byte[] { 1 }, new[] { 0.5f }, new[] { 0f }, 1, 20, 30, 0));
            Assert.True(HSIO.HS_StartAIScan(h));
            WaitStatus(h, 0xC0);
            float[] data = Read(h, 50);
            Assert.All(data.Take(20), v => Assert.True(v <= 0.5, string.Join(",", data)));
            // Sample 20 is the first one past the trigger. data[19] > data[0] shows that the kept
            // pre-trigger samples were still rising toward it.
            Assert.True(data[20] > 0.5 && data[19] > data[0], string.Join(",", data));
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void TransferMethodOneHoldsSamplesUntilTransmitted()
        {
            IntPtr h = Unit.Connect();
            // The sixth argument, 1, selects the transfer method under test. With it the finished
            // samples stay off the AI buffer (count 0) until HS_TransmitDataCmd is sent.
            Assert.True(HSIO.HS_SetAIScanParam(h, 2, 0, 0, 1000, 100, 1, 0));
            Assert.True(HSIO.HS_StartAIScan(h));
            WaitStatus(h, 0x80);
            ushort status = 0;
            uint count = 0;
            HSIO.HS_GetAIBufferStatus(h, ref status, ref count);
            Assert.Equal(0u, count);
            Assert.True(HSIO.HS_TransmitDataCmd(h));
            HSIO.HS_GetAIBufferStatus(h, ref status, ref count);
            Assert.Equal(100u, count);
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void EventCallbackFiresOnceForTheTargetBit()
        {
            IntPtr h = Unit.Connect();
            var calls = new List<(uint, uint)>();
            // The list is locked both here and where the test reads it, because the callback may
            // run on a different thread from the test.
            CallBackFun callback = (bit, waiting) => { lock (calls) calls.Add((bit, waiting)); };
            Assert.True(HSIO.HS_SetAIScanParam(h, 4, 0, 0, 1000, 200, 0, 0));
            Assert.Equal(1, HSIO.HS_SetEventCallback(h, 0x80, 0, callback, IntPtr.Zero));
            Assert.True(HSIO.HS_StartAIScan(h));
            WaitStatus(h, 0x80);
            // The wait lets a second, unexpected call arrive before the list is checked.
            Thread.Sleep(100);
            // The single call carries the bit 0x80 and a waiting count equal to the target of 200.
            lock (calls) Assert.Equal(new[] { (0x80u, 200u) }, calls);
            Assert.Equal(1, HSIO.HS_RemoveEventCallback(h, 0x80));
            Assert.True(HSIO.HS_StartAIScan(h));
            WaitStatus(h, 0x80);
            Thread.Sleep(100);
            // After the callback is removed, a second full scan must not add any call.
            lock (calls) Assert.Single(calls);
            Sys.HS_Device_Release(h);
            // Keeps the delegate reachable until the device is released, so native code never
            // calls a delegate that has been collected.
            GC.KeepAlive(callback);
        }
    }
}
