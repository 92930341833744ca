/*
 * Calls the HSDAQNet library directly on a unit opened by Unit.Connect, which takes optional name
 * and value pairs such as HSDAQ_AI. Each test covers one area: reboot state, error codes,
 * configuration, calibration, counters, the encoder, helpers and argument checks. After each
 * expected failure the test reads the library's last error. The "unit" collection keeps these
 * tests from running in parallel with other classes in that collection.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using HSDAQNet;
using Xunit;

namespace ConsoleTests
{
    [Collection("unit")]
    public class DeviceLibraryTests
    {
        [Fact]
        public void RebootRestoresPowerOnStateAndThereAreNoModules()
        {
            IntPtr h = Unit.Connect();
            ulong di = 0, dout = 0;
            Assert.True(IO.WriteDO(h, 0x3));
            Assert.True(Config.HS_SetConfig(h, 4, 1, 77));
            // Reboot is expected to undo both writes above: DO reads back 0, and configuration 4
            // at index 1 reads 0 instead of 77.
            Sys.Reboot(h);
            IO.ReadDIO(h, ref di, ref dout);
            int value = -1;
            Config.HS_GetConfig(h, 4, 1, ref value);
            Assert.Equal(0UL, dout);
            Assert.Equal(0, value);
            short count = -1;
            Assert.True(Sys.HS_Get_Module_Count(h, ref count, new byte[16]));
            Assert.Equal(0, count);
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void LastErrorIsKeptAndEveryCodeHasAMessage()
        {
            // ErrHandling here is HSDAQNet's: a code that is set reads back until ClearLastError
            // resets it to 0.
            ErrHandling.SetLastError((uint)ErrCode.HS_ERR_IO_GAIN);
            Assert.Equal((uint)ErrCode.HS_ERR_IO_GAIN, ErrHandling.GetLastError());
            ErrHandling.ClearLastError();
            Assert.Equal(0u, ErrHandling.GetLastError());
            Assert.Contains("handle", ErrHandling.GetErrorMessage((uint)ErrCode.HS_ERR_INVALID_HANDLE_VALUE));
            // Every ErrCode value must map to its own message rather than the fallback text for
            // unknown codes.
            foreach (ErrCode code in Enum.GetValues(typeof(ErrCode)))
                Assert.NotEqual("Unknown error code.", ErrHandling.GetErrorMessage((uint)code));
        }

        [Fact]
        public void ConfigValuesRoundTripInBothForms()
        {
            IntPtr h = Unit.Connect();
            int value = 0;
            Assert.True(Config.HS_GetConfig(h, 5, 0, ref value));
            Assert.Equal(50, value);                                   // RMS base frequency
            Assert.True(Config.HS_SetConfig(h, (int)CMDType.HSCfg_SampleChanType, 3, 4));
            Config.HS_GetConfig(h, (int)CMDType.HSCfg_SampleChanType, 3, ref value);
            Assert.Equal(4, value);

            byte[] text = Encoding.ASCII.GetBytes("1234");
            int size = text.Length;
            Assert.True(Config.HS_SetConfigString(h, 2, 1, text, ref size));
            var back = new byte[32];
            // For the read, size goes in as the buffer's capacity and comes back as the returned
            // length, which then slices the ASCII text.
            size = back.Length;
            Assert.True(Config.HS_GetConfigString(h, 2, 1, back, ref size));
            Assert.Equal("1234", Encoding.ASCII.GetString(back, 0, size));
            // The string "1234" written above is also read as the integer 1234, so both forms
            // share one stored value.
            Config.HS_GetConfig(h, 2, 1, ref value);
            Assert.Equal(1234, value);
            // 99 is not a configuration type the unit accepts, so the set fails with the
            // invalid-parameter code.
            Assert.False(Config.HS_SetConfig(h, 99, 0, 1));
            Assert.Equal((uint)ErrCode.HS_ERR_INVALID_PARAMETER, ErrHandling.GetLastError());
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void RawCodesCalibrateToTheWiredVoltsAndAOAcceptsCodes()
        {
            IntPtr h = Unit.Connect("HSDAQ_AI", "0,0,2.5");
            long raw = 0;
            Assert.True(IO.ReadAIHEX(h, 2, 0, ref raw));
            ushort gain = 0;
            short offset = 0;
            Config.HS_ReadGainOffset(h, 2, 0, ref gain, ref offset);
            // The gain must differ from the neutral 32768, so the conversions below really have an
            // error to correct.
            Assert.NotEqual(32768, gain);
            // With gain 32768 and offset 0 the expected code would be 32768 + 0.5 × 32768 = 49152;
            // the actual gain and offset shift it, within one count of rounding.
            Assert.Equal(Math.Round(32768 + 2.5 / 5 * gain + offset), raw, 1.0);  // the channel's error is in the code

            float volts = 0;
            int code = 0;
            // Both conversions must remove the channel's error: 2.5 V within half a millivolt, and
            // the ideal code 32768 + 16384 = 49152.
            Assert.True(IO.HS_Calibrate_Data_Float(h, 2, 0, (int)raw, ref volts));
            Assert.True(IO.HS_Calibrate_Data_HEX(h, 2, 0, (int)raw, ref code));
            Assert.Equal(2.5, volts, 0.0005);
            Assert.Equal(32768 + 16384, code, 1.0);

            Assert.True(IO.WriteAOHEX(h, 0, 0, 49152));
            // 70000 lies above the 16-bit limit of 65535, unlike 49152, and is expected to fail
            // with the out-of-range code.
            Assert.False(IO.WriteAOHEX(h, 0, 0, 70000));
            Assert.Equal((uint)ErrCode.HS_ERR_IO_VALUE_OUT_OF_RANGE, ErrHandling.GetLastError());
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void CountersCountPulsesAndDICountersKeepTheirValue()
        {
            IntPtr h = Unit.Connect("HSDAQ_PULSE_HZ", "1000");
            uint mode = 0, value = 0, reserved = 0, count = 0;
            Assert.True(IO.HS_SetCounterConfig(h, 1, 4, 100, 0));
            Assert.True(IO.HS_GetCounterConfig(h, 1, ref mode, ref value, ref reserved));
            Assert.Equal((4u, 100u), (mode, value));
            Thread.Sleep(300);
            IO.HS_GetCounter(h, 1, ref count);
            // With pulses at 1000 Hz, 300 ms adds about 300 counts to the starting 100, so the
            // range 390 to 900 allows for timing slack.
            Assert.InRange(count, 100u + 290, 100u + 800);
            Assert.True(IO.HS_ClearCounter(h, 1));
            IO.HS_GetCounter(h, 1, ref count);
            // Clearing returns the counter to its set value 100 rather than 0, allowing up to 50
            // counts of new pulses.
            Assert.InRange(count, 100u, 100u + 50);
            var all = new uint[2];
            Assert.True(IO.HS_GetCounterAll(h, all, 2));
            // Counter 0 is expected past 250, and counter 1 at least 100 but less than 100 above
            // counter 0; asking for 3 counters fails.
            Assert.True(all[0] > 250 && all[1] >= 100 && all[1] < all[0] + 100, string.Join(",", all));
            Assert.False(IO.HS_GetCounterAll(h, new uint[3], 3));

            // DI counter 3 gets mode 1 and value 7; with the DI inputs steady, only that 7 shows
            // in the eight-entry readout.
            Assert.True(IO.HS_SetDICNTConfig(h, 3, 1, 7, 0));
            Assert.True(IO.HS_GetDICNTConfig(h, 3, ref mode, ref value, ref reserved));
            Assert.Equal((1u, 7u), (mode, value));
            var di = new uint[8];
            Assert.True(IO.HS_GetDICNTAll(h, di, 8));
            Assert.Equal(new uint[] { 0, 0, 0, 7, 0, 0, 0, 0 }, di);     // a steady DI gives no edges
            Assert.True(IO.HS_ClearDICNTALL(h));
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void EncoderKeepsItsModeAndCountsFromClear()
        {
            IntPtr h = Unit.Connect("HSDAQ_PULSE_HZ", "500");
            int mode = 0, lpf = 0, xor = 0;
            uint count = 0;
            Assert.True(IO.HS_SetEncoderMode(h, 0, 2, 3, 1));
            Assert.True(IO.HS_GetEncoderMode(h, 0, ref mode, ref lpf, ref xor));
            Assert.Equal((2, 3, 1), (mode, lpf, xor));
            // Clearing first makes the count start from zero, so 200 ms at 500 Hz gives about 100;
            // the range 95 to 300 allows for slack.
            IO.HS_ClearEncoder(h, 0);
            Thread.Sleep(200);
            IO.HS_ReadEncoder(h, 0, ref count);
            Assert.InRange(count, 95u, 300u);
            Sys.HS_Device_Release(h);
        }

        [Fact]
        public void MiscHelpers()
        {
            // AnsiString appends a terminating zero byte, and WideString keeps that zero as a
            // trailing NUL character.
            Assert.Equal(new byte[] { 0x41, 0x42, 0 }, MISC.AnsiString("AB"));
            Assert.Equal("AB\0", MISC.WideString(new byte[] { 0x41, 0x42, 0 }));
            string here = Path.GetDirectoryName(typeof(MISC).Assembly.Location);
            // GetAppPath must end with the assembly's folder minus its leading slash, so only a
            // suffix is compared.
            Assert.EndsWith(here.TrimStart('/'), MISC.GetAppPath());
            Assert.Equal(Path.GetDirectoryName(Environment.ProcessPath), MISC.GetCurrentDirectory());
            // GetBit tests one bit: 247 is 11110111 in binary, so bit 3 is 0; 254 is 11111110, so
            // bit 1 is 1.
            Assert.False(HSIO.GetBit(247, 3));
            Assert.True(IO.GetBit(254, 1));
        }

        [Fact]
        public void BadArgumentsAndReleasedHandlesFailWithTheirCodes()
        {
            IntPtr h = Unit.Connect();
            float volts = 0;
            // Channel 8 and gain 2 are refused, as are DO value 0x100, which needs a ninth bit,
            // and 10.5 V on AO channel 1.
            Assert.False(IO.ReadAI(h, 8, 0, ref volts));
            Assert.Equal((uint)ErrCode.HS_ERR_IO_CHANNEL_OUT_OF_RANGE, ErrHandling.GetLastError());
            Assert.False(IO.ReadAI(h, 0, 2, ref volts));
            Assert.Equal((uint)ErrCode.HS_ERR_IO_GAIN, ErrHandling.GetLastError());
            Assert.False(IO.WriteDO(h, 0x100));
            Assert.Equal((uint)ErrCode.HS_ERR_IO_VALUE_OUT_OF_RANGE, ErrHandling.GetLastError());
            Assert.False(IO.WriteAO(h, 1, 0, 10.5f));
            Assert.Equal((uint)ErrCode.HS_ERR_IO_VALUE_OUT_OF_RANGE, ErrHandling.GetLastError());
            Assert.True(Sys.HS_Device_Release(h));
            // After release, the same handle is refused, and a non-loopback address gives no
            // handle at all.
            Assert.False(IO.ReadAI(h, 0, 0, ref volts));
            Assert.Equal((uint)ErrCode.HS_ERR_INVALID_HANDLE_VALUE, ErrHandling.GetLastError());
            Assert.Equal(IntPtr.Zero, Sys.HS_Device_Create("192.0.2.1"));
            Assert.Equal((uint)ErrCode.HS_ERR_DEVICE_OPEN_FAILED, ErrHandling.GetLastError());
        }
    }
}
