// Stand-in for the PACNET library that drives a pulse-output module on a COM port. It holds
// only what 009 and 027 call. No COM port or module exists here: the module answering at
// remote address 1 is simulated, and its channel 0 output is wired to the Trig input of the
// simulated HSDAQ unit through the HSDAQ stand-in's HSSIM_SetTrigInput export.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace PACNET
{
    /// <summary>Error codes of this stand-in, as returned by ErrHandling.GetLastError.</summary>
    public enum ErrCode : uint
    {
        NoError = 0,
        InvalidComPortSetting = 1,
        InvalidHandle = 2,
        ModuleNoResponse = 3,
        InvalidChannel = 4,
        InvalidValue = 5,
    }

    public static class ErrHandling
    {
        internal static ErrCode last;

        public static uint GetLastError()
        {
            return (uint)last;
        }

        internal static bool Fail(ErrCode code)
        {
            last = code;
            return false;
        }
    }

    public static class PAC_IO
    {
        /// <summary>The address of a remote module on the serial line.</summary>
        public static int PAC_REMOTE_IO(int address)
        {
            return 0x1000 + address;
        }
    }

    public static class UART
    {
        static readonly Regex setting = new Regex(@"^COM\d+,\d+,[NEOMS],[5-8],(1|1\.5|2)$", RegexOptions.IgnoreCase);
        static readonly HashSet<long> open = new HashSet<long>();
        static long next = 0x100;

        /// <summary>Opens "COMn,baud,parity,bits,stop"; (IntPtr)(-1) when the string is malformed.</summary>
        public static IntPtr Open(string connection)
        {
            if (connection == null || !setting.IsMatch(connection))
            {
                ErrHandling.last = ErrCode.InvalidComPortSetting;
                return new IntPtr(-1);
            }
            lock (open)
            {
                open.Add(++next);
                return new IntPtr(next);
            }
        }

        public static bool Close(IntPtr handle)
        {
            lock (open)
            {
                return open.Remove(handle.ToInt64()) || ErrHandling.Fail(ErrCode.InvalidHandle);
            }
        }

        internal static bool IsOpen(IntPtr handle)
        {
            lock (open)
            {
                return open.Contains(handle.ToInt64());
            }
        }
    }

    /// <summary>The pulse outputs of the module at remote address 1.</summary>
    public static class PWM
    {
        const int Channels = 2;
        static readonly int[] frequency = new int[Channels];
        static readonly int[] pulseCount = new int[Channels];
        static readonly int[] mode = new int[Channels];

        [DllImport("HSDAQ.dll")]
        static extern void HSSIM_SetTrigInput(double hz, uint count, int running);

        static bool Check(IntPtr handle, int address, int channel)
        {
            if (!UART.IsOpen(handle)) return ErrHandling.Fail(ErrCode.InvalidHandle);
            if (address != PAC_IO.PAC_REMOTE_IO(1)) return ErrHandling.Fail(ErrCode.ModuleNoResponse);
            if (channel < 0 || channel >= Channels) return ErrHandling.Fail(ErrCode.InvalidChannel);
            return true;
        }

        public static bool SetPWMFrequency(IntPtr handle, int address, int channel, int hz)
        {
            if (!Check(handle, address, channel)) return false;
            if (hz <= 0) return ErrHandling.Fail(ErrCode.InvalidValue);
            frequency[channel] = hz;
            return true;
        }

        public static bool SetPWMPulseCount(IntPtr handle, int address, int channel, int count)
        {
            if (!Check(handle, address, channel)) return false;
            if (count < 0) return ErrHandling.Fail(ErrCode.InvalidValue);
            pulseCount[channel] = count;
            return true;
        }

        /// <summary>0: a burst of the pulse count (continuous when no count is set); 1: continuous.</summary>
        public static bool SetPWMMode(IntPtr handle, int address, int channel, int pwmMode)
        {
            if (!Check(handle, address, channel)) return false;
            if (pwmMode != 0 && pwmMode != 1) return ErrHandling.Fail(ErrCode.InvalidValue);
            mode[channel] = pwmMode;
            return true;
        }

        /// <summary>Starts (1) or stops (0) the module's outputs; channel 0 drives the unit's Trig input.</summary>
        public static bool SetPWMStart(IntPtr handle, int address, int start)
        {
            if (!Check(handle, address, 0)) return false;
            if (frequency[0] > 0)
            {
                uint count = mode[0] == 1 ? 0u : (uint)pulseCount[0];
                HSSIM_SetTrigInput(frequency[0], count, start != 0 ? 1 : 0);
            }
            return true;
        }
    }
}
